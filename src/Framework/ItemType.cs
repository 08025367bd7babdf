/*
 * Date parts an item can stand for: year, month or day.
 */
namespace Framework
{
    public enum ItemType
    {
        Year,
        Month,
        Day,
    }
}
