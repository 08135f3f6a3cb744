/*
 * Tests for the analytics window. Each test runs on the shared UI thread through App.Run, with a
 * main window holding three cards built by App.Card, where the second card is dismissed. The test
 * opens Form_Analytics, clicks its refresh button and reads back the HTML the window wrote, using
 * Html. Data rows are counted by the "<tr><td>" prefix, and each expected row is checked by the
 * number the report gives it.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MedStaff.Dictionaries;
using MedStaff.Domain;
using MedStaff.Tests;
using Xunit;

namespace MedStaff.Print.Tests
{
    public class AnalyticsTests
    {
        [Fact]
        public void ReportCountsCardsWithAndWithoutDismissed()
        {
            App.Run(() => new List<Employee>
            {
                App.Card("Иванов", "Иван", "Иванович", false),
                App.Card("Петров", "Петр", "Петрович", true),
                App.Card("Смирнова", "Ольга", "Николаевна", false),
            }, app =>
            {
                // The window is shown and the message queue pumped before its controls are
                // searched, so that its Load-time setup has run.
                Form_Analytics analytics = new Form_Analytics();
                analytics.Show();
                App.Pump();
                Button refresh = App.Find<Button>(analytics, "button1");

                refresh.PerformClick();
                string all = Html(analytics);
                Assert.Contains("ГБУЗ Городская больница", all);
                // All three cards have an open or closed record in the same organisation, so all
                // three are listed, and the third card is numbered 3.
                Assert.Equal(3, Regex.Matches(all, "<tr><td>").Count);
                Assert.Contains("<tr><td>3</td><td>Смирнова Ольга Николаевна</td>", all);

                // Hiding inactive records drops the dismissed card, whose record has DateEnd set.
                // The report renumbers the rest, so the third card moves from 3 to 2.
                App.Find<CheckBox>(analytics, "hideInactiveRecords").Checked = true;
                refresh.PerformClick();
                string active = Html(analytics);
                Assert.Equal(2, Regex.Matches(active, "<tr><td>").Count);
                Assert.DoesNotContain("Петров Петр Петрович", active);
                Assert.Contains("<tr><td>2</td><td>Смирнова Ольга Николаевна</td>", active);
            });
        }

        [Fact]
        public void ConditionKeepsOnlyOpenRecordsOfThatCondition()
        {
            App.Run(() => new List<Employee>
            {
                App.Card("Иванов", "Иван", "Иванович", false),
                App.Card("Петров", "Петр", "Петрович", true),
                App.Card("Смирнова", "Ольга", "Николаевна", false),
            }, app =>
            {
                // Index 1 is used because App.Card gives every record the first condition (index
                // 0). Only the dismissed second card and the open third card get this one, so
                // exactly one open record matches.
                MedicalCondition condition = app.Main.MedicalConditionList[1];
                app.Main.EmployeeList[1].EmployeeRecords[0].Conditions = condition;
                app.Main.EmployeeList[2].EmployeeRecords[0].Conditions = condition;
                Form_Analytics analytics = new Form_Analytics();
                analytics.Show();
                App.Pump();
                // Так выбор из списка условий (TreeHelper.ShowList) оставляет условие у поля
                App.Find<TextBox>(analytics, "txt_usloviaMP").Tag = condition;

                App.Find<Button>(analytics, "button1").PerformClick();
                string html = Html(analytics);
                Assert.Equal(1, Regex.Matches(html, "<tr><td>").Count);
                Assert.Contains("<tr><td>1</td><td>Смирнова Ольга Николаевна</td>", html);
            });
        }

        /// <summary>
        /// HTML, отданный окну браузера (под Mono WebBrowser его не показывает)
        /// </summary>
        private static string Html(Form_Analytics analytics)
        {
            // Reflection reads the private writer "sw". The cast assumes the window writes into a
            // MemoryStream. ToArray returns the whole buffer whatever the stream position is, and
            // code page 1251 decodes the Cyrillic text.
            StreamWriter sw = (StreamWriter)typeof(Form_Analytics).GetField("sw", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(analytics);
            return Encoding.GetEncoding(1251).GetString(((MemoryStream)sw.BaseStream).ToArray());
        }
    }
}
