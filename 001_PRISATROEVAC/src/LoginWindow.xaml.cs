using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using PRISATRO.EVAC.Client.Protocol.Settings;
using PRISATRO.EVAC.ViewModels;
using PRISATRO.EVAC.Client;
using PRISATRO.EVAC.Client.Protocol;
using PRISATRO.EVAC.Client.Protocol.ReportDatas;
using PRISATRO.EVAC.dialogboxes;
using log4net.Repository.Hierarchy;
using Loya.Dameer;
using NLog;
using NLog.Config;
using NLog.Targets;
using NLog.Layouts;


namespace PRISATRO.EVAC
{
	public partial class LoginWindow : Window
	{
        private static bool isFirstInit = true;
        private bool btnclicked = false;

        public LoginWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            App.ChangeLanguage(PRISATRO.EVAC.Properties.Settings.Default.Langues);
            App.MainWindowVM.HostOffLineEvent += App.HostOffLineEvent;
            App.SystemConfigVM.GlobalParameterChange += App.GlobalParameterChange;
            App.SystemConfigVM.AlarmExecutionChange += App.AlarmExecutionChange;
            App.SystemConfigVM.GroupConfigurationChange += App.GroupConfigurationChange;
            App.SystemConfigVM.GroupZoneConfigurationChange += App.GroupZoneConfigurationChange;
            App.SystemConfigVM.AudioPriorityChange += App.AudioPriorityChange;
            EvacClient.Default.ReportEmergency += App.Default_ReportEmergency;
            EvacClient.Default.ReportDeviceState += App.Default_ReportDeviceState;
            EvacClient.Default.ReportDeviceOffline += App.Default_ReportDeviceOffline;
            ShowUserInfo();
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
        }

        public void ShowUserInfo()
        {
            this.textBox1.Text = PRISATRO.EVAC.Properties.Settings.Default.Server;
            if (PRISATRO.EVAC.Properties.Settings.Default.Remember)
            {
                this.CheckBox.IsChecked = true;
                this.passwordBox.Password = PRISATRO.EVAC.Properties.Settings.Default.Password;
                return;
            }
            this.CheckBox.IsChecked = false;
            this.passwordBox.Password = string.Empty;
        }

        private void RememberMe()
        {
            PRISATRO.EVAC.Properties.Settings.Default.Server = this.textBox1.Text;
            PRISATRO.EVAC.Properties.Settings.Default.Password = this.passwordBox.Password;
            if (this.CheckBox.IsChecked == true)
            {
                PRISATRO.EVAC.Properties.Settings.Default.Remember = true;
                PRISATRO.EVAC.Properties.Settings.Default.Save();
                return;
            }
            PRISATRO.EVAC.Properties.Settings.Default.Remember = false;
            PRISATRO.EVAC.Properties.Settings.Default.Save();
        }

        private async void button_Click(object sender, RoutedEventArgs e)
        {
            if (this.btnclicked)
            {
                return;
            }
            string userName = this.textBox.Text;
            string passWord = this.passwordBox.Password;
            string hostIP = this.textBox1.Text;
            if (userName == "" || passWord == "" || hostIP == "")
            {
                MessageNotify.MessageShow("Note2");
                return;
            }
            if (!string.IsNullOrWhiteSpace(hostIP))
            {
                const string matchIP = "^(\\d{1,2}|1\\d\\d|2[0-4]\\d|25[0-5])\\.(\\d{1,2}|1\\d\\d|2[0-4]\\d|25[0-5])\\.(\\d{1,2}|1\\d\\d|2[0-4]\\d|25[0-5])\\.(\\d{1,2}|1\\d\\d|2[0-4]\\d|25[0-5])$";
                if (!Regex.IsMatch(hostIP, matchIP))
                {
                    MessageNotify.MessageShow("Note3");
                    return;
                }
            }
            if (hostIP == "127.0.0.1")
            {
                MessageNotify.MessageShow("Note6");
                return;
            }
            if (PRISATRO.EVAC.Properties.Settings.Default.Password == passWord && PRISATRO.EVAC.Properties.Settings.Default.UserName == userName)
            {
                this.btnclicked = true;
                this.btnLogin.Content = Application.Current.FindResource("Note4");
                PRISATRO.EVAC.Client.EvacClient.Default.Connect(hostIP, 1800);
                PRISATRO.EVAC.Client.EvacClient.Default.TimeoutCount = 5U;
                RememberMe();
                await GetHostOnline();
            }
            else
            {
                MessageNotify.MessageShow("Note5");
                this.textBox.Focusable = true;
                this.btnclicked = false;
            }

            LogHelper.MyLog.Error("123");
        }

