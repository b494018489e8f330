/*
 * A WPF user control that, once loaded, wraps its emMicState element in an empty BeginInit/EndInit
 * pair.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRISATRO.EVAC
{
    public partial class EmMicStateView : UserControl
    {
        public EmMicStateView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            BindingSelectedCellsAgain();
        }

        private void BindingSelectedCellsAgain()
        {
            // EndInit must follow BeginInit, closing the block it opens.
            emMicState.BeginInit();
            emMicState.EndInit();
        }
    }
}
