/*
 * One selectable model placed on a grid by row and column, with a name and a type.
 */
namespace ServiceToolUart.Entity
{
  public class SelectModelEntry
  {
    public int Row { get; set; }

    public int Column { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;
  }
}
