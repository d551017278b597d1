/*
 * Reads and writes the equipment control definitions as XML at the localized "Equipment" path, and
 * Read(path) can load them from another location.
 */
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;

namespace ServiceToolUart.Manager;

public class EquipmentManager
{
    /// <summary>
    /// Returns a new empty collection; the file at filePath is not read.
    /// </summary>
    public EquipmentCollection Import(string filePath)
    {
        return new EquipmentCollection();
    }

    /// <summary>
    /// 機器装置制御定義情報を読み込む
    /// </summary>
    public EquipmentCollection Read()
    {
        var path = LocalizeUtil.GetLocalizedPath("Equipment", false);
        return this.Read(path);
    }

    public EquipmentCollection Read(string path)
    {
        var loader = new GenericXmlSerializer<EquipmentCollection>();
        var equipmentCollection = loader.ReadObject(path);
        if (equipmentCollection == null)
        {
            // A null result from the serializer becomes an ApplicationException, so this method
            // does not return null.
            throw new ApplicationException();
        }

        return equipmentCollection;
    }

    /// <summary>
    /// 機器装置制御定義情報を保存する
    /// </summary>
    public void Write(EquipmentCollection collection)
    {
        // This is the same localized path that the parameterless Read loads, so Read() returns
        // what was written here.
        var path = LocalizeUtil.GetLocalizedPath("Equipment", false);
        var serializer = new GenericXmlSerializer<EquipmentCollection>();
        serializer.WriteObject(path, collection);
    }
}
