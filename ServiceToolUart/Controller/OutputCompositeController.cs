/*
 * Runs a list of OutputController children one after another as a single job. It passes through
 * child Running states and data progress and collects child errors. It ends Completed if no child
 * reported an error, or Error with an AggregateException of them all.
 */
using System.Collections.Generic;

namespace ServiceToolUart.Controller;

public class OutputCompositeController : AbstractOutputController {
    private readonly List<System.Exception> childrenError = new List<System.Exception>();

    public IList<OutputController> Children = new List<OutputController>();

    public override void Execute() {
        try {
            this.OnConvertStateChange(ProcessState.Standby);

            this.childrenError.Clear();

            int childrenIndex = 0;
            for (; childrenIndex < this.Children.Count; childrenIndex++) {
                var children = this.Children[childrenIndex];
                try {
                    children.ConvertStateChanged += this.NotifyChildrenState;
                    children.DataProgressChanged += this.dataProgressChanged;
                    children.Execute();
                }
                finally {
                    // Detaching in finally, even when a child throws, stops a finished child from
                    // still reporting into this composite.
                    children.DataProgressChanged -= this.dataProgressChanged;
                    children.ConvertStateChanged -= this.NotifyChildrenState;
                }

                // Progress counts finished children. After the second of three, 2 / 3 × 100 =
                // 66.67, which Convert.ToInt32 rounds to 67.
                var progress = System.Convert.ToInt32(childrenIndex + 1) / (double)this.Children.Count;
                this.OnProgressChange(System.Convert.ToInt32(progress * 100));
            }

            if (this.childrenError.Count == 0) {
                this.OnConvertStateChange(ProcessState.Completed);
            }
            else {
                this.OnConvertStateChange(ProcessState.Error, new System.AggregateException(this.childrenError));
            }
        }
        catch (System.Exception ex) {
            this.OnConvertStateChange(ProcessState.Error, ex);
        }
    }

    /// <summary>
    /// Error states without an exception and states other than Running are dropped, so a child's
    /// Standby or Completed never reaches listeners.
    /// </summary>
    private void NotifyChildrenState(object sender, ConvertStateChangedEventArgs e) {
        if (e.State == ProcessState.Error && e.Exception != null) {
            this.childrenError.Add(e.Exception);
        }
        else if (e.State == ProcessState.Running) {
            this.OnConvertStateChange(e);
        }
    }
}
