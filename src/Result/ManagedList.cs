/*
 * Wraps a list together with the time it was last read, taken from the supplied clock function.
 * ListManager checks IsExpired on its timer and drops wrappers that have gone unread for more than
 * five minutes.
 */
using System;
using System.Collections.Generic;
using Classic.Models;

namespace Classic.Result
{
    public class ManagedList<T> : IManagedList
    {
        private List<T> _list;
        private DateTime _lastAccessTime;
        private readonly TimeSpan _expiryTime = TimeSpan.FromMinutes(5);
        private Func<DateTime> _getCurrentTime; // تابعی برای دریافت زمان در فرم اصلی

        public ManagedList(List<T> list, Func<DateTime> getCurrentTime)
        {
            _list = list;
            _getCurrentTime = getCurrentTime;
            ResetExpiry();
        }

        public List<T> GetList()
        {
            ResetExpiry();
            return _list;
        }

        public void ResetExpiry()
        {
            _lastAccessTime = _getCurrentTime(); // به روز رسانی زمان آخرین دسترسی
        }

        public bool IsExpired()
        {
            // The comparison is strict: a list read at 10:00 is still live at exactly 10:05 and
            // expired at 10:05:01.
            return (_getCurrentTime() - _lastAccessTime) > _expiryTime;
        }
    }
}
