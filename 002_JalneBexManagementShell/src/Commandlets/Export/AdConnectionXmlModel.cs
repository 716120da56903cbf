/*
 * Holds the XML-serializable transfer shapes for a connection: its name and ids, filters, scope,
 * unique-id attributes and connection parameters. The ConnectionTransfer constructor flattens a
 * QcConnection into these lists, turning container ids into paths where it can.
 * SetFiltersDictionary and SetConnectionParameters push the stored lists back into live
 * collections. Each type has a public parameterless constructor so that XmlSerializer can rebuild
 * it when reading.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using JalneBex.ServiceModel;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ManagementShell.Commandlets.Export
{
    /// <summary>
    /// AD account control flags. Transfered as flag because of AD 2003 compatibility (high mask and properties not exists)
    /// </summary>
    [System.Serializable()]
    [XmlRootAttribute("AccountControlOptions")]
    public class AccountControlOptionsTransfer
    {
        /// <summary>
        /// Each flag is written as an XML attribute on the AccountControlOptions element.
        /// </summary>
        [XmlAttribute] public bool AccountIsDisabled{ get; set; }
        [XmlAttribute]public bool CannotChangePassword { get; set; }
        [XmlAttribute]public bool ChangePasswordAtNextLogon { get; set; }
        [XmlAttribute]public bool PasswordNeverExpires { get; set; }
    }

    [System.Serializable()]
    [XmlRootAttribute("ConnectionFilter")]
    public class ConnectionFilterTransfer
    {
        [XmlElement]
        public string Key { get; set; }
        
        /// <summary>
        /// Serialized as a Values element that holds one ValueItem per string.
        /// </summary>
        [XmlArray("Values")]
        [XmlArrayItem("ValueItem", typeof(string))]
        public List<string> Filters { get; set; }

        public ConnectionFilterTransfer()
        {
            
        }

        /// <summary>
        /// Keeps the list reference that is passed in rather than copying it.
        /// </summary>
        public ConnectionFilterTransfer(string key, List<string> filter)
        {
            Key = key;
            Filters = filter;
        }
    }

    [System.Serializable()]
    [XmlRootAttribute("Connection")]
    public class ConnectionTransfer
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement]
        public string ConnectorID { get; set; }

        [XmlElement]
        public string ConnectionID { get; set; }


        [XmlArray("Filters")]
        [XmlArrayItem("FilterItem", typeof(ConnectionFilterTransfer))]
        public List<ConnectionFilterTransfer> Filters { get; set; }

        [XmlArray("Scope")]
        [XmlArrayItem("ScopeItem", typeof(ScopeNodeTrancfer))]
        public List<ScopeNodeTrancfer> Scope { get; set; }

        [XmlArray("UniqueIdAttributes")]
        [XmlArrayItem("UniqueIdAttributItem", typeof(string))]
        public List<string> UniqueIdAttributes { get; set; }

        [XmlArray("ConnectionParameters")]
        [XmlArrayItem("ConnectionParameterItem", typeof(ConnectionParameterTransfer))]
        public List<ConnectionParameterTransfer> ConnectionParameters { get; set; }

        public ConnectionTransfer()
        {
        }

        /// <summary>
        /// A null connection leaves every property null, so serialization writes only the element
        /// itself.
        /// </summary>
        public ConnectionTransfer(QcConnection qcConnection)
        {
            if (qcConnection == null)
            {
                return;
            }

            ConnectionID = qcConnection.Id.ToString();
            Name = qcConnection.Name;
            ConnectorID = qcConnection.ConnectorId.ToString();
            Scope = new List<ScopeNodeTrancfer>();
            foreach (var scopeNode in qcConnection.Scope)
            {
                // Each scope node is stored as its container path, or as the raw container id when
                // the lookup fails, together with the node type as text.
                Scope.Add(new ScopeNodeTrancfer(LookupContainer(qcConnection, scopeNode.Container.ContainerId), scopeNode.Type.ToString()));
            }
            Filters = new List<ConnectionFilterTransfer>();
            foreach (var filter in qcConnection.Filters)
            {
                // The sub-filters of each filter are flattened by
                // WorkflowTransfer.ExportCollection and kept under that filter's key.
                Filters.Add(new ConnectionFilterTransfer(filter.Key, WorkflowTransfer.ExportCollection<Filter, SubFilter>(filter.Value)));
            }

            UniqueIdAttributes = new List<string>();
            foreach (var uniqueIdAttribute in qcConnection.UniqueIdAttributes)
            {
                UniqueIdAttributes.Add(uniqueIdAttribute);
            }

            ConnectionParameters = new List<ConnectionParameterTransfer>();
            foreach (var connectionParameter in qcConnection.ConnectionParameters)
            {
                // The encrypted flag is kept so that SetConnectionParameters can tell which
                // entries to leave out.
                ConnectionParameters.Add(new ConnectionParameterTransfer(connectionParameter.Name,
                                                                         connectionParameter.Value,
                                                                         connectionParameter.IsEncrypted));
            }
        }

        /// <summary>
        /// Replaces the contents of dict with one Filter per stored item. If either side is null,
        /// the dictionary is left untouched. A duplicate Key makes Add throw partway through, after
        /// the Clear, which leaves dict partly filled.
        /// </summary>
        public void SetFiltersDictionary(IDictionary<string, Filter> dict)
        {
            if (Filters == null || dict == null)
            {
                return;
            }
            dict.Clear();

            Filter filter;
            foreach (var item in Filters)
            {
                filter = new Filter();
                WorkflowTransfer.ImportCollection<Filter, SubFilter>(item.Filters, filter);
                dict.Add(item.Key, filter);
            }
        }

        /// <summary>
        /// Replaces the parameter collection with the stored name and value pairs. Entries with
        /// IsEncrypt set are not added, so after the Clear the collection holds only the
        /// unencrypted ones.
        /// </summary>
        public void SetConnectionParameters(IConnectionParameterCollection parameters)
        {
            if (ConnectionParameters == null || parameters == null)
            {
                return;
            }
            parameters.Clear();

            foreach (ConnectionParameterTransfer item in ConnectionParameters)
            {
                if (!item.IsEncrypt)
                {
                    parameters.Add(item.Name, item.Value);
                }
            }
        }

        /// <summary>
        /// Returns the path of the container with this id. Any exception from the lookup is
        /// swallowed, including one from reading Path on a null result, and the id is then returned
        /// unchanged.
        /// </summary>
        internal static string LookupContainer(QcConnection connection, string id)
        {
            string result = id;

            try
            {
                result = connection.LookupContainerById(id).Path;
            }
            catch
            {
                
            }

            return result;
        }
    }
}
