/*
 * Switches the status area between the control, host and microphone views held by App, using three
 * radio buttons. Each click places its view in the content presenter, and on load the checked
 * button decides which view shows first.
 */
namespace PRISATRO.EVAC
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ConStatusView.xaml
    /// </summary>
    public partial class ConStatusView : UserControl
    {
        public ConStatusView()
        {
            this.InitializeComponent();
        }

        private void conControl_Click(object sender, RoutedEventArgs e)
        {
            content.Content = App.ConControlView;
        }

        private void conHost_Click(object sender, RoutedEventArgs e)
        {
            content.Content = App.ConHostStateView;
        }

        private void sysMic_Click(object sender, RoutedEventArgs e)
        {
            content.Content = App.ConMicStateView;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Host is tested before microphone, and control is the fallback when neither of them
            // is checked, including when no button is checked yet.
            if (conHost.IsChecked.Value)
            {
                content.Content = App.ConHostStateView;
            }
            else if (sysMic.IsChecked.Value)
            {
                content.Content = App.ConMicStateView;
            }
            else
            {
                content.Content = App.ConControlView;
            }
        }
    }
}
