/*
 * Code-behind of a WPF user control whose constructor only loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// 监控控制界面：显示 App.SystemView
    /// </summary>
    public partial class ConControlView : UserControl
    {
        public ConControlView()
        {
            InitializeComponent();
        }
    }
}
