/*
 * Holds options for synchronizing references: an action for references that are not mapped, which
 * defaults to Keep, and source and target type sets with enable and invert flags. The sets compare
 * with case-insensitive ordinal rules, so "User" and "user" are one entry. Their private setters
 * leave only the contents of the sets editable. All enable and invert flags start false.
 */
using System;
using System.Collections.Generic;

namespace JalneBex.ServiceModel
{
    public class ReferencesSyncOptions
    {
        public static readonly NotMappedReferencesAction DefaultNotMappedAction = NotMappedReferencesAction.Keep;

        internal ReferencesSyncOptions()
        {
            IgnoredSourceTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            IgnoredTargetTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            NotMappedAction = DefaultNotMappedAction;
            InvertIgnoredSourceTypes = false;
            InvertIgnoredTargetTypes = false;
        }

        public NotMappedReferencesAction NotMappedAction { get; set; }

        public ICollection<string> IgnoredSourceTypes
        {
            get;
            private set;
        }

        public bool IgnoredSourceTypesEnabled { get; set; }
        public bool InvertIgnoredSourceTypes { get; set; }

        public ICollection<string> IgnoredTargetTypes
        {
            get;
            private set;
        }

        public bool IgnoredTargetTypesEnabled { get; set; }
        public bool InvertIgnoredTargetTypes { get; set; }
    }
}
