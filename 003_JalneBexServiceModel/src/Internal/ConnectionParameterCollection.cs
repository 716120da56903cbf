/*
 * Stores connection parameters keyed by name using ordinal, case-insensitive comparison, so
 * "Server" and "server" name the same entry, and exposes them through the connector model's
 * IConnectionParameterCollection interface. The explicit interface members delegate to the keyed
 * base collection. The Add overloads build a ConnectionParameter, add it and return it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel;
using ConnectorModel = JalneBex.UnifiedConnectorModel;


namespace JalneBex.ServiceModel.Internal
{
    public class ConnectionParameterCollection :
        ConfigurationObjectsKeyedCollection<string, ConnectionParameter>, ConnectorModel.IConnectionParameterCollection
    {
        internal ConnectionParameterCollection()
            : base( parameter => parameter.Name, StringComparer.OrdinalIgnoreCase )
        {
        }

        public ConnectionParameterCollection Clone()
        {
            // Builds a fresh collection with the same case-insensitive key rule and adds each
            // parameter's own Clone, in enumeration order.
            var clone = new ConnectionParameterCollection();
            foreach ( var parameter in this )
                clone.Add( parameter.Clone() );
            return clone;
        }

        #region IConnectionParameterCollection Members

        ConnectorModel.IConnectionParameter ConnectorModel.IConnectionParameterCollection.this[string parameterName]
        {
            get { return this[parameterName] as ConnectorModel.IConnectionParameter; }
        }

        /// <summary>
        /// The shorter overloads chain into the three-argument one, defaulting the value to an
        /// empty string and encryption to false.
        /// </summary>
        public ConnectorModel.IConnectionParameter Add( string parameterName )
        {
            return Add( parameterName, string.Empty );
        }

        public ConnectorModel.IConnectionParameter Add( string parameterName, string parameterValue )
        {
            return Add( parameterName, parameterValue, false );
        }

        public ConnectorModel.IConnectionParameter Add( string parameterName, string parameterValue,
                                                        bool encryptValue )
        {
            var parameter = new ConnectionParameter( parameterName, parameterValue, encryptValue );
            Add( parameter );
            // Returns the created parameter so the caller can keep working with the entry it just
            // added.
            return parameter;
        }

        ConnectorModel.IConnectionParameterCollection ConnectorModel.IConnectionParameterCollection.Clone()
        {
            return Clone();
        }

        IEnumerator<ConnectorModel.IConnectionParameter> IEnumerable<ConnectorModel.IConnectionParameter>.GetEnumerator()
        {
            // An iterator, so the base collection is walked lazily, only as the caller advances.
            foreach ( var item in this )
                yield return item as ConnectorModel.IConnectionParameter;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // A simple-name call cannot reach the explicit interface member above, so this
            // resolves to the public GetEnumerator inherited from the keyed base.
            return GetEnumerator();
        }

        #endregion

        #region IConnectionParameterCollection Members

        bool ConnectorModel.IConnectionParameterCollection.Contains( string parameterName )
        {
            return Contains( parameterName );
        }

        bool ConnectorModel.IConnectionParameterCollection.Remove( string parameterName )
        {
            return Remove( parameterName );
        }

        #endregion
    }
}
