/*
 * ClearSyncHistorySettings holds a Guid identity, a clear type, and a day threshold that defaults
 * to 1, for clearing sync history. WriteXml saves all three as attributes of a single
 * "clearSyncHistorySettings" element, and ReadXml reads them back from that element.
 */
using System;
using System.Xml;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    public class ClearSyncHistorySettings : IdentifiedConfigurationObject<ClearSyncHistorySettings>
    {
        ClearSyncHistorySettingsType type;
        /// <summary>
        /// No range check is applied, so zero or negative values are accepted by both the setter
        /// and ReadXml.
        /// </summary>
        int olderThanDays = 1;

        #region Constructors
        public ClearSyncHistorySettings()
        {
        }

        public ClearSyncHistorySettings(Guid id)
            : base(id)
        {
        }
        #endregion

        const String clearSyncHistorySettingsTag = "clearSyncHistorySettings";
        const String clearTypeAttributeName = "clearType";
        const String olderThanDaysAttributeName = "olderThanDays";
        const String idAttributeName = "id";

        public ClearSyncHistorySettingsType Type
        {
            get { return type; }
            set { type = value; }
        }

        public int OlderThanDays
        {
            get { return olderThanDays; }
            set { olderThanDays = value; }
        }

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            // Scans every remaining node and acts only on the settings element. An attribute that
            // is missing keeps the field's current value.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case clearSyncHistorySettingsTag:
                            if (reader.MoveToAttribute(idAttributeName))
                                Id = new Guid(reader.ReadContentAsString());
                            if (reader.MoveToAttribute(clearTypeAttributeName))
                            {
                                String val = reader.ReadContentAsString();
                                // Case-sensitive parse: an unknown or differently cased name
                                // throws ArgumentException.
                                this.type = (ClearSyncHistorySettingsType)Enum.Parse(typeof(ClearSyncHistorySettingsType), val);
                            }
                            if (reader.MoveToAttribute(olderThanDaysAttributeName))
                                olderThanDays = reader.ReadContentAsInt();
                            break;
                    }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(clearSyncHistorySettingsTag);
            // The "B" format writes 32 hex digits in hyphenated groups inside braces.
            writer.WriteAttributeString(idAttributeName, Id.ToString("B"));
            writer.WriteAttributeString(clearTypeAttributeName, type.ToString());
            writer.WriteAttributeString(olderThanDaysAttributeName, XmlConvert.ToString(olderThanDays));
            writer.WriteEndElement();
        }
    }
}
