/*
 * Shows a read-only tree of categories, with a check mark on each category whose name is in the
 * selected list. The constructor stores both collections and builds the tree once, so later
 * changes to either collection do not show up. Each category becomes an expanded tree node headed
 * by this namespace's CheckBox, and its subcategories are built the same way beneath it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PluginBase;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace ModularUIControls
{
    /// <summary>
    /// Interaction logic for CategoryDisplayTree.xaml
    /// </summary>
    public partial class CategoryDisplayTree : UserControl, IModularUIControl
    {
        private readonly Collection<string> _checkedCategories;
        private readonly Collection<Category> _allCategories;

        public CategoryDisplayTree(Collection<Category> allCategories , Collection<string> selectedCategories)
        {
            Key = string.Empty;
            InitializeComponent();
            _checkedCategories = selectedCategories;
            _allCategories = allCategories;
            DisplayCategories();
        }

        [TypeConverter(typeof(Collection<Category>))]
        public Object Value
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        public string Label
        {
            get
            {
                return lblLabel.Content as string;
            }
            set
            {
                lblLabel.Content = value;
            }
        }

        public string Key { get; set; }

        private void DisplayCategories()
        {
            // Builds one top-level node per root category. The list is handed to the tree as its
            // DataContext rather than added to its Items.
            List<TreeViewItem> items = _allCategories.Select(Construct).ToList();
            trvCategories.DataContext = items;
        }

        private TreeViewItem Construct(Category category)
        {
            TreeViewItem result = new TreeViewItem();

            // This box gets no handlers and is never made editable. It keeps its default read-only
            // state, so clicks on it change nothing.
            CheckBox checkBox = new CheckBox();

            if (_checkedCategories.Contains(category.Name))
            {
                checkBox.Value = true;
            }
            checkBox.Label = category.Name;

            result.Header = checkBox;
            result.IsExpanded = true;

            foreach (Category subcategory in category.SubCategories)
            {
                result.Items.Add(Construct(subcategory));
            }

            return result;
        }
    }
}
