/*
 * Holds one capacity in three units and returns the figure for the requested unit; any other unit
 * value throws ArgumentException.
 */
namespace ServiceToolUart.Entity
{
  public sealed class Power
  {
    public double Horsepower { get; set; }

    public double Ton { get; set; }

    public double KBtu { get; set; }

    public double GetValue(PowerUnits unit) => unit switch
    {
      PowerUnits.Horsepower => Horsepower,
      PowerUnits.Ton => Ton,
      PowerUnits.KBtu => KBtu,
      _ => throw new System.ArgumentException($"対応しない単位 {unit} が指定されました。"),
    };
  }
}
