/*
 * A two-value ordering choice, where ASC is 0 and DESC is 1 by default enum numbering.
 */
namespace Classic.Models;

public enum UniqueIndexOrder
{
    ASC, DESC
}
