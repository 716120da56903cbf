/*
 * Converts an ExtensionCommand to and from XML. The format is an extension element with an id
 * attribute, containing a parameters element and a dynamicParameters element. Each of these holds
 * parameter elements written by ExtensionParameter.WriteXml. Reading starts from a new command,
 * and the private ReadXml fills it through XmlTools.ReadInOuterScope.
 */
using System.Xml;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    internal static class ExtensionSerializer
    {
        public const string extensionTag = "extension";
        private const string parametersTag = "parameters";
        private const string dynamicParametersTag = "dynamicParameters";

        private const string idAttributeNameTag = "id";

        public static ExtensionCommand ReadXml(XmlReader reader)
        {
            return XmlTools.ReadInOuterScope<ExtensionCommand>(reader, new ExtensionCommand(), ReadXml);
        }

        private static void ReadXml(XmlReader reader, ExtensionCommand command)
        {
            // Elements are matched by local tag name; any other element is passed over by the
            // loop.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case extensionTag:
                            if (reader.MoveToAttribute(idAttributeNameTag))
                                command.Id = reader.ReadContentAsString();
                            break;
                        case parametersTag:
                        {
                            // A self-closing container such as <parameters/> has no children, so
                            // reading stops at the break and the outer loop continues.
                            if (reader.IsEmptyElement)
                                break;

                            // This steps into the first child. The loop relies on CreateFromReader
                            // leaving the reader after each parameter it reads, and ends at the
                            // first node that is not a start element, such as </parameters>.
                            reader.Read();
                            while (reader.IsStartElement())
                            {
                                ExtensionParameter p = XmlTools.CreateFromReader<ExtensionParameter>(reader);
                                command.Parameters.Add(p);
                            }
                        }
                            break;
                        case dynamicParametersTag:
                        {
                            if (reader.IsEmptyElement)
                                break;

                            reader.Read();
                            while (reader.IsStartElement())
                            {
                                ExtensionParameter p = XmlTools.CreateFromReader<ExtensionParameter>(reader);
                                command.DynamicParameters.Add(p);
                            }
                        }
                            break;
                    }
                }
            }
        }


        public static void WriteXml(XmlWriter writer, ExtensionCommand command)
        {
            writer.WriteStartElement(extensionTag);
            // Both containers are always written, even when empty, and the reader accepts them
            // either way.
            writer.WriteAttributeString(idAttributeNameTag, command.Id);

            writer.WriteStartElement(parametersTag);
            foreach (ExtensionParameter parameter in command.Parameters)
            {
                parameter.WriteXml(writer);
            }
            writer.WriteEndElement();

            writer.WriteStartElement(dynamicParametersTag);
            foreach (ExtensionParameter parameter in command.DynamicParameters)
            {
                parameter.WriteXml(writer);
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
