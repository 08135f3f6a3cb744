/*
 * Base for domain objects that raise PropertyChanged whenever a property written through Set
 * actually changes value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace MedStaff.ARM.Domain
{
    /// <summary>
    /// Основа объектов предметной области: сообщает об изменении свойств
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public abstract class DomainObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Not a data member, so subscribers are neither serialized nor copied by Employee.Clone.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Uses the type's default equality. Dictionary records do not override Equals, so a
            // different instance with the same ID still counts as a change and raises the event.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            // Copied to a local so that a handler removed between the null test and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Пол
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public enum SexEnum
    {
        /// <summary>
        /// Мужской
        /// </summary>
        [EnumMember]
        Male,

        /// <summary>
        /// Женский
        /// </summary>
        [EnumMember]
        Female
    }
}
