/*
 * Code-behind for the group screen. It turns list selection changes into the view model's select
 * and unselect commands, and reinitializes the data grid once the control has loaded. A button
 * handler steps one zone through states 0 to 3 and flips the global emergency and fault flags.
 */
using System.Windows;
using System.Windows.Controls;
using PRISATRO.EVAC.Client.Protocol;
using PRISATRO.EVAC.ViewModels;

namespace PRISATRO.EVAC
{
	/// <summary>
	/// SystemView.xaml 的交互逻辑
	/// </summary>
	public partial class SystemView : UserControl
	{
		int count = 0;
		/// <summary>
		/// 构造函数.
		/// </summary>
		public SystemView()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Usercontrol 加载完成.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			BindingSelectedCellsAgain();
		}
		/// <summary>
		/// 重新初始化DataGrid.
		/// </summary>
		private void BindingSelectedCellsAgain()
		{
			CondataGrid.BeginInit();
			CondataGrid.EndInit();
		}

		/// <summary>
		/// 组列表按下选择发生变化.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var vm = DataContext as SystemViewModel;
			// Each added item is selected and each removed item is unselected, one at a time. The
			// DataContext must be a SystemViewModel.
			foreach (var t in e.AddedItems)
			{
				vm.SelectGroupCommand.Execute(t);
			}
			foreach (var t in e.RemovedItems)
			{
				vm.UnselectGroupCommand.Execute(t);
			}
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			if (count >= 4)
			{
				count = 0;
			}
			// Requires Hosts to hold at least two entries. Count is cast straight to LineState and
			// then advanced, so after 3 the next click starts again at 0.
			App.SystemVM.Hosts[1].Zone1.State=(LineState?)count;
			count += 1;
			App.SystemVM.IsEmergency = !App.SystemVM.IsEmergency;
			App.SystemVM.IsFault = !App.SystemVM.IsFault;
		}

	}
}
