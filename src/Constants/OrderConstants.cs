/*
 * Sort-direction strings that QueryableExtensions.Sort compares against a lowercased order value.
 */
namespace TestMaker.Framework.Constants;

public class OrderConstants
{
    public const string Descending = "desc";
    public const string Ascending = "asc";
}
