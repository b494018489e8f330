/*
 * Holds the system information text blocks and the import, save and delete-log buttons; the
 * constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace PRISATRO.EVAC
{
    /// <summary>
    /// SetSysInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class SetSysInfoView : UserControl
    {
        public SetSysInfoView()
        {
            InitializeComponent();
        }
    }
}
