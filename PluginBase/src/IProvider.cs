using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace PluginBase
{
    /// <summary>
    /// <para>Every Content Provider must implement this interface</para>
    /// This interface declares methods and properties that will be called by the frontend.
    /// Two of so-called &quot;service interfaces&quot; are provided.<br />
    /// Unlike the <see cref="IProvider"/> itself, they require that a custom exception handling model is in place, that means, exceptions thrown from their methods will be encapsulated inside PluginExceptions.
    /// <para>At the bare minimum, this interface demands that <see cref="IDisposable.Dispose"/>, <see cref="GetHashCode"/>,  and <see cref="Equals(object)"/> be implemented. These three methods are essentially boilercode and as such composed of a few lines of code.</para>
    /// <para>That method will not be called from the Frontend. Usually, a Provider has a list of instances, that then gets synchronized with the providers in Dispose and then is deactivated (and possibly removed).</para>
    /// </summary>
    public interface IProvider : IDisposable
    {
        #region properties

        /// <summary>Describes the Address of the Blog that this Provider is managing</summary>
        string BlogAddress { get; }
        /// <summary>Describes the name of the plugin</summary>
        string PluginName { get; }
        /// <summary>Describes the Provider-Name of the Plugin - used for Post Metadata and such</summary>
        string ProviderName { get; }
        /// <summary>Describes the author of the plugin. </summary>
        string PluginAuthor { get; }
        /// <summary> Describes the version of the plugin </summary>
        Version Version { get; }
        /// <summary>Describes a Homepage - return null (and check nullity before using) if no Url exists </summary>
        Uri MoreInfo { get; }

        /// <summary>An identfying string that distuinguishes Comments, Pages, Posts etc from the Provider, but donesn't distuinguish Protocol+Name combi</summary>
        string AccountIdentifier { get; }
#endregion

        /// <summary>
        /// This Method is neccessary, since Equals returns true when Protocol and URL are equal and doesn't care for name/username/etc...
        /// Uses <see cref="PluginBase.LoginInfo.Data"/> for extracting information.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool Equals(Object obj);
        /// <summary>
        /// Returns a hashcode consisting of the ProviderName + BlogAddress + username, xored. Due to problems (bugs) with windows forms and Equals/GetHashCode, this is very important.
        /// </summary>
        int GetHashCode();
        /// <summary>
        /// The first method that will be called on a provider. This is the authentification. Make a new instance that is logged-in, and return that. You should return null if login fails.
        /// <para>The method will always be called, so if the plugin needs something like a datapath, load it from wherever it is stored at that point.</para>
        /// </summary>
        /// <param name="data">the logon information in the LoginInfo object.</param>
        /// <returns></returns>
        IProvider LogOn(Dictionary<string,object>data);
        /// <summary>
        /// Whenever a new Login is neccessary, this Method will be called to retrieve the Login Form for the user. Return a Collection of Formcomponents (see the FormComponent structure) that represent the login.
        /// </summary>
        /// <param name="info">Any information about the account that is known and maybe neccessary to create the form.</param>
        Collection<FormComponent> GetAccountCreationForm(LoginInfo info);
    }
}
