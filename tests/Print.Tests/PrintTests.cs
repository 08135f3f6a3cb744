/*
 * Checks the print path end to end: one employee card with eight awards is seeded, its grid row is
 * selected and button9 is clicked, then the HTML page written to the temp folder is read back.
 * Each img source on the page is decoded as PDF417 with ZXing, and the pieces, joined in page
 * order, must equal the string that HtmlBuilder's private static method returns for the same card.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MedStaff.Domain;
using MedStaff.Tests;
using Xunit;
using ZXing;

namespace MedStaff.Print.Tests
{
    public class PrintTests
    {
        [Fact]
        public void PrintedPageHoldsFioAndPdf417OfTheCard()
        {
            App.Run(() =>
            {
                Employee e = App.Card("Кузнецова", "Анна", "Викторовна", false);
                e.EmployeeRecords[0].RecrodPosition = App.First<Dictionaries.Position>("m_PositionList");
                // Награды удлиняют текст кода больше 1200 знаков: он делится на несколько изображений
                for (int i = 1; i <= 8; i++)
                {
                    e.EmployeeAwards.Add(new Award { Number = "№" + i, Name = "Почетная грамота Министерства здравоохранения " + i });
                }
                return new List<Employee> { e };
            }, app =>
            {
                Employee card = app.Main.EmployeeList[0];
                DataGridView grid = App.Find<DataGridView>(app.Main, "grid_main");
                // Clearing first leaves row 0 as the only selected row when the button is clicked.
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                App.Find<Button>(app.Main, "button9").PerformClick();

                // The click must have written temp/<card ID>.html under app.Folder; the page is
                // read as Windows-1251 text.
                string page = File.ReadAllText(app.Folder + "temp/" + card.ID + ".html", Encoding.GetEncoding(1251));
                Assert.Contains("Кузнецова Анна Викторовна", page);
                // Sources are collected in page order, since the concatenation below must rebuild
                // the text piece by piece.
                List<string> images = Regex.Matches(page, "<img src=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                Assert.True(images.Count > 1);
                string text = string.Concat(images.Select(Decode));
                // GetMethod returns null if the private method is renamed, so Invoke then throws
                // instead of comparing.
                string encoded = (string)typeof(Html.HtmlBuilder).GetMethod("Obfuscate", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { card });
                Assert.Equal(encoded, text);
                Assert.Contains("<SU>" + Html.HtmlBuilder.StringToHex("Кузнецова") + "</SU>", text);
                // Вид должности и должность записи идут под разными метками
                Assert.Single(Regex.Matches(text, "<RP>").Cast<Match>());
            });
        }

        /// <summary>
        /// Изображение кода с белым полем вокруг, прочитанное ZXing
        /// </summary>
        private static string Decode(string image)
        {
            // Backslash paths from the page are converted so the file also opens where the
            // separator differs.
            using (Bitmap code = new Bitmap(image.Replace('\\', Path.DirectorySeparatorChar)))
            using (Bitmap page = new Bitmap(code.Width + 40, code.Height + 40))
            {
                // The code is drawn with a 20-pixel white margin on every side, so a 300x100 image
                // becomes 340x140.
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    g.DrawImage(code, 20, 20, code.Width, code.Height);
                }
                BarcodeReader reader = new BarcodeReader();
                reader.Options.PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.PDF_417 };
                reader.Options.TryHarder = true;
                Result result = reader.Decode(page);
                // A null result means no PDF417 code was found, and the test fails here rather
                // than on result.Text.
                Assert.NotNull(result);
                return result.Text;
            }
        }
    }
}
