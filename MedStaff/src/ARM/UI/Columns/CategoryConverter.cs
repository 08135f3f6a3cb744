/*
 * A WPF value converter whose Convert ignores the bound value, target type, parameter and culture
 * and returns the same string for every input.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;

namespace MedStaff.ARM.UI.Columns
{
    public class CategoryConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "123";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
