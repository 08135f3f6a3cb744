/*
 * Builds a printable HTML card for an employee. Reflection over BarCode attributes turns the
 * employee into nested tagged text, which is cut into pieces of at most MAX_BARCODE_TEXT
 * characters. Each piece is drawn as a PDF417 image and saved as a GIF in a temp folder under the
 * common application data folder. An embedded template is then copied line by line into an HTML
 * file. Its placeholder comments are replaced by the image tags, employee fields, the latest
 * employment record and the current user, and the file's path is returned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using MedStaff.Domain;
using MedStaff.Domain.Utils;

namespace MedStaff.Html
{
    public class HtmlBuilder
    {
        /// <summary>
        /// Upper bound on characters per barcode image; longer text is split over several images.
        /// </summary>
        private const int MAX_BARCODE_TEXT = 1200;

        public static string Generate(Domain.Employee emp)
        {
            String fileName = String.Empty;
            if (!Directory.Exists(SystemVariables.CommonApplicationDataFolder + "temp"))
                Directory.CreateDirectory(SystemVariables.CommonApplicationDataFolder + "temp");
            // Never empty, because it always holds at least the root open and close tags, so aver
            // below is at least 1.
            string barcodeText = Obfuscate(emp);

            ArrayList codes = new ArrayList();
            // The piece count is the length divided by the limit, rounded up, and size spreads the
            // text evenly over that count. Example: 2500 characters gives 2500/1200 = 2.08,
            // ceiling 3, size 2500/3 + 1 = 834. The loop takes 834 twice and stops when 832/834 is
            // 0, and the remaining 832 are added below.
            decimal aver = (decimal)barcodeText.Length / (decimal)MAX_BARCODE_TEXT;
            aver = decimal.Ceiling(aver);
            int size = barcodeText.Length / ((int)aver) + 1;
            while (barcodeText.Length / size >= 1)
            {
                string code = barcodeText.Substring(0, size);
                barcodeText = barcodeText.Remove(0, size);
                codes.Add(code);
            }
            // Keeps the shorter tail; at 1000 characters size is 1001, the loop never runs and
            // this adds the whole text as one piece.
            if (barcodeText.Length > 0)
                codes.Add(barcodeText);
            int index = 1;
            StringBuilder s = new StringBuilder();
            foreach (string code in codes)
            {
                Bitmap bitmap = null;
                bitmap = GenerateBitmap(code, 2, 2);
                // Image files are named by employee id and piece number, starting at 1, so a new
                // card overwrites the earlier files for the same employee.
                // Saved through a FileStream, so the path goes through the same file layer as the page.
                using (FileStream gif = File.Create(SystemVariables.CommonApplicationDataFolder + "temp\\" + emp.ID + "_" + index + ".gif"))
                    bitmap.Save(gif, ImageFormat.Gif);
                // Each image sits in its own div, in piece order, and its src is the absolute path
                // of the saved GIF.
                s.AppendFormat("<div style=\"text-align:left;padding-bottom:10px;\"><img src=\"{0}\" /></div>", SystemVariables.CommonApplicationDataFolder + "temp\\" + emp.ID + "_" + index + ".gif");
                ++index;
            }
            fileName = SystemVariables.CommonApplicationDataFolder + "temp\\" + emp.ID.ToString() + ".html";
            // The template and the output both use code page 1251, and each placeholder is
            // replaced only on the line where it appears.
            using (Stream templateStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("MedStaff.Templates.Employee.htm"))
            {
                using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.GetEncoding(1251)))
                {
                    using (StreamReader sr = new StreamReader(templateStream, Encoding.GetEncoding(1251)))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.IndexOf("<!--IMG-->") != -1)
                                line = line.Replace("<!--IMG-->", s.ToString());
                            if (line.IndexOf("<!--FIO-->") != -1)
                                line = line.Replace("<!--FIO-->", emp.FIO);
                            if (line.IndexOf("<!--Birthdate-->") != -1)
                                line = line.Replace("<!--Birthdate-->", emp.Birthdate.HasValue ? emp.Birthdate.Value.ToLongDateString() : "-");
                            if (line.IndexOf("<!--SNILS-->") != -1)
                                line = line.Replace("<!--SNILS-->", emp.SNILS);
                            // Organisation, subdivision, post and dates come from the last entry
                            // of EmployeeRecords; with no records each one shows a dash.
                            if (line.IndexOf("<!--Organisation-->") != -1)
                                line = line.Replace("<!--Organisation-->", emp.EmployeeRecords != null && emp.EmployeeRecords.Count > 0 ? emp.EmployeeRecords[emp.EmployeeRecords.Count - 1].Organisation : "-");
                            if (line.IndexOf("<!--Subdivision-->") != -1)
                                line = line.Replace("<!--Subdivision-->", emp.EmployeeRecords != null && emp.EmployeeRecords.Count > 0 ? emp.EmployeeRecords[emp.EmployeeRecords.Count - 1].RecordSubdivision.Name : "-");
                            if (line.IndexOf("<!--Post-->") != -1)
                                line = line.Replace("<!--Post-->", emp.EmployeeRecords != null && emp.EmployeeRecords.Count > 0 ? emp.EmployeeRecords[emp.EmployeeRecords.Count - 1].RecordPost.Name : "-");
                            if (line.IndexOf("<!--Date1-->") != -1)
                                line = line.Replace("<!--Date1-->", emp.EmployeeRecords != null && emp.EmployeeRecords.Count > 0 ? emp.EmployeeRecords[emp.EmployeeRecords.Count - 1].DateBeginValue.ToLongDateString() : "-");
                            // Date2 is a dash when there are no records or when the last record
                            // has no end date.
                            if (line.IndexOf("<!--Date2-->") != -1)
                                line = line.Replace("<!--Date2-->", emp.EmployeeRecords != null && emp.EmployeeRecords.Count > 0 ? emp.EmployeeRecords[emp.EmployeeRecords.Count - 1].DateEndHasValue ? emp.EmployeeRecords[emp.EmployeeRecords.Count - 1].DateEndValue.ToLongDateString() : "-" : "-");
                            // Created is the date of generation, not a stored value.
                            if (line.IndexOf("<!--Created-->") != -1)
                                line = line.Replace("<!--Created-->", DateTime.Now.ToLongDateString());
                            if (line.IndexOf("<!--UZ-->") != -1)
                                line = line.Replace("<!--UZ-->", SystemVariables.MainForm.CurrentUser.UZ.Name);
                            if (line.IndexOf("<!--Person-->") != -1)
                                line = line.Replace("<!--Person-->", SystemVariables.MainForm.CurrentUser.Post + ", " + SystemVariables.MainForm.CurrentUser.FIO);
                            sw.WriteLine(line);
                        }
                        sw.WriteLine();
                        // Flush and Close write out the whole file before its path is returned.
                        sw.Flush();
                        sw.Close();
                        templateStream.Close();
                        return fileName;
                    }
                }
            }
        }

        /// <summary>
        /// Renders the barcode's bit matrix. OutBits stores each row as whole bytes, most
        /// significant bit first, and every module becomes an hscale by vscale rectangle, white for
        /// a set bit and black for a clear one.
        /// </summary>
        private static Bitmap GenerateBitmap(String barcodeText, int hscale, int vscale)
        {
            Pdf417lib barcode = new Pdf417lib();
            barcode.setText(barcodeText);
            barcode.Options = 128;
            barcode.paintCode();
            Bitmap bitmap = new Bitmap(barcode.BitColumns * hscale, barcode.CodeRows * vscale);
            Graphics g = Graphics.FromImage(bitmap);

            sbyte[] bits = barcode.OutBits;
            // Bytes per row, rounded up. Example: 20 bit columns gives (19 / 8) + 1 = 3 bytes, so
            // indexes 0, 3, 6 and so on start new rows.
            long codeRowCount = ((barcode.BitColumns - 1) / 8) + 1;
            int rownum = -1;
            int colnum = 0;
            for (int compteur = 0; compteur < bits.Length; compteur++)
            {
                if ((compteur % codeRowCount) == 0)
                {
                    rownum++;
                    colnum = 0;
                }
                int codeword = bits[compteur];

                for (int n = 7; n >= 0; n--)
                {
                    int mask = ((int)Math.Pow(2, n));
                    if ((codeword & mask) != 0)
                    {
                        g.FillRectangle(Brushes.White, colnum * hscale, rownum * vscale, hscale, vscale);
                    }
                    else
                    {
                        g.FillRectangle(Brushes.Black, colnum * hscale, rownum * vscale, hscale, vscale);
                    }
                    colnum++;
                    // Stops at the row's width so padding bits in its last byte are not drawn;
                    // with 20 columns the last 4 bits of the third byte are skipped.
                    if (colnum == barcode.BitColumns) break;
                }
            }
            g.Dispose();
            return bitmap;
        }

        /// <summary>
        /// Writes item as nested tags. The type's BarCode Tag wraps the whole, and each readable
        /// and writable property with a BarCode attribute adds its own tag, in GetProperties order.
        /// The item's type must carry a BarCode attribute.
        /// </summary>
        private static string Obfuscate(object item)
        {
            StringBuilder res = new StringBuilder();
            var rootTag = ((BarCode)Attribute.GetCustomAttribute(item.GetType(), typeof(BarCode))).Tag;
            res.AppendFormat("<{0}>", rootTag);
            PropertyInfo[] pps = item.GetType().GetProperties();
            foreach (PropertyInfo pp in pps)
            {
                if (pp.CanRead && pp.CanWrite)
                {
                    BarCode barCode = (BarCode)Attribute.GetCustomAttribute(pp, typeof(BarCode));
                    if (barCode != null)
                    {
                        res.AppendFormat("<{0}>", barCode.Tag);
                        // Simple writes the value's text, as spaced hex when Encode is set; a null
                        // value leaves the element empty.
                        if (barCode.Type == ElementType.Simple)
                        {
                            if (pp.GetValue(item, null) != null)
                            {
                                if (barCode.Encode)
                                    res.Append(StringToHex(pp.GetValue(item, null).ToString()));
                                else
                                    res.Append(pp.GetValue(item, null).ToString());
                            }
                        }
                        else if (barCode.Type == ElementType.Link)
                        {
                            // Link writes only the referenced object's ID property, which that
                            // object must have.
                            object entry = pp.GetValue(item, null);
                            if (entry != null)
                            {
                                PropertyInfo ppId = entry.GetType().GetProperty("ID");
                                res.Append(ppId.GetValue(entry, null).ToString());
                            }
                        }
                        else if (barCode.Type == ElementType.Collection)
                        {
                            // Collection recurses once per element, so each element appears
                            // wrapped in its own type's root tag; Complex recurses on the value
                            // itself.
                            IList values = (IList)pp.GetValue(item, null);
                            if (values != null)
                                foreach (object o in values)
                                {
                                    res.Append(Obfuscate(o));
                                }
                        }
                        else if (barCode.Type == ElementType.Complex)
                        {
                            res.Append(Obfuscate(pp.GetValue(item, null)));
                        }
                        res.AppendFormat("</{0}>", barCode.Tag);
                    }
                }
            }
            res.AppendFormat("</{0}>", rootTag);
            return res.ToString();
        }

        /// <summary>
        /// Produces code page 1251 bytes in uppercase hex without zero padding, separated by single
        /// spaces: "AB" gives "41 42", and byte 10 gives "A".
        /// </summary>
        public static string StringToHex(String value)
        {
            string result = "";
            var data = Encoding.GetEncoding(1251).GetBytes(value);
            for (int i = 0; i < data.Length; ++i)
            {
                if (i != data.Length - 1)
                {
                    result += data[i].ToString("X") + " ";
                }
                else
                {
                    result += data[i].ToString("X");
                }
            }
            return result;
        }

        /// <summary>
        /// Reverses StringToHex: it splits on single spaces and parses each part as base 16, so the
        /// input needs exactly one space between bytes.
        /// </summary>
        public static string HexToString(String value)
        {
            string[] data = value.Split(' ');
            byte[] d = new byte[data.Length];
            for (int i = 0; i < data.Length; ++i)
            {
                d[i] = (byte)Convert.ToInt32(data[i], 16);
            }
            return Encoding.GetEncoding(1251).GetString(d);
        }
    }
}
