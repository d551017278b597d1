/*
 * Backup heater voltage and capacity; the typed Clone and the explicit ICloneable.Clone both go
 * through CloneableClone, which builds a new instance from the two values.
 */
using System;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    public sealed class HeaterEntity : ICloneable
    {
        public double Voltage { get; set; }
        public double Capacity { get; set; }

        #region Constructor
        public HeaterEntity() { }

        public HeaterEntity(double voltage, double capacity)
        {
            this.Voltage = voltage;
            this.Capacity = capacity;
        }
        #endregion

        #region Clone

        public HeaterEntity Clone()
        {
            return (HeaterEntity)this.CloneableClone();
        }

        private object CloneableClone()
        {
            return new HeaterEntity(this.Voltage, this.Capacity);
        }

        object ICloneable.Clone() => this.CloneableClone();
        #endregion
    }
}
