/*
 * Declares an analyzer that turns an address and a format string into values, returned as a
 * read-only span of objects. It carries the drawing buffer and key-value manager it works with,
 * the byte order, and the selected units for pressure, temperature, capacity and weight, each with
 * a read-only display string. EndianChanged lets subscribers follow changes of byte order, and
 * Clear resets the analyzer.
 */
using ServiceToolUart.Manager;
using ServiceToolUart.Entity;

namespace ServiceToolUart.Controller
{
    public interface IProtocolAnalyzer
    {
        public DrawingBuffer DrawingBuffer { get; set; }

        public KeyValueManager KeyValueManager { get; set; }

        public Endian Endian { get; set; }

        public PressureUnits PressureUnit { get; set; }

        public TemperatureUnits TemperatureUnit { get; set; }

        public PowerUnits CapacityUnit { get; set; }
        
        public GravityUnits WeightUnit { get; set; }

        public string PressureUnitString { get; }

        public string TemperatureUnitString { get; }

        public string CapacityUnitString { get; }

        public string WeightUnitString { get; }

        public event EventHandler<Endian>? EndianChanged;

        /// <summary>
        /// 文字列を解析して値を返す
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="type">フォーマット（ &lt;数値型&gt;:&lt;サイズ&gt;:&lt;数値基数&gt;:&lt;符号&gt; etc. "2B:1:10")</param>
        /// <returns>解析結果</returns>
        ReadOnlySpan<object> Analyze(string address, string type);
        ReadOnlySpan<object> Analyze(string address, string type, List<string> subParameter);

        void Clear();
    }
}
