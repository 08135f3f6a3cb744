/*
 * Describes one staffing table line: a subdivision, unit name, post, quantity and comment, linked
 * to an LPU object. Validate reports each missing required value through an IErrorWriter.
 * Duplicate copies the line, and CompareTo sorts by subdivision name. The static Compare sorts by
 * whichever property the static Member names, so Member must be set before sorting with it.
 */
using System;
using MedStaff.Dictionaries;
using MedStaff.Domain.Utils;
using System.Reflection;
using System.Xml.Serialization;

namespace MedStaff.Domain
{ 
    /// <summary>
    /// Описание штатного расписания
    /// </summary>
    [Serializable]
    public class StaffEntry : IComparable
    {
        public LPU UZ { get; set; }

        [BarCode ("BR", ElementType.Link), ExcelName("Тип подразделения")]
        /// <summary>
        /// Подразделение
        /// </summary>
        public Subdivision Branch
        {
            get;
            set;
        }
        public String BranchName
        {
            get
            {
                // Starting from String.Empty gives a line with no Branch an empty name, which
                // CompareTo orders before named branches.
                String result = String.Empty;
                if (Branch != null)
                {
                    result += this.Branch.Name;
                }
                return result;
            }
        }

        [BarCode ("UN", ElementType.Value), ExcelName("Название подразделения")]
        /// <summary>
        /// Группа
        /// </summary>
        public string Unit
        {
            get;
            set;
        }

        [BarCode("SP", ElementType.Link), ExcelName("Должность")]
        /// <summary>
        /// Должность
        /// </summary>
        public Post StuffPost
        {
            get;
            set;
        }

        public String StuffPostName
        {
            get
            {
                String result = String.Empty;
                if (StuffPost != null)
                {
                    result += StuffPost.Name;
                }
                return result;
            }
        }

        [BarCode ("QU", ElementType.Value), ExcelName("Количество")]
        /// <summary>
        /// Количество
        /// </summary>
        public decimal Quantity
        {
            get;
            set;
        }

        [BarCode ("CO", ElementType.Value), ExcelName("Комментарий")]
        /// <summary>
        /// Комментарий
        /// </summary>
        public string Comment
        {
            get;
            set;
        }

       
        /// <summary>
        /// Duplicates this instance. Creates a new deep copy of the current object.
        /// </summary>
        /// <returns>New instance of the current object</returns>
        public StaffEntry Duplicate()
        {
            // Each property is copied by reference, so the copy shares its Branch, StuffPost and
            // UZ objects with this entry.
            StaffEntry sEntry = new StaffEntry();

            sEntry.Unit = this.Unit;
            sEntry.Branch = this.Branch;
            sEntry.Comment = this.Comment;
            sEntry.Quantity = this.Quantity;
            sEntry.StuffPost = this.StuffPost;
            sEntry.UZ = this.UZ;

            return sEntry;
        }
    
        /// <summary>
        /// Проверка информации о штатном расписании
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public Boolean Validate(IErrorWriter e)
        {
            // The non-short-circuit &= lets all three checks run, and each result is passed to
            // e.Write even after an earlier one fails.
            Boolean state = true;

            state &=(Branch != null);
            e.Write(Error.ВОднойИзЗаписейШтатногоРасписанияНеУказаноПодразделение, Branch != null);

            state &= (StuffPost != null);
            e.Write(Error.ВОднойИзЗаписейШтатногоРасписанияНеУказанаДолжность, StuffPost != null);

            // Only zero fails here; a negative quantity passes.
            state &= (this.Quantity != 0.0M);
            e.Write(Error.ВОднойИзЗаписейШтатногоРасписанияНеУказаноКоличество, this.Quantity != 0.0M);

            return state;
        }

        /// <summary>
        /// Метод сравнения штатного расписания
        /// </summary>
        /// <param name="obj">сравниваемый объект</param>
        /// <returns></returns>
        public Int32 CompareTo(Object obj)
        {
            StaffEntry sEntry = (StaffEntry)obj;
            // A null obj passes the cast and then throws NullReferenceException on BranchName.
            return this.BranchName.CompareTo(sEntry.BranchName);
        }

        /// <summary>
        /// Shared by every StaffEntry and every caller of Compare, so setting it for one sort
        /// affects any other sort in progress.
        /// </summary>
        [XmlIgnore]
        public static string Member { get; set; }

        /// <summary>
        /// Статическое сравнение, для сортировки в Group 
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static int Compare(StaffEntry d1, StaffEntry d2)
        {
            try
            {
                // Reads the property named by Member through reflection and turns its value into a
                // string; with Member = "BranchName", subdivision names are compared.
                string v1 = typeof(StaffEntry).InvokeMember(StaffEntry.Member, BindingFlags.GetProperty, null, d1, null).ToString();
                string v2 = typeof(StaffEntry).InvokeMember(StaffEntry.Member, BindingFlags.GetProperty, null, d2, null).ToString();

                // Values compare as strings even for numeric properties, so a Quantity of 10 sorts
                // before 9.
                return (int)typeof(string).InvokeMember("CompareTo", BindingFlags.InvokeMethod, null, v1, new object[] { v2 });
            }
            catch (Exception)
            {
                // Any failure, such as an unset Member, an unknown property name or a null
                // property value, makes the two entries compare as equal.
                return 0;
            }
        }
    }
}
