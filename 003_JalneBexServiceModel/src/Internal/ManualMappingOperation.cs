/*
 * Mapping operation between two connections whose constructor marks it as a manual mapping;
 * everything else comes from MappingOperationBase.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
	[DataContract]
    public class ManualMappingOperation : MappingOperationBase, IMappingOperation
    {
        public ManualMappingOperation(Guid asSourceConnectionId, Guid asTargetConnectionId) : base(asSourceConnectionId, asTargetConnectionId)
        {
            base.MappingType = QcMappingType.ManualMapping;
        }
    }
}
