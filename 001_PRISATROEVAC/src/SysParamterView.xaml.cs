/*
 * Code-behind of a WPF user control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// 系统参数界面
    /// </summary>
    public partial class SysParamterView : UserControl
    {
        public SysParamterView()
        {
            InitializeComponent();
        }
    }
}
