/*
 * Reads the defaults collection from the file named by the "Defaults" app setting, adjusted for
 * language, or from a given path. A path ending in ".xml" is deserialized directly, while any
 * other path is decrypted into memory first. Each call reads the file again, and a null result
 * raises ApplicationException.
 */
using System;
using System.IO;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;

namespace ServiceToolUart.Manager
{
    /// <summary>
    /// DefaultsのXMLファイルを解析するマネージャークラスです。
    /// </summary>
    public class DefaultsManager
    {
        #region PublicMethod

        public DefaultsCollection Read()
        {
            var path = LocalizeUtil.ConvertToLanguagePath(AppUtils.GetAppSettingPath("Defaults"));
            return this.Read(path);
        }

        public DefaultsCollection Read(string filePath)
        {
            DefaultsCollection? defaultsCollection = null;

            // The match ignores case, so ".XML" also counts as plain XML.
            if (filePath.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
            {
                var serializer = new GenericXmlSerializer<DefaultsCollection>();
                defaultsCollection = serializer.ReadObject(filePath);
            }
            else
            {
                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    using (var outputStream = new MemoryStream())
                    {
                        // Length - 1 + 1 equals the file length, so the whole file is read into
                        // one buffer before decryption.
                        var buffer = new byte[Convert.ToInt32(fileStream.Length - 1) + 1];
                        fileStream.Read(buffer, 0, buffer.Length);

                        var rijndael = new RijndaelManager();
                        rijndael.Decrypt(outputStream, buffer, "<decryption-password>");

                        using (var inputStream = new MemoryStream(outputStream.ToArray()))
                        {
                            var serializer = new GenericXmlSerializer<DefaultsCollection>();
                            defaultsCollection = serializer.ReadObject(inputStream);
                        }
                    }
                }
            }

            if (defaultsCollection == null)
            {
                throw new ApplicationException();
            }

            return defaultsCollection;
        }

        #endregion // PublicMethod
    }
}
