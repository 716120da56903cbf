/*
 * Holds the delta import settings: whether to use a delta import, an explicit import cookie, and
 * whether imported attributes are merged. All three are plain read-write properties with no
 * validation.
 */
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel;
using System.Diagnostics.CodeAnalysis;


namespace JalneBex.ServiceModel.Internal
{
    [SuppressMessage( "Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "initialized by reflection" )]
    public class DeltaImportOptions
    {
        bool useDeltaImport;
        bool mergeImportedAttributes;
        /// <summary>
        /// Starts as an empty string rather than null, while both flags start false.
        /// </summary>
        string explicitImportCookie = string.Empty;

        internal DeltaImportOptions()
        {
        }

        public bool UseDeltaImport
        {
            get { return useDeltaImport; }
            set { useDeltaImport = value; }
        }

        public string ExplicitImportCookie
        {
            get { return explicitImportCookie; }
            set { explicitImportCookie = value; }
        }

        public bool MergeImportedAttributes
        {
            get { return mergeImportedAttributes; }
            set { mergeImportedAttributes = value; }
        }
    }
}
