/*
 * A round check mark drawn as an ellipse: filled with a green radial gradient when on, transparent
 * when off. The state lives in a nullable bool that changes either through Value or through a left
 * click. Both paths repaint the ellipse and then raise Checked or Unchecked. Clicks only toggle
 * once ReadOnly has been set to false, because the editable flag starts out false.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ModularUIControls
{
    /// <summary>
    /// Interaction logic for CheckBox.xaml
    /// </summary>
    public partial class CheckBox : UserControl, IModularUIControl
    {
        bool _editable;
        bool? _value = false;

        public delegate void CheckedEvent(object sender, RoutedEventArgs e);

        public event CheckedEvent Unchecked;
        public event CheckedEvent Checked;

        public CheckBox()
        {
            Key = string.Empty;
            InitializeComponent();
        }

        /// <summary>
        /// Stored inverted in _editable, which the click handler reads directly.
        /// </summary>
        public bool ReadOnly
        {
            get { return !_editable; }
            set { _editable = !value; }
        }

        [TypeConverter(typeof( NullableBoolConverter))]
        public Object Value
        {
            get { return _value; }
            set
            {
                // A boxed bool passes this test. Null and values of any other type fail it, so
                // they leave the state and fill unchanged and raise no event.
                if (!(value is bool?))
                {
                    return;
                }

                _value = value as bool?;
                // The event fires on every assignment, even when the value does not change, so
                // setting true twice raises Checked twice.
                if (_value.HasValue && _value.Value)
                {
                    // for some reason, directly assigning this did not work.
                    GradientStopCollection grad = new GradientStopCollection();
                    grad.Add(new GradientStop(Colors.Green, 0));
                    grad.Add(new GradientStop(Colors.LightGreen, 1));
                    checkEllipse.Fill = new RadialGradientBrush(grad);
                    OnChecked();
                }
                else
                {
                    checkEllipse.Fill = Brushes.Transparent;
                    OnUnchecked();
                }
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
        /// Toggles the state. An editable box that is false becomes true, gets the gradient and
        /// raises Checked, and a true box goes the other way.
        /// </summary>
        private void UserControl_PreviewMouseLeftButtonDown(object sender , MouseButtonEventArgs e)
        {
            if (!_editable)
            {
                return;
            }
            
            if (!_value.HasValue)
            {
                return;
            }

            if (_value.Value)
            {
                _value = false;
                checkEllipse.Fill = Brushes.Transparent;
                OnUnchecked();

            }
            else
            {
                _value = true;
                
                // for some reason, directly assigning this did not work.
                GradientStopCollection grad = new GradientStopCollection();
                grad.Add(new GradientStop(Colors.Green, 0));
                grad.Add(new GradientStop(Colors.LightGreen, 1));
                checkEllipse.Fill = new RadialGradientBrush(grad);
                OnChecked();
            }
        }

        private void OnChecked()
        {
            if (Checked != null)
            {
                Checked.Invoke(this, new RoutedEventArgs());
            }
        }

        private void OnUnchecked()
        {
            if (Unchecked != null)
            {
                Unchecked.Invoke(this , new RoutedEventArgs());
            }
        }
    }
}
