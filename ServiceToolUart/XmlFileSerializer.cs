/*
 * Reads and writes an object of type T as XML through one shared XmlSerializer. The path overloads
 * open a FileStream and pass it to the stream overloads.
 */
using System.IO;
using System.Xml.Serialization;

namespace ServiceToolUart;

internal class XmlFileSerializer<T>
{
  private readonly XmlSerializer m_serializer = new XmlSerializer(typeof(T));

  /// <summary>
  /// ファイルから逆シリアル化する。
  /// ファイルが存在しない場合はnullを返す。
  /// </summary>
  /// <param name="path"></param>
  /// <returns></returns>
  public T Deserialize(string path)
  {
    T result;
    // A missing file gives default(T), which is null for reference types, rather than an
    // exception.
    if (System.IO.File.Exists(path))
    {
      // FileShare.ReadWrite lets the read succeed while another handle has the file open for
      // writing.
      using (var serializationStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
        result = (T)this.Deserialize(serializationStream);
      }
    }
    else {
      return default(T);
    }

    return result;
  }

  /// <summary>
  /// ストリームから逆シリアル化する。
  /// </summary>
  /// <param name="serializationStream"></param>
  /// <returns></returns>
  public object Deserialize(Stream serializationStream)
  {
    return (T)this.Serializer.Deserialize(serializationStream);
  }

  /// <summary>
  /// ファイルにいシリアル化する
  /// 存在していた場合は上書きする
  /// </summary>
  /// <param name="path"></param>
  /// <param name="graph"></param>
  public void Serialize(string path, T graph)
  {
    // FileMode.Create truncates an existing file before writing.
    using (var serializationStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read)) {
      this.Serialize(serializationStream, graph);
    }
  }

  /// <summary>
  /// ストリームにシリアル化する。
  /// </summary>
  /// <param name="serializationStream"></param>
  /// <param name="graph"></param>
  public void Serialize(Stream serializationStream, object graph)
  {
    this.Serializer.Serialize(serializationStream, graph);
  }

  /// <summary>
  /// シリアル化と逆シリアル化をする外部インターフェースを取得する
  /// </summary>
  public XmlSerializer Serializer { get { return this.m_serializer; } }
}
