/*
 * Code-behind of a WPF user control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// 火警模式界面
    /// </summary>
    public partial class SysFireModeView : UserControl
    {
        public SysFireModeView()
        {
            InitializeComponent();
        }
    }
}
