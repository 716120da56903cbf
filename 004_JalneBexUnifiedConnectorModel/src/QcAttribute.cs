namespace JalneBex.UnifiedConnectorModel
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// A named attribute with its values. An encrypted attribute holds its values as byte arrays,
    /// which EncryptedValues gives back; Values then holds the same arrays.
    /// </summary>
    public class QcAttribute
    {
        private List<object> values = new List<object>();

        public QcAttribute()
        {
            Type = QcAttributeType.String;
        }

        public QcAttribute(string name, ICollection values)
            : this(name, QcAttributeType.String, values, false, false)
        {
        }

        public QcAttribute(string name, QcAttributeType type, ICollection values, bool secure, bool encrypted)
        {
            Name = name;
            Type = type;
            Secure = secure;
            Encrypted = encrypted;
            if (values != null)
            {
                this.values.AddRange(values.Cast<object>());
            }
        }

        public string Name { get; set; }

        public QcAttributeType Type { get; set; }

        public bool Secure { get; set; }

        public bool Encrypted { get; set; }

        public IList<object> Values
        {
            get { return values; }
            set { values = value == null ? new List<object>() : new List<object>(value); }
        }

        /// <summary>
        /// Null unless the attribute is encrypted. Computed from Values, so it is not serialized.
        /// </summary>
        [IgnoreDataMember]
        public byte[][] EncryptedValues
        {
            get { return Encrypted ? values.Cast<byte[]>().ToArray() : null; }
        }
    }

    /// <summary>
    /// A change of one attribute: its values are added, deleted or put in place of the current ones.
    /// </summary>
    public class QcAttributeModification : QcAttribute
    {
        public QcAttributeModification()
        {
            Operation = QcAttributeOperation.Replace;
        }

        public QcAttributeModification(string name, QcAttributeType type, ICollection values,
            QcAttributeOperation operation, bool secure, bool encrypted)
            : base(name, type, values, secure, encrypted)
        {
            Operation = operation;
        }

        public QcAttributeOperation Operation { get; set; }
    }

    /// <summary>
    /// A modification whose values are merged from another attribute, named by SourceAttributeName.
    /// </summary>
    public class QcMergeAttributeModification : QcAttributeModification
    {
        public QcMergeAttributeModification()
        {
        }

        public QcMergeAttributeModification(string name, QcAttributeType type, ICollection values,
            QcAttributeOperation operation, string sourceAttributeName, bool secure, bool encrypted)
            : base(name, type, values, operation, secure, encrypted)
        {
            SourceAttributeName = sourceAttributeName;
        }

        public string SourceAttributeName { get; set; }
    }

    /// <summary>
    /// The attributes of an entry or a request.
    /// </summary>
    public class QcAttributeCollection : List<QcAttribute>
    {
    }

    /// <summary>
    /// The attribute changes of a modify request.
    /// </summary>
    public class QcAttributeModificationCollection : List<QcAttributeModification>
    {
    }

    /// <summary>
    /// Attribute names, e.g. the attributes to load or the unique id attributes of a connection.
    /// </summary>
    public class QcAttributeNameCollection : List<string>
    {
    }
}
