/*
 * A contract whose implementers report through IsExpired whether they have expired, with no expiry
 * rule given here.
 */
namespace Classic.Result;

public interface IManagedList
{
    bool IsExpired();
}
