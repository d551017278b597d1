/*
 * Exposes one event that carries PreservedEventArgs to its subscribers.
 */
namespace ServiceToolUart.Measurement
{
    public interface IPreserver
    {
        event EventHandler<PreservedEventArgs> Preserved;
    }
}
