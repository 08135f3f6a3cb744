/*
 * Builds one display item (image, name, tooltip) for each TaskStates enum value and caches it in a
 * static table keyed by that value. The static constructor fills the table once, so Get only
 * returns these shared instances.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ServiceCore.Extensions.Reflection;

namespace MedStaff.ARM.UI
{
    public class TaskStatesItem
    {
        public ImageSource Image { get; set; }

        public string Name { get; set; }

        public string ToolTip { get; set; }

        private TaskStatesItem(string name, string toolTip)
        {
            Image = FindImage(name);
            Name = name;
            ToolTip = toolTip;
        }

        /// <summary>
        /// A name equal to "None" in any letter case gets no image. Any other name is lowercased
        /// into a relative resource path, so "Done" maps to TaskStates/done.png.
        /// </summary>
        private ImageSource FindImage(string name)
        {

            if (string.Equals(name, "None", StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }
          
            return new BitmapImage(new Uri(string.Format("/MedStaff;component/Resources/Images/TaskStates/{0}.png", name.ToLowerInvariant()), UriKind.Relative));
        }

        private static ServiceCore.SmartHashtable<TaskStates, TaskStatesItem> _hash = new ServiceCore.SmartHashtable<TaskStates, TaskStatesItem>();

        static TaskStatesItem()
        {
            foreach (var info in typeof(TaskStates).GetEnumFields())
            {
                string name = info.GetObjectName(); 
                string toolTip = info.GetObjectDescription(); 
                // The key is the field's own enum value, read with a null target because enum
                // fields are static.
                _hash[(TaskStates)info.GetValue(null)] = new TaskStatesItem(name, toolTip);
            }
        }

        public static TaskStatesItem Get(TaskStates key)
        {
            return _hash[key];
        }
    }
}
