using JalneBex.UnifiedConnectorModel;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace JalneBex.ServiceModel.Internal
{
	/// <summary>
	/// Typed WCF proxy for IConnectionCache; members forward to the channel unchanged.
	/// </summary>
	public class QcConnectionCacheClient : ClientBase<IConnectionCache>, IConnectionCache
	{
		public QcConnectionCacheClient()
		{
		}

#if NETFRAMEWORK
		public QcConnectionCacheClient(string endpointConfigurationName) :
			base(endpointConfigurationName)
		{
		}

		public QcConnectionCacheClient(string endpointConfigurationName, string remoteAddress) :
			base(endpointConfigurationName, remoteAddress)
		{
		}

		public QcConnectionCacheClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
			base(endpointConfigurationName, remoteAddress)
		{
		}
#endif

		public QcConnectionCacheClient(Binding binding, EndpointAddress remoteAddress) :
			base(binding, remoteAddress)
		{
		}

		/// <summary>
		/// Opens the cache for one connection; the object and count calls below apply to the
		/// connection opened here.
		/// </summary>
		public void Open(Guid connectionId)
		{
			Channel.Open(connectionId);
		}

		/// <summary>
		/// Returns a cookie: page with GetObjects(cookie, pageSize) and free it with
		/// DisposeChannel.
		/// </summary>
		public Guid CreateGetObjectsChannel(string objectType, QcEntryFilter filter)
		{
			return Channel.CreateGetObjectsChannel(objectType, filter);
		}

		public IList<SystemEntry> GetObjects(Guid cookie, int pageSize)
		{
			return Channel.GetObjects(cookie, pageSize);
		}

		/// <summary>
		/// Single-call variant without a cookie; maxLimit caps how many entries come back.
		/// </summary>
		public IList<SystemEntry> GetObjects(string objectType, QcEntryFilter filter, int maxLimit)
		{
			return Channel.GetObjects(objectType, filter, maxLimit);
		}

		public int GetObjectsCount(string objectType)
		{
			return Channel.GetObjectsCount(objectType);
		}

		public string[] AvailableObjectTypes()
		{
			return Channel.AvailableObjectTypes();
		}

		public bool DisposeChannel(Guid cookie)
		{
			return Channel.DisposeChannel(cookie);
		}
	}
}
