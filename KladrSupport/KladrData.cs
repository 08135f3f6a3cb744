using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace KladrSupport
{
    /// <summary>
    /// Хранилище КЛАДР на диске: по одному файлу &lt;код субъекта&gt;.dat на субъект РФ.
    /// Строка файла: ID;Name;Parent;ParentType;KladrLevel;IndexCode (UTF-8, пустое поле = null).
    /// Коды объектов SSRRRGGGPPPAA (13 цифр), улиц SSRRRGGGPPPUUUUAA (17 цифр).
    /// Строки типов объектов: ID равен коду типа, ParentType пустой; коды типов отрицательные, чтобы
    /// выбранная в дереве строка типа не считалась адресом (AddressHelper.ShowModalTree).
    /// Файлы читаются при первом обращении к субъекту.
    /// </summary>
    public class KladrData : IKladrContext
    {
        private readonly string _path;
        private readonly Dictionary<long, Region> _regions = new Dictionary<long, Region>();

        public KladrData(string path)
        {
            _path = path;
        }

        public bool Error { get; private set; }

        /// <summary>
        /// Сам объект, все его вложенные объекты и строки их типов; null, если вложенных нет
        /// </summary>
        public List<Kladr> GetTerritory(long id)
        {
            Region region = LoadRegion(id);
            if (region == null)
            {
                return null;
            }
            var result = new List<Kladr>();
            var types = new List<long>();
            var parents = new List<long> { id };
            for (int i = 0; i < parents.Count; i++)
            {
                List<Kladr> children;
                if (!region.Children.TryGetValue(parents[i], out children))
                {
                    continue;
                }
                foreach (Kladr item in children)
                {
                    result.Add(item);
                    parents.Add(item.ID);
                    if (item.ParentType != null && !types.Contains(item.ParentType.Value))
                    {
                        types.Add(item.ParentType.Value);
                    }
                }
            }
            if (result.Count == 0)
            {
                return null;
            }
            foreach (Kladr item in region.Rows)
            {
                if ((item.ID == id && item.ParentType != null) || (item.ParentType == null && types.Contains(item.ID)))
                {
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Код вышестоящего уровня: в коде остаются верхние (4 - iteration) уровня из SS, RRR, GGG, PPP,
        /// остальные цифры обнуляются; 0, когда не остается ни одного. Пример для 5002000000100:
        /// 1 → 5002000000000, 2 → 5002000000000, 3 → 5000000000000, 4 → 0.
        /// </summary>
        public long GetUpperLevelCode(long id, int iteration)
        {
            int levels = 4 - iteration;
            if (levels <= 0)
            {
                return 0;
            }
            long divisor = 100;
            for (int i = levels; i < 4; i++)
            {
                divisor *= 1000;
            }
            return id / divisor * divisor;
        }

        /// <summary>
        /// Строки файла субъекта РФ, к которому относится код; null, если файла нет
        /// </summary>
        private Region LoadRegion(long id)
        {
            long code = (id >= 10000000000000 ? id / 1000000000000000 : id / 100000000000) * 100000000000;
            if (code <= 0)
            {
                return null;
            }
            Region region;
            if (_regions.TryGetValue(code, out region))
            {
                return region;
            }
            string fileName = Path.Combine(_path, code + ".dat");
            if (!File.Exists(fileName))
            {
                return null;
            }
            try
            {
                region = new Region();
                foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
                {
                    if (line.Length == 0)
                    {
                        continue;
                    }
                    string[] f = line.Split(';');
                    var item = new Kladr();
                    item.ID = long.Parse(f[0]);
                    item.Name = f[1];
                    item.Parent = f[2].Length == 0 ? (long?)null : long.Parse(f[2]);
                    item.ParentType = f[3].Length == 0 ? (long?)null : long.Parse(f[3]);
                    item.KladrLevel = f[4].Length == 0 ? (int?)null : int.Parse(f[4]);
                    item.IndexCode = f[5].Length == 0 ? null : f[5];
                    region.Rows.Add(item);
                    if (item.Parent != null)
                    {
                        List<Kladr> children;
                        if (!region.Children.TryGetValue(item.Parent.Value, out children))
                        {
                            children = new List<Kladr>();
                            region.Children.Add(item.Parent.Value, children);
                        }
                        children.Add(item);
                    }
                }
            }
            catch (Exception)
            {
                Error = true;
                return null;
            }
            _regions[code] = region;
            return region;
        }

        /// <summary>
        /// Строки файла субъекта РФ и они же по коду родителя
        /// </summary>
        private class Region
        {
            public readonly List<Kladr> Rows = new List<Kladr>();
            public readonly Dictionary<long, List<Kladr>> Children = new Dictionary<long, List<Kladr>>();
        }
    }
}
