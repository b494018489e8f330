/*
 * Code-behind of a WPF user control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// 监控主机状态界面
    /// </summary>
    public partial class ConHostStateView : UserControl
    {
        public ConHostStateView()
        {
            InitializeComponent();
        }
    }
}
