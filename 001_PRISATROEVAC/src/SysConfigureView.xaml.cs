/*
 * System configuration page: five radio buttons swap the ContentPresenter among the parameter,
 * fire mode, group, zone and audio priority pages taken from App. On load it restores the page for
 * the checked button, testing audio first, then fire, group and zone. Otherwise it shows the
 * parameter page.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// SysConfigureView.xaml 的交互逻辑
    /// </summary>
    public partial class SysConfigureView : UserControl
    {
        public SysConfigureView()
        {
            InitializeComponent();
        }

        private void sysParameter_Click(object sender, RoutedEventArgs e)
        {
            this.content.Content = App.SysParamterView;
        }

        private void sysFire_Click(object sender, RoutedEventArgs e)
        {
            this.content.Content = App.SysFireModeView;
        }

        private void sysGroup_Click(object sender, RoutedEventArgs e)
        {
            this.content.Content = App.SysGroupView;
        }

        private void sysAudio_Click(object sender, RoutedEventArgs e)
        {
            // The audio button leads to SysPriorityView, the page with the locked priority rows.
            this.content.Content = App.SysPriorityView;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!sysParameter.IsChecked.HasValue || !sysFire.IsChecked.HasValue
                 || !sysGroup.IsChecked.HasValue || !sysZone.IsChecked.HasValue
                  || !sysAudio.IsChecked.HasValue)
            {
                this.content.Content = App.SysParamterView;
            }
            // Audio is tested first, so a checked audio button shows the priority page whatever
            // the others hold. With none checked, the chain ends at the parameter page.
            if (sysAudio.IsChecked.Value)
            {
                this.content.Content = App.SysPriorityView;

            }
            else if (sysFire.IsChecked.Value)
            {
                this.content.Content = App.SysFireModeView;
            }
            else if (sysGroup.IsChecked.Value)
            {
                this.content.Content = App.SysGroupView;
            }
            else if (sysZone.IsChecked.Value)
            {
                this.content.Content = App.SysZoneView;
            }
            else
            {
                this.content.Content = App.SysParamterView;
            }
        }

        private void sysZone_Click(object sender, RoutedEventArgs e)
        {
            this.content.Content = App.SysZoneView;
        }
    }
}
