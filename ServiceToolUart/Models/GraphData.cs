/*
 * One named graph point: x given as minute and second strings, y as a number.
 */
using Livet;

namespace ServiceToolUart.Models
{
    public class GraphData : NotificationObject
    {
        public string Name { get; set; }
        public string XMinute{ get; set; }
        public string XSecond { get; set; }
        public double Y { get; set; }
    }
}
