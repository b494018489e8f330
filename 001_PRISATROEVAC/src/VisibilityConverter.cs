/*
 * Maps a bool binding to visibility in reverse: true gives Hidden, so the element keeps its layout
 * space, and false gives Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PRISATRO.EVAC
{
    public class VisibilityConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a bool makes the cast throw.
            return (bool)value ? Visibility.Hidden : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
