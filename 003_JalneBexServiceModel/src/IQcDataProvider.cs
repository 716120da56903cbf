/*
 * WCF contract with sessions allowed: lists the available connections and looks up the entry
 * mapped to an object Guid in one connection.
 */
using System;
using System.Collections.Generic;
using JalneBex.UnifiedConnectorModel;
using System.ServiceModel;

namespace JalneBex.ServiceModel
{
	[ServiceContract(Namespace = "QcService.IQcDataProvider", SessionMode = SessionMode.Allowed)]
	public interface IQcDataProvider
	{
		[OperationContract]
		IEnumerable<ConnectionEntry> GetAllAvailableConnections();

		[OperationContract]
		SystemEntry GetMappedObject(Guid objectGuid, ConnectionEntry connectedSystem);
	}
}
