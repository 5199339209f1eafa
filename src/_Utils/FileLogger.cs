/*
 * Appends timestamped, level-tagged lines to one text file per Persian-calendar day, named
 * log_YYYY_MM_DD.txt, inside an Output folder. A single lock serializes writers within the
 * process. If a file write fails, the same line is printed to the console instead, and the error
 * is not passed to the caller.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Classic._Utils
{
    public static class FileLogger
    {
        private static readonly string LogDirectory;
        private static readonly object _lock = new object();

        static FileLogger()
        {
            // مسیر ثابت: <مسیر اجرای برنامه>\Output
            LogDirectory = Path.Combine(Directory.GetCurrentDirectory(), "Output");

            if (!Directory.Exists(LogDirectory))
            {
                Directory.CreateDirectory(LogDirectory);
            }
        }

        // 🔹 تابع استخراج تاریخ شمسی با فرمت YYYY_MM_DD
        private static string GetShamsiDate()
        {
            PersianCalendar pc = new PersianCalendar();
            DateTime now = DateTime.Now;
            // The year is padded to four digits and the month and day to two, so file names sort
            // in date order.
            return $"{pc.GetYear(now):0000}_{pc.GetMonth(now):00}_{pc.GetDayOfMonth(now):00}";
        }

        // 🔹 متد عمومی برای ثبت لاگ
        public static void Log(string message, string level = "INFO")
        {
            lock (_lock)
            {
                try
                {
                    string fileName = $"log_{GetShamsiDate()}.txt";
                    string filePath = Path.Combine(LogDirectory, fileName);

                    string logLine = $"[{DateTime.Now:HH:mm:ss}] [{level}] {message}";
                    File.AppendAllText(filePath, logLine + Environment.NewLine, Encoding.UTF8);
                }
                catch
                {
                    // 🔸 اگر ثبت فایل با خطا مواجه شد، حداقل در کنسول چاپ شود
                    Console.WriteLine($"[{DateTime.Now:HH:mm:ss}] [{level}] {message}");
                }
            }
        }

        // 🔹 متد های کمکی
        public static void Info(string message) => Log(message, "INFO");
        public static void Warning(string message) => Log(message, "WARN");
        public static void Error(string message) => Log(message, "ERROR");
    }
}
