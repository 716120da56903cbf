/*
 * WCF service contract, with sessions allowed but not required, for listing connections and for
 * resetting or changing a user's password on chosen connections. Only ChangePassword takes the old
 * password. Both password calls return a bool and hand back error text, keyed by string, through
 * an out dictionary.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace JalneBex.ServiceModel
{
	[ServiceContract(Namespace = "QcService.IPasswordManager", SessionMode = SessionMode.Allowed)]
	public interface IPasswordManager
	{
		[OperationContract]
		IEnumerable<ConnectionEntry> GetAllAvailableConnections();

		[OperationContract]
		IEnumerable<ConnectionEntry> GetAvailableConnectionsForUser(Guid userObjectGuid);

		[OperationContract]
		bool ResetPassword(Guid userObjectGuid, string newPassword, IEnumerable<ConnectionEntry> connections, out IDictionary<string, string> errors);

		[OperationContract]
		bool ChangePassword(Guid userObjectGuid, string oldPassword, string newPassword, IEnumerable<ConnectionEntry> connections, out IDictionary<string, string> errors);
	}
}