        public async Task GetHostOnline()
        {
            try
            {
                if (await PRISATRO.EVAC.Client.EvacClient.Default.GetHostOnlineAsync())
                {
                    PRISATRO.EVAC.Client.EvacClient.SetSystemType();
                    App.ConHostStateVM.SetSystem();
                    try
                    {
                        IPAddressSettings result = await PRISATRO.EVAC.Client.EvacClient.Default.GetIPAddressSettingsAsync();
                        App.SystemConfigVM.SystemSettingInfo.Subnetmask = result.SubnetMask[0] + "." + result.SubnetMask[1] + "." + result.SubnetMask[2] + "." + result.SubnetMask[3];
                        App.SystemConfigVM.SystemSettingInfo.Gateway = result.Gateway[0] + "." + result.Gateway[1] + "." + result.Gateway[2] + "." + result.Gateway[3];
                    }
                    catch (AggregateException ex)
                    {
                        throw ex.InnerException;
                    }

                    PRISATRO.EVAC.Properties.Settings.Default.Password = this.passwordBox.Password.Trim();
                    PRISATRO.EVAC.Properties.Settings.Default.Server = this.textBox1.Text.Trim();
                    PRISATRO.EVAC.Properties.Settings.Default.Save();
                    App.MainWindowVM.HostState = true;
                    App.Home.Show();
                    App.SystemConfigVM.SystemSettingInfo.IP = this.textBox1.Text;
                    base.Close();
                    App.MainWindowVM.CurConnectIP = this.textBox1.Text;
                    await Task.Factory.StartNew(delegate ()
                    {
                        App.MainWindowVM.CheckOnline();
                    });
                    await App.GetData();
                }
                else
                {
                    MessageNotify.MessageShow("Note6");
                    this.btnclicked = false;
                    this.btnLogin.Content = Application.Current.FindResource("Login").ToString();
                }
            }
            catch (TimeoutException)
            {
                MessageNotify.MessageShow("Note6");
                this.btnclicked = false;
                this.btnLogin.Content = Application.Current.FindResource("Login").ToString();
            }
            catch (Exception ex2)
            {
                MessageBox.Show(ex2.Message);
                this.btnclicked = false;
                this.btnLogin.Content = Application.Current.FindResource("Login").ToString();
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.DragMove();
        }

        private void btnLoginClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
            Environment.Exit(Environment.ExitCode);
        }

        public static void InitPriority(int count)
        {
            if (LoginWindow.isFirstInit)
            {
                PriorityViewModel item = new PriorityViewModel
                {
                    Name = Application.Current.FindResource("PTT").ToString(),
                    Priority = 1
                };
                App.SystemConfigVM.PriorityInfo_GD.Add(item);
                App.SystemConfigVM.PriorityInfo.Add(item);
                item = new PriorityViewModel
                {
                    Name = Application.Current.FindResource("EVAC").ToString(),
                    Priority = 2
                };
                App.SystemConfigVM.PriorityInfo_GD.Add(item);
                App.SystemConfigVM.PriorityInfo.Add(item);
                item = new PriorityViewModel
                {
                    Name = Application.Current.FindResource("HOST_LINE3").ToString(),
                    Priority = 3
                };
                App.SystemConfigVM.PriorityInfo_GD.Add(item);
                App.SystemConfigVM.PriorityInfo.Add(item);
                item = new PriorityViewModel
                {
                    Name = Application.Current.FindResource("ALERT").ToString(),
                    Priority = 4
                };
                App.SystemConfigVM.PriorityInfo_GD.Add(item);
                App.SystemConfigVM.PriorityInfo.Add(item);
                for (int i = 1; i < count + 1; i++)
                {
                    item = new PriorityViewModel
                    {
                        Name = Application.Current.FindResource("Mic").ToString() + " " + i.ToString("00"),
                        Priority = (byte)i
                    };
                    App.SystemConfigVM.PriorityInfo.Add(item);
                }
                for (int i = 0; i < 20; i++)
                {
                    HostZoneEnableModel v = new HostZoneEnableModel
                    {
                        hostName = Application.Current.FindResource("Host").ToString() + " " + (i + 1).ToString("00"),
                        SpareArmplifter = true,
                        ZonesEnable1 = true,
                        ZonesEnable2 = true,
                        ZonesEnable3 = true,
                        ZonesEnable4 = true,
                        ZonesEnable5 = true,
                        ZonesEnable6 = true,
                        ZonesEnable7 = true,
                        ZonesEnable8 = true,
                        SelectAll = true
                    };
                    App.SystemConfigVM.HostZoneEnableInfoBack.Add(v);
                }
                LoginWindow.isFirstInit = false;
            }
        }

