/*
 * Holds the Hashtable entry filter that ConverterForQCObjects hands to FilterForObjects.
 */
using System.Collections;

namespace JalneBex.ManagementShell.QCServiceClient.Filters
{
    public class FilterForQCObjects
    {
        public Hashtable EntryFilter { get; set; }
    }
}
