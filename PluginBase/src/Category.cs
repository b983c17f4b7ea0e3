using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PluginBase
{
    /// <summary>
    /// This class is a wrapper around a category/tag of a blog post, which may have some additional traits, apart from just name
    /// </summary>
    public class Category
    {
        #region Privates

        private readonly Dictionary<string, object> _values;
        private readonly Collection<Category> _subCategories;
        private readonly string _name=string.Empty;
        #endregion

        /// <summary>
        /// A Category used by <see cref="IPages"/>, <see cref="IPosts"/>
        /// </summary>
        /// <param name="name">the name of the category</param>
        /// <param name="subCategories">the subcategories, leave empty if there are none</param>
        /// <param name="values">provider-specific data, use the <see cref="IProvider.ProviderName"/> as Keyword</param>
        public Category(string name, Collection<Category> subCategories, Dictionary<string, object> values)
        {
            
            // Empty names are rejected, but the exception names the parameter, not the message.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("name");
            // Subcategories must be non-null; pass an empty collection when there are none. The
            // collection is stored by reference, so later changes by the caller show through.
            if (subCategories == null)
                throw new ArgumentNullException("subCategories");

            _name = name;
            _subCategories = subCategories;
            // Missing provider data becomes an empty dictionary so the indexer never hits null.
            _values = values ?? new Dictionary<string, object>();
        }

        #region Properties
        public string Name
        {
            get { return _name; }
        }

        public Collection<Category> SubCategories
        {
            get { return _subCategories; }
        }


        /// <summary>
        /// Returns null for an unknown key instead of throwing; a null key still throws from the
        /// dictionary.
        /// </summary>
        public object this[string key]
        {
            get
            {
                object ret;
                _values.TryGetValue(key, out ret);
                return ret;
            }
        }

        #endregion
    }
}
