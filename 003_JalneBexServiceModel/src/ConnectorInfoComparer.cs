/*
 * Orders connector descriptions for display. Sync-engine connectors come first, sorted by name.
 * Connectors with an explicitly set pack follow, grouped by pack name and then pack version. Every
 * string comparison is ordinal and ignores case, and the comparer keeps no state, so one shared
 * instance serves all callers.
 */
using System.Collections.Generic;
using System;

namespace JalneBex.ServiceModel
{
    public class ConnectorInfoComparer : IComparer<QcConnectorInfo>
    {
        /// <summary>
        /// The private constructor below means no other instance can be created outside the class.
        /// </summary>
        public static readonly ConnectorInfoComparer Instance = new ConnectorInfoComparer();

        private ConnectorInfoComparer()
        {
        }

        public int Compare(QcConnectorInfo x, QcConnectorInfo y)
        {
            //1. Go through each connector and group by connector pack.
            //2. Inside each connector pack, order by name.
            //3. Put the connectors without a connector pack at the bottom.
            if (x.IsSyncEngineConnector && y.IsSyncEngineConnector)
            {
                return string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
            }
            if (x.IsSyncEngineConnector)
            {
                return -1;
            }
            if (y.IsSyncEngineConnector)
            {
                return 1;
            }

	        if (!x.IsConnectorPackExplicitlySpecified && !y.IsConnectorPackExplicitlySpecified)
	        {
		        return string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
	        }

	        if (!x.IsConnectorPackExplicitlySpecified)
            {
                return 1;
            }
            if (!y.IsConnectorPackExplicitlySpecified)
            {
                return -1;
            }

            // Pack and version are compared as text, so version "10" sorts before "9". The
            // connector name decides only when both pack and version match.
            int compareByPackRes = string.Compare(x.ConnectorPack, y.ConnectorPack, StringComparison.OrdinalIgnoreCase);
            if (compareByPackRes == 0)
            {
                compareByPackRes = string.Compare(x.ConnectorPackVersion, y.ConnectorPackVersion, StringComparison.OrdinalIgnoreCase);
            }

            if (compareByPackRes != 0)
            {
                return compareByPackRes;
            }

            return string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
