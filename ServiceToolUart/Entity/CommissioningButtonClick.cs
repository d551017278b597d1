/*
 * Immutable record of one commissioning button press, carrying its number, action, mode and air
 * speed exactly as passed to the constructor.
 */
namespace ServiceToolUart.Entity;

public class CommissioningButtonClick
{
    public CommissioningButtonClick(int no, CommissioningButtonAction action, CommissioningMode mode, AirSpeed airSpeed)
    {
        No = no;
        Action = action;
        Mode = mode;
        AirSpeed = airSpeed;
    }

    public int No { get; }
    public CommissioningButtonAction Action { get; }
    public CommissioningMode Mode { get; }
    public AirSpeed AirSpeed { get; }
}
