namespace ServiceToolUart.Models.EEPROM
{
    /// <summary>
    /// The latest error of one unit: the unit (its label or number) and the error code.
    /// </summary>
    public class LatestError
    {
        public string Unit { get; }
        public string Code { get; }

        public LatestError() : this(string.Empty, string.Empty) { }

        public LatestError(int unitNo, string code) : this(unitNo.ToString(), code) { }

        public LatestError(string label, string code)
        {
            Unit = label;
            Code = code;
        }
    }
}
