// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System;

namespace ServiceCore
{
    /// <summary>
    /// Описание поля (значения перечисления, статического поля), читаемое через
    /// ServiceCore.Extensions.Reflection.ReflectionExtensions.GetObjectDescription.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }
    }
}
