/*
 * Fills two priority grids from the shared App.SystemConfigVM collections each time the view
 * loads, and disables the first four rows of either grid as they are generated so those rows
 * cannot be edited. After binding, the first grid is initialised again so its selected cells
 * redraw with current content.
 */
using System.Windows;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// SysPriorityView.xaml 的交互逻辑
    /// </summary>
    public partial class SysPriorityView
    {
        public SysPriorityView()
        {
            InitializeComponent();
            Loaded += SysPriorityView_Loaded;
        }

        private void SysPriorityView_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting each source to null first makes the grid drop its rows, so assigning the
            // same collection again regenerates them and LoadingRow reapplies the row lock.
            this.dataGridPriority.ItemsSource = null;
            this.dataGridPriority1.ItemsSource = null;
            this.dataGridPriority1.ItemsSource = App.SystemConfigVM.PriorityInfo_GD;
            this.dataGridPriority.ItemsSource = App.SystemConfigVM.PriorityInfo;

            BindingSelectedCellsAgain();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            BindingSelectedCellsAgain();
        }

        /// <summary>
        /// 重新绑定使选中的cell内容刷新
        /// </summary>
        private void BindingSelectedCellsAgain()
        {
            dataGridPriority.BeginInit();
            dataGridPriority.EndInit();
        }

        private void dataGridPriority_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // The XAML wires both grids to this handler. Index 0 to 3 is disabled in each grid,
            // and index 4 onward stays enabled.
            if (e.Row.GetIndex() < 4)
            {
                e.Row.IsEnabled = false;
            }
        }
    }
}
