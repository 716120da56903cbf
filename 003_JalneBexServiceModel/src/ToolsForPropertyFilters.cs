/*
 * Turns a QcEntryFilter into an array of PropertyFilter objects, one per criterion it carries.
 * Name, ParentPath and Path become filters on the entry's own properties, and each name in
 * AttributesForFilteringNames becomes an attribute filter built by GetPropertyFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel
{
    internal static class ToolsForPropertyFilters
    {
        #region Methods

        public static PropertyFilter[] GetPropertyFilters(QcEntryFilter entryFilter)
        {
            // A null filter yields the shared empty array rather than null, so callers can
            // enumerate the result directly.
            if (entryFilter == null)
                return EmptyArray<PropertyFilter>.Instance;

            var filters = new List<PropertyFilter>();
            string name = entryFilter.Name;

            string parentPath = entryFilter.ParentPath;
            string path = entryFilter.Path;


            QcPropertyPropertyDescriptor pd;
            PropertyFilter filter;

            // A null or empty value adds no filter; for example, Name "A" with empty ParentPath
            // and Path gives one filter from these three checks.
            if (!String.IsNullOrEmpty(name))
            {
                pd = new QcPropertyPropertyDescriptor("Name");
                filter = new PropertyFilter(pd, entryFilter.Name);
                filters.Add(filter);
            }

            if (!String.IsNullOrEmpty(parentPath))
            {
                pd = new QcPropertyPropertyDescriptor("ParentPath");
                filter = new PropertyFilter(pd, entryFilter.ParentPath);
                filters.Add(filter);
            }


            if (!String.IsNullOrEmpty(path))
            {
                pd = new QcPropertyPropertyDescriptor("Path");
                filter = new PropertyFilter(pd, entryFilter.Path);
                filters.Add(filter);
            }

            // Attribute filters follow the built-in ones and are added even when the indexer
            // returns an empty value.
            foreach (string s in entryFilter.AttributesForFilteringNames)
            {
                var val = entryFilter[s];
                var pair = new KeyValuePair<string, string>(s, val);
                var propFilter = GetPropertyFilter(pair);
                filters.Add(propFilter);
            }

            return filters.ToArray();
        }

        /// <summary>
        /// Uses an attribute descriptor, unlike the property descriptors above.
        /// </summary>
        private static PropertyFilter GetPropertyFilter(KeyValuePair<string, string> pair)
        {
            string name = pair.Key;
            string val = pair.Value;

            var pd = new QcAttributePropertyDescriptor(name);

            var filter = new PropertyFilter(pd, val);

            return filter;
        }

        #endregion
    }
}
