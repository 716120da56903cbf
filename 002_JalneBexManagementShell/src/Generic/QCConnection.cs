/*
 * Wraps a QcConnection for the shell, turning its parameters and scope into Hashtables for reading
 * and replacing them from Hashtables supplied by commands. The Set methods change the wrapped
 * connection's properties, and Save calls SaveConfiguration on it, so a caller sets values first
 * and saves afterwards. Scope is shown keyed by container path while the stored nodes hold
 * container ids. ConvertIdToPath and ConvertPathToId translate between the two through the
 * connection's container lookups.
 */
using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ServiceModel;
using JalneBex.UnifiedConnectorModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Security;

// ReSharper disable once CheckNamespace
namespace JalneBex.ManagementShell.Generic
{
    public class QCConnection : QCBase
    {
        private readonly QcConnection source;

        internal QCConnection(QcConnection source) : base(source)
        {
            this.source = source;
        }

        public string Name => source.Name;

        public Guid Id => source.Id;

        public string Connector => source.ConnectorId;

        /// <summary>
        /// Builds a fresh table on each read. When parameter names repeat, the first value is kept
        /// and later ones are skipped.
        /// </summary>
        public Hashtable Settings
        {
            get
            {
                Hashtable result = new Hashtable();
                foreach (IConnectionParameter parameter in source.ConnectionParameters)
                {
                    if (!result.ContainsKey(parameter.Name))
                    {
                        result.Add(parameter.Name, parameter.Value);
                    }
                }
                return result;
            }
        }

        public string[] UniqueAttributes => source.UniqueIdAttributes.ToArray();

        /// <summary>
        /// Each key is the container path looked up from the node's container id, and each value is
        /// the node's include or exclude type.
        /// </summary>
        public Hashtable Scope
        {
            get
            {
                Hashtable result = new Hashtable();
                foreach (ScopeNode node in source.Scope)
                {
                    if (!result.ContainsKey(node.Container.ContainerId))
                    {
                        result.Add(ConvertIdToPath(node.Container.ContainerId), node.Type);
                    }
                }
                return result;
            }
        }

        internal QcConnection Source => source;

        internal static List<QCConnection> GetConnectionList(QcConnection connection)
        {
            return new List<QCConnection>
            {
                new QCConnection(connection)
            };
        }

        internal static List<QCConnection> GetConnectionList(IEnumerable<QcConnection> connections)
        {
            List<QCConnection> result = new List<QCConnection>();
            foreach (QcConnection connection in connections)
            {
                result.Add(new QCConnection(connection));
            }
            return result;
        }

        internal void Save()
        {
            source.SaveConfiguration();
        }

        internal void SetName(string name)
        {
            source.Name = name;
        }

        /// <summary>
        /// Clears the existing list before adding, so the result holds exactly the given names. A
        /// null array throws after the clear has already happened.
        /// </summary>
        internal void SetUniqueIdAttributes(string[] attributes)
        {
            source.UniqueIdAttributes.Clear();
            foreach (string attribute in attributes)
            {
                source.UniqueIdAttributes.Add(attribute);
            }
        }

        /// <summary>
        /// Replaces all parameters. PowerShell may pass values wrapped in a PSObject, so the base
        /// object is unwrapped before the SecureString check. A secure value is converted to plain
        /// text and added with the flag set to true; every other entry is added as its string form.
        /// </summary>
        internal void SetSettings(Hashtable settings)
        {
            source.ConnectionParameters.Clear();
            foreach (DictionaryEntry entry in settings)
            {
                object value = entry.Value;
                if (value is PSObject)
                {
                    value = (value as PSObject).BaseObject;
                }

                if (value is SecureString)
                {
                    source.ConnectionParameters.Add(entry.Key.ToString(),
                        Commandlets.BusinessLogic.ConnectionParameters.ToPlainString(value as SecureString), true);
                }
                else
                {
                    source.ConnectionParameters.Add(entry.Key.ToString(), entry.Value.ToString());
                }
            }
        }

        /// <summary>
        /// Replaces the whole scope. Each value is matched case-insensitively against include or
        /// exclude, and entries with any other value are dropped. Keys are passed to ContainerNode
        /// as given.
        /// </summary>
        internal void SetScope(Hashtable Scope)
        {
            source.Scope.Clear();
            foreach (DictionaryEntry unit in Scope)
            {
                switch (unit.Value.ToString().ToLower())
                {
                    case "include":
                        source.Scope.Add(new ScopeNode(new ContainerNode(unit.Key.ToString()), ScopeEntryType.Include));
                        break;
                    case "exclude":
                        source.Scope.Add(new ScopeNode(new ContainerNode(unit.Key.ToString()), ScopeEntryType.Exclude));
                        break;
                }
            }
        }

        internal string ConvertIdToPath(string guid)
        {
            return source.LookupContainerById(guid).Path;
        }

        internal string ConvertPathToId(string path)
        {
            return source.LookupContainerByPath(path).Id;
        }

        /// <summary>
        /// This is an iterator, so GetAttributes is not called until the result is enumerated, and
        /// each definition is wrapped as it is yielded.
        /// </summary>
        internal IEnumerable<QCAttributeSchema> GetAttributeSchema(string className)
        {
            foreach (AttributeSchemaDefinition attr in source.GetAttributes(className))
            {
                yield return new QCAttributeSchema(attr);
            }
        }
    }
}
