/*
 * Creates two output groups, outdoor and indoor, each listing unit numbers from the current unit
 * status. Outdoor numbers are positions in the connected-outdoor sequence counted from 1, and
 * indoor numbers are each unit's own No. Because Select is deferred, each NoList is evaluated when
 * enumerated.
 */
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using System.Collections.Generic;
using System.Linq;
namespace ServiceToolUart.Models
{
    public class GroupParameter
    {
        public OutputGroupType Type { get; private set; }
        public IEnumerable<int> NoList { get; private set; }

        public static IEnumerable<GroupParameter> Create(IParameter parameter, RecordController recorder)
        {
            return new[]
            {
                new GroupParameter()
                {
                    Type = OutputGroupType.Outdoor,
                    NoList = parameter.UnitStatus.GetConnectedOutdoors().Select(( _, i) => i + 1)
                },
                new GroupParameter()
                {
                    Type=OutputGroupType.Indoor ,
                    NoList = parameter.UnitStatus.GetConnectedIndoors().Select(x => x.No),
                },

            };
        }
    }
}
