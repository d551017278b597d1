/*
 * Chooses the packet parser for the link: ParallelScrutineer for the parallel format and
 * SerialScrutineer for every other format, each built with the given capacity.
 */
namespace ServiceToolUart.Measurement;

public class ScrutineerFactory
{
    public AbstractScrutineer GetScrutineer(CommunicationFormat format, int capacity)
    {
        AbstractScrutineer scrutineer;
        if (format == CommunicationFormat.Parallel)
        {
            scrutineer = new ParallelScrutineer(capacity);
        }
        else
        {
            scrutineer = new SerialScrutineer(capacity);
        }

        return scrutineer;
    }
}
