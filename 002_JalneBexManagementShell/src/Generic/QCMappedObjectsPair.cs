/*
 * Pairs a source system entry with a matching target entry and exposes both sides' names, paths,
 * types and attributes for output. The source side is read directly and must be set. Every target
 * property checks for a missing target and returns null. The target properties are virtual so a
 * subclass can override them, and attribute arrays are rebuilt as new wrappers on each read.
 */
using JalneBex.UnifiedConnectorModel;
using System;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace JalneBex.ManagementShell.Generic
{
    public class QCMappedObjectsPair
    {
        internal SystemEntry sourceEntry;
        internal SystemEntry targetEntry;

        internal QCMappedObjectsPair(SystemEntry sourceEntry, SystemEntry targetEntry)
        {
            this.sourceEntry = sourceEntry;
            this.targetEntry = targetEntry;
        }

        public string SourceName => sourceEntry.Name;

        public string SourcePath => sourceEntry.Path;

        public string SourceParentPath => sourceEntry.ParentPath;

        public string SourceObjectType => sourceEntry.ObjectType;

        public QCAttribute[] SourceAttributes
        {
            get
            {
                List<QCAttribute> result = new List<QCAttribute>();
                foreach (QcAttribute attribute in sourceEntry.Attributes)
                {
                    result.Add(new QCAttribute(attribute));
                }
                return result.ToArray();
            }
        }

        public virtual string TargetName => targetEntry?.Name;

        public virtual string TargetPath => targetEntry?.Path;

        public virtual string TargetParentPath => targetEntry?.ParentPath;

        public virtual string TargetObjectType => targetEntry?.ObjectType;

        public virtual QCAttribute[] TargetAttributes
        {
            get
            {
                if (targetEntry == null) return null;
                List<QCAttribute> result = new List<QCAttribute>();
                foreach (QcAttribute attribute in targetEntry.Attributes)
                {
                    result.Add(new QCAttribute(attribute));
                }
                return result.ToArray();
            }
        }

        internal SystemEntry Source
        {
            get => sourceEntry;
            set => sourceEntry = value;
        }

        internal SystemEntry Target
        {
            get => targetEntry;
            set => targetEntry = value;
        }

        /// <summary>
        /// Returns the longest attribute name length on the source side, taking the target side
        /// into account as well when a target is set. Max throws InvalidOperationException if any
        /// array it reads is empty.
        /// </summary>
        public int GetMaxLengthName()
        {
            if (Target == null)
            {
                return SourceAttributes.Max(x => x.Name.Length);
            }
            return Math.Max(SourceAttributes.Max(x => x.Name.Length), TargetAttributes.Max(x => x.Name.Length));
        }
    }
}
