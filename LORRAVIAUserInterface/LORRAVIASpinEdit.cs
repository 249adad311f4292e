/*
 * A TextBox that edits a double EditValue, a dependency property that binds two way by default.
 * Every value set is clamped into [MinValue, MaxValue] by CoerceEditValue, and each actual change
 * rewrites Text through OnEditValueChanged. Typed text is parsed only on Enter or loss of focus,
 * by CommitText, so text being typed is not yet the value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORRAVIA.UserInterface
{
    /// <summary>
    /// A numeric edit: EditValue is the number typed, kept between MinValue and MaxValue, and is
    /// taken from the text when Enter is pressed or the edit loses focus.
    /// </summary>
    public class LORRAVIASpinEdit : TextBox
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(nameof(EditValue), typeof(double), typeof(LORRAVIASpinEdit),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged, CoerceEditValue));

        /// <summary>
        /// The bounds start at decimal's extremes, about ±7.9e28 as doubles, so even an unbounded
        /// edit clamps beyond that.
        /// </summary>
        private decimal _minValue = decimal.MinValue;
        private decimal _maxValue = decimal.MaxValue;

        public double EditValue
        {
            get { return (double)GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public decimal MinValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                // Re-coerces the current value so that a narrowed bound applies at once: EditValue
                // 10 followed by MaxValue 5 makes it 5.
                CoerceValue(EditValueProperty);
            }
        }

        public decimal MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                CoerceValue(EditValueProperty);
            }
        }

        public LORRAVIASpinEdit()
        {
            // Shows the default 0, since the change callback does not run for a default value.
            Text = EditValue.ToString(CultureInfo.CurrentCulture);
        }

        private static object CoerceEditValue(DependencyObject d, object value)
        {
            LORRAVIASpinEdit edit = (LORRAVIASpinEdit)d;
            // With min 0 and max 100, -3 becomes 0 and 150 becomes 100.
            return Math.Min(Math.Max((double)value, (double)edit._minValue), (double)edit._maxValue);
        }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LORRAVIASpinEdit)d).Text = ((double)e.NewValue).ToString(CultureInfo.CurrentCulture);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                CommitText();
            }
            base.OnKeyDown(e);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            CommitText();
            base.OnLostKeyboardFocus(e);
        }

        /// <summary>
        /// Text that is not a number is replaced by the current value.
        /// </summary>
        private void CommitText()
        {
            double value;
            if (double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                EditValue = value;
            }
            // Text is always rewritten, because a clamp that leaves EditValue unchanged raises no
            // change callback: with max 100 and value 100, typing 150 shows "100" again, and
            // typing "abc" restores the stored value.
            Text = EditValue.ToString(CultureInfo.CurrentCulture);
        }
    }
}
