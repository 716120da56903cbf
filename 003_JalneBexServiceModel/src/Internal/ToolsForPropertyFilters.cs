/*
 * Turns a QcEntryFilter into a flat array of PropertyFilter objects. Name, ParentPath and Path
 * each become a property-descriptor filter, but only when non-empty. These are followed by one
 * attribute-descriptor filter per name in AttributesForFilteringNames. For example, Name "x", no
 * paths and one attribute "cn" give two filters.
 */
using System.Collections.Generic;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    public static class ToolsForPropertyFilters
    {
        public static PropertyFilter[] GetPropertyFilters(QcEntryFilter entryFilter)
        {
            // A null filter returns a shared empty array rather than allocating a new one.
            if (entryFilter == null)
                return EmptyArray<PropertyFilter>.Instance;

            List<PropertyFilter> lst = new List<PropertyFilter>();
            string name = entryFilter.Name;
            string parentPath = entryFilter.ParentPath;
            string nativeId = entryFilter.Path;

            if (!string.IsNullOrEmpty(name))
            {
                QcPropertyPropertyDescriptor nameDescriptor = new QcPropertyPropertyDescriptor("Name");
                PropertyFilter nameFilter = new PropertyFilter(nameDescriptor, entryFilter.Name);
                lst.Add(nameFilter);
            }

            if (!string.IsNullOrEmpty(parentPath))
            {
                QcPropertyPropertyDescriptor nameDescriptor = new QcPropertyPropertyDescriptor("ParentPath");
                PropertyFilter nameFilter = new PropertyFilter(nameDescriptor, entryFilter.ParentPath);
                lst.Add(nameFilter);
            }

            if (!string.IsNullOrEmpty(nativeId))
            {
                QcPropertyPropertyDescriptor nameDescriptor = new QcPropertyPropertyDescriptor("Path");
                PropertyFilter nameFilter = new PropertyFilter(nameDescriptor, entryFilter.Path);
                lst.Add(nameFilter);
            }

            // Attribute entries are added even when their value is null or empty, unlike the three
            // fixed fields above.
            foreach (string attributeName in entryFilter.AttributesForFilteringNames)
            {
                string attributeValue = entryFilter[attributeName];
                KeyValuePair<string, string> kvp = new KeyValuePair<string, string>(attributeName, attributeValue);
                PropertyFilter filter = GetPropertyFilter(kvp);
                lst.Add(filter);
            }

            PropertyFilter[] result = lst.ToArray();
            return result;
        }

        /// <summary>
        /// Attribute names use QcAttributePropertyDescriptor, while the fixed fields use
        /// QcPropertyPropertyDescriptor, so the two kinds stay distinguishable.
        /// </summary>
        private static PropertyFilter GetPropertyFilter(KeyValuePair<string, string> pair)
        {
            string name = pair.Key;
            string value = pair.Value;

            QcAttributePropertyDescriptor propDescriptor = new QcAttributePropertyDescriptor(name);
            PropertyFilter result = new PropertyFilter(propDescriptor, value);
            return result;
        }
    }
}
