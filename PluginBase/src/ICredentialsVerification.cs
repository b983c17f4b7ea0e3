using System.Collections.ObjectModel;

namespace PluginBase
{
    /// <summary>
    /// <para>The ICredentialsVerification Interface allows to verify credentials from within the same session.</para>
    /// <para>An Example for when this interface is used is if the session has been open for a longer time without having been refreshed, in this case, this interface asks the Provider whether the session is still valid. When this interface is not used, the entire session would just be refreshed</para>
    /// Implementing this Interface is OPTIONAL.
    /// </summary>
    public interface ICredentialsVerification
    {
        /// <summary>
        /// Returns the form used to re-check credentials of an existing login.
        /// </summary>
        Collection<FormComponent> GetVerifyLoginForm(LoginInfo info);
    }
}
