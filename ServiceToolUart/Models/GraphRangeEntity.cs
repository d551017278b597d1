/*
 * Carries graph axis limits: the series value range, the X-axis range with its number of
 * divisions, and a DateTimeSteps value, all set by the constructor though still writable
 * afterwards.
 */
namespace ServiceToolUart.Models
{
    public class GraphRangeEntity
    {
        public int SeriesMaximum { get; set; }
        public int SeriesMinimum { get; set; }
        public int XAxisMaximum { get; set; }
        public int XAxisMinimum { get; set; }
        public int XAxisDivided { get; set; }
        public DateTimeSteps DateTimeSteps { get; set; }


        public GraphRangeEntity(int seriesMax, int seriesMin, int xAxisMax, int xAxisMin, int divided, DateTimeSteps dateTime)
        {
            XAxisMaximum = xAxisMax;
            XAxisMinimum = xAxisMin;
            SeriesMaximum = seriesMax;
            SeriesMinimum = seriesMin;
            XAxisDivided = divided;
            DateTimeSteps = dateTime;
        }
    }
}
