/*
 * Models a table of fixed-length records at an address. It is built from a 4-byte header and saved
 * either as binary (header then data bytes) or as one Shift-JIS text entry keyed by bit width.
 * Entities order by address and are equal only when all fields, including the data bytes, match.
 */
namespace ServiceToolUart.Entity;

public class TableEntity : System.ICloneable, System.IComparable, System.IComparable<TableEntity>, System.IEquatable<TableEntity>
{
    public string Name { get; set; } = string.Empty;
    public string Type { get; set; } = string.Empty;
    public byte Length { get; set; }
    public byte Bit { get; set; }
    public int Address { get; set; }
    public System.Collections.Generic.List<byte> Data { get; set; } = new();

    public TableEntity()
    {
    }

    /// <summary>
    /// Reads the record length, the bit width, and then the address as low byte and high byte minus
    /// 256. Bytes 16 and 1 at positions 2 and 3 give 256*1+16-256 = 16. Data stays empty.
    /// </summary>
    public TableEntity(byte[] buffer)
    {
        Length = buffer[0];
        Bit = buffer[1];
        Address = 256 * buffer[3] + buffer[2] - 256;
    }

    /// <summary>
    /// Returns null for any FileType other than Binary or Text, so callers must cast the result to
    /// byte[] or to the dictionary, according to the type they passed.
    /// </summary>
    public object ToSaveContents(FileType type)
    {
        return type switch
        {
            FileType.Binary => ToBinary(),
            FileType.Text => ToTable(),
            _ => null!
        };
    }

    private byte[] ToBinary()
    {
        var contents = new System.Collections.Generic.List<byte>();

        var header = new byte[4];
        header[0] = Length;
        // Bit widths 8 and 5 write flag 1 and every other width writes 0, so the header does not
        // keep the Bit value itself.
        header[1] = Bit == 8 || Bit == 5 ? (byte)1 : (byte)0;
        // Adds back the 256 subtracted on read and splits the sum into low byte then high byte.
        // Convert.ToByte throws OverflowException when Address+256 is negative or 65536 or more.
        header[2] = System.Convert.ToByte((Address + 256) % 256);
        header[3] = System.Convert.ToByte((Address + 256) / 256);

        contents.AddRange(header);
        contents.AddRange(Data);
        return contents.ToArray();
    }

    private System.Collections.Generic.Dictionary<string, string> ToTable()
    {
        var contents = new System.Collections.Generic.Dictionary<string, string>();

        var count = 0;
        var values = new System.Collections.Generic.List<string>();
        var data = new System.Collections.Generic.List<byte>();
        // Groups Data into records of Length bytes. Trailing bytes that do not fill a whole record
        // are left out, and a Length of 0 with any data throws DivideByZeroException.
        for (var i = 0; i <= Data.Count - 1; i++)
        {
            data.Add(Data[i]);
            if ((i + 1) % Length == 0)
            {
                // GetEncoding throws unless a provider supplying Shift-JIS is registered with the
                // runtime.
                values.Add(System.Text.Encoding.GetEncoding("Shift-JIS").GetString(data.ToArray()));
                data.Clear();
            }
        }

        // The dictionary always gets one entry. count is 0 here, so Bit 8 gives the key "T800".
        contents.Add($"T{Bit}{count:D2}", string.Join(",", values.ToArray()));
        count++;
        return contents;
    }

    public TableEntity Clone()
    {
        return (TableEntity)CloneableClone();
    }

    private object CloneableClone()
    {
        var clone = new TableEntity
        {
            Name = this.Name,
            Type = this.Type,
            Length = this.Length,
            Bit = this.Bit,
            Address = this.Address
        };

        // Copies the bytes into the clone's own list, so later edits to either Data list do not
        // affect the other.
        clone.Data.AddRange(this.Data.ToArray());
        return clone;
    }

    object System.ICloneable.Clone()
    {
        return CloneableClone();
    }

    public int CompareTo(object? obj)
    {
        // Casts without a check, so a non-TableEntity argument throws InvalidCastException and
        // null throws when its Address is read.
        return CompareTo((TableEntity)obj!);
    }

    public int CompareTo(TableEntity? other)
    {
        // The sign of the difference gives the order; addresses 16 and 48 give -32, so the first
        // one sorts earlier.
        return Address - other!.Address;
    }

    public override bool Equals(object? obj)
    {
        return obj is TableEntity entity && Equals(entity);
    }

    public bool Equals(TableEntity? other)
    {
        if (other is null)
        {
            return false;
        }

        // Data is compared byte by byte, so two separate lists with the same bytes count as equal.
        return Name.Equals(other.Name) && Type.Equals(other.Type)
            && Length.Equals(other.Length) && Bit.Equals(other.Bit)
            && Address.Equals(other.Address) && System.Linq.Enumerable.SequenceEqual(Data, other.Data);
    }

    public override int GetHashCode()
    {
        // Hashes Data.Count rather than the bytes, which keeps equal tables hashing alike at the
        // cost of collisions between tables whose bytes differ.
        return Name.GetHashCode() ^ Type.GetHashCode() ^ Length.GetHashCode()
            ^ Bit.GetHashCode() ^ Address.GetHashCode() ^ Data.Count.GetHashCode();
    }

    public static bool operator ==(TableEntity? x, TableEntity? y)
    {
        return x is null ? y is null : x.Equals(y);
    }

    public static bool operator !=(TableEntity? x, TableEntity? y)
    {
        return !(x == y);
    }
}
