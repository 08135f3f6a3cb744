using System.Collections.Generic;
using System.Linq;

namespace MedStaff.ARM.Valid
{
  /// <summary>
  /// Ошибка проверки
  /// </summary>
  public abstract class ValidationError
  {
    /// <summary>
    /// Объект, который имеет ошибку
    /// </summary>
    public object Target { get; set; }

    /// <summary>
    /// Сообщение, описывающее ошибку
    /// </summary>
    public string Message { get; set; }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationError()
    {
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="target"></param>
    public ValidationError(object target)
    {
      // Message stays null with this constructor.
      Target = target;
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="target"></param>
    /// <param name="message"></param>
    public ValidationError(object target, string message)
    {
      Target = target;
      Message = message;
    }
  }

  /// <summary>
  /// Ошибка поля
  /// </summary>
  public class ValidationFieldError : ValidationError
  {
    /// <summary>
    /// Имя поля
    /// </summary>
    public string FieldName { get; set; }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationFieldError()
    {
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="target"></param>
    public ValidationFieldError(object target) : base(target)
    {
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="target"></param>
    /// <param name="fieldName"></param>
    public ValidationFieldError(object target, string fieldName) : base(target)
    {
      // This overload does not set Message.
      FieldName = fieldName;
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="target"></param>
    /// <param name="message"></param>
    public ValidationFieldError(object target, string message, string fieldName) : base(target, message)
    {
      FieldName = fieldName;
    }
  }

  /// <summary>
  /// Список ошибок для объекта
  /// </summary>
  public class ValidationClassError : ValidationFieldError
  {
    /// <summary>
    /// Список ошибок
    /// </summary>
    public List<ValidationError> Errors { get; set; }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationClassError()
    {
      // Every constructor creates Errors, so AddError never meets a null list unless Errors is
      // assigned null later.
      Errors = new List<ValidationError>();
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationClassError(object target) : base(target)
    {
      Errors = new List<ValidationError>();
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationClassError(object target, IEnumerable<ValidationError> errors) : base(target)
    {
      // The list is copied, so later changes to the source collection do not affect this error.
      // Passing null for errors throws.
      Errors = new List<ValidationError>(errors);
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationClassError(object target, string message) : base(target, message, null)
    {
      // Passes a null field name explicitly, because the two-string base constructor would
      // otherwise take message as the field name.
      Errors = new List<ValidationError>();
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationClassError(object target, string message, string fieldName) : base(target, message, fieldName)
    {
      Errors = new List<ValidationError>();
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationClassError(object target, string message, IEnumerable<ValidationError> errors) : base(target, message, null)
    {
      Errors = new List<ValidationError>(errors);
    }

    /// <summary>
    /// Добавляет внутреннюю ошибку
    /// </summary>
    public void AddError(ValidationError value)
    {
      Errors.Add(value);
    }
  }

  /// <summary>
  /// Ошибка в списке объектов.
  /// </summary>
  public class ValidationListError : ValidationClassError
  {
    /// <summary>
    /// Индекс
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationListError()
    {
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationListError(object target, IEnumerable<ValidationError> errors) : base(target, errors)
    {
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationListError(object target, string message, IEnumerable<ValidationError> errors) : base(target, message, errors)
    {
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationListError(object target, int index, IEnumerable<ValidationError> errors) : base(target, errors)
    {
      // The Index setting of the list item is stored on top of the object-level error data.
      Index = index;
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    public ValidationListError(object target, string message, int index, IEnumerable<ValidationError> errors) : base(target, message, errors)
    {
      Index = index;
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="classError"></param>
    /// <param name="index"></param>
    public ValidationListError(ValidationClassError classError, int index) : base(classError.Target, classError.Message, (from e in classError.Errors select e))
    {
      Index = index;
    }
  }

}
