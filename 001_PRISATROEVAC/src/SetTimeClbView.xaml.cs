/*
 * Switches automatic time synchronisation with a check box and hides the Dameer picker while sync
 * is on. The flag is held both in Properties.Settings.Default.Time and in the
 * "Automaticsynchronization" entry of the opened exe configuration. Loading copies the setting
 * into that entry, and clicking the box updates both. The button parses the entry back into the
 * setting and saves it.
 */
using System.Configuration;
using System.Windows;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// SetTimeClbView.xaml 的交互逻辑
    /// </summary>
    public partial class SetTimeClbView
    {
        /// <summary>
        /// The "Automaticsynchronization" key must exist in the exe configuration: the settings
        /// indexer returns null for a missing key, so assigning Value would throw.
        /// </summary>
        Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        public SetTimeClbView()
        {
            InitializeComponent();
            Loaded += SetTimeClbView_Loaded;
        }

        private void SetTimeClbView_Loaded(object sender, RoutedEventArgs e)
        {
            // The entry gets "True" or "False" from bool.ToString, and bool.Parse accepts both
            // later.
            config.AppSettings.Settings["Automaticsynchronization"].Value = Properties.Settings.Default.Time.ToString();
            if (Properties.Settings.Default.Time)
            {
                this.dameer1.Visibility = Visibility.Collapsed;
                this.SystemTime1.IsChecked = true;
            }
            else
            {
                this.SystemTime1.IsChecked = false;
                this.dameer1.Visibility = Visibility.Visible;
            }
        }

        private void SystemTime1_Click(object sender, RoutedEventArgs e)
        {
            // The state after the click decides the mode: checked hides the picker and records
            // true, unchecked shows it and records false.
            if (this.SystemTime1.IsChecked.Value)
            {
                this.dameer1.Visibility = Visibility.Collapsed;
                config.AppSettings.Settings["Automaticsynchronization"].Value = "true";
                Properties.Settings.Default.Time = true;
            }
            else
            {
                this.dameer1.Visibility = Visibility.Visible;
                config.AppSettings.Settings["Automaticsynchronization"].Value = "false";
                Properties.Settings.Default.Time = false;
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // bool.Parse ignores case, so "true" from the click handler and "True" from loading
            // both parse.
            Properties.Settings.Default.Time = bool.Parse(config.AppSettings.Settings["Automaticsynchronization"].Value);
            Properties.Settings.Default.Save();
        }
    }
}
