/*
 * Base for the calculators: keeps a system type fixed at construction and a unit status that
 * subclasses can swap later through SetUnitStatus.
 */
using ServiceToolUart.Entity;

namespace ServiceToolUart.Calculater
{
    public abstract class AbstractCalculater
    {
        public int SystemType { get; }
        public UnitStatusEntity UnitStatus { get; private set; }

        public AbstractCalculater(int systemType, UnitStatusEntity unitStatus)
        {
            SystemType = systemType;
            SetUnitStatus(unitStatus);
        }

        protected void SetUnitStatus(UnitStatusEntity unitStatus)
        {
            UnitStatus = unitStatus;
        }
    }
}
