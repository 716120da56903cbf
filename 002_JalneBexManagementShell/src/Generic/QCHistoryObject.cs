/*
 * Each property reads straight through to the recorded SystemEntry, which the base class also
 * keeps so the object shows as that entry's text.
 */
using System.Collections.Generic;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ManagementShell.Generic
{
    /// <summary>
    /// An object as the sync history recorded it for a step run's counter.
    /// </summary>
    public class QCHistoryObject : QCBase
    {
        private readonly SystemEntry source;

        internal QCHistoryObject(SystemEntry source) : base(source)
        {
            this.source = source;
        }

        public string Name => source.Name;

        public string Path => source.Path;

        public string ParentPath => source.ParentPath;

        public string ObjectType => source.ObjectType;

        public QCAttribute[] Attributes
        {
            get
            {
                // Each read builds a new array of new QCAttribute wrappers, so two reads never
                // return the same array, and replacing items in one leaves the entry unchanged.
                List<QCAttribute> result = new List<QCAttribute>();
                foreach (QcAttribute attribute in source.Attributes)
                {
                    result.Add(new QCAttribute(attribute));
                }
                return result.ToArray();
            }
        }
    }
}
