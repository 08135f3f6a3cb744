using System.Collections.Generic;

namespace KladrSupport
{
    /// <summary>
    /// Доступ к хранилищу КЛАДР
    /// </summary>
    public interface IKladrContext
    {
        /// <summary>
        /// Дочерние элементы кода; null, если их нет
        /// </summary>
        List<Kladr> GetTerritory(long id);

        /// <summary>
        /// Код вышестоящего уровня
        /// </summary>
        long GetUpperLevelCode(long id, int iteration);

        /// <summary>
        /// Ошибка чтения хранилища
        /// </summary>
        bool Error { get; }
    }
}
