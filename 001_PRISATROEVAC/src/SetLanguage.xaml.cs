/*
 * Code-behind of a WPF user control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// 语言设置界面
    /// </summary>
    public partial class SetLanguage : UserControl
    {
        public SetLanguage()
        {
            InitializeComponent();
        }
    }
}
