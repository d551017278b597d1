/*
 * Split options by medium; None is zero and therefore the default.
 */
namespace ServiceToolUart
{
    public enum SplitSetting
    {
        None,
        FloppyDisk,
        Zip100,
        CD700,
        DVDplusR,
    }

}
