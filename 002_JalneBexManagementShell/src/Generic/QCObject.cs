/*
 * Wraps a SystemEntry together with the QCConnection it belongs to, so its name, path, type and
 * attributes can be shown alongside the connection's name and id. The entry can be replaced
 * through Source, and every other property reads the current entry, so a change shows at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalneBex.UnifiedConnectorModel;

// ReSharper disable once CheckNamespace
namespace JalneBex.ManagementShell.Generic
{
    internal class QCObject : QCBase
    {
        private readonly QCConnection connection;
        private SystemEntry source;

        internal QCObject(SystemEntry source, QCConnection connection) : base(source)
        {
            this.source = source;
            this.connection = connection;
        }

        internal string Name => source.Name;

        internal string Path => source.Path;

        internal string ParentPath => source.ParentPath;

        internal QCConnection Connection => connection;

        internal string ObjectType => source.ObjectType;

        internal QCAttribute[] Attributes
        {
            get
            {
                List<QCAttribute> result = new List<QCAttribute>();
                foreach (QcAttribute attribute in source.Attributes)
                {
                    result.Add(new QCAttribute(attribute));
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Reads through the stored connection, so it requires a non-null connection.
        /// </summary>
        internal string ConnectionName => connection.Name;

        internal Guid ConnectionId => connection.Id;

        internal SystemEntry ObjectEntry => source;

        internal SystemEntry Source
        {
            get => source;
            set => source = value;
        }

        /// <summary>
        /// Max throws InvalidOperationException when the entry has no attributes.
        /// </summary>
        internal int GetMaxLengthName()
        {
            return Attributes.Max(x => x.Name.Length);
        }
    }
}
