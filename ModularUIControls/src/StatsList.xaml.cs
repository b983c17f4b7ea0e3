/*
 * Shows a titled list of StatItem rows grouped by a Day property, with the title and data passed
 * to the constructor. Value only replaces the data and never reads it back.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using PluginBase;

namespace ModularUIControls
{
    /// <summary>
    /// Interaction logic for StatsList.xaml
    /// </summary>
    public partial class StatsList : UserControl, IModularUIControl
    {
        public StatsList(string title, IEnumerable<StatItem> stats)
        {
            this.Key = string.Empty;
            InitializeComponent();

            // The guard skips grouping when the collection offers no group descriptions.
            if (this.lsvStatsPosts.Items.GroupDescriptions != null)
            {
                this.lsvStatsPosts.Items.GroupDescriptions.Add(new PropertyGroupDescription("Day"));
            }
            this.lsvStatsPosts.DataContext = stats;
            this.labelColumn.Header = title;
        }

        public object Value
        {
            get
            {
                // Always null, so the bound data cannot be read through this interface.
                return null;
            }
            set
            {
                // Values of any other type, including null, are ignored without error.
                if (value is IEnumerable<StatItem>)
                {
                    this.lsvStatsPosts.DataContext = value as IEnumerable<StatItem>;
                }
            }
        }

        public string Label
        {
            get
            {
                return this.labelColumn.Header as string;
            }

            set
            {
                this.labelColumn.Header = value;
            }
        }

        public string Key { get; set; }
    }
}
