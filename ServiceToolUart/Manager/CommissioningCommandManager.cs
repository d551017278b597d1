/*
 * Reads a commissioning command collection from a plain XML file or, for any other path, from an
 * encrypted file decrypted in memory. Nothing is cached, so each Read parses the file again.
 */
using System;
using System.IO;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Manager
{
    public class CommissioningCommandManager
    {
        #region PublicMethod

        public CommissioningCommandCollection Read(string path)
        {
            CommissioningCommandCollection? collection = null;

            if (path.IsKeyEnd(".xml"))
            {
                var serializer = new GenericXmlSerializer<CommissioningCommandCollection>();
                collection = serializer.ReadObject(path);
            }
            else
            {
                using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (var outputStream = new MemoryStream())
                    {
                        // Length - 1 + 1 equals the file length, so the buffer holds the whole
                        // file before it is decrypted into memory.
                        var buffer = new byte[Convert.ToInt32(fileStream.Length - 1) + 1];
                        fileStream.Read(buffer, 0, buffer.Length);

                        var rijndael = new RijndaelManager();
                        rijndael.Decrypt(outputStream, buffer, "<decryption-password>");

                        using (var inputStream = new MemoryStream(outputStream.ToArray()))
                        {
                            var serializer = new GenericXmlSerializer<CommissioningCommandCollection>();
                            collection = serializer.ReadObject(inputStream);
                        }
                    }
                }
            }

            // A null deserialization result becomes an ApplicationException, so callers get either
            // a collection or an exception.
            if (collection == null)
            {
                throw new ApplicationException();
            }

            return collection;
        }

        #endregion // PublicMethod
    }
}
