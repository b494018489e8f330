/*
 * Settings page whose left-hand radio buttons swap a ContentPresenter among pages supplied by App.
 * Each click shows its own page. On load, the page matching the checked button is shown again.
 * When time, network and language are all unchecked, it falls back to the system information page.
 */
using System.Windows;
using System.Windows.Controls;
using PRISATRO.EVAC.Client;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// SettingsView.xaml 的交互逻辑
    /// </summary>
    public partial class SettingsView : UserControl
    {
        public SettingsView()
        {
            InitializeComponent();
 
        }

        private void SetSystem_Click(object sender, RoutedEventArgs e)
        {
            this.content.Content = App.SetSysInfoView;
        }

        private void SetFirmUpdate_Click(object sender, RoutedEventArgs e)
        {
            this.content.Content = App.SetFriUpdateView;
        }

        private void SetTimeCal_Click(object sender, RoutedEventArgs e)
        {
            this.content.Content = App.SetTimeClbView;
        }

        private void SetNetworkSet_Click(object sender, RoutedEventArgs e)
        {
            this.content.Content = App.SetNetworkSetView;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The first checked button in the order time, network, language wins. SetSystem
            // checked or nothing checked both reach the else branch. IsChecked.Value throws if a
            // button has no check state.
            if (SetTimeCal.IsChecked.Value)
            {
                this.content.Content = App.SetTimeClbView;
            }
            else if (SetNetworkSet.IsChecked.Value)
            {
                this.content.Content = App.SetNetworkSetView;
            }
            else if (SetLanguage.IsChecked.Value)
            {
                this.content.Content = App.SetLanguage;
            }
            else
            {
                this.content.Content = App.SetSysInfoView;
            }
        }

        private void SetLanguage_Click(object sender, RoutedEventArgs e)
        {
            this.content.Content = App.SetLanguage;
        }
    }
}
