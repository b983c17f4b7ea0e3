using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using PluginBase;

namespace WordPressNet
{
    /// <summary>
    /// Lets the data of a saved post or page file name only the types that an Article and its
    /// metadata are made of, so that loading a file from elsewhere creates nothing else.
    /// </summary>
    sealed class ArticleBinder : SerializationBinder
    {
        static readonly Type[] Types = { typeof(Article), typeof(CustomField), typeof(ArticleStatus), typeof(object), typeof(string), typeof(bool), typeof(int), typeof(long), typeof(DateTime), EqualityComparer<string>.Default.GetType() };
        static readonly Type[] GenericTypes = { typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(Collection<>), typeof(List<>) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            var type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !Allowed(type))
                throw new SerializationException("The file holds a type that is no part of a post or page: " + typeName);
            return type;
        }

        static bool Allowed(Type type)
        {
            return Types.Contains(type)
                || type.IsArray && Allowed(type.GetElementType())
                || type.IsGenericType && GenericTypes.Contains(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(Allowed);
        }
    }
}
