/*
 * Records one send (when, to which target, which item and what data) as an immutable value built
 * through the nested Builder. Equality compares the date, the Time conversion of the timestamp and
 * the three strings. The hash XORs the same parts.
 */
using System;

namespace ServiceToolUart.Entity;

public class TransferHistory : System.IEquatable<TransferHistory>
{
    public DateTime SendDateTime { get; }
    public DateTime SendDate => SendDateTime.Date;
    public Time SendTime => (Time)SendDateTime;
    public string Target { get; }
    public string Item { get; }
    public string Data { get; }

    private TransferHistory(DateTime sendDateTime, string target, string item, string data)
    {
        SendDateTime = sendDateTime;
        Target = target;
        Item = item;
        Data = data;
    }

    public override string ToString()
    {
        // The / characters in the format become the current culture's date separator.
        return $"SendDate:{SendDate:yyyy/MM/dd} SendTime:{SendTime} Target:{Target} Item:{Item} Data:{Data}";
    }

    public override bool Equals(object? obj)
    {
        if (obj is null || !(obj is TransferHistory))
        {
            return false;
        }
        return Equals((TransferHistory)obj);
    }

    public bool Equals(TransferHistory? other)
    {
        if (other is null)
        {
            return false;
        }

        return SendDate.Equals(other.SendDate) && SendTime.Equals(other.SendTime)
            && string.Equals(Target, other.Target) && string.Equals(Item, other.Item)
            && string.Equals(Data, other.Data);
    }

    public override int GetHashCode()
    {
        // The null checks cover strings left unset by a Builder, because Build passes them through
        // as null.
        return 31 ^ SendDate.GetHashCode() ^ SendTime.GetHashCode()
            ^ (Target is null ? 0 : Target.GetHashCode())
            ^ (Item is null ? 0 : Item.GetHashCode())
            ^ (Data is null ? 0 : Data.GetHashCode());
    }

    /// <summary>
    /// Both SendDate and SendTime rewrite only their own half of SendDateTime, so they can be set
    /// in either order.
    /// </summary>
    public class Builder
    {
        public DateTime SendDateTime { get; set; }

        public DateTime SendDate
        {
            get => SendDateTime.Date;
            // Keeps the current hour, minute and second. The new DateTime drops milliseconds and
            // has Kind Unspecified.
            set => SendDateTime = new DateTime(value.Year, value.Month, value.Day,
                SendDateTime.Hour, SendDateTime.Minute, SendDateTime.Second);
        }

        public Time SendTime
        {
            get => (Time)SendDateTime;
            // Keeps the current date and takes hour, minute and second from value. Sub-second
            // parts are dropped.
            set => SendDateTime = new DateTime(SendDateTime.Year, SendDateTime.Month, SendDateTime.Day,
                value.Hour, value.Minute, value.Second);
        }

        public string? Target { get; set; }
        public string? Item { get; set; }
        public string? Data { get; set; }

        public TransferHistory Build()
        {
            // The ! operators only silence nullable warnings, so unset strings reach the entity as
            // null.
            return new TransferHistory(SendDateTime, Target!, Item!, Data!);
        }
    }
}
