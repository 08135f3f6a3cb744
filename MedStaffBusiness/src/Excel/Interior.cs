/*
 * Wraps a late-bound interior object and forwards reads and writes of ColorIndex and Pattern to it
 * by name through InvokeMember. Range.Interior creates a new wrapper on every access.
 */
namespace MedStaffBusiness.Excel
{
    using System.Reflection;

    /// <summary>
    /// Аттрибуты области
    /// </summary>
    public class Interior
    {
        /// <summary>
        /// Nothing is checked when the wrapper is built, so an object without these members fails
        /// at its first property call.
        /// </summary>
        private object interior;

        public Interior(object _interior)
        {
            interior = _interior;
        }

        public object ColorIndex
        { 
           get
           {
               return interior.GetType().InvokeMember("ColorIndex", BindingFlags.GetProperty, null, interior, null);
           }
           set
           {
               interior.GetType().InvokeMember("ColorIndex", BindingFlags.SetProperty, null, interior, new object[] { value });
           }
        }

        public object Pattern
        {
            get
            {
                return interior.GetType().InvokeMember("Pattern", BindingFlags.GetProperty, null, interior, null);
            }
            set
            {
                interior.GetType().InvokeMember("Pattern", BindingFlags.SetProperty, null, interior, new object[] { value });
            }
        }
    }
}
