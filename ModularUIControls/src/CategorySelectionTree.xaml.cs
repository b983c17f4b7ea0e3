/*
 * Shows the category tree with clickable check boxes and keeps the caller's list of selected names
 * in step with what the user ticks. The list object passed to the constructor is used in three
 * ways: it sets the initial marks, the check handlers change it in place, and Value returns it.
 * The caller therefore sees every change without copying anything back. The tree is built once in
 * the constructor, recursing through subcategories.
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
    /// Interaction logic for CategorySelectionTree.xaml
    /// </summary>
    public partial class CategorySelectionTree : UserControl, IModularUIControl
    {
        private readonly Collection<string> _checkedCategories;
        private readonly Collection<Category> _allCategories;

        public CategorySelectionTree(Collection<Category> allCategories , Collection<string> selectedCategories)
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
                return _checkedCategories;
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

        /// <summary>
        /// Adds the ticked box's Label, which holds the category name. Categories with equal names
        /// cannot be told apart here.
        /// </summary>
        private void CheckBox_Checked(object sender , RoutedEventArgs e)
        {
            _checkedCategories.Add(((CheckBox)sender).Label);
        }

        /// <summary>
        /// Collection.Remove drops only the first matching name. When the name is absent it returns
        /// false without throwing.
        /// </summary>
        private void CheckBox_Unchecked(object sender , RoutedEventArgs e)
        {
            _checkedCategories.Remove(((CheckBox)sender).Label);
        }

        private void DisplayCategories()
        {
            List<TreeViewItem> items = _allCategories.Select(Construct).ToList();
            trvCategories.DataContext = items;
        }

        private TreeViewItem Construct(Category category)
        {
            TreeViewItem result = new TreeViewItem();

            CheckBox checkBox = new CheckBox();

            // The initial mark is set before the handlers are attached below. Otherwise setting
            // Value would raise Checked and add a name that is already in the list a second time.
            if (_checkedCategories.Contains(category.Name))
            {
                checkBox.Value = true;
            }
            checkBox.Label = category.Name;
            checkBox.Checked += new CheckBox.CheckedEvent(CheckBox_Checked);
            checkBox.Unchecked += new CheckBox.CheckedEvent(CheckBox_Unchecked);
            checkBox.ReadOnly = false;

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