        private void passwordBox_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || (e.Key >= Key.A && e.Key <= Key.Z) || e.Key == Key.Tab)
            {
                e.Handled = false;
                return;
            }
            if (e.Key == Key.Tab || (((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.A && e.Key <= Key.Z)) && e.KeyboardDevice.Modifiers != ModifierKeys.Shift))
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }

        private void passwordBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (PRISATRO.EVAC.Properties.Settings.Default.Langues != button.Content.ToString())
            {
                PRISATRO.EVAC.Properties.Settings.Default.Langues = button.Content.ToString();
                PRISATRO.EVAC.Properties.Settings.Default.Save();
                App.ChangeLanguage(PRISATRO.EVAC.Properties.Settings.Default.Langues);
            }
            this.btnLogin.IsDefault = true;
            this.btnLogin.Focus();
        }

        private void btnSettings_Click_1(object sender, RoutedEventArgs e)
        {
            this.popup1.IsOpen = true;
        }
    }

    public partial class MainWindow : Window
	{
        private int popupHold;
        private static PopupWindow popup = new PopupWindow();
        private bool open;
        private Thread workerThread;
        private DispatcherTimer ShowTimer;
        private System.Threading.Timer timer;
        private bool maximized;
        private Rect old_rect;

        public MainWindow()
        {
            InitializeComponent();
            this.InitialTime();
            new Thread(delegate ()
            {
                for (; ; )
                {
                    Thread.Sleep(1000);
                    if (!App.MainWindowVM.HostState)
                    {
                        base.Dispatcher.Invoke(delegate ()
                        {
                            if (!this.open)
                            {
                                popup = new PopupWindow();
                                popup.Owner = this;
                                popup.Height = base.Height;
                                popup.Width = base.Width;
                                popup.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                popup.Show();
                                this.open = true;
                            }
                        });
                    }
                    else if (this.open && this.popupHold == 0)
                    {
                        base.Dispatcher.Invoke(delegate ()
                        {
                            popup.Close();
                            this.open = false;
                        });
                    }
                }
            })
            {
                IsBackground = true
            }.Start();
        }

        private void InitialTime()
        {
            this.timer = new System.Threading.Timer(delegate (object x)
            {
                this.NowTime.Dispatcher.Invoke(() => this.NowTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }, null, 0, 1000);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.frame.Content = App.ConStatusView;
            App.SystemConfigVM.LanguageChange += this.LanguageHadndle;
        }

        private void ButtonMore_Click(object sender, RoutedEventArgs e)
        {
        }

        private void ButtonMin_Click(object sender, RoutedEventArgs e)
        {
            base.WindowState = WindowState.Minimized;
        }

        private void ButtonMax_Click(object sender, RoutedEventArgs e)
        {
            if (this.maximized)
            {
                this.maximized = false;
                base.Height = this.old_rect.Height;
                base.Width = this.old_rect.Width;
                base.Left = this.old_rect.Left;
                base.Top = this.old_rect.Top;
                return;
            }
            this.maximized = true;
            this.old_rect.Height = base.Height;
            this.old_rect.Width = base.Width;
            this.old_rect.X = base.Left;
            this.old_rect.Y = base.Top;
            base.Left = 0.0;
            base.Top = 0.0;
            base.Height = SystemParameters.WorkArea.Height;
            base.Width = SystemParameters.WorkArea.Width;
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            CloseConfirmWindow closeConfirmWindow = new CloseConfirmWindow();
            closeConfirmWindow.Owner = this;
            closeConfirmWindow.Height = base.Height;
            closeConfirmWindow.Width = base.Width;
            closeConfirmWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (closeConfirmWindow.ShowDialog() == true)
            {
                if (this.timer != null)
                {
                    this.timer.Dispose();
                }
                Application.Current.Shutdown();
                Environment.Exit(0);
            }
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.DragMove();
        }

        private void buttonEmg_Click(object sender, RoutedEventArgs e)
        {
            PRISATRO.EVAC.Client.ReportEventArgs<Emergency> reportEventArgs = new PRISATRO.EVAC.Client.ReportEventArgs<Emergency>();
            reportEventArgs.Data = new Emergency();
            reportEventArgs.Data.DeviceIndex = 1;
            reportEventArgs.Data.Mode = TriggerMode.Manual;
            for (int i = 0; i < 8; i++)
            {
                reportEventArgs.Data.Inputs[i] = InputState.Trigger;
                reportEventArgs.Data.Outputs[i] = true;
            }
            App.Default_ReportEmergency(null, reportEventArgs);
        }

        private void buttonState_Click(object sender, RoutedEventArgs e)
        {
            PRISATRO.EVAC.Client.ReportEventArgs<DeviceState> reportEventArgs = new PRISATRO.EVAC.Client.ReportEventArgs<DeviceState>();
            reportEventArgs.Data = new DeviceState();
            reportEventArgs.Data.Kind = DeviceKind.Host;
            reportEventArgs.Data.DeviceIndex = 0;
            HostState hostState = new HostState();
            reportEventArgs.Data.Payload = hostState;
            for (int i = 0; i < 8; i++)
            {
                hostState.Zones[i].LineA = LineState.Normal;
                hostState.Zones[i].LineB = LineState.Normal;
            }
            App.Default_ReportDeviceState(null, reportEventArgs);
        }

        private void ChangePassword_Click(object sender, RoutedEventArgs e)
        {
            ChangePassword changePassword = new ChangePassword();
            changePassword.Owner = this;
            changePassword.Height = base.Height;
            changePassword.Width = base.Width;
            changePassword.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            changePassword.ShowDialog();
        }

        private void AboutWindow_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow aboutWindow = new AboutWindow();
            aboutWindow.Owner = this;
            aboutWindow.Height = base.Height;
            aboutWindow.Width = base.Width;
            aboutWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            aboutWindow.ShowDialog();
        }

        private void RestartSys_Click(object sender, RoutedEventArgs e)
        {
            CloseConfirmWindow closeConfirmWindow = new CloseConfirmWindow();
            closeConfirmWindow.Owner = this;
            closeConfirmWindow.Height = base.Height;
            closeConfirmWindow.Width = base.Width;
            closeConfirmWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (closeConfirmWindow.ShowDialog() == true)
            {
                base.Close();
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (PRISATRO.EVAC.Properties.Settings.Default.Langues != menuItem.Header.ToString())
            {
                PRISATRO.EVAC.Properties.Settings.Default.Langues = menuItem.Header.ToString();
                PRISATRO.EVAC.Properties.Settings.Default.Save();
                App.ChangeLanguage(PRISATRO.EVAC.Properties.Settings.Default.Langues);
                if (MessageBox.Show("切换语言后，窗体需重启，是否重启软件？", "注意", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                {
                    // As in LanguageHadndle: the new process starts before closing ends this one.
                    Process.Start(Assembly.GetExecutingAssembly().Location);
                    base.Close();
                }
            }
        }

        private void LanguageHadndle(string s)
        {
            if (PRISATRO.EVAC.Properties.Settings.Default.Langues != s)
            {
                PRISATRO.EVAC.Properties.Settings.Default.Langues = s;
                PRISATRO.EVAC.Properties.Settings.Default.Save();
                App.ChangeLanguage(PRISATRO.EVAC.Properties.Settings.Default.Langues);
                if (MessageBox.Show(Application.Current.FindResource("languagenote").ToString(), Application.Current.FindResource("Attention").ToString(), MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                {
                    // Closing ends the process (MainWindow_Closed), so the new one starts first;
                    // App.OnStartup's pause lets this one end before its single-instance check.
                    string location = Assembly.GetExecutingAssembly().Location;
                    Process.Start(location);
                    base.Close();
                }
            }
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            StackPanel panel = (sender as ContentControl).Content as StackPanel;
            string imageSource = (panel.Children[0] as System.Windows.Controls.Image).Source.ToString();
            string page = imageSource.Split('/').Last().Split('.').First();
            if (page == "system")
            {
                this.frame.Navigate(App.SysConfigureView);
            }
            else if (page == "status")
            {
                this.frame.Navigate(App.ConStatusView);
            }
            else if (page == "log")
            {
                this.frame.Navigate(App.LogsView);
            }
            else if (page == "settings")
            {
                this.frame.Navigate(App.SettingsView);
            }
        }

        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            Process.Start("Explorer.exe", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "doc"));
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            this.timer.Dispose();
            Environment.Exit(0);
        }
    }
}

namespace PRISATRO.EVAC.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (Resources.resourceMan == null)
                {
                    Resources.resourceMan = new ResourceManager("PRISATRO.EVAC.Properties.Resources", typeof(Resources).Assembly);
                }
                return Resources.resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return Resources.resourceCulture;
            }
            set
            {
                Resources.resourceCulture = value;
            }
        }
    }
}
