/*
 * Holds a property name and a sort direction; the typed Clone builds the copy, and the
 * ICloneable.Clone implementation returns that same copy as object.
 */
using System;
using System.ComponentModel;

namespace MedStaff.ARM
{
    /// <summary>
    /// Aggregates info for sorting
    /// </summary>
    public class SortDescriptionInfo : ICloneable
    {
        public ListSortDirection Direction { get; set; }
        public string PropertyName { get; set; }

        public SortDescriptionInfo()
        { }

        public SortDescriptionInfo(string propertyName, ListSortDirection direction)
        {
            PropertyName = propertyName;
            Direction = direction;
        }

        public SortDescriptionInfo Clone()
        {
            // The enum is a value and strings are immutable, so this shallow copy can be changed
            // without affecting the source.
            return new SortDescriptionInfo() { Direction = Direction, PropertyName = PropertyName };
        }
        /// <summary>
        /// Explicit implementation, so callers holding the class type get the typed Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
