/*
 * Units of time, ordered from milliseconds up to hours.
 */
namespace IXRANEX.Lab
{
    public enum TimeUnit
    {
        Milliseconds,
        Seconds,
        Minutes,
        Hours
    }
}
