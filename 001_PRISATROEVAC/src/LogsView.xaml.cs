/*
 * Shows system log records in a grid whose rows are coloured by event kind. When a column header
 * is clicked, the grid resets the sort arrow on a related column. The kind strings and header
 * texts are matched against both Chinese and English labels, so the screen behaves the same under
 * either language resource.
 */
namespace PRISATRO.EVAC
{
    using PRISATRO.EVAC.Client;
    using PRISATRO.EVAC.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for LogsView.xaml
    /// </summary>
    public partial class LogsView : UserControl
    {
        public LogsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 查询全部日志：读取日志总数，再逐页读取每条记录
        /// </summary>
        private async void searchall_Click(object sender, RoutedEventArgs e)
        {
            const short page = 10;
            var rows = new List<SystemLogModel>();
            try
            {
                int total = await EvacClient.Default.GetLogTotal();
                for (short start = 0; start < total; start += page)
                {
                    foreach (var log in await EvacClient.Default.GetLogs(start, page))
                    {
                        rows.Add(new SystemLogModel
                        {
                            Index = rows.Count + 1,
                            ID = log.DeviceIndex,
                            Device = DeviceName(log.DeviceIndex),
                            Time = log.Date,
                            Kind = Application.Current.FindResource(log.Kind.ToString()).ToString(),
                        });
                    }
                }
            }
            catch (TimeoutException)
            {
                MessageNotify.MessageShow("Note6");
            }
            this.dataGridEquimList.ItemsSource = rows;
        }

        /// <summary>
        /// Device 0 is the host, 1-20 the routers and 32 up the microphones, named as App names them.
        /// </summary>
        private static string DeviceName(byte index)
        {
            if (index == 0)
            {
                return Application.Current.FindResource("Host").ToString();
            }
            if (index <= 20)
            {
                return Application.Current.FindResource("Router") + " " + index;
            }
            return Application.Current.FindResource("Mic") + " " + (index - 31);
        }

        /// <summary>
        /// 操作后记录排序规则
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridEquimList_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // The column positions are fixed: by default column 3 gets the arrow, the "Logtype"
            // header maps to column 4, and the "ID" header maps to column 1, so reordering the
            // grid's columns breaks this mapping.
            int index = 3;
            // Headers are compared with the current localized resource text, not fixed strings, so
            // the match follows the active language.
            if (e.Column.Header.ToString() == Application.Current.FindResource("Logtype").ToString())
            {
                index = 4;
            }
            else if (e.Column.Header.ToString() == Application.Current.FindResource("ID").ToString())
            {
                index = 1;
            }
            // Only the sort arrow of the chosen column is set here; the event is not marked
            // handled, so the grid still performs its own sort on the clicked column.
            this.dataGridEquimList.Columns[index].SortDirection = ListSortDirection.Descending;
        }

        /// <summary>
        /// 不同类型的内容有不同的颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridEquimList_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            var row = e.Row;
            var systemLogModel = e.Row.Item as SystemLogModel;
            // White is the fallback for items that are not SystemLogModel and for any kind not
            // listed below.
            SolidColorBrush background = Brushes.White;
            if (systemLogModel != null)
                switch (systemLogModel.Kind)
                {
                    // Each case lists the Chinese label and the English label of the same kind, so
                    // either language gets the same colour; for example "火警" and "FireAlarm" both
                    // give LightCoral.
                    case "Online":
                    case "在线":
                        background = Brushes.LightGreen;
                        break;

                    case "离线":
                    case "Offline":
                        background = Brushes.LightBlue;
                        break;

                    case "火警":
                    case "FireAlarm":
                        background = Brushes.LightCoral;
                        break;

                    case "线路故障":
                    case "LineFault":
                        background = Brushes.LightGoldenrodYellow;
                        break;

                    case "主功放故障":
                    case "MainAmplifierFault":
                        background = Brushes.LightPink;
                        break;

                    case "备用功放故障":
                    case "SpareAmplifierFault":
                        background = Brushes.LightYellow;
                        break;

                    case "DC电源故障":
                    case "DcPowerFault":
                        background = Brushes.LightSkyBlue;
                        break;

                    case "AC电源故障":
                    case "AcPowerFault":
                        background = Brushes.LightCyan;
                        break;

                    case "SD卡故障":
                    case "SdcardFault":
                        background = Brushes.LightSeaGreen;
                        break;

                    case "Ptt故障":
                    case "PttFault":
                        background = Brushes.LightSteelBlue;
                        break;

                    case "远程麦克风故障":
                    case "RemoteMicFault":
                        background = Brushes.LightGray;
                        break;
                }
            // The background is set on every call, white included, because the DataGrid reuses row
            // containers, and a reused row would otherwise keep the colour of the record it showed
            // before.
            row.Background = background;
        }
    }
}
