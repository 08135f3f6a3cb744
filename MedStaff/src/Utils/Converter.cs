/*
 * Converts users and employees between the MSData types and the program's own domain types, and
 * keeps DataTables for grids in step with object lists. User goes over by hand-written field
 * copies. Employee goes by reflection: Migrate and MigrateBack walk the domain Employee's
 * read-write properties, copy value-like ones through CopyValue, deep-copy other classes through
 * SubMigrate, which recurses the same way, and rebuild generic properties as lists through
 * NewList. The table helpers make one column per public property (Transform) and find rows and
 * elements by comparing the text of their ID or Name property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MedStaff.Domain;

namespace MedStaff.Utils
{
    using System.Collections;

    using MedStaff.Dictionaries;

    using KladrSupport;

    public class Converter
    {

        /// <summary>
        /// Fields are copied by hand, and Terr and UZ are rebuilt as new objects, so the result
        /// shares none of these nested objects with src. A null Terr, UZ, LPULevel, Nomen,
        /// Municipality or KladrMunicipality stays null. A field added to User must be added here
        /// and in MigrateUserBack.
        /// </summary>
        public static User MigrateUser(MSData.User src)
        {
            // Only these six scalar fields go over at the top level; anything else on the domain
            // User keeps its constructor default.
            User user = new User
                            {
                                Activ = src.Activ, 
                                ID = src.ID, 
                                Login = src.Login, 
                                Password = src.Password, 
                                Post = src.Post, 
                                FIO = src.FIO
                            };
            if (src.Terr != null)
            {
                user.Terr = new Territory {ID = src.Terr.ID, KLADR = src.Terr.KLADR, Name = src.Terr.Name, Order = src.Terr.Order, OUZ = src.Terr.OUZ, Parent = src.Terr.Parent};
            }
            if (src.UZ != null)
            {
                // LPULevel, Nomen and Municipality are rebuilt from ID, Name and Parent only,
                // while KladrMunicipality is copied whole through SubMigrate.
                user.UZ = new LPU
                {
                    ID = src.UZ.ID,
                    INN = src.UZ.INN,
                    KPP = src.UZ.KPP,
                    OGRN = src.UZ.OGRN,
                    LPULevel = src.UZ.LPULevel != null ? new Dictionaries.Level{ID = src.UZ.LPULevel.ID,Name = src.UZ.LPULevel.Name,Parent = src.UZ.LPULevel.Parent} : null,
                    Name = src.UZ.Name,
                    Nomen = src.UZ.Nomen != null ? new Nomenclature{ID = src.UZ.Nomen.ID,Name = src.UZ.Nomen.Name,Parent = src.UZ.Nomen.Parent} : null,
                    Municipality = src.UZ.Municipality != null ? new KLADR { ID = src.UZ.Municipality.ID, Name = src.UZ.Municipality.Name, Parent = src.UZ.Municipality.Parent } : null,
                    KladrMunicipality = src.UZ.KladrMunicipality != null ? (Kladr)SubMigrate(src.UZ.KladrMunicipality, typeof(Kladr)) : null
                };
            }
            return user;
        }

        public static MSData.User MigrateUserBack(User src)
        {
            MSData.User user = new MSData.User
                              {
                                  Activ = src.Activ,
                                  ID = src.ID,
                                  Login = src.Login,
                                  Password = src.Password,
                                  Post = src.Post,
                                  FIO = src.FIO
                              };
            if (src.Terr != null)
            {
                user.Terr = new MSData.Territory { ID = src.Terr.ID, KLADR = src.Terr.KLADR, Name = src.Terr.Name, Order = src.Terr.Order, OUZ = src.Terr.OUZ, Parent = src.Terr.Parent };
            }
            if (src.UZ != null)
            {
                // Municipality and KladrMunicipality are built as KLADR and Kladr in this
                // direction too, so the MSData LPU accepts the same objects as the domain one.
                user.UZ = new MSData.LPU
                {
                    ID = src.UZ.ID,
                    INN = src.UZ.INN,
                    KPP = src.UZ.KPP,
                    OGRN = src.UZ.OGRN,
                    LPULevel = src.UZ.LPULevel != null ? new MSData.Level { ID = src.UZ.LPULevel.ID, Name = src.UZ.LPULevel.Name, Parent = src.UZ.LPULevel.Parent } : null,
                    Name = src.UZ.Name,
                    Nomen = src.UZ.Nomen != null ? new MSData.Nomenclature { ID = src.UZ.Nomen.ID, Name = src.UZ.Nomen.Name, Parent = src.UZ.Nomen.Parent } : null,
                    Municipality = src.UZ.Municipality != null ? new KLADR { ID = src.UZ.Municipality.ID, Name = src.UZ.Municipality.Name, Parent = src.UZ.Municipality.Parent } : null,
                    KladrMunicipality = src.UZ.KladrMunicipality != null ? (Kladr)SubMigrate(src.UZ.KladrMunicipality, typeof(Kladr)) : null
                };
            }
            return user;
        }

        /// <summary>
        /// Keeps order and count with one Migrate call per element; there is no null check here,
        /// unlike the list branch of SubMigrate, which drops null items.
        /// </summary>
        public static List<Employee> MigrateList(List<MSData.Employee> src)
        {
            List<Employee> result = new List<Employee>();
            foreach (MSData.Employee employee in src)
            {
                result.Add(Migrate(employee));
            }
            return result;
        }
        /// <summary>
        /// Mirror of MigrateList through MigrateBack; src must not be null, as foreach over it
        /// would throw.
        /// </summary>
        public static List<MSData.Employee> MigrateListBack(List<Employee> src)
        {
            List<MSData.Employee> result = new List<MSData.Employee>();
            foreach (Employee employee in src)
            {
                result.Add(MigrateBack(employee));
            }
            return result;
        }
        /// <summary>
        /// src must not be null, since its properties are read by reflection, which throws for a
        /// null target.
        /// </summary>
        public static MSData.Employee MigrateBack(Employee src)
        {
            MSData.Employee emp = new MSData.Employee();
            // The property list comes from the domain Employee in both directions. Every
            // read-write property there must exist by the same name on MSData.Employee, or
            // GetProperty returns null and the copy fails, and properties found only on
            // MSData.Employee are never copied.
            System.Reflection.PropertyInfo[] pi = typeof(Employee).GetProperties();
            foreach (System.Reflection.PropertyInfo propertyInfo in pi)
            {
                // Read-only and write-only properties are skipped on both sides.
                if (propertyInfo.CanRead && propertyInfo.CanWrite)
                {
                    // Values of these types, and of every other value type (decimal, double,
                    // enums), are assigned as they are; an enum goes over by its number, as the
                    // two sides declare their own enum types (CopyValue). string is a class, so it
                    // must be caught here before the class branch.
                    if ( //Для максимума типов применим простой тупой метод, он быстрее
                            propertyInfo.PropertyType == typeof (Nullable<bool>) || 
                            propertyInfo.PropertyType == typeof (bool) ||
                            propertyInfo.PropertyType == typeof (long) ||
                            propertyInfo.PropertyType == typeof (Nullable<long>) ||
                            propertyInfo.PropertyType == typeof (string) ||
                            propertyInfo.PropertyType == typeof (int) ||
                            propertyInfo.PropertyType == typeof (Nullable<int>) ||
                            propertyInfo.PropertyType == typeof(Guid) ||
                            propertyInfo.PropertyType==typeof(DateTime) ||
                            propertyInfo.PropertyType == typeof(Nullable<DateTime>) ||
                            propertyInfo.PropertyType.IsValueType
                        )
                    {
                        object value = typeof (Employee).GetProperty(propertyInfo.Name).GetValue(src, null);
                        // The destination property's type goes to CopyValue, so an enum on one
                        // side arrives as the other side's enum with the same number, and any
                        // other value is set unchanged.
                        typeof (MSData.Employee).GetProperty(propertyInfo.Name).SetValue(emp, CopyValue(value, typeof (MSData.Employee).GetProperty(propertyInfo.Name).PropertyType), null);
                    }
                    else
                        if (propertyInfo.PropertyType.IsClass && !propertyInfo.PropertyType.IsGenericType)
                        {
                            object value = typeof(Employee).GetProperty(propertyInfo.Name).GetValue(src, null);
                            // A null class value is skipped, so the destination keeps whatever new
                            // MSData.Employee() put there.
                            if (value != null)
                            {
                                typeof(MSData.Employee).GetProperty(propertyInfo.Name).SetValue(emp, SubMigrate(value, typeof(MSData.Employee).GetProperty(propertyInfo.Name).PropertyType), null);
                            }
                        }
                        else if (propertyInfo.PropertyType.IsGenericType)
                        {
                            // Any generic type reaching this branch is treated as a list:
                            // Nullable<T> was already caught above as a value type, and the value
                            // must cast to the non-generic IList.
                            IList listOfValues = (IList)typeof(Employee).GetProperty(propertyInfo.Name).GetValue(src, null);
                            // The new list is assigned only when the source list is not null. For
                            // a source holding a, null, b the destination gets two converted
                            // items, because null entries are dropped.
                            object listOfDest = NewList(typeof(MSData.Employee).GetProperty(propertyInfo.Name).PropertyType);
                            if (listOfValues != null)
                            {
                                foreach (object val in listOfValues)
                                {
                                    if (val != null)
                                    {
                                        // The element type comes from the destination property, so
                                        // a list of one side's type is filled with new objects of
                                        // the other side's type.
                                        object[] pars = { SubMigrate(val, typeof(MSData.Employee).GetProperty(propertyInfo.Name).PropertyType.GetGenericArguments()[0]) };
                                        // Add is found by reflection because the list's element
                                        // type is known only at run time.
                                        listOfDest.GetType().GetMethod("Add").Invoke(listOfDest, pars);
                                    }
                                }
                                typeof(MSData.Employee).GetProperty(propertyInfo.Name).SetValue(emp, listOfDest, null);
                            }
                        }
                }
            }
            return emp;
        }
        /// <summary>
        /// The constructor reads SystemVariables.MainForm.CurrentUser.UZ and both speciality lists;
        /// CurrentUser and UZ must be set. While the main form is still being built (its
        /// constructor loads the list with GetList) it is not among the open forms yet, and the
        /// card is made as employee.xml makes it: with the program's speciality lists and no
        /// organisation name.
        /// </summary>
        public static Employee Migrate(MSData.Employee src)
        {
            Employee emp = SystemVariables.MainForm == null ? new Employee(null, Program.m_SertificateSpecialityList, Program.m_SpecialityList) :
                new Employee(SystemVariables.MainForm.CurrentUser.UZ.Name,SystemVariables.MainForm.SertificateSpecialityList,SystemVariables.MainForm.SpecialityList);
            // Same walk as MigrateBack with source and destination swapped; the domain type still
            // supplies the property list.
            System.Reflection.PropertyInfo[] pi = typeof(Employee).GetProperties();
            foreach (System.Reflection.PropertyInfo propertyInfo in pi)
            {
                if (propertyInfo.CanRead && propertyInfo.CanWrite)
                {
                    if ( //Для максимума типов применим простой тупой метод, он быстрее
                            propertyInfo.PropertyType == typeof(Nullable<bool>) ||
                            propertyInfo.PropertyType == typeof(bool) ||
                            propertyInfo.PropertyType == typeof(long) ||
                            propertyInfo.PropertyType == typeof(Nullable<long>) ||
                            propertyInfo.PropertyType == typeof(string) ||
                            propertyInfo.PropertyType == typeof(int) ||
                            propertyInfo.PropertyType == typeof(Nullable<int>) ||
                            propertyInfo.PropertyType == typeof(Guid) ||
                            propertyInfo.PropertyType == typeof(DateTime) ||
                            propertyInfo.PropertyType == typeof(Nullable<DateTime>) ||
                            propertyInfo.PropertyType.IsValueType
                        )
                    {
                        object value = typeof(MSData.Employee).GetProperty(propertyInfo.Name).GetValue(src, null);
                        typeof(Employee).GetProperty(propertyInfo.Name).SetValue(emp, CopyValue(value, typeof(Employee).GetProperty(propertyInfo.Name).PropertyType), null);
                    }
                    else
                        if (propertyInfo.PropertyType.IsClass && !propertyInfo.PropertyType.IsGenericType)
                        {
                            object value = typeof(MSData.Employee).GetProperty(propertyInfo.Name).GetValue(src, null);
                            if (value != null)
                            {
                                // Nested objects become new instances of the domain property's
                                // declared type, built by SubMigrate.
                                typeof(Employee).GetProperty(propertyInfo.Name).SetValue(emp, SubMigrate(value, typeof(Employee).GetProperty(propertyInfo.Name).PropertyType), null);
                            }
                        }
                        else if (propertyInfo.PropertyType.IsGenericType)
                        {
                            IList listOfValues = (IList)typeof(MSData.Employee).GetProperty(propertyInfo.Name).GetValue(src, null);
                            object listOfDest = NewList(typeof(Employee).GetProperty(propertyInfo.Name).PropertyType);
                            if (listOfValues != null)
                            {
                                foreach (object val in listOfValues)
                                {
                                    if (val != null)
                                    {
                                        object[] pars = { SubMigrate(val, typeof(Employee).GetProperty(propertyInfo.Name).PropertyType.GetGenericArguments()[0]) };
                                        listOfDest.GetType().GetMethod("Add").Invoke(listOfDest, pars);
                                    }
                                }
                                typeof(Employee).GetProperty(propertyInfo.Name).SetValue(emp, listOfDest, null);
                            }
                        }
                }
            }
            return emp;
        }
        /// <summary>
        /// t needs a public parameterless constructor. The properties are taken from the runtime
        /// type of o, and each read-write one must exist by name on t with an assignable type, or
        /// an enum type with the same numbers. The recursion follows the object graph, so the
        /// graph must have no cycles.
        /// </summary>
        public static object SubMigrate(object o,Type t)
        {
            object dest = t.GetConstructor(new Type[0]).Invoke(null);
            System.Reflection.PropertyInfo[] pi = o.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo propertyInfo in pi)
            {
                if (propertyInfo.CanRead && propertyInfo.CanWrite)
                {
                    if ( //Для максимума типов применим простой тупой метод, он быстрее
                            propertyInfo.PropertyType == typeof(Nullable<bool>) ||
                            propertyInfo.PropertyType == typeof(bool) ||
                            propertyInfo.PropertyType == typeof(long) ||
                            propertyInfo.PropertyType == typeof(Nullable<long>) ||
                            propertyInfo.PropertyType == typeof(string) ||
                            propertyInfo.PropertyType == typeof(int) ||
                            propertyInfo.PropertyType == typeof(Nullable<int>) ||
                            propertyInfo.PropertyType == typeof(Guid) ||
                            propertyInfo.PropertyType == typeof(DateTime) ||
                            propertyInfo.PropertyType == typeof(Nullable<DateTime>) ||
                            propertyInfo.PropertyType.IsValueType
                        )
                    {
                        // The value is set as it is, or by number for enums; a reference value
                        // such as a string is the same instance on both objects.
                        object value = propertyInfo.GetValue(o, null);
                        t.GetProperty(propertyInfo.Name).SetValue(dest, CopyValue(value, t.GetProperty(propertyInfo.Name).PropertyType), null);
                    }
                    else if (propertyInfo.PropertyType.IsClass && !propertyInfo.PropertyType.IsGenericType)
                        {
                            object value = propertyInfo.GetValue(o, null);
                            if (value != null)
                            {
                                // Recursion builds a new object of the destination property's
                                // declared type and fills it from value's own properties.
                                t.GetProperty(propertyInfo.Name).SetValue(dest, SubMigrate(value, t.GetProperty(propertyInfo.Name).PropertyType), null);
                            }
                        }
                        else if (propertyInfo.PropertyType.IsGenericType)
                        {
                            // With a null source list the destination property keeps what the
                            // constructor set, and the empty listOfDest made just below is
                            // discarded.
                            IList listOfValues = (IList) propertyInfo.GetValue(o, null);
                            object listOfDest = NewList(t.GetProperty(propertyInfo.Name).PropertyType);
                            if (listOfValues != null)
                            {
                                foreach (object val in listOfValues)
                                {
                                    if (val != null)
                                    {
                                        // Each element is converted to the destination's first
                                        // generic argument, which for List<T> or IList<T> is T.
                                        object[] pars = {SubMigrate(val, t.GetProperty(propertyInfo.Name).PropertyType.GetGenericArguments()[0])};
                                        listOfDest.GetType().GetMethod("Add").Invoke(listOfDest, pars);
                                    }
                                }
                                t.GetProperty(propertyInfo.Name).SetValue(dest, listOfDest, null);
                            }
                        }
                    }
                }
            // Properties of dest that o lacks, or that held null class values or null lists in o,
            // keep what t's constructor set.
            return dest;

        }

        /// <summary>
        /// The value for a property of type t. MSData and the screen types each declare their own
        /// enums (SexEnum), so an enum value goes over by its number; any other value as it is.
        /// </summary>
        private static object CopyValue(object value, Type t)
        {
            return t.IsEnum ? Enum.ToObject(t, value) : value;
        }

        /// <summary>
        /// A new empty list for a property of type t. A property typed as an interface
        /// (IList&lt;T&gt;) has no constructor, so a List&lt;T&gt; is made for it.
        /// </summary>
        private static object NewList(Type t)
        {
            return Activator.CreateInstance(t.IsInterface ? typeof(List<>).MakeGenericType(t.GetGenericArguments()) : t);
        }


        /// <summary>
        /// Columns follow the order GetProperties returns; a column added without a type is typed
        /// string, and only ImageHint holds a Bitmap. UpdateRow and InsertRow write into the same
        /// column names, so a table for them should come from here with the same T.
        /// </summary>
        public static System.Data.DataTable Transform<T>(List<T> list)
        {
            System.Data.DataTable result = new System.Data.DataTable();
            System.Reflection.PropertyInfo[] pi = typeof(T).GetProperties();
            foreach (System.Reflection.PropertyInfo propertyInfo in pi)
            {
                if (propertyInfo.Name == "ImageHint")
                {
                    result.Columns.Add(propertyInfo.Name,typeof(System.Drawing.Bitmap));
                }
                else
                {
                    result.Columns.Add(propertyInfo.Name);
                }
            }
            // Every item in list gives exactly one row, which is added even when some of its
            // fields failed.
            foreach (T employee in list)
            {
                System.Data.DataRow dr = result.NewRow();
                foreach (System.Reflection.PropertyInfo propertyInfo in pi)
                {
                    try
                    {
                        // A field that can't be stored is logged with its name and the item's
                        // ToString and left at the column default, and the loop goes on to the
                        // next field.
                        dr[propertyInfo.Name] = propertyInfo.GetValue(employee, null);
                    }
                    catch (Exception q)
                    {

                        Logging.SystemLoggin.Write("Failed to transform field " + propertyInfo.Name + "..." + employee);
                        Logging.SystemLoggin.WriteException(q);
                    }

                }
                result.Rows.Add(dr);
            }

            return result;
        }


        /// <summary>
        /// Linear search for the first element whose ID property, read from its runtime type, has
        /// the same text as ID, returning -1 when none matches. For IDs 7, 9, 9 and ID "9" the
        /// result is 1. The comparison is exact and case-sensitive, so "09" does not match 9, and
        /// each element checked must be non-null with a non-null ID.
        /// </summary>
        public static int GetIndex<T>(List<T> list,string ID)
        {
            int result = -1;
            int count = 0;
            foreach (T t in list)
            {
                object o = t;
                if (o.GetType().GetProperty("ID").GetValue(o, null).ToString() == ID)
                {
                    result = count;
                    break;
                }
                count++;
            }
            return result;
        }

        /// <summary>
        /// Finds the first row whose ID column text equals Value's ID text and writes every public
        /// property of T into it; when no row matches, it returns with the table untouched. The ID
        /// is read through typeof(T), not the runtime type, and the table needs a column for each
        /// property of T.
        /// </summary>
        public static void UpdateRow<T>(System.Data.DataTable Source, T Value)
        {
            int id = -1;
            int count = 0; 
            foreach (System.Data.DataRow dr in Source.Rows)
            {
                // Value's ID is read again for every row; only the row index is kept for the
                // writes below.
                if (dr["ID"].ToString() == typeof(T).GetProperty("ID").GetValue(Value,null).ToString()) 
                {
                    id = count;
                    break;
                }
                count++;
            }

            if (id == -1) return;

            System.Reflection.PropertyInfo[] pi = typeof(T).GetProperties();
            foreach (System.Reflection.PropertyInfo propertyInfo in pi)
            {
                // Every property is written, ID included, whose value is the one just matched.
                Source.Rows[id][propertyInfo.Name] = propertyInfo.GetValue(Value,null);
            }
        }
        /// <summary>
        /// Appends one row at the end without checking for an existing row with the same ID, so
        /// calling it for an item already in the table gives that item two rows.
        /// </summary>
        public static void InsertRow<T>(System.Data.DataTable Source,T Value)
        {
            System.Data.DataRow dr = Source.NewRow();
            System.Reflection.PropertyInfo[] pi = typeof(T).GetProperties();
            foreach (System.Reflection.PropertyInfo propertyInfo in pi)
            {
                dr[propertyInfo.Name] = propertyInfo.GetValue(Value,null);
            }
            Source.Rows.Add(dr);
        }
        /// <summary>
        /// Removes only the first row whose ID text equals e.ID's text; with no match the table is
        /// left as it was.
        /// </summary>
        public static void DeleteRow(System.Data.DataTable Source,Employee e)
        {
            int id = -1;
            int count = 0; 
            foreach (System.Data.DataRow dr in Source.Rows)
            {
                if (dr["ID"].ToString() == e.ID.ToString()) 
                {
                    id = count;
                    break;
                }
                count++;
            }

            if (id == -1) return;
            Source.Rows.RemoveAt(id);
        }
        /// <summary>
        /// Returns the first element whose Name text equals name, or default(T), which is null for
        /// classes, when none does; each element checked must have a non-null Name.
        /// </summary>
        public static T GetElementByName<T>(List<T> list,string name)
        {
            foreach (T t in list)
            {
                if (typeof(T).GetProperty("Name").GetValue(t, null).ToString() == name)
                {
                    return t;
                }
            }
            return default(T);
        }
    }
}
