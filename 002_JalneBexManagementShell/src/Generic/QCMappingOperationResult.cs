/*
 * Describes the outcome of one mapping operation. The object from the operation's first connection
 * becomes the source side of the pair, and the object from its second connection becomes the
 * target side. The error message, failure flag, time and service details are read from the result.
 */
using JalneBex.ServiceModel;
using System;

// ReSharper disable once CheckNamespace
namespace JalneBex.ManagementShell.Generic
{
    public class QCMappingOperationResult : QCMappedObjectsPair
    {
        private readonly QcMappingOperationResult source;

        internal QCMappingOperationResult(QcMappingOperationResult source)
            : base(source.Operation.GetObject(source.Operation.Connection1Id),
                source.Operation.GetObject(source.Operation.Connection2Id))
        {
            this.source = source;
        }

        public string ErrorMessage => source.ErrorMessage;

        public bool IsFailed => source.IsFailed;

        public DateTime OperationTime => source.OperationTime;

        public string ServiceId => source.QcServiceId.ToString();

        public string ServiceName => source.QcServiceName;
    }
}
