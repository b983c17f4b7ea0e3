using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PluginBase
{
    /// <summary>
    /// Implement this Interface Alongside <see cref="IProvider"/> when your provider supports options
    /// </summary>
    public interface IOptions
    {
        /// <summary>
        /// This Method is invoked when the main form is loaded. Return a set of FormComponents, all the input you get from those components (in the form of a Dictionary)
        /// will be given to the provider via the SetOptions method.
        /// </summary>
        Collection<FormComponent> GetOptions();
        /// <summary>
        /// This method will be invoked when the user wants to save the options, and provided with the input. It is your work to save the inputted options.
        /// </summary>
        void SetOptions(Dictionary<string, object> options);
    }
}
