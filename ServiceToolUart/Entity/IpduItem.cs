using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

[DebuggerDisplay("<{DebuggerDisplay,nq}>")]
public class IpduItem : IComparable, IComparable<IpduItem>, IEquatable<IpduItem>
{
	[XmlAttribute]
	public string Code { get; set; }

	[XmlAttribute]
	public int Element { get; set; }

	public IpduItem()
	{
	}

	public IpduItem Clone()
	{
		return new IpduItem
		{
			Code = Code,
			Element = Element,
		};
	}

	#region IComparable実装

	public int CompareTo(object obj)
	{
		if (obj is not IpduItem ipduItem)
			throw new ArgumentException("obj");

		return this.CompareTo(ipduItem);
	}

	public int CompareTo(IpduItem other)
	{
		if (other is null)
			throw new ArgumentNullException("other");

		return this.Code.CompareTo(other.Code);
	}

	#endregion

	#region IEquatable実装

	public override bool Equals(object obj)
	{
		return obj is IpduItem other && this.Equals(other);
	}

	public bool Equals(IpduItem other)
	{
		if (other is null)
			return false;

		return this.Code == other.Code &&
			   this.Element == other.Element;
	}

	public override int GetHashCode()
	{
		return this.Code.GetHashCode() ^
			   this.Element.GetHashCode();
	}

	public static bool operator ==(IpduItem x, IpduItem y)
	{
		if (x is not null)
			return x.Equals(y);

		return y is null;
	}

	public static bool operator !=(IpduItem x, IpduItem y)
	{
		return !(x == y);
	}

	#endregion

#if DEBUG
	private string DebuggerDisplay
	{
		get { return $@"Code={Code},Element={Element}"; }
	}
#endif
}
