/*
 * Turns shell parameters into directory entries read through the service. GetObjects works out
 * which connections to search and runs a subtree search on each one. It wraps each returned entry
 * as a QCObject paired with its connection, optionally keeping only entries that match a filter
 * hashtable. GetMappedObjects maps the entry from the Object parameter through every mapping pair
 * for every connection. Both are iterators, so parameter reads and service calls run only as the
 * caller enumerates, and a connection or pair whose call throws is skipped without ending the
 * sequence.
 */
using JalneBex.ManagementShell.Generic;
using JalneBex.ManagementShell.Interfaces;
using JalneBex.UnifiedConnectorModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    class ObjectManager : BaseManager
    {
        public ObjectManager(object connection, IParameterCollection parameteCollection) :
            base(connection, parameteCollection) { }

        /// <summary>
        /// Yields one single-element list for each connection and pair combination where mapping
        /// succeeds; for example, 2 connections and 3 pairs give up to 6 lists.
        /// </summary>
        public IEnumerable<IList<SystemEntry>> GetMappedObjects()
        {
            var connections = QCConnection.GetConnectionList(Service.GetConnections());
            var pairs = Service.GetMappingPairs();

            foreach (var connection in connections)
            {
                foreach (var pair in pairs)
                {
                    var objectList = new List<SystemEntry>();
                    // A throw from reading the Object parameter or from mapping skips only this
                    // pair. The yield below is therefore reached only with a mapped entry in the
                    // list.
                    try
                    {
                        var obj = Parametes.Get<ManagementShell.QCServiceClient.QCObject>(ParameterId.Object).ObjectEntry;
                        var mapedObject = pair.GetMappedObject(obj, connection.Id);
                        objectList.Add(mapedObject);
                    }
                    catch { continue; }
                    yield return objectList;
                }
            }
        }

        /// <summary>
        /// Accepts a connection name, a QCConnection (fetched again by its Id) or a Guid. Any other
        /// type, including a null value, leaves the result null.
        /// </summary>
        private QCConnection GetConnection(object conn)
        {
            QCConnection con = null;
            if (conn is string)
            {
                con = ConnectionManager.GetConnection(conn.ToString(), this.Service);
            }
            if (conn is QCConnection)
            {
                con = ConnectionManager.GetConnection((conn as QCConnection).Id, this.Service);
            }
            if (conn is Guid)
            {
                con = ConnectionManager.GetConnection(new Guid(conn.ToString()), Service);
            }
            return con;
        }

        /// <summary>
        /// Searches every connection from the service, or only the one named by the Connection
        /// parameter when it resolves.
        /// </summary>
        public IEnumerable<QCObject> GetObjects()
        {
            var conn = Parametes.Get(ParameterId.Connection).Value;
            var connections = new QCConnection[] { }.AsEnumerable();
            var conObject = GetConnection(conn);
            // If listing connections throws, connections stays the empty array, so nothing is
            // searched unless the Connection parameter resolved.
            try
            {
                connections = QCConnection.GetConnectionList(Service.GetConnections()).ToArray();
            }
            catch { }
            // A resolved Connection parameter replaces the whole list, limiting the search to that
            // single connection.
            if (conObject != null)
            {
                connections = new QCConnection[] { conObject };
            }

            if (!Parametes.Get(ParameterId.Filter).IsEmpty)
            {
                var filter = Parametes.Get<Hashtable>(ParameterId.Filter);
                foreach (var con in connections)
                {
                    IEnumerable<SystemEntry> entries;
                    try
                    {
                        entries = Service.SearchEntry(new string[] { }, con.Id, QuestSearchScope.Subtree, "");
                    }
                    catch {
                        continue;
                    }

                    // An entry is kept when at least one attribute named as a filter key lists the
                    // key's value, as text, among its values. For example, with filter @{
                    // Department = 'Sales' }, an entry whose Department values include "Sales"
                    // passes, and attributes not named in the filter never count.
                    foreach (SystemEntry item in entries.Where(x => x.Attributes.Any(y => filter.ContainsKey(y.Name) ? y.Values.Contains(filter[y.Name].ToString()) : false)))
                    {
                        yield return new QCObject(item, con);
                    }
                }
            }
            else {
                foreach (var con in connections)
                {
                    IEnumerable<SystemEntry> entries;
                    try
                    {
                        entries = Service.SearchEntry(new string[] { }, con.Id, QuestSearchScope.Subtree, "");
                    }
                    catch
                    {
                        continue;
                    }

                    foreach (SystemEntry item in entries)
                    {
                        yield return new QCObject(item, con);
                    }
                }
            }
        }
    }
}
