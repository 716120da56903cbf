/*
 * WCF contract that sends one password, or a batch of ChangePasswordEntry items, to connections
 * listed by Guid; SessionMode keeps its default.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace JalneBex.ServiceModel
{
	[ServiceContract(Namespace = "QcService.IPasswordService")]
	public interface IQcPasswordService
	{
		[OperationContract]
		void SyncPassword(DateTime utcTime, string id, string objectType, string password, IList<Guid> connectionIds);

		[OperationContract]
		void SyncPasswords(IList<ChangePasswordEntry> entries, IList<Guid> connectionIds);
	}
}
