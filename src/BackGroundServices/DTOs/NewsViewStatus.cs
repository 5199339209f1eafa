namespace Classic.BackGroundServices.DTOs;

/// <summary>
/// NotViewed is 0, so a default or unset value reads as not viewed.
/// </summary>
public enum NewsViewStatus
{
    /// <summary>
    /// 📌 خبر دیده نشده است
    /// </summary>
    NotViewed = 0,

    /// <summary>
    /// ✅ خبر دیده شده است
    /// </summary>
    Viewed = 1
}
