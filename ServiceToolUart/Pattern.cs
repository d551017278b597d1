/*
 * Kinds of processing patterns with implicit values from None at 0 to Other at 23, so inserting a
 * member renumbers every member after it.
 */
namespace ServiceToolUart
{
    public enum Pattern
    {
        None,
        Bits,
        Binary,
        Ascii,
        Translate,
        Conditional,
        Calculate,
        Constant,
        Logical,
        Shift,
        Swap,
        Convert,
        Redo,
        Functions,
        Load,
        Save,
        Unit,
        Link,
        String,
        DateTime,
        Numeric,
        Push,
        Pop,
        Other,
    }
}
