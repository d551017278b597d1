/*
 * Declares CSV output of an array of frame buffers to a file path, with events that report
 * conversion state and progress.
 */
using ServiceToolUart.Entity;
using static ServiceToolUart.Controller.AbstractController;

namespace ServiceToolUart.Manager
{
    public interface ICsvManager
    {
        public event ConvertController.ConvertStateChangedEventHandler ConvertStateChanged;
        public event ServiceToolUart.Controller.AbstractController.ProgressChangedEventHandler ProgressChanged;

        void Output(string filePath, FrameBuffer[] buffer);
    }
}
