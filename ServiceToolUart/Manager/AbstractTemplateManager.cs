/*
 * Loads a template collection from a plain or encrypted XML file and offers helpers that turn
 * template parameter strings into typed values or transform them. The constructor fixes the path
 * from the "Template" app setting, adjusted for language. Load must run before Templates is read,
 * and each Load replaces the whole collection. Encrypted files are decrypted into memory and
 * passed to the same stream-based XML loader as plain files. ConvertValue and ManufactureParameter
 * do not use the loaded templates; they work on strings supplied by subclasses.
 */
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ServiceToolUart.Manager
{
    public abstract class AbstractTemplateManager
    {
        #region Property

        /// <summary>
        /// Stays null until Load succeeds; callers such as AbstractCsvManager.Output dereference it
        /// right after Load.
        /// </summary>
        protected TemplateCollection? Templates { get; private set; } = default!;

        #endregion // Property

        #region Variable

        private string _path;

        #endregion // Variable

        #region Constructor

        public AbstractTemplateManager()
        {
            this._path = LocalizeUtil.ConvertToLanguagePath(AppUtils.GetAppSetting("Template"));
        }

        #endregion // Constructor

        #region PulbicMethod

        public void Load()
        {
            // Paths that IsKeyEnd accepts for ".xml" are read as plain XML; any other path is
            // treated as an encrypted file.
            if (this._path.IsKeyEnd(".xml"))
            {
                this.LoadXml(this._path);
            }
            else
            {
                using (var fileStream = new FileStream(this._path, FileMode.Open, FileAccess.Read))
                {
                    using (var outputStream = new MemoryStream())
                    {
                        // Length - 1 + 1 equals the file length, so the buffer holds the whole
                        // file. Convert.ToInt32 throws OverflowException for files beyond int
                        // range.
                        var buffer = new byte[Convert.ToInt32(fileStream.Length - 1) + 1];
                        fileStream.Read(buffer, 0, buffer.Length);

                        var rijndael = new RijndaelManager();
                        // The plaintext is written into outputStream and then copied into a fresh
                        // stream, so the loader reads it from the start.
                        rijndael.Decrypt(outputStream, buffer, "<decryption-password>");

                        using (var inputStream = new MemoryStream(outputStream.ToArray()))
                        {
                            this.LoadXml(inputStream);
                        }
                    }
                }
            }
        }

        #endregion // PublicMethod

        #region ProtectedMethod

        protected void LoadXml(string filePath)
        {
            using (var inputStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                this.LoadXml(inputStream);
            }
        }

        protected void LoadXml(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(TemplateCollection));
            // PreserveWhitespace keeps whitespace-only text nodes, so template values made of
            // spaces or line breaks survive deserialization.
            var document = new XmlDocument() { PreserveWhitespace = true };

            document.Load(stream);
            // Deserializing from the document element through XmlNodeReader reads the
            // already-parsed DOM, not the raw stream.
            using (var reader = new XmlNodeReader(document.DocumentElement))
            {
                this.Templates = (TemplateCollection)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// A type such as "integer,hex" is split into type "integer" and condition "hex". Only the
        /// first two comma-separated parts are used, and a type with no comma gets an empty
        /// condition.
        /// </summary>
        protected object? ConvertValue(string parameter, string type)
        {
            var condition = string.Empty;
            if (type.Contains(',', StringComparison.Ordinal))
            {
                var splited = type.Split(',');
                type = splited[0];
                condition = splited[1];
            }

            return this.ConvertValue(parameter, type, condition);
        }

        /// <summary>
        /// Type names match case-insensitively, and an unknown type returns null. Parse errors from
        /// Convert, DateTime.Parse or Time.Parse propagate to the caller, and numeric and date
        /// parsing follow the current culture.
        /// </summary>
        protected object? ConvertValue(string parameter, string type, string condition)
        {
            object? value = null;
            switch (type.ToLower())
            {
                case "boolean":
                    value = Convert.ToBoolean(parameter);
                    break;
                case "integer":
                    // For example, type "integer,hex" sends "1F" through HexStringToInteger, while
                    // plain "integer" would send it to Convert.ToInt32.
                    if (condition.ToLower().Equals("hex"))
                    {
                        value = parameter.HexStringToInteger();
                    }
                    else
                    {
                        value = Convert.ToInt32(parameter);
                    }
                    break;
                case "long":
                    value = Convert.ToInt64(parameter);
                    break;
                case "double":
                    value = Convert.ToDouble(parameter);
                    break;
                case "datetime":
                    value = DateTime.Parse(parameter);
                    break;
                case "time":
                    value = Time.Parse(parameter);
                    break;
                case "string":
                    value = parameter;
                    break;
            }
            return value;
        }

        /// <summary>
        /// Applies the operation named by key to value in place, taking operands from subValue.
        /// With reverse set, the arithmetic operations are undone: add with subValue[0] "10" turns
        /// "5" into "15", and reverse turns "15" back into "5". The other operations change value
        /// only in the forward direction, and an unrecognised key leaves value unchanged.
        /// Arithmetic uses double, so division by zero yields an infinity string rather than
        /// throwing.
        /// </summary>
        protected void ManufactureParameter(string key, ref string value, List<string> subValue, bool reverse)
        {
            var formatKey = key.ToLower();
            switch (formatKey)
            {
                case "add":
                    if (!reverse)
                    {
                        value = Convert.ToString(double.Parse(value) + double.Parse(subValue[0]));
                    }
                    else
                    {
                        value = Convert.ToString(double.Parse(value) - double.Parse(subValue[0]));
                    }
                    break;
                case "sub":
                    if (!reverse)
                    {
                        value = Convert.ToString(double.Parse(value) - double.Parse(subValue[0]));
                    }
                    else
                    {
                        value = Convert.ToString(double.Parse(value) + double.Parse(subValue[0]));
                    }
                    break;
                case "mul":
                    if (!reverse)
                    {
                        value = Convert.ToString(double.Parse(value) * double.Parse(subValue[0]));
                    }
                    else
                    {

                        value = Convert.ToString(double.Parse(value) / double.Parse(subValue[0]));
                    }
                    break;
                case "div":
                    if (!reverse)
                    {
                        value = Convert.ToString(double.Parse(value) / double.Parse(subValue[0]));
                    }
                    else
                    {

                        value = Convert.ToString(double.Parse(value) * double.Parse(subValue[0]));
                    }
                    break;
                case "format":
                    if (reverse)
                    {
                        break;
                    }
                    // Values that parse as dates are reformatted with subValue[0] as a date
                    // format; any other value is passed to AsFormat with subValue[0] as the
                    // pattern.
                    if (DateTime.TryParse(value, out _))
                    {
                        value = DateTime.Parse(value).ToString(subValue[0]);
                    }
                    else
                    {
                        value = subValue[0].AsFormat(value);
                    }
                    break;
                case "select":
                    if (reverse || string.IsNullOrEmpty(value))
                    {
                        break;
                    }
                    // Value is used as an index into subValue, so "2" selects subValue[2]; an
                    // empty value is left as it is.
                    value = subValue[Convert.ToInt32(value)];
                    break;
                case "length":
                    // Truncates to at most subValue[0] characters, so "ABCDEF" with "3" becomes
                    // "ABC"; shorter strings are unchanged.
                    if (reverse || value.Length <= int.Parse(subValue[0]))
                    {
                        break;
                    }
                    value = value.Substring(0, int.Parse(subValue[0]));
                    break;
                case "nullable":
                    // Value is replaced with subValue[1] only when it equals subValue[0] exactly
                    // (ordinal comparison).
                    if (!reverse && string.Equals(value, subValue[0]))
                    {
                        value = subValue[1];
                    }
                    break;
            }
        }
        #endregion // ProtectedMethod
    }
}
