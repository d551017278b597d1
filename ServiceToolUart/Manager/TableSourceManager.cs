/*
 * Reads table definitions from a source, binary or text file and returns them keyed by Type,
 * decrypting the file in memory when its extension ends with "_". The extension chooses the file
 * type. FileStreamFactory then builds a reader over the file or over the decrypted bytes, and that
 * reader, cast to MasterFileStream, fills the list.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.File;

namespace ServiceToolUart.Manager;

public class TableSourceManager
{
    /// <summary>
    /// テーブルソースを読み込む
    /// </summary>
    public Dictionary<string, TableEntity> Read(string filePath)
    {
        // 拡張子からファイル形式を判定
        var extension = Path.GetExtension(filePath).ToLower();

        // Matching ignores case because of ToLower. ".as_" and ".bi_" take the decryption path
        // below, and any other extension, including none, is read as Text.
        FileType fileType = extension switch
        {
            ".asm" or ".as_" => FileType.Source,
            ".bin" or ".bi_" => FileType.Binary,
            _ => FileType.Text,
        };
        var factory = new FileStreamFactory();
        var dic = new Dictionary<string, TableEntity>();
        AbstractFileStream stream = null;
        // Any extension ending with "_" is decrypted from a buffer the size of the file before the
        // reader is built.
        if (Path.GetExtension(filePath).EndsWith("_")) 
        {
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (var memoryStream = new MemoryStream())
                {
                    var values = new byte[Convert.ToInt32(fileStream.Length - 1) + 1];
                    fileStream.Read(values);
                    var util = new RijndaelManager();
                    util.Decrypt(memoryStream, values, "<decryption-key>");
                    stream = factory.GetFileStream(fileType, 0, CommunicationFormat.Serial, new MemoryStream(memoryStream.ToArray()));
                }
            }
        }
        else
        {
            stream = factory.GetFileStream(fileType, 0, CommunicationFormat.Serial, filePath, FileMode.Open, FileAccess.Read);
        }
        // The cast throws InvalidCastException when the factory returns a different type.
        var fileStreamer = (MasterFileStream)stream;

        // 情報を取得する
        var list = new List<TableEntity>();
        fileStreamer.Read(list);
        foreach (var item in list)
        {
            // A repeated Type makes Add throw.
            dic.Add(item.Type, item);
        }

        // オープン中のストリームをクローズする
        stream.Close();
        stream.Dispose();

        return dic;
    }
}
