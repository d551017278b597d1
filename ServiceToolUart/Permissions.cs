/*
 * Normal to PreModel are 0 to 4; the later members are powers of two from 8 to 4096.
 */
namespace ServiceToolUart
{
    public enum Permissions
    {
        Normal,
        Hidden,
        QA,
        All,
        PreModel,
        HideHideMode = 8,
        Dyna = 16,
        Developer = 32,
        Repair = 64,
        Administrator = 128,
        HiddenMode = 256,
        Visible = 512,
        VisibleGauge = 1024,
        Swing = 2048,
        Technician = 4096,
    }
}
