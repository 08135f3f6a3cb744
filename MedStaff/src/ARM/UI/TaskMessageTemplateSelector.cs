/*
 * Picks a DataTemplate for a TaskMessageMode value from four settable template properties. Other
 * items, and modes outside the four cases, fall back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace MedStaff.ARM.UI
{
    public class TaskMessageTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate MessageTemplate { get; set; }
        public DataTemplate SuccessTemplate { get; set; }
        public DataTemplate ErrorTemplate { get; set; }
        public DataTemplate ComplexTemplate { get; set; }

        #endregion

        #region DataTemplateSelector Members

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A boxed TaskMessageMode matches here; items of any other type skip the switch
            // entirely.
            if (item is TaskMessageMode)
            {
                switch ((TaskMessageMode)item)
                {
                    case TaskMessageMode.Message:
                        // A template property left unset yields null for its mode rather than the
                        // base selection.
                        return MessageTemplate;
                    case TaskMessageMode.Success:
                        return SuccessTemplate;
                    case TaskMessageMode.Error:
                        return ErrorTemplate;
                    case TaskMessageMode.Complex:
                        return ComplexTemplate;
                }
            }
            // Reached for non-TaskMessageMode items and for mode values not covered by the switch.
            return base.SelectTemplate(item, container);
        }

        #endregion
    }
}
