/*
 * Starts the desktop client. It reads a database service name and asks Class_pelvevio to start
 * that service. Only if Class_pelvevio.start_service is true afterwards does it build a
 * dependency-injection container, start three background services on a pool thread and show the
 * login form. Application.Run blocks until the login form's message loop ends. Cleanup helpers
 * then run, and the background services are cancelled and stopped. If start_service stays false, a
 * message is shown and the same cleanup helpers run without opening any form. The container and
 * the UI synchronization context are kept in public static fields.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Classic.BackGroundServices;
using Classic.form;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Shared.Messaging.Standard;

namespace Classic
{
    internal static class Program
    {
        /// <summary>
        /// Created on the main thread just before the login form runs, so code on other threads can
        /// post work back to the UI thread through it.
        /// </summary>
        public static SynchronizationContext UiContext;
        public static ServiceProvider ServiceProvider;
        private static SetCompanyUserIdService setCompanyUserIdService;
        private static DailyLogBackgroundService _dailyLogBackgroundService;
        private static ReceivedNotificationsNewsInMirilorServer receivedNotificationsNewsInMirilorServer;
        private static CancellationTokenSource _cancellationTokenSource;


        [STAThread]
        static void Main()
        {
            Thread.MemoryBarrier();
            // Set before any form is created, so grids created later pick up the Persian grid
            // localization provider.
            Telerik.WinControls.Localization.LocalizationProvider<Telerik.WinControls.UI.Localization.RadGridLocalizationProvider>.CurrentProvider = new Classic.PersianRadGridLocalizationProvider();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The first line of sql.txt is split on commas, and its trimmed first field replaces
            // the default name, e.g. "SQLEXPRESS, x" gives "SQLEXPRESS". A missing file, an empty
            // line, a blank first field or a read error keeps "MSSQLSERVER".
            string filePath = Application.StartupPath + @"\sql.txt";
            string serviceName = "MSSQLSERVER"; // یک مقدار پیش‌فرض

            if (System.IO.File.Exists(filePath))
            {
                try
                {
                    string[] lines = System.IO.File.ReadAllLines(filePath);
                    if (lines.Length > 0)
                    {
                        string[] parts = lines[0].Split(',');
                        if (parts.Length > 0)
                        {
                            string parsedName = parts[0].Trim();
                            if (!string.IsNullOrEmpty(parsedName))
                            {
                                serviceName = parsedName; // مقدار جدید جایگزین می‌شود
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error reading sql.txt: " + ex.Message);
                }
            }

            // When the service is installed, whether startup continues depends on start_service
            // after StartService returns. When it is not installed, the flag is forced to true, so
            // startup continues anyway.
            if (Class_pelvevio.IsServiceInstalled(serviceName))
            {
                Class_pelvevio.StartService(serviceName, 8000);
            }
            else
            {
                Class_pelvevio.start_service = true;
            }
            Thread.Sleep(200);
            if (Class_pelvevio.start_service == true)
            {
                Thread.MemoryBarrier();
                var services = new ServiceCollection();
                
                services.AddLogging();
                services.AddAppSettings();
                services.UseRabbitMq();
                services.UseJwt();

                // ثبت سرویس Singleton برای استفاده در InMemoryObject
                services.AddSingleton<SetCompanyUserIdService>();

                // ثبت به عنوان HostedService
                services.AddHostedService<SetCompanyUserIdService>();


                services.AddSingleton<DailyLogBackgroundService>();

                services.AddHostedService<DailyLogBackgroundService>();


                // ثبت سرویس Singleton
                services.AddSingleton<ReceivedNotificationsNewsInMirilorServer>();

                // ثبت به عنوان HostedService
                services.AddHostedService<ReceivedNotificationsNewsInMirilorServer>();


                // No generic host is built, so the AddHostedService registrations are never
                // started automatically; the singletons are resolved below and started by hand.
                ServiceProvider = services.BuildServiceProvider();

                // گرفتن سرویس Singleton
                setCompanyUserIdService = ServiceProvider.GetRequiredService<SetCompanyUserIdService>();
                _dailyLogBackgroundService = ServiceProvider.GetRequiredService<DailyLogBackgroundService>();
                receivedNotificationsNewsInMirilorServer =
                    ServiceProvider.GetRequiredService<ReceivedNotificationsNewsInMirilorServer>();

                _cancellationTokenSource = new CancellationTokenSource();

                // اجرا (حتی قبل از فرم)
                Task.Run(async () =>
                {
                    try
                    {
                        // The services start one after another, and Main does not await them, so
                        // the login form appears without waiting. If one StartAsync throws, the
                        // ones after it are not started, and only a console line records the
                        // error.
                        await setCompanyUserIdService.StartAsync(_cancellationTokenSource.Token);
                        await _dailyLogBackgroundService.StartAsync(_cancellationTokenSource.Token);
                        await receivedNotificationsNewsInMirilorServer.StartAsync(_cancellationTokenSource.Token);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"BackgroundService Start Error: {ex.Message}");
                    }
                });

                // ادامه برنامه
                var activeFrm = new frm_login();
                UiContext = new WindowsFormsSynchronizationContext(); // ✅ خیلی مهم
                // Blocks until the login form's message loop exits; everything below runs at
                // shutdown.
                Application.Run(activeFrm);

                

                Class_pelvevio.english();
                Class_pelvevio.kill_tr();

                // خاموش‌سازی سرویس در پایان
                try
                {
                    // Cancelling first lets the started services see the shutdown before their
                    // stop calls.
                    _cancellationTokenSource?.Cancel();
                    // Each Wait is capped at five seconds, so a stop that never completes cannot
                    // keep the process from exiting.
                    setCompanyUserIdService?.StopAsync(CancellationToken.None).Wait(TimeSpan.FromSeconds(5));
                    _dailyLogBackgroundService?.StopAsync(CancellationToken.None).Wait(TimeSpan.FromSeconds(5));
                    setCompanyUserIdService?.Dispose();
                    ServiceProvider?.Dispose();
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"BackgroundService Stop Error: {ex.Message}");
                }
            }
            else
            {
                Class_pelvevio.msg_mirilor_info(
                    "متاسفانه با چندین بار تلاش نتوانستیم موفق شویم !!!! زیرا \n" +
                    "  سرویس بانک اطلاعاتی شما غیر فعال شده\n" +
                    " روشن کردن سرویس مایکروسافت اس کیوال امکان پذیر نیست   \n" +
                    "با پشتیبان جهت راهنمایی و تعویض ویندوز هماهنگ کنید ");
                Class_pelvevio.english();
                Class_pelvevio.kill_tr();
            }
        }
    }
}
