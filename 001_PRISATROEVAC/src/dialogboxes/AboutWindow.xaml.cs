/*
 * Fills an about dialog with the product name and version read from the running assembly's
 * metadata, and closes it on OK.
 */
using System.Reflection;
using System.Windows;

namespace PRISATRO.EVAC.dialogboxes
{
    /// <summary>
    /// 关于：产品名称和程序集版本
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            var assembly = Assembly.GetExecutingAssembly();
            product.Text = assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
            // The version comes from the assembly name and is shown as dotted numbers by
            // Version.ToString.
            version.Text = assembly.GetName().Version.ToString();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
