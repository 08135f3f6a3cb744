// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ARMCore
{
    /// <summary>
    /// Менеджер справочников: по одному списку на каждый элемент перечисления TEnum,
    /// помеченный атрибутом <see cref="DictionaryAttribute"/>.
    /// Файл справочника - "&lt;элемент&gt;.dic".
    /// </summary>
    public abstract class BaseDictionaryManager<TEnum> where TEnum : struct
    {
        protected IDictionary<TEnum, IList> dics = new Dictionary<TEnum, IList>();

        protected abstract IList LoadDictionary(Type type, string filename);

        protected abstract void SaveDictionary(Type type, string filename, IList list);

        /// <summary>
        /// Вызывается после загрузки всех справочников.
        /// </summary>
        protected abstract void OnLoad();

        /// <summary>
        /// Вызывается после загрузки для обновления хранилища справочников.
        /// </summary>
        protected abstract void OnUpdate();

        /// <summary>
        /// Загружает справочники из папки пользователя. Справочник, которого там нет, берется из
        /// папки программы и сохраняется в папку пользователя; если нет и там - пустой список.
        /// </summary>
        public void Load(string path, string defaultPath)
        {
            Directory.CreateDirectory(path);
            dics = new Dictionary<TEnum, IList>();
            foreach (FieldInfo field in typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DictionaryAttribute attribute = field.GetCustomAttributes(typeof(DictionaryAttribute), false).OfType<DictionaryAttribute>().FirstOrDefault();
                if (attribute == null)
                    continue;
                string name = field.Name + ".dic";
                string filename = Path.Combine(path, name);
                string defaultFile = Path.Combine(defaultPath, name);
                IList list;
                if (File.Exists(filename))
                {
                    list = LoadDictionary(attribute.Type, filename);
                }
                else if (File.Exists(defaultFile))
                {
                    list = LoadDictionary(attribute.Type, defaultFile);
                    SaveDictionary(attribute.Type, filename, list);
                }
                else
                {
                    list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(attribute.Type));
                }
                dics[(TEnum)field.GetValue(null)] = list;
            }
            OnLoad();
            OnUpdate();
        }

        /// <summary>
        /// Список справочника с элементами типа T (null, если такого нет).
        /// </summary>
        public List<T> GetDictionary<T>()
        {
            return dics.Values.OfType<List<T>>().FirstOrDefault();
        }
    }
}
