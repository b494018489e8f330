/*
 * Two-button confirmation dialog; setting DialogResult in either handler closes a window shown
 * with ShowDialog and hands back the choice.
 */
using System.Windows;

namespace PRISATRO.EVAC.dialogboxes
{
    /// <summary>
    /// 关闭确认：确定返回 true，取消返回 false
    /// </summary>
    public partial class CloseConfirmWindow : Window
    {
        public CloseConfirmWindow()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
