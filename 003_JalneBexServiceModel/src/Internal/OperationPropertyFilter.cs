/*
 * Data contract pairing a property filter with the operation side it applies to. The fields are
 * data members exposed through get-only properties, so only the constructor or deserialization
 * sets them.
 */
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    [DataContract]
    public class OperationPropertyFilter
    {
        public OperationPropertyFilter(PropertyFilter filter, OperationSide filteredSide)
        {
            this.filter = filter;
            this.filteredSide = filteredSide;
        }

        #region Private fields

        [DataMember]
        private PropertyFilter filter;

        [DataMember]
        private OperationSide filteredSide;

        #endregion

        public PropertyFilter Filter
        {
            get { return this.filter; }
        }

        public OperationSide FilteredSide
        {
            get { return this.filteredSide; }
        }
    }
}
