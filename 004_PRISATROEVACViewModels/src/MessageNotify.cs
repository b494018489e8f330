/*
 * Shows a message box with the text of the application resource keyed by ms, or ms itself when
 * that text is empty.
 */
using System.Windows;

namespace PRISATRO.EVAC.ViewModels
{
    public class MessageNotify
    {
        public static MessageBoxResult MessageShow(string ms)
        {
            string msg = Application.Current.FindResource(ms).ToString();
            if (string.IsNullOrEmpty(msg))
                msg = ms;

            return MessageBox.Show(msg);
        }
    }
}
