/*
 * Queries cached entries of an object type by filter, optionally capped by maxLimit, counts
 * entries per type and lists the types held.
 */
using System.Collections.Generic;
using JalneBex.UnifiedConnectorModel;
using System.ServiceModel;

namespace JalneBex.ServiceModel
{
	public interface IQcConnectionCache
	{
		IEnumerable<SystemEntry> GetObjects(string objectType, QcEntryFilter filter);

		IEnumerable<SystemEntry> GetObjects(string objectType, QcEntryFilter filter, int maxLimit);

		int GetObjectsCount(string objectType);

		IEnumerable<string> AvailableObjectTypes();
	}
}
