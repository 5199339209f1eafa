/*
 * Fills a Stimulsoft report with a query and exports the rendered result to a PDF file, creating
 * the target folder first if it is missing.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;

namespace Classic._Utils
{
    public static class PrintHelper
    {
        public static void PrintToPdf(StiReport report, IQueryable q, string outputPath)
        {
            try
            {
                // The report's data source must be named "q" for this data to reach it.
                report.RegData("q", q); // نام دیتاست در گزارش
                report.Render();
                // ایجاد مسیر خروجی اگر وجود ندارد
                string folderPath = Path.GetDirectoryName(outputPath);
                if (!string.IsNullOrEmpty(folderPath) && !Directory.Exists(folderPath))
                    Directory.CreateDirectory(folderPath);


                StiPdfExportSettings settings = new StiPdfExportSettings
                {
                    ImageQuality = 1.0f, // کیفیت بالا
                    Compressed = true,   // فشرده‌سازی برای حجم کمتر
                    EmbeddedFonts = true // جاسازی فونت‌ها برای حفظ ظاهر
                };

                report.ExportDocument(StiExportFormat.Pdf, outputPath, settings);
            }
            catch (NullReferenceException ex)
            {
                // Only null-reference errors are shown in a message box; any other exception
                // reaches the caller.
                MessageBox.Show("خطا در ایجاد PDF: " + ex.Message);
            }
        }
    }
}
