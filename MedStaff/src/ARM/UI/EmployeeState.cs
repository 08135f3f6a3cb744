/*
 * Fixed set of display states for an employee, each pairing an image with a tooltip. The static
 * constructor fills every public static field of this type by reflection through the private
 * two-argument constructor. Each image path comes from the field name and each tooltip from the
 * field's Description attribute.
 */
using System;
using System.Linq;
using ServiceCore;
using ServiceCore.Extensions.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MedStaff.ARM.UI
{
    public class EmployeeState
    {
        [Description((string)null)]
        public static readonly EmployeeState Default;
        [Description("Сотрудник временно не работает")]
        public static readonly EmployeeState Vacation;
        [Description("Сотрудник уволен")]
        public static readonly EmployeeState Fired;
        [Description("Предупреждение")]
        public static readonly EmployeeState Warning;
        [Description("Ошибка")]
        public static readonly EmployeeState Error;

        public ImageSource Image { get; private set; }
        public String ToolTip { get; private set; }

        private EmployeeState() { }

        private EmployeeState(ImageSource image, string toolTip)
        {
            Image = image;
            ToolTip = toolTip;
        }

        /// <summary>
        /// Returns a new instance with the same image, so the shared static states keep their own
        /// tooltips.
        /// </summary>
        public EmployeeState CustomToolTip(String newToolTip)
        {
            return new EmployeeState(this.Image, newToolTip);
        }

        public override string ToString()
        {
            // Default has a null description, so it prints as "(null)".
            return ToolTip ?? "(null)";
        }

        static EmployeeState()
        {
            var type = typeof(EmployeeState);

            foreach (var field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetField).Where(e => e.FieldType == type))
            {
                // The lowercased field name picks the resource, e.g. Vacation loads
                // /MedStaff;component/Resources/Images/States/vacation.png.
                var image = new BitmapImage(new Uri(String.Format("/MedStaff;component/Resources/Images/States/{0}.png", field.Name.ToLowerInvariant()), UriKind.Relative));
                string description = field.GetObjectDescription();
                // CreateInstance with NonPublic flags is needed to reach the private constructor
                // from reflection.
                field.SetValue(null, Activator.CreateInstance(type, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new object[] { image, description }, null));
            }
        }
    }
}
