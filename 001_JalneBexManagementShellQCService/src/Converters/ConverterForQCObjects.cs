/*
 * Converts between service QCObjectEntry records and QCObject wrappers, and between the
 * client-side FilterForQCObjects and the service FilterForObjects. Every method returns null for
 * null input, and list conversion keeps order and maps null elements to null.
 */
using System.Collections;
using System.Collections.Generic;
using JalneBex.ManagementShell.QCServiceClient.Filters;
using JalneBex.ServiceModelPublic;

namespace JalneBex.ManagementShell.QCServiceClient.Converters
{
    public class ConverterForQCObjects : IConverterEx<QCObject, QCObjectEntry>, IConverter<QCObjectEntry, QCObject>,
        IConverter<FilterForQCObjects, FilterForObjects>, IConverter<FilterForObjects, FilterForQCObjects>
    {
        public IList<QCObject> Convert(IList<QCObjectEntry> inputList)
        {
            if (inputList == null)
                return null;

            var qcConveterList = new List<QCObject>();
            foreach (var entry in inputList)
            {
                var qcObject = Convert(entry);
                qcConveterList.Add(qcObject);
            }
            return qcConveterList;
        }

        public QCObject Convert(QCObjectEntry inputObject)
        {
            if (inputObject == null)
                return null;

            var qcObject = new QCObject(inputObject);
            return qcObject;
        }

        public QCObjectEntry Convert(QCObject inputObject)
        {
            if (inputObject == null)
                return null;

            // Unwraps instead of copying: the entry returned is the one the QCObject was built
            // from, so going from QCObject to entry to QCObject yields a new wrapper around the
            // same entry.
            return inputObject.QCEntry;
        }

        public FilterForQCObjects Convert(FilterForObjects inputObject)
        {
            if (inputObject == null)
                return null;

            // The Hashtable reference is shared, not copied, so later changes to it show in both
            // filters.
            var qcFilter = new FilterForQCObjects {EntryFilter = inputObject.EntryFilter};
            return qcFilter;
        }

        public FilterForObjects Convert(FilterForQCObjects inputFilter)
        {
            if (inputFilter == null)
                return null;

            Hashtable searchParameters = inputFilter.EntryFilter;

            var filter = new FilterForObjects(searchParameters);

            return filter;
        }
    }
}
