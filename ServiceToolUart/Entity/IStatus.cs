/*
 * Declares a status store that is cleared whole or read and written by name.
 */
namespace ServiceToolUart.Entity
{
    public interface IStatus
    {
        void Clear();
        object GetValue(string name);
        void SetValue(string name, object value);
    }
}
