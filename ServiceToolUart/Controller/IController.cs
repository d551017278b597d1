/*
 * Declares the start, stop and execute operations a controller exposes.
 */
namespace ServiceToolUart.Controller
{
    public interface IController
    {
        void Start();
        void Stop();
        void BeginExecute();
        void Execute();
    }
}
