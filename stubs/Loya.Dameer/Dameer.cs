/*
 * STAND-IN for Loya.Dameer, a third-party WPF date-time picker that no package registry serves.
 * It is WPF's own DatePicker under the name the views use, so LogsView and SetTimeClbView build
 * and show a date picker.
 */
using System.Windows.Controls;

namespace Loya.Dameer
{
    public class Dameer : DatePicker
    {
    }
}
