/*
 * Loads inspection collections either from a plain XML file or from an encrypted file that is
 * decrypted in memory, and writes them back as plain XML. After loading, each entity can be
 * inflated to rebuild the properties that serialization skipped. A second Read overload builds a
 * filtered copy that keeps only the items matching the given tags.
 */
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Manager;

public class IndicationManager
{
    /// <summary>
    /// 点検情報を読み込む
    /// </summary>
    public IndicationCollection Read(string path,bool inflating = true)
    {
        IndicationCollection? collection = null;
        // A path ending with ".xml" is deserialized directly; any other path is treated as
        // encrypted.
        if (path.IsKeyEnd(".xml"))
        {
            var serializer = new GenericXmlSerializer<IndicationCollection>();
            collection = serializer.ReadObject(path);
        }
        else
        {
            using var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            using var memoryStream = new MemoryStream();
            {
                // The buffer is sized to the whole file, decrypted into memoryStream, and parsed
                // from a copy of the decrypted bytes.
                var data = new byte[Convert.ToInt32(fileStream.Length - 1) + 1];
                fileStream.Read(data);
                var util = new RijndaelManager();
                util.Decrypt(memoryStream, data, "<decryption-key>");
                using var tempStream = new MemoryStream(memoryStream.ToArray());
                {
                    var serializer = new GenericXmlSerializer<IndicationCollection>();
                    collection = serializer.ReadObject(tempStream);
                }
            }
        }

        if (collection == null)
        {
            // A null result from either branch raises an ApplicationException instead of being
            // returned.
            throw new ApplicationException();
        }

        if (inflating)
        {
            // シリアライズで無視したプロパティを膨らませる
            collection.ForEach(entity => entity.Inflate());
        }
        return collection;
    }

    /// <summary>
    /// Loads with inflation, then clones each entity and replaces the clone's Items with the
    /// original items that IsMatch accepts for tags. An entity with no matching items stays in the
    /// result with empty Items.
    /// </summary>
    public IndicationCollection Read(string path,IEnumerable<string> tags)
    {
        var collection = new IndicationCollection();
        foreach (var entity in this.Read(path))
        {
            var equalEntity = entity.Clone();
            collection.Add(equalEntity);
            equalEntity.Items.Clear();
            equalEntity.Items.AddRange(entity.Items.Where(item => item.IsMatch(tags)));
        }

        return collection;
    }

    /// <summary>
    /// 点検情報を保存する
    /// </summary>
    public void Write(IndicationCollection collection)
    {
        // Writes to the app setting path "Indication" as plain XML, whatever format was read.
        var path = AppUtils.GetAppSettingPath("Indication");
        this.Write(collection, path);
    }

    /// <summary>
    /// 点検情報を保存する
    /// </summary>
    public void Write(IndicationCollection collection, string path)
    {
        var serializer = new GenericXmlSerializer<IndicationCollection>();
        serializer.WriteObject(path, collection);
    }
}
