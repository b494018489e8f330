/*
 * Hosts a single equipment list grid; the constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// SetFriUpdateView.xaml 的交互逻辑
    /// </summary>
    public partial class SetFriUpdateView:UserControl
    {
        public SetFriUpdateView()
        {
            InitializeComponent();
        }
    }
}
