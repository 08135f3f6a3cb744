namespace MedStaff.ARM.Valid
{
    /// <summary>
    /// Класс для представления сведения об ошибке валидации
    /// </summary>
    public class ValidationResult
    {
        private object _error;
        /// <summary>
        /// Defaults to false, so a result built with the parameterless constructor reports invalid
        /// until IsValid is set.
        /// </summary>
        private bool _isValid = false;
        /// <summary>
        /// Ошибка валидации
        /// </summary>
        public object Error { 
            // Any object may be stored here; only a ValidationError instance is returned by
            // AsValidationError.
            get { return _error; } 
            set  { _error = value; } 
       }

        /// <summary>
        /// Признак валидности
        /// </summary>
        public bool IsValid {
            get { return _isValid; }
            set { _isValid = value; } 
        }

        /// <summary>
        /// Создает неопределнный объект <b>ValidationResult</b>
        /// </summary>
        public ValidationResult() { }

        /// <summary>
        /// Создает объект <b>ValidationResult</b>
        /// </summary>
        /// <param name="isValid">Признак валидности</param>
        public ValidationResult(bool isValid)
        {
            _isValid = isValid;
        }

        /// <summary>
        /// Создает объект <b>ValidationResult</b>
        /// </summary>
        /// <param name="isValid">Признак валидности</param>
        /// <param name="error">Ошибка валидации</param>
        public ValidationResult(bool isValid, object error)
        {
            _isValid = isValid;
            _error = error;
        }

        /// <summary>
        ///  Возвращает ссылку на объект типа <b>ValidationError</b>
        /// <p>
        /// Возвращает <b>null</b> если <b>null</b> или ошибка не является объектом типа <b>ValidationError</b>
        /// </p> 
        /// </summary>
        /// <returns></returns>
        public ValidationError AsValidationError()
        {
            // Returns null both when no error is set and when it holds another type, so callers
            // cannot tell these cases apart.
            return _error as ValidationError;
        }

    }
}
