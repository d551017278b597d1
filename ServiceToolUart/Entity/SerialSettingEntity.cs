/*
 * Has the same shape as SerialSetting, with its own declarations of the bit-order, format and
 * capacity members; capacity accepts only 8 to 1024, and the constructor again sets the read queue
 * limit to 16.
 */
using System.IO.Ports;

namespace ServiceToolUart.Entity
{
  public class SerialSettingEntity : SerialSetting
  {
    private const int DefaultQueueLimit = 16;
    private int _scrutineerCapacity = 1024;

    public bool IsMsb { set; get; }
    public CommunicationFormat CommunicationFormat { set; get; }
    public int ScrutineerCapacity
    {
      set
      {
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

    public SerialSettingEntity()
    {
      ReadQueueLimit = DefaultQueueLimit;
    }
  }
}
