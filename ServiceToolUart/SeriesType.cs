/*
 * Chart series kinds; each Series-suffixed name aliases the short name.
 */
namespace ServiceToolUart
{
    public enum SeriesType
    {
        FastLine,
        Bar,
        Area,
        LineSeries = FastLine,
        BarSeries = Bar,
        AreaSeries = Area,
    }
}
