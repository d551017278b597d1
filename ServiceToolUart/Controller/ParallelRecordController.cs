/*
 * Saves the pool's MostRecently value to the stream and history, counts it and clears Frame, all
 * while holding a lock on Frame.
 */
using ServiceToolUart.Entity;

namespace ServiceToolUart.Controller;

public class ParallelRecordController : RecordController {
    internal ParallelRecordController() {
    }

    protected override void SaveFrame() {
        lock(this.BufferPool.Frame) {
            this.WriteStream.Write(this.BufferPool.MostRecently);
            this._saveRecordCount++;
            
            this.History.AddHistory(this.BufferPool.MostRecently);

            this.BufferPool.Frame.Clear();
        }
    }
}
