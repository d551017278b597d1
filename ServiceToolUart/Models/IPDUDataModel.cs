/*
 * Presents an IPDU item for a code list: CheckCode gives the item's code, and each bit property
 * returns the CheckMark resource text when its bit of Element is set, or an empty string
 * otherwise.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.Properties;


namespace ServiceToolUart.Models
{
  public class IPDUDataModel
  {
    public IpduItem Item { get;private set; }
    public string CheckCode {
      get => this.Item.Code; }
    /// <summary>
    /// For example, Element 0x05 has bits 0x01 and 0x04 set, so LSbit and both Third properties
    /// show the mark.
    /// </summary>
    public string LSbit
      => (Item.Element & 0x01) == 0x01 ? CheckMark : "";
    public string Secondbit 
      => (Item.Element & 0x02) == 0x02 ? CheckMark : "";
    public string ThirdA3bit
      => (Item.Element & 0x04) == 0x04 ? CheckMark : "";
    public string ThirdFanbit
      => (Item.Element & 0x04) == 0x04 ? CheckMark : "";
    public string Fourthbit
      => (Item.Element & 0x08) == 0x08 ? CheckMark : "";
    public string CheckMark
      => Resources.CodeListWindow_IPDUCheckMark;
    public IPDUDataModel(IpduItem item)
      => this.Item = item;
  }
}
