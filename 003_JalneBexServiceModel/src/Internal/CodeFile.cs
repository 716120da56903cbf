/*
 * Handles code files. CodeFileDescription converts a one-line header, made of a version and an
 * encryption flag, to text and back. CodeFile holds four string settings, saved as named child
 * elements of a CodeFile element and read back by name.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    public class CodeFileDescription
    {
        /// <summary>
        /// Case-insensitive pattern: the literal prefix, then a version with no whitespace, then an
        /// isEncrypted flag, then an optional trailing semicolon. Whitespace is allowed after each
        /// semicolon.
        /// </summary>
        private const string parseRegex = @"^code file;\s*version=(?'version'\S+);\s*isEncrypted=(?'isEncrypted'true|false|0|1);?\s*$";
        public const string codeFileVersion = "5.0";

        public string Version { get; private set;  }
        public bool IsEncrypted { get; private set; }

        public CodeFileDescription(string version, bool isEncrypted)
        {
            Version = version;
            IsEncrypted = isEncrypted;
        }

        public override string ToString()
        {
            // Boolean ToString gives "True" or "False". The case-insensitive pattern and
            // bool.TryParse both accept these, so this output round-trips through
            // CreateFromString.
            return string.Format("code file; version={0}; isEncrypted={1}", Version, IsEncrypted.ToString());
        }

        /// <summary>
        /// Returns null when the text does not match or the captured flag fails bool.TryParse, and
        /// a null string makes Regex.Match throw. For example, the ToString output of a description
        /// built from codeFileVersion and false gives back that version and false.
        /// </summary>
        public static CodeFileDescription CreateFromString(string str)
        {
            Regex r = new Regex(parseRegex, RegexOptions.IgnoreCase);
            Match m = r.Match(str);
            if (m.Success)
            {
                string version = m.Groups["version"].Value;
                string isEncryptedStr = m.Groups["isEncrypted"].Value;
                bool isEncrypted;
                if (bool.TryParse(isEncryptedStr, out isEncrypted))
                {
                    return new CodeFileDescription(version, isEncrypted);
                }
            }
            return null;
        }
    }

    public class CodeFile : IXmlSerializable
    {
        public string DataSource { get; set; }
        public string ConfigurationDb { get; set; }
        public string ExecutionDb { get; set; }
        public string EncryptionKey { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads to the end of the reader and takes the text of each known element by name. Unknown
        /// elements are ignored, and a missing element leaves its property unchanged.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "DataSource":
                            DataSource = reader.ReadString();
                            break;
                        case "ConfigurationDb":
                            ConfigurationDb = reader.ReadString();
                            break;
                        case "ExecutionDb":
                            ExecutionDb = reader.ReadString();
                            break;
                        case "EncryptionKey":
                            EncryptionKey = reader.ReadString();
                            break;
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // ReadXml matches children by name, so the order written here is not needed when
            // reading them back.
            writer.WriteStartElement("CodeFile");
            writer.WriteElementString("DataSource", DataSource);
            writer.WriteElementString("ConfigurationDb", ConfigurationDb);
            writer.WriteElementString("ExecutionDb", ExecutionDb);
            writer.WriteElementString("EncryptionKey", EncryptionKey);
            writer.WriteEndElement();
        }
    }
}
