/*
 * Validates a list of employees and pairs each with its result for display in a selection list.
 * Check marks valid employees checked and invalid ones unchecked, and attaches a message built by
 * flattening the nested ValidationError tree into one line per non-empty message.
 * EmployeeValidationInfo raises PropertyChanged only for IsChecked, the one property that can
 * change after construction.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Valid;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Сотрудник с результатом проверки его данных
    /// </summary>
    public class EmployeeValidationInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Null until assigned; Check always sets it to true or false.
        /// </summary>
        private bool? _isChecked;

        public EmployeeValidationInfo(Employee data, bool isValid, string message)
        {
            Data = data;
            IsValid = isValid;
            Message = message;
        }

        public Employee Data { get; private set; }

        public bool IsValid { get; private set; }

        /// <summary>
        /// Описание ошибок (null, если данные верны)
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Отмечен пользователем
        /// </summary>
        public bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The event fires only on a real change, so writing the same value back raises
                // nothing.
                if (_isChecked != value)
                {
                    _isChecked = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// Проверка списка сотрудников
    /// </summary>
    public static class EmployeeValidator
    {
        /// <summary>
        /// Проверяет сотрудников. Верные отмечаются, неверные - нет.
        /// </summary>
        /// <returns>true, если данные всех сотрудников верны</returns>
        public static bool Check(List<Employee> employees, out List<EmployeeValidationInfo> info)
        {
            Validator validator = Validator.Instance;
            info = new List<EmployeeValidationInfo>(employees.Count);
            foreach (Employee employee in employees)
            {
                ValidationResult result = validator.Validate(employee);
                // Message stays null exactly for valid employees.
                info.Add(new EmployeeValidationInfo(employee, result.IsValid, result.IsValid ? null : GetValidationErrorMessage(result.AsValidationError()))
                {
                    // Valid employees start checked and invalid ones unchecked, so the default
                    // selection is the valid subset.
                    IsChecked = result.IsValid
                });
            }
            // An empty list gives true.
            return info.All(e => e.IsValid);
        }

        /// <summary>
        /// Текст ошибки со всеми вложенными ошибками, по одной в строке
        /// </summary>
        public static string GetValidationErrorMessage(ValidationError error)
        {
            List<string> lines = new List<string>();
            AddMessages(error, lines);
            // Returns null rather than an empty string when the whole tree carries no text.
            return lines.Count == 0 ? null : string.Join(System.Environment.NewLine, lines);
        }

        /// <summary>
        /// Depth-first: a parent's message comes before those of its nested errors, e.g. a class
        /// error with two failing fields gives three lines, parent first.
        /// </summary>
        private static void AddMessages(ValidationError error, List<string> lines)
        {
            // Null entries anywhere in the tree are skipped.
            if (error == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(error.Message))
            {
                lines.Add(error.Message);
            }
            // Only ValidationClassError carries nested errors; other errors add at most their own
            // message.
            ValidationClassError classError = error as ValidationClassError;
            if (classError != null && classError.Errors != null)
            {
                foreach (ValidationError inner in classError.Errors)
                {
                    AddMessages(inner, lines);
                }
            }
        }
    }
}
