/*
 * Holds one remote-control entry's number, mode and drive, set by the constructor, plus air speed
 * and a decimal temperature set afterwards.
 */
namespace ServiceToolUart.Entity
{
  public class RemoteControlEntity
  {
    public int No { get; set; }

    public CommissioningMode Mode { get; set; }

    public Drive Drive { get; set; }

    public AirSpeed AirSpeed { get; set; }

    public decimal Temperature { get; set; }

    public RemoteControlEntity(int no, CommissioningMode mode, Drive drive)
    {
      No = no;
      Mode = mode;
      Drive = drive;
    }
  }
}
