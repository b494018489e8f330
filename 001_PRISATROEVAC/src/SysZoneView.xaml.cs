/*
 * Code-behind for the zone configuration screen. Picking a row in the group grid runs the view
 * model's SelectGroupZoneCommand for that group. Loading the control or pressing the refresh
 * button reloads the group and zone configuration and reinitializes the zone grid. Refresh saves
 * the selected group index and restores it shortly after the reload, and that runs the command
 * again through the selection handler.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using PRISATRO.EVAC.ViewModels;

namespace PRISATRO.EVAC
{
	/// <summary>
	/// SysZoneView.xaml 的交互逻辑
	/// </summary>
	public partial class SysZoneView : UserControl
	{
		bool t = false;
		int lastGroupIndex;



		/// <summary>
		/// 构造函数
		/// </summary>
		public SysZoneView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Selection选择改变（只控制触发的次数）
		/// </summary>
		private void SelectChanged()
		{
			new Thread(() =>
				 {

					 Application.Current.Dispatcher.Invoke((Action)(() =>
					{
						SysGroupName.SelectionChanged -= SysGroupName_SelectionChanged;

						SysGroupName.SelectedIndex = lastGroupIndex;
						var vm = this.DataContext as SystemConfigViewModel;
						vm.SelectGroupZoneCommand.Execute(vm.SysGroupInfoNew[lastGroupIndex]);

						SysGroupName.SelectionChanged += SysGroupName_SelectionChanged;

					}));

				 }) { IsBackground = true }.Start();



		}


		int refreshIndex;
		/// <summary>
		///  数据选择发生变化
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void SysGroupName_SelectionChanged(object sender, SelectionChangedEventArgs args)
		{

			var vm = this.DataContext as SystemConfigViewModel;
			int index = SysGroupName.SelectedIndex;
			// An empty selection is replaced with row 0. Setting the index raises this handler
			// again, and that second call runs the command for row 0.
			if (index == -1)
			{

				SysGroupName.SelectedIndex = 0;
			}
			else if (index != 0 && !t)
			{

				lastGroupIndex = SysGroupName.SelectedIndex;
			}

			foreach (var addedItem in args.AddedItems)
			{
				vm.SelectGroupZoneCommand.Execute(addedItem);
			}
		}

		/// <summary>
		/// UserControl 加載完成
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{

			App.GroupZoneConfigurationChange();

			SysGroupZone.BeginInit();
			SysGroupZone.EndInit();

		}

		private void ButtonBase_Click(object sender, RoutedEventArgs e)
		{
			refreshIndex = SysGroupName.SelectedIndex;
			UserControl_Loaded(null, null);
			// The async lambda hands control back to Invoke at its first await. The index is
			// therefore restored as a later dispatcher step, after the reload has finished.
			this.Dispatcher.Invoke(async () =>
			{
				await Task.Delay(5);
				SysGroupName.SelectedIndex = refreshIndex;

			});
		}
	}
}
