/*
 * Commissioning commands, numbered explicitly from 0 to 8.
 */
namespace ServiceToolUart
{
    public enum CommissioningCommand
    {
        None = 0,
        AllCool = 1,
        AllHeat = 2,
        AllFan = 3,
        AllOn = 4,
        AllOff = 5,
        AllTest = 6,
        ModeChange = 7,
        SettingChange = 8,
        /// <summary>
        /// These aliases share values with the All members, so one switch cannot list both names as
        /// separate cases.
        /// </summary>
        CoolingMode = AllCool,
        HeatingMode = AllHeat,
        FanMode = AllFan,
        PowerONDrive = AllOn,
        PowerOFFDrive = AllOff,
        TestDrive = AllTest,
    }
}
