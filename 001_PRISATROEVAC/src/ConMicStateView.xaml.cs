/*
 * Code-behind of a WPF user control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// 监控远程话筒状态界面
    /// </summary>
    public partial class ConMicStateView : UserControl
    {
        public ConMicStateView()
        {
            InitializeComponent();
        }
    }
}
