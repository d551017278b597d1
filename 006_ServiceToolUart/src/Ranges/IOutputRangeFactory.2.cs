namespace ServiceToolUart.Ranges
{
    /// <summary>
    /// The result is an IEnumerable and may be deferred, so copy it before enumerating twice.
    /// </summary>
    public interface IOutputRangeFactory
    {
        IEnumerable<OutputRange> Create(string basePath, int maxCount);
    }
}
