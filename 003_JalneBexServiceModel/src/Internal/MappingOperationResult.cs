/*
 * Records which mapping operation ran, when, and on which service.
 */
using System;

namespace JalneBex.ServiceModel.Internal
{
	public class MappingOperationResult : IMappingOperationResult
	{
		private IMappingOperation operation;
		private DateTime operationTime;
		private Guid serviceId;
		private string serviceName;

		public IMappingOperation Operation
		{
			get { return operation; }
			set { operation = value; }
		}

		public DateTime OperationTime
		{
			get { return operationTime; }
			set { operationTime = value; }
		}

		public Guid ServiceId
		{
			get { return serviceId; }
			set { serviceId = value; }
		}

		public string ServiceName
		{
			get { return serviceName; }
			set { serviceName = value; }
		}

		/// <summary>
		/// A mapping result always reports success: IsFailed is fixed at false, ErrorMessage at
		/// null, and neither has a setter.
		/// </summary>
		public bool IsFailed
		{
			get { return false; }
		}

		public string ErrorMessage
		{
			get { return null; }
		}
	}
}
