using System.Xml.Serialization;

namespace JalneBex.ManagementShell.Commandlets.Export
{
    /// <summary>
    /// One scope entry of an exported connection: the container's path (or its id where the path
    /// could not be found) and whether it is included or excluded.
    /// </summary>
    [System.Serializable()]
    [XmlRootAttribute("ScopeItem")]
    public class ScopeNodeTrancfer
    {
        [XmlAttribute]
        public string Path { get; set; }

        [XmlAttribute]
        public string Type { get; set; }

        public ScopeNodeTrancfer()
        {
        }

        public ScopeNodeTrancfer(string path, string type)
        {
            Path = path;
            Type = type;
        }
    }

    /// <summary>
    /// One connection parameter of an exported connection; an encrypted one is not imported.
    /// </summary>
    [System.Serializable()]
    [XmlRootAttribute("ConnectionParameterItem")]
    public class ConnectionParameterTransfer
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement]
        public string Value { get; set; }

        [XmlAttribute]
        public bool IsEncrypt { get; set; }

        public ConnectionParameterTransfer()
        {
        }

        public ConnectionParameterTransfer(string name, string value, bool isEncrypt)
        {
            Name = name;
            Value = value;
            IsEncrypt = isEncrypt;
        }
    }
}
