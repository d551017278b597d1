/*
 * Kinds of equipment and functions; Hydro is the zero default.
 */
namespace ServiceToolUart
{
    public enum EquipmentType
    {
        Hydro,
        Indoor,
        Outdoor,
        Tank,
        LocalPreparation,
        InputFunction,
        OutputFunction,
        OutdoorOnline,
    }
}
