/*
 * Shows a dialog whose fields come from the provider's new-category form description and passes
 * the entered values back to that provider to create the category. The constructor builds the
 * field column at once from GetNewCategoryForm. OK collects each control's Key/Value pair and
 * calls CreateCategory. It closes with DialogResult true only if that call returns without a
 * plugin exception; otherwise an error is shown and the dialog stays open. Cancel closes with
 * DialogResult false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using ModularUIControls;

using PluginBase;

namespace UniversalBlogManager
{
    /// <summary>
    /// Interaction logic for wNewCategory.xaml
    /// </summary>
    public partial class wNewCategory : Window
    {
        /// <summary>
        /// The caller's category provider, used both to describe the form and to create the
        /// category.
        /// </summary>
        private readonly ICategories _providerKernel;

        public wNewCategory(ICategories provider)
        {
            InitializeComponent();

            this._providerKernel = provider;

            this.ConstructColumn(this._providerKernel.GetNewCategoryForm());
        }

        private void ConstructColumn(IEnumerable<FormComponent> form)
        {
            this.spCategoryColumn.Children.Clear();

            foreach (var component in form)
            {
                IModularUIControl newControl = null;

                // Each component becomes the matching modular control; a type with no case leaves
                // newControl null, so that component is skipped while the rest of the form is
                // still built.
                switch (component.Type)
                {
                    case ControlType.TextBox:
                        newControl = new ModularUIControls.TextBox();
                        break;

                    case ControlType.PasswordBox:
                        newControl = new ModularUIControls.PasswordBox();
                        break;

                    case ControlType.CheckBox:
                        // CheckBoxes are made editable so the user can tick them in this form.
                        newControl = new ModularUIControls.CheckBox();

                        (newControl as ModularUIControls.CheckBox).ReadOnly = false;

                        break;

                    case ControlType.Label:
                        newControl = new ModularUIControls.TextBlock();
                        break;

                    case ControlType.MultilineLabel:
                        newControl = new ModularUIControls.MultilineLabel();
                        break;

                    case ControlType.MultilineTextBox:
                        newControl = new ModularUIControls.MultilineTextBox();
                        break;

                    case ControlType.LinkLabel:
                        newControl = new ModularUIControls.LinkLabel();
                        break;

                    case ControlType.SelectionBox:
                        newControl = new ModularUIControls.SelectionBox();
                        break;

                    case ControlType.DateSelector:
                        newControl = new ModularUIControls.DateSelector();
                        break;

                    case ControlType.TimeSelector:
                        newControl = new ModularUIControls.TimeSelector();
                        break;

                    case ControlType.IntegerBox:
                        newControl = new ModularUIControls.IntegerBox();
                        break;
                }

                if (newControl != null)
                {
                    // Key names the value when OK collects it; the width is then set to NaN, WPF's
                    // automatic size, so the control fits the column.
                    newControl.Label = component.Label;
                    newControl.Value = component.Value;
                    newControl.Key = component.Key;
                    
                    ((UserControl)newControl).Width = Double.NaN;

                    this.spCategoryColumn.Children.Add((UserControl)newControl);
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each child is read as IModularUIControl, labels included, and keys must be
                // distinct for ToDictionary.
                var routedValues = (from IModularUIControl control in this.spCategoryColumn.Children
                                    select new { control.Key, control.Value }).ToDictionary(t => t.Key, t => t.Value);

                // DialogResult is set only after CreateCategory returns, so a failure keeps the
                // dialog open with the user's input.
                this._providerKernel.CreateCategory(routedValues);

                this.DialogResult = true;
                this.Close();
            }
            catch (UserFriendlyException ex)
            {
                // Messages written by the plugin are shown as they are.
                CustomMessageBox.Show(ex.Message, buttons: MessageBoxButton.OK, image: MessageBoxImage.Hand, owner: this);
            }
            catch (InternalException ex)
            {
                // In debug mode the full exception goes to a debug window owned by this dialog
                // instead of the generic message.
                if (!Globals.DebugMode)
                {
                    MessageBox.Show("An unhandled exception occured in the plugin. If the problem persists, contact the author of the plugin.", "Unhandled exception", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    wDebugInfo diag = new wDebugInfo(ex);
                    diag.Owner = this;
                    diag.ShowDialog();
                }
            }
        }
    }
}
