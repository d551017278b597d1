/*
 * Settings for one recording: file name, file type, save folder, interval, cycle, frame count and
 * operating mode, each with a default. FileVersion, HiddenMode and PreviousFolder are left out of
 * XML output, and PreviousFolder is derived from FileName.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
  public class RecordEntity
  {
    public string FileName { get; set; } = string.Empty;

    public FileType FileType { get; set; } = FileType.DD5;

    public string SaveFolder { get; set; } = string.Empty;

    public Interval Interval { get; set; } = Interval.OneSecond;

    public Cycle Cycle { get; set; } = Cycle.OneHour;

    public int FrameCount { get; set; } = 30;

    public OperatingMode OperatingMode { get; set; }

    [XmlIgnore]
    public int FileVersion { get; set; }

    public SystemType SystemType { get; set; }

    public bool UsePreviousFolder { get; set; } = false;

    public DateTime UpdateTime { get; set; } = DateTime.MinValue;

    /// <summary>
    /// Empty for an empty file name; otherwise the directory part, so "logs\a.txt" gives "logs".
    /// </summary>
    [XmlIgnore]
    public string PreviousFolder => string.IsNullOrEmpty(FileName) ? string.Empty : Path.GetDirectoryName(FileName);

    [XmlIgnore]
    public bool HiddenMode { get; set; } = false;

    public RecordEntity()
    {
    }

    public RecordEntity(FileType fileType, SystemType systemType, Cycle cycle)
    {
      FileType = fileType;
      SystemType = systemType;
      Cycle = cycle;
    }
  }
}
