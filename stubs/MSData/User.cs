// Replacement of the data server that the Windows Forms program reaches over .NET Remoting,
// written from the client's calls: the user and organisation types that Utils/Converter.cs
// copies field by field (MigrateUser, MigrateUserBack).
using System;
using KladrSupport;
using MedStaff.Dictionaries;

namespace MSData
{
    /// <summary>
    /// Пользователь сервера
    /// </summary>
    [Serializable]
    public class User
    {
        public Guid ID { get; set; }
        public string FIO { get; set; }
        public string Post { get; set; }
        public Territory Terr { get; set; }
        public LPU UZ { get; set; }
        /// <summary>
        /// Хэш md5 пароля, как в локальном режиме
        /// </summary>
        public string Password { get; set; }
        public string Login { get; set; }
        public bool Activ { get; set; }
    }

    /// <summary>
    /// Субъект РФ пользователя
    /// </summary>
    [Serializable]
    public class Territory
    {
        public int ID { get; set; }
        public long? KLADR { get; set; }
        public string Name { get; set; }
        public int? Order { get; set; }
        public string OUZ { get; set; }
        public int? Parent { get; set; }
    }

    /// <summary>
    /// Уровень ЛПУ
    /// </summary>
    [Serializable]
    public class Level
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int? Parent { get; set; }
    }

    /// <summary>
    /// Номенклатура ЛПУ
    /// </summary>
    [Serializable]
    public class Nomenclature
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int? Parent { get; set; }
    }

    /// <summary>
    /// Сущность ЛПУ; как MedStaff.Domain.LPU, уровень и номенклатура - свои классы сервера
    /// </summary>
    [Serializable]
    public class LPU
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public string INN { get; set; }
        public string KPP { get; set; }
        public string OGRN { get; set; }
        public Level LPULevel { get; set; }
        public Nomenclature Nomen { get; set; }
        public KLADR Municipality { get; set; }
        public Kladr KladrMunicipality { get; set; }
    }
}
