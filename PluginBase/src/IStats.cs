using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PluginBase
{
    /// <summary>
    /// Implement this Interface Alongside <see cref="IProvider"/> when your providing statistics
    /// </summary>
    public interface IStats
    {
        /// <summary>
        /// Returns a Dictionary of the Stats. The Key is a DateTime-parseable string (see <see cref="DateTime.TryParse(string, out System.DateTime)"/>) the items are <see cref="StatItem"/>
        /// </summary>
        Dictionary<String,Collection<StatItem>> GetStats();
        }
}
