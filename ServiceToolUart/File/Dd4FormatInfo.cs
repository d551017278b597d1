namespace ServiceToolUart.File;

/// <summary>
/// DD4形式のファイルフォーマット情報
/// A 128-byte header, then 8638-byte records: five outdoor blocks of 124 bytes, 64 indoor blocks
/// of 125 bytes, the time at 8620 and the date at 8628.
/// </summary>
public class Dd4FormatInfo : AbstractFormatInfo
{
    public override int HeaderLength => (int)DataLength.Dd4FileHeader;

    public override int RecordLength => (int)DataLength.Dd4File;

    public override int OutdoorDataLength => (int)DataLength.OutUnit;

    public override int OutdoorUnitCount => 5;

    public override int IndoorDataLength => (int)DataLength.InUnit;

    public override int IndoorUnitCount => ((int)Dd4DataIndex.Hour - OutdoorDataLength * OutdoorUnitCount) / IndoorDataLength;

    public override int UpperCommandIndex => (int)Dd4DataIndex.Command1;

    public override int LowerCommandIndex => (int)Dd4DataIndex.Command2;

    public override int YearStartIndex => (int)Dd4DataIndex.Year;

    public override int HourStartIndex => (int)Dd4DataIndex.Hour;
}
