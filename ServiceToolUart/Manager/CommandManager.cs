/*
 * Loads the command definitions once into a static collection shared by every instance and looks
 * commands up by type or predicate. Plain XML files are deserialized directly. Other files are
 * decrypted in memory first, and their numeric pattern values are then rewritten for the current
 * culture. The collection is sorted after loading.
 */
using System;
using System.Globalization;
using System.IO;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;

namespace ServiceToolUart.Manager
{
    public class CommandManager : ICommandManager
    {
        #region Variable

        /// <summary>
        /// Static, so the first successful Load in the process decides the contents for all
        /// instances; later Load calls return without reading, even with a different path.
        /// </summary>
        private static CommandCollection? _collection;

        #endregion // Variable

        #region PublicMethod

        public void Load()
        {
            var path = AppUtils.GetAppSettingPath("Command");
            this.Load(path);
        }

        public void Load(string path)
        {
            if (_collection is not null)
            {
                return;
            }

            if (path.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
            {
                var serializer = new GenericXmlSerializer<CommandCollection>();
                _collection = serializer.ReadObject(path);
            }
            else
            {
                using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (var outputStream = new MemoryStream())
                    {
                        var buffer = new byte[Convert.ToInt32(fileStream.Length - 1) + 1];
                        fileStream.Read(buffer, 0, buffer.Length);

                        var rijndael = new RijndaelManager();
                        rijndael.Decrypt(outputStream, buffer, "<decryption-password>");

                        using (var inputStream = new MemoryStream(outputStream.ToArray()))
                        {
                            var serializer = new GenericXmlSerializer<CommandCollection>();
                            _collection = serializer.ReadObject(inputStream);
                        }
                    }
                }

                // Only values that parse with the invariant culture but not with the current one
                // are rewritten; for example, "1.5" under a culture with a decimal comma becomes
                // "1,5". Values valid in both cultures are left unchanged, and this pass runs for
                // decrypted files only.
                const NumberStyles style = NumberStyles.Float;
                CultureInfo invariantCulture = CultureInfo.InvariantCulture;
                CultureInfo currentCulture = CultureInfo.CurrentCulture;
                foreach (CommandEntity command in _collection)
                {
                    foreach (PatternEntity pattern in command.Items)
                    {
                        if (double.TryParse(pattern.Value, style, invariantCulture, out double _) &&
                            !double.TryParse(pattern.Value, style, currentCulture, out double _))
                        {
                            pattern.Value = double.Parse(pattern.Value, style, invariantCulture).ToString();
                        }
                    }
                }
            }

            _collection.Sort();
        }

        /// <summary>
        /// Requires Load to have run, since _collection is dereferenced without a null check.
        /// </summary>
        public CommandEntity? GetCommand(string type)
        {
            return _collection!.GetEntity(type);
        }

        public CommandEntity? GetCommand(Predicate<CommandEntity> predicate)
        {
            return _collection!.GetEntity(predicate);
        }

        #endregion PublicMethod
    }
}
