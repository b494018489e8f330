/*
 * Shows broadcast groups beside their zones: building the control triggers
 * App.GroupConfigurationChange, and each group row newly selected in SysGroupName is passed to the
 * view model's SelectGroupCommand so that it can update the zone grid.
 */
namespace PRISATRO.EVAC
{
    using PRISATRO.EVAC.ViewModels;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SysGroupView.xaml
    /// </summary>
    public partial class SysGroupView : UserControl
    {
        public SysGroupView()
        {
            this.InitializeComponent();
            App.GroupConfigurationChange();//系统配置
        }

        private void SysGroupName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An emptied selection is forced back to the first row, so a group always stays chosen
            // while rows exist.
            if (SysGroupName.SelectedIndex == -1)
            {
                SysGroupName.SelectedIndex = 0;
            }
            // The DataContext must be a SystemConfigViewModel, or this is null when items are
            // added.
            var itemModel = DataContext as SystemConfigViewModel;
            // Only newly added rows run the command; deselected rows in RemovedItems are ignored.
            foreach (var model in e.AddedItems)
            {
                itemModel.SelectGroupCommand.Execute(model);
            }
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            SysGroupZone.BeginInit();
            SysGroupZone.EndInit();
        }

    }
}
