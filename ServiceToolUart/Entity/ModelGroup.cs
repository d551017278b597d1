/*
 * A model group identified by its volume unit and number; the derived Key string drives equality,
 * hashing and ordering, so Name and the refrigerant kinds never affect them.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ServiceToolUart.Entity
{
    /// <summary>
    /// 室内／室外機エンティティ
    /// </summary>
    public class ModelGroup : IComparable, IComparable<ModelGroup>, IEquatable<ModelGroup>
    {
        /// <summary>
        /// 容量単位
        /// </summary>
        [XmlAttribute]
        public GravityUnits VolumeUnit { get; set; }

        /// <summary>
        /// グループ位置（ハウジング）
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        public int No { get; set; } = 0;

        /// <summary>
        /// グループ名称
        /// </summary>
        [XmlAttribute]
        [DefaultValue("")]
        public string? Name { get; set; }

        public string Key
        {
            get
            {
                // Rebuilt on each read from the enum name of VolumeUnit and No, e.g. unit U with
                // No 3 gives "U_3"; changing either property while the object sits in a hash set
                // or dictionary changes its hash.
                return $"{VolumeUnit}_{No}";
            }
        }

        #region Compare
        public int CompareTo(object? obj)
        {
            if (!(obj is ModelGroup))
                throw new ArgumentException(nameof(obj));

            return CompareTo((ModelGroup)obj);
        }

        /// <summary>
        /// Sorts as strings, not numbers: with one unit, No 10 sorts before No 2 because "1"
        /// precedes "2".
        /// </summary>
        public int CompareTo(ModelGroup? other)
        {
            if (other == null)
                throw new ArgumentNullException(nameof(other));

            //以下はキーで比較
            return Key.CompareTo(other.Key);
        }

        public override bool Equals(object? obj)
        {
            if (obj is ModelGroup entity)
                return this.Equals(entity);

            return false;
        }

        public bool Equals(ModelGroup? other)
        {
            if (other == null)
                return false;

            return this.Key.Equals(other.Key);
        }

        public override int GetHashCode()
        {
            //Keyは一意でないとダメだけど
            return this.Key.GetHashCode();
        }
        #endregion

        /// <summary>
        /// 使用可能な冷媒種別
        /// </summary>
        [XmlArrayItem("Kind", typeof(int))]
        public int[] IndoorRefrigerantKinds { get; set; } = [];
    }
}
