/*
 * Capacity units; TenRTON and HP alias Horsepower, and kBtu aliases KBtu.
 */
namespace ServiceToolUart
{
    public enum PowerUnits
    {
        Horsepower, // HP
        Ton,        // RT
        KBtu,       // kBtu/h
        kW,
        TenRTON = Horsepower,
        HP = Horsepower,
        kBtu = KBtu,
    }
}
