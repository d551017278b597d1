/*
 * Loads value ranges from an XML file and looks them up by window, contents and unit.
 * RangeCollection filters itself into temperature lists or finds the first matching temperature or
 * pressure range, returning null when none matches. Read with no path uses the localized "Range"
 * file. RangeEntity orders by window and then limits, and it defines value equality over its
 * fields apart from the temperature unit.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Models
{
    public class RangeCollection : List<RangeEntity>
    {
        /// <summary>
        /// Returns a new collection in file order, empty if nothing matches.
        /// </summary>
        public RangeCollection GetTemperatureCollection(string window, TemperatureUnits unit)
        {
            var collection = new RangeCollection();
            foreach (var range in this)
            {
                if (range.Window.IsKeyword(window) && range.TemperatureUnit == unit)
                    collection.Add(range);
            }
            return collection;
        }

        /// <summary>
        /// Returns the first entry in list order whose window, contents and temperature unit all
        /// match, or null.
        /// </summary>
        public RangeEntity GetTemperatureRangeEntity(string window, string contents, TemperatureUnits temperatureUnit)
        {
            foreach (var range in this)
            {
                if (range.Window.IsKeyword(window) &&
                    range.Contents.IsKeyword(contents) &&
                    range.TemperatureUnit == temperatureUnit)
                    return range;
            }
            return null;
        }

        /// <summary>
        /// Contents is not compared here, so the first entry for the window with that pressure unit
        /// is returned.
        /// </summary>
        public RangeEntity GetPressureRangeEntity(string window, PressureUnits pressureUnit)
        {
            foreach (var range in this)
            {
                if (range.Window.IsKeyword(window) && range.PressureUnit == pressureUnit)
                    return range;
            }
            return null;
        }

        public RangeCollection Read()
        {
            var path = LocalizeUtil.GetLocalizedPath("Range", false);
            return Read(path);
        }

        public RangeCollection Read(string path)
        {
            var reader = new GenericXmlSerializer<RangeCollection>();
            return reader.ReadObject(path);
        }

    }

    public class RangeEntity : IComparable, IComparable<RangeEntity>, IEquatable<RangeEntity>
    {
        public TemperatureUnits TemperatureUnit { get; set; }
        public PressureUnits PressureUnit { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public bool IsSelectable { get; set; }
        public bool IsDefault { get; set; }
        public string Window { get; set; } = string.Empty;
        public string Contents { get; set; } = string.Empty;

        public int CompareTo(object obj)
        {
            // Any argument that is not a RangeEntity, including null, throws ArgumentException.
            if (!(obj is RangeEntity other))
                throw new ArgumentException(nameof(obj));

            return CompareTo(other);
        }

        public int CompareTo(RangeEntity other)
        {
            if (other == null)
                throw new ArgumentNullException(nameof(other));

            // Ordering is by Window (culture-sensitive string comparison), then Minimum, then
            // Maximum; e.g. two entries in one window with minimums 0 and 10 sort the 0 entry
            // first.
            var result = Window.CompareTo(other.Window);
            if (result == 0)
                result = Minimum.CompareTo(other.Minimum);
            if (result == 0)
                result = Maximum.CompareTo(other.Maximum);

            return result;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is RangeEntity other))
                return false;
            return Equals(other);
        }

        /// <summary>
        /// TemperatureUnit is not compared, so entries that differ only in temperature unit are
        /// equal; CompareTo ignores Contents, so a zero comparison does not imply equality.
        /// </summary>
        public bool Equals(RangeEntity other)
        {
            return (other is not null) &&
                    Window.Equals(other.Window) &&
                    Contents.Equals(other.Contents) &&
                    PressureUnit.Equals(other.PressureUnit) &&
                    Minimum.Equals(other.Minimum) &&
                    Maximum.Equals(other.Maximum) &&
                    IsSelectable.Equals(other.IsSelectable) &&
                    IsDefault.Equals(other.IsDefault);
        }

        public override int GetHashCode()
        {
            // XOR combines the same fields Equals compares, so equal entries hash alike; Window
            // and Contents must be non-null here and in Equals, which their empty defaults give
            // unless null is assigned.
            return Window.GetHashCode() ^
                    Contents.GetHashCode() ^
                    PressureUnit.GetHashCode() ^
                    Minimum.GetHashCode() ^
                    Maximum.GetHashCode() ^
                    IsSelectable.GetHashCode() ^
                    IsDefault.GetHashCode();
        }

        /// <summary>
        /// Two nulls are equal and a null left operand equals only null; otherwise Equals returns
        /// false for a null right operand.
        /// </summary>
        public static bool operator ==(RangeEntity x, RangeEntity y) => x?.Equals(y) ?? y is null;
        public static bool operator !=(RangeEntity x, RangeEntity y) => !(x == y);
    }
}
