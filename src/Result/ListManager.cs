using System;
using System.Collections.Generic;
using System.Threading;

namespace Classic.Result
{
    /// <summary>
    /// Holds registered lists and drops those unused for over five minutes, checked every five
    /// minutes.
    /// </summary>
    public class ListManager
    {
        private System.Threading.Timer _timer;
        private Func<DateTime> _getCurrentTime; // تابعی برای دریافت زمان در فرم اصلی
        private List<IManagedList> _managedLists = new List<IManagedList>();

        public ListManager(Func<DateTime> getCurrentTime)
        {
            _getCurrentTime = getCurrentTime;
            // The callback runs on a thread-pool thread, while RegisterList adds from the caller's
            // thread; both lock the list.
            _timer = new Timer(CheckListsExpiry, null, TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(5));
        }

        public ManagedList<T> RegisterList<T>(List<T> list)
        {
            var managedList = new ManagedList<T>(list, _getCurrentTime);
            lock (_managedLists)
            {
                _managedLists.Add(managedList);
            }
            return managedList;
        }

        private void CheckListsExpiry(object state)
        {
            // بررسی و حذف لیست‌های منقضی شده
            lock (_managedLists)
            {
                _managedLists.RemoveAll(managedList => managedList.IsExpired());
            }
        }
    }
}
