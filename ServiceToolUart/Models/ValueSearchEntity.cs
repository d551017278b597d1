namespace ServiceToolUart.Models
{
    /// <summary>
    /// Which end of a series the value search looks for; the order follows the search dialog's list.
    /// </summary>
    public enum SearchValueType
    {
        Maximum,
        Minimum,
    }

    /// <summary>
    /// A value search chosen in the search dialog: the series by section, name and order, and
    /// whether its maximum or minimum is wanted.
    /// </summary>
    public class ValueSearchEntity
    {
        public string Section { get; }
        public string? Name { get; }
        public int Order { get; }
        public SearchValueType Type { get; }

        public ValueSearchEntity(string section, string name, int order, SearchValueType type)
        {
            Section = section;
            Name = name;
            Order = order;
            Type = type;
        }
    }
}
