/*
 * Reads and writes objects of type T as XML files with XmlSerializer. Both read methods turn a
 * missing file or any deserialization error into default(T) instead of throwing. Writing
 * serializes into memory first, saves to a temporary file beside the target and then swaps it in.
 * One lock shared by every T is held during the swap, so writes from this process never overlap.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ServiceToolUart.Common.Utils {
    /// <summary>
    /// XmlSerializerのジェネリック
    /// </summary>
    public class GenericXmlSerializer<T> {

        /// <summary>
        /// XmlファイルからT型のオブジェクトを読み込む
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public T ReadObject(string path) {
            var serializer = new XmlSerializer(typeof(T));

            object obj = null;
            if(System.IO.File.Exists(path)) {
                using(var stream = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                    try {
                        // Any exception, such as malformed XML or a type mismatch, is swallowed
                        // here. That leaves obj null, so the caller gets default(T).
                        obj = serializer.Deserialize(stream);
                    }
                    catch(Exception) {
                    }
                }
            }

            return obj is T ? (T)obj : default(T);
        }

        /// <summary>
        /// Xmlファイルを読み込んでオブジェクトを作成
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public T ReadObject(Stream stream) {
            var serializer = new XmlSerializer(typeof(T));

            object obj = null;
            // The using disposes the caller's stream, so that stream cannot be used after this
            // call.
            using(var s = stream) {
                try {
                    obj = serializer.Deserialize(s);
                }
                catch(Exception) {
                }
            }

            return obj is T ? (T)obj : default(T);
        }

        /// <summary>
        /// Xmlファイルを保存
        /// </summary>
        /// <param name="path"></param>
        /// <param name="graph">Deserialize対象オブジェクト (ルート要素に[XmlRoot]要)</param>
        public void WriteObject(string path, T graph) {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            using(var ms = new MemoryStream()) {
                serializer.Serialize(ms, graph);
                ms.Seek(0, SeekOrigin.Begin);

                XDocument doc = XDocument.Load(ms);

                lock(GenericXmlSerializer.SyncObject) {
                    // The temp name is the target plus ".tmp", for example settings.xml becomes
                    // settings.xml.tmp, in the same folder as the target.
                    var tempName = path + ".tmp";
                    doc.Save(tempName);

                    if(System.IO.File.Exists(path)) {
                        // Replace is tried up to three times, and the last failure is rethrown.
                        // The wait of 400 to 599 ms is drawn once and used between every attempt.
                        // A null backup name means no copy of the old file is kept.
                        RetryUtility.Retry(() => System.IO.File.Replace(tempName, path, null), 3, RandomUtility.Random(400, 600));
                    }
                    else {
                        System.IO.File.Move(tempName, path);
                    }
                }
            }
        }
    }

    public static class GenericXmlSerializer {
        /// <summary>
        /// This gives one lock for all closed GenericXmlSerializer&lt;T&gt; types, whereas a static
        /// field inside the generic class would give each T its own lock.
        /// </summary>
        public static readonly object SyncObject = new object();
    }
}
