/*
 * Scheduling periods, numbered 0 to 5 in declaration order.
 */
namespace TaskScheduler.Model
{
    public enum TimeType
    {
        Year,
        Month,
        Day,
        Hour,
        Minute,
        Once
    }
}
