// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ARMCore.UI.Validators
{
    /// <summary>
    /// Проверка значения справочника общей функцией Validator.
    /// </summary>
    public class DictionaryIDValidationRule : ValidationRule
    {
        public const string MESSAGE = "Значение не соответствует справочнику";

        /// <summary>
        /// Функция проверки значения; null - любое значение верно.
        /// </summary>
        public static Func<object, bool> Validator { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            Func<object, bool> validator = Validator;
            return validator == null || validator(value) ? ValidationResult.ValidResult : new ValidationResult(false, MESSAGE);
        }
    }

    /// <summary>
    /// Ресурс, следящий за контекстом данных элемента, в ресурсах которого он объявлен:
    /// событие Changed (Freezable) возникает при смене контекста (например, выбранной строки).
    /// </summary>
    public class ReferenceDataResource : Freezable
    {
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
            "Data", typeof(object), typeof(ReferenceDataResource), new PropertyMetadata(null));

        public ReferenceDataResource()
        {
            BindingOperations.SetBinding(this, DataProperty, new Binding());
        }

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new ReferenceDataResource();
        }
    }
}
