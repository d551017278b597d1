/*
 * Writes the normal CSV output: a header row of indication names, then one row per frame with the
 * frame time and each indication's value as decoded by Analyzer. Every frame in the loop is fed
 * into the analyzer's drawing buffer, so decoded values reflect earlier frames. Rows are written
 * only when the optional time-of-day window and the minimum interval allow. SetStatusAction is
 * invoked before each interval-passed row so callers can read the analyzer's state at that point.
 */
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ServiceToolUart.Manager
{
    public class CsvManager : AbstractCsvManager
    {
        #region Property

        public IProtocolAnalyzer Analyzer { get; set; } = default!;

        public IEnumerable<IndicationItem> IndicationCollection { get; set; } = default!;

        public bool IsExtract { get; set; } = default!;

        public DateTime StartTime { get; set; } = default!;

        public DateTime EndTime { get; set; } = default!;

        protected override string TemplateKey => "Csv";
        #endregion // Property

        #region Constructor

        public CsvManager()
        {
            // Sets a default of one second between rows; CsvManagerFactory overwrites it.
            this.MinimumIntervalSeconds = 1;
        }

        #endregion // Constructor

        #region ProtectedMethod

        protected override void OutputHeader(StreamWriter writer, TemplateEntity template)
        {
            var strHeader = template.Items.GetFormatValue(FormatArea.Header, "-1");
            var strSeparator = template.Items.GetFormatValue(FormatArea.Separator, "-1");
            foreach (var indication in this.IndicationCollection)
            {
                // Names containing the separator or a space are quoted; with header "Time",
                // separator "," and names "A" and "B C", the row is Time,A,"B C".
                if (indication.Name.IndexOf(strSeparator) >= 0 || indication.Name.IndexOf(" ") >= 0)
                {
                    strHeader = $"{strHeader}{strSeparator}\"{indication.Name}\"";
                }
                else
                {
                    strHeader = $"{strHeader}{strSeparator}{indication.Name}";
                }
            }

            writer.WriteLine(strHeader);
        }

        protected override void OutputBody(StreamWriter writer, FrameBuffer[] buffer, TemplateEntity template)
        {
            // Stays true when IsExtract is off, so in that case only the interval decides which
            // frames are written.
            var checkTime = true;
            // Starting from MinValue makes the first frame's gap huge, so the first frame inside
            // the window always passes the interval check.
            var prevTime = DateTime.MinValue;
            
            // Every frame except the last goes through the interval check; the last is handled
            // after the loop. The buffer must hold at least one frame, because the last element is
            // read by index.
            for (var index = 0; index <= buffer.Length - 2; index++)
            {
                // Accumulating before the filters keeps the analyzer's state current even for
                // frames whose rows are skipped.
                this.Analyzer.DrawingBuffer.Accumulate(buffer[index], true);

                if (this.IsExtract)
                {
                    checkTime = CheckOutput(buffer[index].Time);
                }

                var period = buffer[index].Time.Subtract(prevTime);
                // Math.Abs lets a backwards jump in time pass when the gap is large enough. With a
                // 1 s minimum, frames at 10:00:00.0, 10:00:00.5 and 10:00:01.2 write the first and
                // third rows.
                if (checkTime && Math.Abs(period.TotalSeconds) >= this.MinimumIntervalSeconds)
                {
                    SetStatus();

                    this.OutputField(writer, buffer[index], template);

                    prevTime = buffer[index].Time;
                }

                // Progress runs across the loop; with 5 frames, index 2 reports 2 / 4 * 100 = 50.
                base.OnProgressChange(Convert.ToInt32((double)(index) / (buffer.Length - 1) * 100));
            }

            if (this.IsExtract)
            {
                checkTime = CheckOutput(buffer[buffer.Length - 1].Time);
            }

            // The last frame skips the interval check and SetStatus, and is accumulated and
            // written only when it falls inside the window.
            if (checkTime)
            {
                this.Analyzer.DrawingBuffer.Accumulate(buffer[buffer.Length - 1], true);

                this.OutputField(writer, buffer[buffer.Length - 1], template);
            }

            base.OnProgressChange(100);
        }

        protected override void OutputFooter(StreamWriter writer, TemplateEntity template)
        {
            writer.WriteLine(template.Items.GetFormatValue(FormatArea.Footer, "-1"));
        }

        private void OutputField(StreamWriter writer, FrameBuffer buffer, TemplateEntity template)
        {
            var strBody = template.Items.GetFormatValue(FormatArea.Body, "-1");

            var strSeparator = template.Items.GetFormatValue(FormatArea.Separator, "-1");

            // 埋め込みタグの日付フォーマット情報を取得する。
            var dateToString = template.Items.GetFormat(FormatArea.Field, "0");
            // The value of field "0" is split on commas; when its second part is "FORMAT",
            // SubValue[0] is passed to ToGlobalize for the time text.
            var splitedValue = dateToString.Value.Split(',');
            var values = new List<string>();
            if (splitedValue.Length >= 2 && string.Equals(splitedValue[1].ToUpperInvariant(), "FORMAT"))
            {
                values.Add(buffer.Time.ToString().ToGlobalize(dateToString.SubValue[0]));
            }
            else
            {
                values.Add(buffer.Time.ToString().ToGlobalize(string.Empty));
            }

            // Adds one separator and placeholder per indication, {1} to {n}, because {0} is taken
            // by the frame time at the front of values.
            for (int getIndex = 0; getIndex <= this.IndicationCollection.Count() - 1; getIndex++)
            {
                strBody = $"{strBody}{strSeparator}{{{getIndex + 1}}}";

                var indication = this.IndicationCollection.ElementAtOrDefault(getIndex);
                // Each indication's analyzed value is formatted with its CompositedFormat before
                // it is placed in the row.
                values.Add(string.Format(null, indication.CompositedFormat, this.Analyzer.Analyze(indication.Address, indication.Type, indication.SubParameter)));
            }

            writer.WriteLine(strBody.AsFormat(values.ToArray()));
        }

        #endregion // ProtectedMethod

        #region PrivateMethod

        /// <summary>
        /// Compares only hour, minute and second, ignoring dates and milliseconds; both ends of the
        /// window are inclusive.
        /// </summary>
        private bool CheckOutput(DateTime receivedTime)
        {
            var output = false;
            var received = new TimeSpan(receivedTime.Hour, receivedTime.Minute, receivedTime.Second);
            var start = new TimeSpan(this.StartTime.Hour, this.StartTime.Minute, this.StartTime.Second);
            var end = new TimeSpan(this.EndTime.Hour, this.EndTime.Minute, this.EndTime.Second);

            // Compares times of day; when Start is after End the window wraps
            // midnight, e.g. 22:00-02:00 keeps 23:30 and 01:00.
            if (start <= end)
            {
                output = (start <= received) && (received <= end);
            }
            else
            {
                output = (start <= received) || (received <= end);
            }

            return output;
        }

        #endregion // PrivateMethod

        #region StatusProperty

        /// <summary>
        /// Called with the analyzer just before each interval-passed row is written.
        /// </summary>
        public Action<IProtocolAnalyzer>? SetStatusAction { get; set; }

        public double MinimumIntervalSeconds { get; set; }
        #endregion // StatusProperty

        #region StatusMethod

        private void SetStatus()
        {
            this.SetStatusAction?.Invoke(this.Analyzer);
        }

        #endregion // StatusMethod
    }
}
