/*
 * Writes frame buffers to one or more text files using a template loaded by the base class, and
 * leaves the header, body and footer layout to subclasses. Output reloads the templates and asks
 * OutputRangeFactory to split the buffer into ranges. For each range it creates the destination
 * file and calls OutputHeader, OutputBody and OutputFooter in that order on the same writer.
 * Conversion-state and progress events go through helpers that post to SynchronizingObject when
 * one is set and otherwise call handlers on the current thread. OutputRangeFactory must be
 * assigned before Output is called.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using static ServiceToolUart.Entity.ConvertController;
using ServiceToolUart.Extensions;
using ServiceToolUart.Ranges;
using ProgressChangedEventArgs = ServiceToolUart.Controller.ProgressChangedEventArgs;

namespace ServiceToolUart.Manager
{
    public abstract class AbstractCsvManager : AbstractTemplateManager, ICsvManager
    {
        #region Properties

        public ISynchronizeInvoke? SynchronizingObject { get; set; }

        public IOutputRangeFactory? OutputRangeFactory { get; set; }

        #endregion // Properties

        #region Events

        /// <summary>
        /// The explicit add and remove accessors keep handlers in a private field, so the raise
        /// helpers can test it for null and pass the whole delegate to BeginInvoke.
        /// </summary>
        public event ConvertStateChangedEventHandler? ConvertStateChanged
        {
            add { this.convertStateChanged += value; }
            remove { this.convertStateChanged -= value; }
        }
        private ConvertStateChangedEventHandler convertStateChanged = default!;

        public event AbstractController.ProgressChangedEventHandler? ProgressChanged
        {
            add { this.progressChanged += value; }
            remove { this.progressChanged -= value; }
        }
        private AbstractController.ProgressChangedEventHandler progressChanged = default!;

        #endregion // Events

        #region Variables

        /// <summary>
        /// The key passed to Templates.GetTemplate to choose the template for this output; for
        /// example, CsvManager returns "Csv".
        /// </summary>
        protected abstract string TemplateKey { get; }

        #endregion // Variables

        #region PublicMethod

        public void Output(string filePath, FrameBuffer[] buffer)
        {
            // Templates are reloaded on every call, so a changed template file takes effect on the
            // next output without recreating the manager.
            this.Load();

            TemplateEntity template = this.Templates.GetTemplate(this.TemplateKey);
            // Each range names its own destination file plus a start index and count into buffer;
            // a buffer split into two ranges gives two files, each with its own header and footer.
            foreach (OutputRange range in this.OutputRangeFactory!.Create(filePath, buffer.Length))
            {
                // Running is reported once per destination file, before the file is opened, with
                // an empty source.
                this.OnConvertStateChange(ProcessState.Running, string.Empty, range.Destination);
                // Passing false overwrites any existing file at the destination instead of
                // appending to it. The writer is flushed and closed when the using block ends,
                // after the footer is written.
                using (var writer = new StreamWriter(range.Destination, false, template.Encoding))
                {
                    this.OutputHeader(writer, template);
                    this.OutputBody(writer, buffer.Range(range.StartIndex, range.Count), template);
                    this.OutputFooter(writer, template);
                }
            }
        }

        #endregion

        #region ProtectedMethod

        protected abstract void OutputHeader(StreamWriter writer, TemplateEntity template);

        protected abstract void OutputBody(StreamWriter writer, FrameBuffer[] buffer, TemplateEntity template);

        protected abstract void OutputFooter(StreamWriter writer, TemplateEntity template);

        #endregion // ProtectedMethod

        #region EventMethod

        protected void OnConvertStateChange(ProcessState state)
        {
            this.OnConvertStateChange(new ConvertStateChangedEventArgs(state));
        }

        protected void OnConvertStateChange(ProcessState state, Exception ex)
        {
            this.OnConvertStateChange(new ConvertStateChangedEventArgs(state, ex));
        }

        protected void OnConvertStateChange(ProcessState state, string source, string destination)
        {
            this.OnConvertStateChange(new ConvertStateChangedEventArgs(state, source, destination));
        }

        protected void OnConvertStateChange(ProcessState state, string source, string destination, Exception ex)
        {
            this.OnConvertStateChange(new ConvertStateChangedEventArgs(state, source, destination, ex));
        }

        /// <summary>
        /// With a SynchronizingObject, BeginInvoke queues the handler on that object's thread and
        /// returns without waiting, so handlers may run after Output has moved on. Without one,
        /// handlers run synchronously on the calling thread.
        /// </summary>
        protected void OnConvertStateChange(ConvertStateChangedEventArgs e)
        {
            if (this.convertStateChanged is null)
            {
                return;
            }

            if (this.SynchronizingObject is not null)
            {
                this.SynchronizingObject.BeginInvoke(this.convertStateChanged, new object[] { this, e });
            }
            else
            {
                this.convertStateChanged(this, e);
            }
        }

        protected virtual void OnProgressChange(int percentage)
        {
            this.OnProgressChange(percentage, string.Empty);
        }

        protected virtual void OnProgressChange(int percentage, string message)
        {
            this.OnProgressChange(new ProgressChangedEventArgs(percentage, string.Empty));
        }

        /// <summary>
        /// Uses the same dispatch as OnConvertStateChange; it is virtual so subclasses can
        /// intercept progress reports.
        /// </summary>
        protected virtual void OnProgressChange(ProgressChangedEventArgs e)
        {
            if (this.progressChanged is null)
            {
                return;
            }

            if (this.SynchronizingObject is not null)
            {
                this.SynchronizingObject.BeginInvoke(this.progressChanged, new object[] { this, e });
            }
            else
            {
                this.progressChanged(this, e);
            }
        }

        #endregion // EventMethod
    }
}
