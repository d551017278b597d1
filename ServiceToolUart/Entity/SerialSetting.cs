/*
 * Serial settings that add bit order, format and a capacity; the constructor sets the read queue
 * limit to 16.
 */
namespace ServiceToolUart.Entity
{
  public class SerialSetting : SerialSettingBase
  {
    private const int DefaultQueueLimit = 16;
    private int _scrutineerCapacity = 1024;

    public bool IsMsb { set; get; }
    public CommunicationFormat CommunicationFormat { set; get; }
    public int ScrutineerCapacity
    {
      set
      {
        // Values outside 8 to 1024 are ignored, and the previous capacity (1024 at first) stays.
        if (8 <= value && value <= 1024)
        {
          _scrutineerCapacity = value;
        }
      }
      get
      {
        return _scrutineerCapacity;
      }
    }

    public SerialSetting()
    {
      ReadQueueLimit = DefaultQueueLimit;
    }
  }
}
