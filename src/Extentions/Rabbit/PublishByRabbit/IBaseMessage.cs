/*
 * A read-only contract of three string properties, of which only DataType may be null.
 */
namespace Classic.Extentions.Rabbit.PublishByRabbit;

public interface IBaseMessage
{
    string? DataType { get; }
    string CurrentUserId { get; }
    string GlobalCompanyAddressId { get; }
}
