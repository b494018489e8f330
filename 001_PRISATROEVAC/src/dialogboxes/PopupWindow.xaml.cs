/*
 * Code-behind of a window whose constructor only loads its XAML; it has no handlers.
 */
using System.Windows;

namespace PRISATRO.EVAC.dialogboxes
{
    /// <summary>
    /// 主机离线提示
    /// </summary>
    public partial class PopupWindow : Window
    {
        public PopupWindow()
        {
            InitializeComponent();
        }
    }
}
