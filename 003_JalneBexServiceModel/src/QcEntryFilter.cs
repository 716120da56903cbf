/*
 * Holds named attribute values in a dictionary beside Name, Path and ParentPath, which are
 * separate properties and are neither counted by Count nor listed among the attribute names.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class QcEntryFilter
    {
        private Dictionary<string, string> dict = new Dictionary<string, string>();

        public string this[string attrName]
        {
            // Reading an attribute that was never set throws KeyNotFoundException; setting one
            // adds it or replaces its earlier value.
            get { return dict[attrName]; }
            set { dict[attrName] = value; }
        }

        public string Name { get; set; }
        public string Path { get; set; }
        public string ParentPath { get; set; }

        public IEnumerable<string> AttributesForFilteringNames
        {
            get { return dict.Keys; }
        }

        public int Count
        {
            get { return dict.Count; }
        }
    }
}
