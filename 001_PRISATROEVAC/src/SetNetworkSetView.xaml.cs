/*
 * Limits the three address boxes to digits and dots, in groups of at most three digits. KeyDown
 * lets digits from either keypad row and the dot through and tracks two counts. One is the digits
 * of the group before the caret plus any being typed. The other is the dots already in the text plus
 * any being typed. PreviewKeyDown fires first and resets the digit count on Backspace or Delete. The
 * counters are fields shared by all three boxes, so KeyDown takes both from the box's own text.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// SetNetworkSetView.xaml 的交互逻辑
    /// </summary>
    public partial class SetNetworkSetView : UserControl
    {
        /// <summary>
        /// Digits of the current group before the caret, plus the one being typed. With 1, 2, 3
        /// there, a fourth digit makes 4, which is over 3, so it is swallowed.
        /// </summary>
        private uint inputCounts;
        private int backCounts;
        private int decialCounts;
        public SetNetworkSetView()
        {
            InitializeComponent();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            var number = (sender as TextBox).Text.Split('.');
            // Dots already present: "192.168.1" splits into three parts, giving 2. A typed dot
            // raises this to 3 and is allowed, and another dot would make 4 and is blocked.
            decialCounts = number.Length - 1;
            inputCounts = (uint)(sender as TextBox).Text.Substring(0, (sender as TextBox).SelectionStart).Split('.').Last().Length;
            if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 ||
                e.Key==Key.Decimal)
            {
                inputCounts++;
                if (e.Key == Key.Decimal)
                {
                    inputCounts = 0;
                    decialCounts++;
                }
                if (inputCounts>3||decialCounts>3)
                {
                    e.Handled = true;
                    return;
                }
                e.Handled = false;                
                return;
            }
            // Top-row digits and the period count only without Shift, since shifted they produce
            // symbols.
            if ((e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key== Key.OemPeriod)&&e.KeyboardDevice.Modifiers!=ModifierKeys.Shift)
            {
                inputCounts++;
                if (e.Key == Key.OemPeriod)
                {
                    inputCounts = 0;
                    decialCounts++;
                }
                if (inputCounts > 3 || decialCounts > 3)
                {
                    e.Handled = true;
                    return;
                }
                e.Handled = false;
                return;
            }
            // Any other key reaching here is marked handled, so it inserts nothing.
            e.Handled = true;
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                backCounts++;
                // The next KeyDown counts the group again from the text, so deleted digits can be
                // typed again.
                inputCounts = 0;
                Console.WriteLine("backspace:i={0},backcounts={1} decialCount={2}",inputCounts.ToString(),backCounts,decialCounts);
                e.Handled = false;
            }
        }
    }
}
