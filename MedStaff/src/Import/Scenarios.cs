/*
 * Imports employee records from three kinds of source file into lists of Employee objects and
 * writes each list to a binary .dat file in an Import folder under the common application data
 * folder. Scenario one reads an XML list of employees. Scenario two reads a worksheet by column
 * position, starting at a fixed row. Scenario three reads a worksheet by header names. Each
 * scenario stamps every employee with a new ID, the current time and the current user's UZ and
 * Terr values, makes sure the collection properties are non-null, and saves the list through the
 * injected adapter. Each returns the number of employees saved, or -1 after logging when the read
 * or save throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using MedStaff.Dictionaries;
using MedStaff.Domain;
using MedStaff.Logging;
using MedStaff.Serialization;
using MedStaff.Utils;
using MedStaffBusiness;

namespace MedStaff.Import
{
    /// <summary>
    /// Holds no state besides the adapter, so the three load methods are independent and may be
    /// called in any order; each rebuilds its target folder path and output list on every call.
    /// </summary>
    public class Scenarios
    {
        /// <summary>
        /// Used only for the final ListBinarySerialize call that writes each imported list to disk.
        /// </summary>
        private readonly IMsDataAdapter _adapter;

        /// <summary>
        /// A null adapter is not rejected here; a load that reaches its save step would then throw
        /// inside its try and return -1.
        /// </summary>
        public Scenarios(IMsDataAdapter adapter)
        {
            _adapter = adapter;
        }

        /// <summary>
        /// Reads employees from the XML file at path, fills in the fields the import owns and saves
        /// them. Returns the count saved, which is 0 for a file with no employees, and -1 on any
        /// exception inside the try.
        /// </summary>
        public int LoadScenarioOne(string path)
        {
            // The folder is created before the try, so a failure here propagates to the caller
            // instead of becoming -1. The path is joined by plain concatenation, so any separator
            // before Import must come from CommonApplicationDataFolder itself.
            string targetPath = SystemVariables.CommonApplicationDataFolder + "Import\\";
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }

            try
            {
                List<Employee> employees = new List<Employee>();
                // The list is passed by ref, so the call may replace the instance created above;
                // the loop below works on whatever list it leaves.
                SystemAdapter.ListXmlDeserialize(ref employees, "Employee", path);
                // Read once before the loop, so every employee gets the same UZ and Terr values.
                var currentUser = SystemVariables.MainForm.CurrentUser;
                for (int i = 0; i < employees.Count; i++)
                {
                    Employee employee = employees[i];
                    // These values overwrite whatever the XML held, so importing the same file
                    // twice yields two sets of distinct IDs.
                    employee.ID = Guid.NewGuid();
                    employee.ChangeTime = DateTime.Now;
                    employee.UZ = currentUser.UZ;
                    employee.Region = currentUser.Terr;
                    employee.IsRealPerson = true;

                    // Each of the seven collections is replaced with a new empty list when it is
                    // null or empty; non-empty lists read from the XML are kept. Code that later
                    // adds to these lists can rely on them being non-null.
                    if (employee.EmployeeSpecialities == null || employee.EmployeeSpecialities.Count == 0)
                    {
                        List<DiplomaEducation> edList = new List<DiplomaEducation>();
                        employee.EmployeeSpecialities = edList;
                    }
                    if (employee.EmployeePostGraduateEducation == null || employee.EmployeePostGraduateEducation.Count == 0)
                    {
                        List<PostGraduateEducation> postEdList = new List<PostGraduateEducation>();
                        employee.EmployeePostGraduateEducation = postEdList;
                    }
                    if (employee.EmployeeSertificateEducation == null || employee.EmployeeSertificateEducation.Count == 0)
                    {
                        List<SertificateEducation> sertEdList = new List<SertificateEducation>();
                        employee.EmployeeSertificateEducation = sertEdList;
                    }
                    if (employee.EmployeeSkillImprovement == null || employee.EmployeeSkillImprovement.Count == 0)
                    {
                        List<SkillImprovement> sktList = new List<SkillImprovement>();
                        employee.EmployeeSkillImprovement = sktList;
                    }
                    if (employee.EmployeeRetrainment == null || employee.EmployeeRetrainment.Count == 0)
                    {
                        List<Retrainment> rtList = new List<Retrainment>();
                        employee.EmployeeRetrainment = rtList;
                    }
                    if (employee.EmployeeQualification == null || employee.EmployeeQualification.Count == 0)
                    {
                        List<Qualification> qaList = new List<Qualification>();
                        employee.EmployeeQualification = qaList;
                    }
                    if (employee.EmployeeRecords == null || employee.EmployeeRecords.Count == 0)
                    {
                        List<CardRecord> records = new List<CardRecord>();
                        employee.EmployeeRecords = records;
                    }
                }
                // The output name is the last backslash- or slash-separated part of path plus
                // ".dat". For example, C:\in\staff.xml becomes staff.xml.dat, so an import of a file
                // with the same name overwrites the earlier result.
                string[] filePath = path.Split('\\', '/');
                string newFileName = filePath[filePath.Length - 1] + ".dat";
                // Called even when the list is empty; the target is the Import folder plus the
                // name built above.
                _adapter.ListBinarySerialize(employees, targetPath + newFileName);
                return employees.Count;
            }
            catch(Exception ex)
            {
                // Any failure in deserializing, processing or saving ends here. The -1 return lets
                // callers tell a failure apart from an empty import, which returns 0.
                SystemLoggin.Write("Failed to load external data source..." + ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// Reads employees from an Excel worksheet by column position, starting at a fixed data
        /// row, and saves them like the other loads. Each field group is parsed in its own try, so
        /// a bad cell costs only that group, while a failure opening or reading the workbook
        /// returns -1.
        /// </summary>
        public int LoadScenarioTwo(string path)
        {
            string targetPath = SystemVariables.CommonApplicationDataFolder + "Import\\";
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }

            List<Employee> employees = new List<Employee>();
            try
            {
                OleDbConnection objConn = new OleDbConnection();
                // HDR = No makes Jet treat the first sheet row as data, so columns are addressed
                // only by index below. IMEX = 1 asks the driver to read mixed-type columns as
                // text. The path is placed inside single quotes in the connection string.
                objConn.ConnectionString = "Provider = Microsoft.Jet.OLEDB.4.0; Data Source = '" + path +
                                           "'; Extended Properties = 'Excel 8.0; HDR = No; IMEX = 1'";

                // Selects every row of the worksheet named in brackets; the $ suffix is how Jet
                // addresses a whole sheet. A workbook without that sheet makes Fill throw, and the
                // method returns -1.
                const string sqlString = "SELECT * FROM [Лист1$]";
                objConn.Open();

                OleDbCommand objCmdSelect = new OleDbCommand(sqlString, objConn);
                OleDbDataAdapter objAdapter1 = new OleDbDataAdapter(objCmdSelect);
                DataSet objDataset1 = new DataSet();

                objAdapter1.Fill(objDataset1, "xlTable");
                // Runs after Fill on the same table name, adding source schema information to the
                // table that is already loaded.
                objAdapter1.FillSchema(objDataset1, SchemaType.Source, "xlTable");
                objConn.Close();
                DataTable dt = objDataset1.Tables["xlTable"];
                // Index 9 is the tenth sheet row; earlier rows are skipped. The loop stops at the
                // end of the table or at the first row whose column 1 does not parse as an
                // integer, so rows after a gap are ignored. For example, numbers in column 1 of
                // rows 9 to 14 and an empty cell in row 15 give six employees.
                int row = 9;
                int el;
                while (row < dt.Rows.Count && int.TryParse(dt.Rows[row][1].ToString(), out el))
                {
                    var currentUser = SystemVariables.MainForm.CurrentUser;
                    // A fresh Employee is built for each row from the current user's UZ name and
                    // two lists from the main form; ID, time, UZ and Terr are then set as in the
                    // XML load.
                    Employee employee = new Employee(SystemVariables.MainForm.CurrentUser.UZ.Name,
                        SystemVariables.MainForm.SertificateSpecialityList, SystemVariables.MainForm.SpecialityList);
                    employee.ID = Guid.NewGuid();
                    employee.ChangeTime = DateTime.Now;
                    employee.UZ = currentUser.UZ;
                    employee.Region = currentUser.Terr;
                    employee.IsRealPerson = true;
                    // An empty document and address list are set first, so an employee whose
                    // document cell fails to parse still has a non-null Document and Addresses.
                    DocumentEntity document = new DocumentEntity();
                    employee.Document = document;
                    employee.Addresses = new List<AddressEntity>();
                    // If the constructor left any of these collections null or empty, they become
                    // new lists. The skill and diploma sections below add to two of them.
                    if (employee.EmployeeSpecialities == null || employee.EmployeeSpecialities.Count == 0)
                    {
                        List<DiplomaEducation> edList = new List<DiplomaEducation>();
                        employee.EmployeeSpecialities = edList;
                    }
                    if (employee.EmployeePostGraduateEducation == null || employee.EmployeePostGraduateEducation.Count == 0)
                    {
                        List<PostGraduateEducation> postEdList = new List<PostGraduateEducation>();
                        employee.EmployeePostGraduateEducation = postEdList;
                    }
                    if (employee.EmployeeSertificateEducation == null || employee.EmployeeSertificateEducation.Count == 0)
                    {
                        List<SertificateEducation> sertEdList = new List<SertificateEducation>();
                        employee.EmployeeSertificateEducation = sertEdList;
                    }
                    if (employee.EmployeeSkillImprovement == null || employee.EmployeeSkillImprovement.Count == 0)
                    {
                        List<SkillImprovement> sktList = new List<SkillImprovement>();
                        employee.EmployeeSkillImprovement = sktList;
                    }
                    if (employee.EmployeeRetrainment == null || employee.EmployeeRetrainment.Count == 0)
                    {
                        List<Retrainment> rtList = new List<Retrainment>();
                        employee.EmployeeRetrainment = rtList;
                    }
                    if (employee.EmployeeQualification == null || employee.EmployeeQualification.Count == 0)
                    {
                        List<Qualification> qaList = new List<Qualification>();
                        employee.EmployeeQualification = qaList;
                    }
                    if (employee.EmployeeRecords == null || employee.EmployeeRecords.Count == 0)
                    {
                        List<CardRecord> records = new List<CardRecord>();
                        employee.EmployeeRecords = records;
                    }
                    try
                    {
                        // Column 43 is split on single spaces into Surname, Name and Patroname in
                        // that order. With only two words, Surname and Name are set before fio[2]
                        // throws, so the catch logs the failure and the employee keeps the partial
                        // name. Words beyond the third are ignored.
                        string[] fio = dt.Rows[row][43].ToString().Split(' ');
                        employee.Surname = fio[0];
                        employee.Name = fio[1];
                        employee.Patroname = fio[2];
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load FIO from " + path + "..." + ex.Message);
                    }
                    try
                    {
                        // DateTime.Parse uses the current culture, so the date format in column 8
                        // must match it. On failure, Birthdate keeps whatever value the
                        // constructor left.
                        DateTime birthdate = DateTime.Parse(dt.Rows[row][8].ToString());
                        employee.Birthdate = birthdate;
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load birthdate from " + path + "..." + ex.Message);
                    }
                    try
                    {
                        // Spaces in column 17 become hyphens; for example, 123 456 becomes
                        // 123-456.
                        employee.SNILS = dt.Rows[row][17].ToString().Replace(' ', '-');
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load SNILS from " + path + "..." + ex.Message);
                    }
                    try
                    {
                        employee.Phone = dt.Rows[row][18].ToString();
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load phone from " + path + "..." + ex.Message);
                    }
                    try
                    {
                        // Column 27 is a comma-separated string. Part 0 is skipped, and parts 1 to
                        // 4 give Serie, Number, IssueDate and Issued. The new entity is assigned
                        // only after every part has parsed, so a short string or bad date leaves
                        // the empty document set earlier. Parts are not trimmed, so a space after
                        // a comma stays in the text fields.
                        DocumentEntity pasportEntity = new DocumentEntity();
                        string[] doc = dt.Rows[row][27].ToString().Split(',');
                        pasportEntity.Serie = doc[1];
                        pasportEntity.Number = doc[2];
                        pasportEntity.IssueDate = DateTime.Parse(doc[3]);
                        pasportEntity.Issued = doc[4];
                        employee.Document = pasportEntity;
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load document from " + path + "..." + ex.Message);
                    }
                    try
                    {
                        string[] arr = { "\n" };
                        // Column 31 may hold several entries separated by newlines, with empty
                        // lines dropped. Each line is split on tabs, and fields 1, 5 and 6 give
                        // the year (taken from a parsed date), the diploma number and the issue
                        // date. The try wraps the whole loop, so the first bad line stops the
                        // section: earlier lines stay added, while that line and later ones are
                        // lost.
                        string[] countStr = dt.Rows[row][31].ToString().Split(arr,
                                                        StringSplitOptions.RemoveEmptyEntries);
                        if (countStr.Length > 0)
                        {
                            foreach (var str in countStr)
                            {
                                SkillImprovement skill = new SkillImprovement();
                                string[] strArr = { "\t" };
                                var tabStr = str.Split(strArr, StringSplitOptions.None);

                                skill.Year = DateTime.Parse(tabStr[1]).Year;
                                skill.DiplomaNumber = tabStr[5];
                                skill.IssueDate = DateTime.Parse(tabStr[6]);
                                employee.EmployeeSkillImprovement.Add(skill);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load skill improvment from " + path + "..." + ex.Message);
                    }

                    try
                    {
                        string[] arr = { "\n" };
                        // Column 41 is split the same way, but only lines with exactly eight
                        // tab-separated fields are used; other lines are skipped without logging.
                        // Fields 1, 7 and 2 give series, number and graduation value.
                        string[] countStr = dt.Rows[row][41].ToString().Split(arr,
                                                        StringSplitOptions.RemoveEmptyEntries);
                        if (countStr.Length > 0)
                        {
                            foreach (var str in countStr)
                            {
                                string[] strArr = { "\t" };
                                var tabStr = str.Split(strArr, StringSplitOptions.None);
                                if (tabStr.Length == 8)
                                {
                                    DiplomaEducation ed = new DiplomaEducation();
                                    // The diploma is added before its fields are set. If
                                    // decimal.Parse fails on field 2, the entry stays in the list
                                    // with series and number set but GraduationDate at its
                                    // default, and later lines are skipped.
                                    employee.EmployeeSpecialities.Add(ed);

                                    ed.DiplomaSerie = tabStr[1];
                                    ed.DiplomaNumber = tabStr[7];
                                    ed.GraduationDate = decimal.Parse(tabStr[2]);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load diploma education from " + path + "..." + ex.Message);
                    }
                    // The employee is added whatever its sections logged, so every row that passed
                    // the loop test appears in the saved list.
                    employees.Add(employee);
                    row++;

                }
                string[] filePath = path.Split('\\', '/');
                string newFileName = filePath[filePath.Length - 1] + ".dat";
                _adapter.ListBinarySerialize(employees, targetPath + newFileName);
                return employees.Count;
            }
            catch (Exception ex)
            {
                // Reached when opening, reading or saving fails; the employees built so far are
                // not returned, and the caller sees only -1.
                SystemLoggin.Write("Failed to load external data source..." + ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// Reads employees from a worksheet whose first row holds headers, taking each field by
        /// header name. Every data row becomes one employee with a single card record, certificate
        /// and qualification. Per-field failures are logged and skipped; failures opening, reading
        /// or saving return -1.
        /// </summary>
        public int LoadScenarioThree(string path)
        {
            string targetPath = SystemVariables.CommonApplicationDataFolder + "Import\\";
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }

            List<Employee> employees = new List<Employee>();
            try
            {
                OleDbConnection objConn = new OleDbConnection();
                // HDR = Yes makes the first row supply the column names used below, so header text
                // must match those names exactly. Jet replaces a period in a header with '#', so
                // names below that contain '#' match headers written with periods.
                objConn.ConnectionString = "Provider = Microsoft.Jet.OLEDB.4.0; Data Source = '" + path +
                                           "'; Extended Properties = 'Excel 8.0; HDR = Yes; IMEX = 1'";

                const string sqlString = "SELECT * FROM [Лист1$]";
                objConn.Open();

                OleDbCommand objCmdSelect = new OleDbCommand(sqlString, objConn);
                OleDbDataAdapter objAdapter1 = new OleDbDataAdapter(objCmdSelect);
                DataSet objDataset1 = new DataSet();

                objAdapter1.Fill(objDataset1, "xlTable");
                objAdapter1.FillSchema(objDataset1, SchemaType.Source, "xlTable");
                objConn.Close();
                DataTable dt = objDataset1.Tables["xlTable"];
                // Unlike the position-based load, there is no stop condition, so any blank rows
                // the driver returns also become employees with empty fields.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    var currentUser = SystemVariables.MainForm.CurrentUser;
                    Employee employee = new Employee(SystemVariables.MainForm.CurrentUser.UZ.Name,
                        SystemVariables.MainForm.SertificateSpecialityList, SystemVariables.MainForm.SpecialityList);
                    employee.ID = Guid.NewGuid();
                    employee.ChangeTime = DateTime.Now;
                    employee.UZ = currentUser.UZ;
                    employee.Region = currentUser.Terr;
                    employee.IsRealPerson = true;
                    DocumentEntity document = new DocumentEntity();
                    employee.Document = document;
                    employee.Addresses = new List<AddressEntity>();
                    if (employee.EmployeeSpecialities == null || employee.EmployeeSpecialities.Count == 0)
                    {
                        List<DiplomaEducation> edList = new List<DiplomaEducation>();
                        employee.EmployeeSpecialities = edList;
                    }
                    if (employee.EmployeePostGraduateEducation == null || employee.EmployeePostGraduateEducation.Count == 0)
                    {
                        List<PostGraduateEducation> postEdList = new List<PostGraduateEducation>();
                        employee.EmployeePostGraduateEducation = postEdList;
                    }
                    if (employee.EmployeeSertificateEducation == null || employee.EmployeeSertificateEducation.Count == 0)
                    {
                        List<SertificateEducation> sertEdList = new List<SertificateEducation>();
                        employee.EmployeeSertificateEducation = sertEdList;
                    }
                    if (employee.EmployeeSkillImprovement == null || employee.EmployeeSkillImprovement.Count == 0)
                    {
                        List<SkillImprovement> sktList = new List<SkillImprovement>();
                        employee.EmployeeSkillImprovement = sktList;
                    }
                    if (employee.EmployeeRetrainment == null || employee.EmployeeRetrainment.Count == 0)
                    {
                        List<Retrainment> rtList = new List<Retrainment>();
                        employee.EmployeeRetrainment = rtList;
                    }
                    if (employee.EmployeeQualification == null || employee.EmployeeQualification.Count == 0)
                    {
                        List<Qualification> qaList = new List<Qualification>();
                        employee.EmployeeQualification = qaList;
                    }
                    if (employee.EmployeeRecords == null || employee.EmployeeRecords.Count == 0)
                    {
                        List<CardRecord> records = new List<CardRecord>();
                        employee.EmployeeRecords = records;
                    }
                    try
                    {
                        // A missing header makes the DataRow indexer throw ArgumentException,
                        // which is caught and logged here just like a bad value; fields set before
                        // the throw are kept.
                        employee.Surname = dt.Rows[i]["Фамилия"].ToString();
                        employee.Name = dt.Rows[i]["Имя"].ToString();
                        employee.Patroname = dt.Rows[i]["Отчество"].ToString();
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load FIO from " + path + "..." + ex.Message);
                    }
                    try
                    {
                        DateTime birthdate = DateTime.Parse(dt.Rows[i]["Дата рожд#"].ToString());
                        employee.Birthdate = birthdate;
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load birthdate from " + path + "..." + ex.Message);
                    }
                    try
                    {
                        // Apostrophes are removed from this cell and several later ones; for
                        // example, '123 becomes 123.
                        employee.SNILS = dt.Rows[i]["СНИЛС"].ToString().Replace("'", "");
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load SNILS from " + path + "..." + ex.Message);
                    }
                    try
                    {
                        // Only an exact match with the literal compared here gives Male. Any other
                        // value, including an empty cell or one with surrounding spaces, gives
                        // Female.
                        employee.Sex = dt.Rows[i]["Пол"].ToString() == "М" ? SexEnum.Male : SexEnum.Female;
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load sex from " + path + "..." + ex.Message);
                    }
                    try
                    {
                        // The card record is added before its fields are filled, so a failure
                        // partway leaves it in the list with only the fields set so far. For
                        // example, a bad hire date leaves an empty record.
                        CardRecord cardRecord = new CardRecord();
                        employee.EmployeeRecords.Add(cardRecord);

                        cardRecord.DateBegin = DateTime.Parse(dt.Rows[i]["Дата приёма"].ToString());
                        cardRecord.OrderIn = dt.Rows[i]["№ приказа о приёме"].ToString().Replace("'", "");
                        string strPost = dt.Rows[i]["Должность"].ToString();
                        // Post and subdivision are looked up by name in the main form's lists and
                        // set only when found. An unmatched name leaves the field unset without
                        // logging.
                        if (Converter.GetElementByName(SystemVariables.MainForm.PostList, strPost) != null)
                        {
                            cardRecord.RecordPost = Converter.GetElementByName(SystemVariables.MainForm.PostList,
                                                                               strPost);
                        }

                        strPost = dt.Rows[i]["Подразделение"].ToString();
                        if (Converter.GetElementByName(SystemVariables.MainForm.SubdivisionList, strPost) != null)
                        {
                            cardRecord.RecordSubdivision = Converter.GetElementByName(SystemVariables.MainForm.SubdivisionList,
                                                                               strPost);
                        }
                        // The rate must be an integer once apostrophes are removed; it is
                        // multiplied by 100, so 1 gives 100. A value such as 0.5 makes int.Parse
                        // throw, which leaves Wage unset and logs the failure.
                        cardRecord.Wage = int.Parse(dt.Rows[i]["Ставка"].ToString().Replace("'", "")) * 100;
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load card record from " + path + "..." + ex.Message);
                    }
                    try
                    {
                        // The certificate is also added before parsing. If the issue date fails,
                        // it stays in the list with no date or speciality, since the speciality
                        // lookup comes afterwards.
                        SertificateEducation sert = new SertificateEducation();
                        employee.EmployeeSertificateEducation.Add(sert);

                        sert.IssueDate = DateTime.Parse(dt.Rows[i]["Дата выд#серт#"].ToString());
                        string specStr = dt.Rows[i]["Специальность"].ToString();
                        if (Converter.GetElementByName(SystemVariables.MainForm.SertificateSpecialityList, specStr) != null)
                        {
                            sert.EducationSpeciality = Converter.GetElementByName(SystemVariables.MainForm.SertificateSpecialityList,
                                                                               specStr);
                        }
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load Sertificate from " + path + "..." + ex.Message);
                    }
                    try
                    {
                        // The year defaults to the current year and is reset to it when parsing
                        // fails, so an empty or non-numeric cell gives the current year.
                        Qualification qua = new Qualification();
                        employee.EmployeeQualification.Add(qua);
                        int year = DateTime.Now.Year;
                        if (!int.TryParse(dt.Rows[i]["Год присв#катег#"].ToString().Replace("'", ""), out year))
                        {
                            year = DateTime.Now.Year;
                        }
                        qua.Year = year;
                        // Uses the same speciality column and list as the certificate above.
                        string specStr = dt.Rows[i]["Специальность"].ToString();
                        if (Converter.GetElementByName(SystemVariables.MainForm.SertificateSpecialityList, specStr) != null)
                        {
                            qua.Speciality = Converter.GetElementByName(SystemVariables.MainForm.SertificateSpecialityList,
                                                                               specStr);
                        }
                        string category = dt.Rows[i]["Код категории"].ToString();
                        // Category codes map to list positions in a non-obvious order: 3 to index
                        // 2, 1 to index 1 and 2 to index 0. Any other code leaves Category unset.
                        // The list needs at least three items, or the indexer throws and the
                        // failure is logged.
                        if (category == "3")
                        {
                            qua.Category = SystemVariables.MainForm.QualificationCategoryList[2];
                        }
                        else if (category == "1")
                        {
                            qua.Category = SystemVariables.MainForm.QualificationCategoryList[1];
                        }
                        else if (category == "2")
                        {
                            qua.Category = SystemVariables.MainForm.QualificationCategoryList[0];
                        }
                    }
                    catch (Exception ex)
                    {
                        SystemLoggin.Write("Failed to load Category from " + path + "..." + ex.Message);
                    }

                    // Every row is added, however many of its sections failed.
                    employees.Add(employee);
                }
                string[] filePath = path.Split('\\', '/');
                string newFileName = filePath[filePath.Length - 1] + ".dat";
                _adapter.ListBinarySerialize(employees, targetPath + newFileName);
                return employees.Count;
            }
            catch (Exception ex)
            {
                // Any exception outside the per-field blocks, including a failed save, ends here
                // with -1, and the built list is discarded.
                SystemLoggin.Write("Failed to load external data source..." + ex.Message);
                return -1;
            }
        }
    }
}
