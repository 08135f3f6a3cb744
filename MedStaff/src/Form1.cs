/*
 * Builds an employee report. Employees from the main form's list are flattened into
 * EmployeeForReport rows, which are optionally narrowed to those with an open card record for one
 * MedicalCondition and to active employees, then rendered as HTML table rows. The constructors
 * fill the report from the main list straight away. PreapreReportData refilters it, and AsString
 * calls PreapreReportData before rendering. Preparing a row also writes the speciality lists into
 * the source employee and its education and training entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MedStaff.Domain;
using MedStaff.Dictionaries;

namespace MedStaff
{
    public class Form1
    {
        /// <summary>
        /// Returns the current list, which HideAllInactiveEmployees may have replaced with a
        /// filtered copy.
        /// </summary>
        public List<MedStaff.Domain.EmployeeForReport> ExportEmployeeReport
        {
            get { return _employeeReport; }
        }

        private List<MedStaff.Domain.EmployeeForReport> _employeeReport;
        /// <summary>
        /// Null means no condition filter is applied.
        /// </summary>
        private MedicalCondition _parameter = null;
        private bool _hideallinactive = false;
        private readonly List<MedStaff.Dictionaries.Speciality> _specList;
        private readonly List<MedStaff.Dictionaries.SertificateSpeciality> _specCertList;

        public Form1(bool hideallinactive, List<MedStaff.Dictionaries.Speciality> specList, List<MedStaff.Dictionaries.SertificateSpeciality> specCertList)
        {
            _hideallinactive = hideallinactive;
            _specList = specList;
            _specCertList = specCertList;
            _employeeReport = new List<EmployeeForReport>();
            // Only a non-null, non-empty main list is converted; otherwise the report starts
            // empty.
            if (SystemVariables.MainForm.EmployeeList != null && SystemVariables.MainForm.EmployeeList.Count > 0)
            {
                ConvertEmploeeListForReport(SystemVariables.MainForm.EmployeeList);
            }
        }

        public Form1(object parameter, bool hideallinactive, List<MedStaff.Dictionaries.Speciality> specList, List<MedStaff.Dictionaries.SertificateSpeciality> specCertList)
        {
            _hideallinactive = hideallinactive;
            _specList = specList;
            _specCertList = specCertList;
            _employeeReport = new List<EmployeeForReport>();
            // A parameter of any other type, or null, leaves the condition filter off.
            if (parameter is MedicalCondition)
            {
                _parameter = (MedicalCondition)parameter;
            }
            if (SystemVariables.MainForm.EmployeeList != null && SystemVariables.MainForm.EmployeeList.Count > 0)
            {
                ConvertEmploeeListForReport(SystemVariables.MainForm.EmployeeList);
            }
        }

        public void ConvertEmploeeListForReport(List<MedStaff.Domain.Employee> employeeList)
        {
            foreach (MedStaff.Domain.Employee empl in employeeList)
            {
                EmployeeForReport item = PrepareEmpForReport(empl);
                _employeeReport.Add(item);
            }
        }

        public void PreapreReportData()
        {
            // With a condition, the list is rebuilt from scratch. Without one, it keeps the rows
            // built by the constructor, because the loop below adds nothing when _parameter is
            // null.
            if (_employeeReport != null && _parameter != null)
            {
                _employeeReport.Clear();
            }
            foreach (MedStaff.Domain.Employee empl in SystemVariables.MainForm.EmployeeList)
            {
                if (_parameter != null && empl.EmployeeRecords!=null)
                {
                    foreach (MedStaff.Domain.CardRecord x in empl.EmployeeRecords)
                    {
                        // An employee qualifies when any card record matches the condition ID and
                        // has no end date; the break adds each employee at most once.
                        if (x.Conditions.ID == _parameter.ID && !x.DateEndHasValue)
                        {
                            EmployeeForReport item = PrepareEmpForReport(empl);
                            _employeeReport.Add(item);
                            break;
                        }
                    }
                }
            }
            // Runs in both cases, so inactive rows are dropped whether or not a condition is set.
            HideAllInactiveEmployees(_hideallinactive);
        }

        public void HideAllInactiveEmployees(bool hideallinactive)
        {
            if (hideallinactive)
            {
                // FindAll returns a new list, so a list obtained earlier through
                // ExportEmployeeReport keeps its unfiltered rows.
                _employeeReport = _employeeReport.FindAll(x => x.IsActiveEmployee);
            }
        }


        private EmployeeForReport PrepareEmpForReport(Employee emp)
        {
            // Speciality lists and names are set on emp itself, then its values are copied into
            // the row.
            emp.SpecialityList = _specList;
            emp.SpecialityCertificateList = _specCertList;
            emp.EmployeeSpecialities.ForEach(x => x.PrepareSpecialityName(_specList));
            emp.EmployeePostGraduateEducation.ForEach(x => x.PrepareSpecialityName(_specCertList));
            emp.EmployeeSertificateEducation.ForEach(x => x.PrepareSpecialityName(_specCertList));
            emp.EmployeeSkillImprovement.ForEach(x => x.PrepareSpecialityName(_specCertList));
            emp.EmployeeRetrainment.ForEach(x => x.PrepareSpecialityName(_specCertList));
            emp.EmployeeQualification.ForEach(x => x.PrepareSpecialityName(_specCertList));
            
            EmployeeForReport empRep = new EmployeeForReport();
            empRep.FIO = emp.FIO;
            empRep.BirthdateString = emp.BirthdateString;
            empRep.Age = emp.FullAges;
            empRep.Post = emp.Post;
            empRep.DiplomaVUZString = emp.DiplomaVUZStringWithoutTags;
            empRep.DiplomaEducationString = emp.DiplomaEducationString;
            empRep.QualificationName = emp.QualificationNameString;
            empRep.SertificateString = emp.SertificateStringWithoutTags;
            empRep.LastImprovment = emp.LastImprovmentWithoutTags;

            // The first record with no end date marks the employee active and supplies FirstDate
            // from its begin date. With records [closed, open], the open one is used; if it has no
            // begin date, FirstDate stays unset.
            bool IsActiveEmp = false;
            if (emp.EmployeeRecords != null)
            {
                foreach (CardRecord item in emp.EmployeeRecords)
                {                    
                    if (!item.DateEndHasValue)
                    {
                        IsActiveEmp = true;
                        if (item.DateBeginHasValue)
                        {
                            empRep.FirstDate = item.DateBegin.Value.ToShortDateString();
                        }
                        break;
                    }
                }
            }

            empRep.IsActiveEmployee = IsActiveEmp;
            empRep.CardRecords = emp.EmployeeRecords;

            return empRep;
        }

        public string AsString()
        {
            StringBuilder str = new StringBuilder();
            // Refilters before rendering, so with a condition set the output follows the current
            // main list.
            PreapreReportData();
            int number = 0;
            foreach (MedStaff.Domain.EmployeeForReport emp in _employeeReport)
            {
                // With a condition, each row is checked again so that numbering counts only
                // matching employees; for example, three matches give rows numbered 1 to 3.
                // Without a condition, every row is numbered.
                if (_parameter != null)
                {
                    if (emp.CardRecords != null)
                    {
                        foreach (CardRecord item in emp.CardRecords)
                        {
                            if (item.Conditions.ID == _parameter.ID && !item.DateEndHasValue)
                            {
                                number++;
                                PrepareString(str, emp, number);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    number++;
                    PrepareString(str, emp, number);
                }
            }
            return str.ToString();
        }

        private void PrepareString(StringBuilder str, EmployeeForReport emp, int number)
        {
            // Emits one table row of eleven cells in a fixed order, inserting the values as they
            // are.
            str.Append("<tr>");
            str.AppendFormat("<td>{0}</td>", number);
            str.AppendFormat("<td>{0}</td>", emp.FIO);
            str.AppendFormat("<td>{0}</td>", emp.BirthdateString);
            str.AppendFormat("<td>{0}</td>", emp.Age);
            str.AppendFormat("<td>{0}</td>", emp.Post);
            str.AppendFormat("<td>{0}</td>", emp.DiplomaVUZString);
            str.AppendFormat("<td>{0}</td>", emp.DiplomaEducationString);
            str.AppendFormat("<td>{0}</td>", emp.QualificationName);
            str.AppendFormat("<td>{0}</td>", emp.SertificateString);
            str.AppendFormat("<td>{0}</td>", emp.LastImprovment);
            str.AppendFormat("<td>{0}</td>", emp.FirstDate);
            str.Append("</tr>");
        }
    }
}
