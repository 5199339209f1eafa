namespace Classic.AI.DTOs.MoghayeshLst;

/// <summary>
/// Stored as a byte, so values must stay within 0 to 255; changing a number changes the meaning of
/// stored data.
/// </summary>
public enum CustomerStatus : byte
{
    Active = 0,      // فعال
    New = 1,         // جدید
    Lost = 2,        // از دست رفته
    AtRisk = 3,      // در معرض خطر
    Loyal = 4        // وفادار
}

/// <summary>
/// Byte-backed like CustomerStatus; None is 0, so an unset field reads as no action.
/// </summary>
public enum CustomerAction : byte
{
    None = 0,        // بدون اقدام
    Sms = 1,         // ارسال پیامک
    Call = 2,        // تماس
    Discount = 3,    // ارائه تخفیف
    Visit = 4        // بازدید حضوری
}
