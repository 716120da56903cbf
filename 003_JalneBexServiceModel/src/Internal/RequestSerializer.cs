/*
 * Converts provision, deprovision and update requests to and from a "request" XML element.
 * WriteXml picks a writer from the request's Type property. Each writer puts a requestType
 * attribute holding the request's class name on the element, then id, name and path attributes and
 * optional child sections for alternative names, attributes, reference attributes and nested
 * operation descriptors. The public ReadXml finds a request element, maps its requestType back to
 * a class, creates an empty instance and passes it, with the matching private ReadXml, to
 * XmlTools.ReadInOuterScope. Each private reader fills the instance from the same tags its writer
 * emits, so a tag renamed on one side must be renamed on the other.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    internal class RequestSerializer
    {
        /// <summary>
        /// The requestType attribute carries these class names, not RequestType values; renaming
        /// one of these classes changes both the text written and the text matched on read.
        /// </summary>
        private static readonly string provisionRequestTypeName = typeof(ProvisionRequest).Name;
        private static readonly string deprovisionRequestTypeName = typeof(DeprovisionRequest).Name;
        private static readonly string updateRequestTypeName = typeof(UpdateRequest).Name;

        /// <summary>
        /// Element names shared by writers and readers; the alternativeNames and nestedOperations
        /// wrappers are only written, because the readers pick up the aName and
        /// nestedOperationsDescriptor children wherever they occur.
        /// </summary>
        private const string requestTag = "request";
        private const string qcAttributeCollectionTag = "attributes";
        private const string alternativeNamesTag = "alternativeNames";
        private const string aNameTag = "aName";
        private const string referenceAttributesTag = "referenceAttributes";
        private const string nestedOperationsTag = "nestedOperations";
        private const string nestedOperationsDescriprorTag = "nestedOperationsDescriptor";

        /// <summary>
        /// Attribute names; ObjectType, ParentPath and Name are capitalised and must match exactly,
        /// because MoveToAttribute compares XML names case-sensitively.
        /// </summary>
        private const string requestTypeAttributeName = "requestType";
        private const string requestIdAttributeName = "requestId";
        private const string deprovisionActionTypeAttributeName = "deprovisionActionType";
        private const string ObjectTypeAttributeName = "ObjectType";
        private const string ParentPathAttributeName = "ParentPath";
        private const string NameAttributeName = "Name";
        private const string valueAttributeName = "value";
        private const string cookieAttributeName = "cookie";
        private const string targetObjectsTypeAttributeName = "targetObjectsType";
        private const string sourceObjectsTypeAttributeName = "sourceObjectsType";
        private const string displayNameAttributeName = "displayName";
        private const string operationsCountAttributeName = "operationsCount";


        /// <summary>
        /// Scans every remaining node for a request element that carries a requestType attribute
        /// and returns the object built from it, or null when there is none; a request element
        /// without that attribute is skipped.
        /// </summary>
        public static RequestBase ReadXml (XmlReader reader)
        {
            RequestBase result = null;
            while (reader.Read())
            {
                switch (reader.NodeType){
                    case XmlNodeType.Element:
                        switch (reader.Name){
                            case requestTag:
                                // Only requestType is read here; the element's other attributes
                                // are left to the typed reader.
                                if (reader.MoveToAttribute(requestTypeAttributeName)){
                                    string requestType = reader.ReadContentAsString();
                                    // Moves from the attribute back to the request element before
                                    // handing off, since the typed readers take the id, name and
                                    // path from that element's attributes.
                                    reader.MoveToElement();
                                    if (requestType == provisionRequestTypeName){
                                        // The method group ReadXml binds to the private overload
                                        // whose request parameter matches the new instance's type.
                                        result = XmlTools.ReadInOuterScope(reader, new ProvisionRequest(), ReadXml);
                                    }else if (requestType  == deprovisionRequestTypeName){
                                        result = XmlTools.ReadInOuterScope(reader, new DeprovisionRequest(), ReadXml);
                                    }else if (requestType == updateRequestTypeName){
                                        result = XmlTools.ReadInOuterScope(reader, new UpdateRequest(), ReadXml);
                                    }

                                    else{
                                        // Any other requestType value, such as a class name with
                                        // different spelling or case, stops reading with this
                                        // exception instead of returning null.
                                        throw new InvalidOperationException("Unknown request type");
                                    }
                                }
                                break;
                        }
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Fills a provision request by walking every node and acting on known element names;
        /// unknown elements, text and end tags are ignored, and an absent XML attribute leaves the
        /// property as the new instance had it.
        /// </summary>
        private static void ReadXml (XmlReader reader, ProvisionRequest request)
        {
            // The loop ends only when Read returns false, so how far it reads depends on the
            // reader that ReadInOuterScope passes in.
            while (reader.Read())
            {
                switch (reader.NodeType){
                    case XmlNodeType.Element:
                        switch (reader.Name){
                            case requestTag:
                                if (reader.MoveToAttribute(requestIdAttributeName)){
                                    // Parses the braced form that ToString("B") writes; the Guid
                                    // constructor throws FormatException on text it cannot parse.
                                    request.RequestId = new Guid(reader.ReadContentAsString());
                                }

                                if (reader.MoveToAttribute(ObjectTypeAttributeName)){
                                    // Only provision requests read ObjectType, matching the
                                    // provision writer, the only writer that emits it.
                                    request.ObjectType = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(ParentPathAttributeName)){
                                    request.ParentPath = reader.ReadContentAsString();
                                }

                                // This Name attribute is capitalised, unlike the lower-case name
                                // attribute that SchemaObject writes for schema items.
                                if (reader.MoveToAttribute(NameAttributeName))
                                {
                                    request.Name = reader.ReadContentAsString();
                                }

                                break;
                            case aNameTag:
                                if (reader.MoveToAttribute(valueAttributeName)){
                                    // Each aName element with a value attribute adds that value to
                                    // AlternativeNames; the enclosing alternativeNames element has
                                    // no case of its own.
                                    request.AlternativeNames.Add(reader.ReadContentAsString());
                                }

                                break;
                            case qcAttributeCollectionTag:
                                // SerializationHelper fills the existing Attributes collection in
                                // place; the request's property is never reassigned.
                                XmlTools.ReadInOuterScope(reader, request.Attributes,
                                                          (r, attrs) => SerializationHelper.ReadXml(attrs, r), false);
                                break;
                            case referenceAttributesTag:
                                // The writer wraps reference attributes in a referenceAttributes
                                // element, so the reader steps inside it first: an empty element
                                // is skipped, and the helper runs only when the next content node
                                // is a start element, so an element holding only whitespace or
                                // text adds nothing.
                                if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement()){
                                    XmlTools.ReadInOuterScope(reader, request.UpdatedRefAttributes,
                                                          (r, col) => SerializationHelper.ReadXml(col, r));
                                }
                                break;
                            case nestedOperationsDescriprorTag:
                                // A fresh descriptor for each element; any XML attribute that is
                                // absent leaves that descriptor property at its default.
                                NestedOperationsDescriptor operationsDescriptor = new NestedOperationsDescriptor();
                                if (reader.MoveToAttribute(cookieAttributeName)){
                                    operationsDescriptor.Cookie = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(targetObjectsTypeAttributeName)){
                                    operationsDescriptor.TargetObjectsType = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(sourceObjectsTypeAttributeName)){
                                    operationsDescriptor.SourceObjectsType = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(displayNameAttributeName)){
                                    operationsDescriptor.DisplayName = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(operationsCountAttributeName)){
                                    // ReadContentAsInt parses the culture-independent text that
                                    // XmlConvert.ToString writes and throws if the value is not a
                                    // valid integer.
                                    operationsDescriptor.OperationsCount = reader.ReadContentAsInt();
                                }

                                // Descriptors are appended in document order, which is the order
                                // the writer enumerated them in.
                                request.NestedOperations.Add(operationsDescriptor);
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Same walk as the provision reader, except that no ObjectType is read and the
        /// deprovisionActionType attribute sets DeprovisionActionType.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "0#",
            Justification = "System.Xml.XmlWriter.WriteAttributeString(System.String,System.String)")]
        private static void ReadXml (XmlReader reader, DeprovisionRequest request)
        {
            while (reader.Read())
            {
                switch (reader.NodeType){
                    case XmlNodeType.Element:
                        switch (reader.Name){
                            case requestTag:
                                if (reader.MoveToAttribute(requestIdAttributeName)){
                                    request.RequestId = new Guid(reader.ReadContentAsString());
                                }

                                if (reader.MoveToAttribute(ParentPathAttributeName)){
                                    request.ParentPath = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(NameAttributeName)){
                                    request.Name = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(deprovisionActionTypeAttributeName)){
                                    // Enum.Parse matches the name that
                                    // DeprovisionActionType.ToString() writes and throws
                                    // ArgumentException on a name the enum does not define; when
                                    // the attribute is absent the action stays as the new instance
                                    // had it.
                                    request.DeprovisionActionType =
                                        (DeprovisionAction) Enum.Parse(typeof (DeprovisionAction),
                                                                       reader.ReadContentAsString());
                                }

                                break;
                            case aNameTag:
                                if (reader.MoveToAttribute(valueAttributeName)){
                                    request.AlternativeNames.Add(reader.ReadContentAsString());
                                }

                                break;
                            case qcAttributeCollectionTag:
                                XmlTools.ReadInOuterScope(reader, request.Attributes,
                                                          (r, attrs) => SerializationHelper.ReadXml(attrs, r), false);
                                break;
                            case referenceAttributesTag:
                                // Same empty-element and whitespace handling as in the provision
                                // reader.
                                if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement()){
                                    XmlTools.ReadInOuterScope(reader, request.UpdatedRefAttributes,
                                                          (r, col) => SerializationHelper.ReadXml(col, r));
                                }
                                break;
                            case nestedOperationsDescriprorTag:
                                NestedOperationsDescriptor operationsDescriptor = new NestedOperationsDescriptor();
                                if (reader.MoveToAttribute(cookieAttributeName)){
                                    operationsDescriptor.Cookie = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(targetObjectsTypeAttributeName)){
                                    operationsDescriptor.TargetObjectsType = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(sourceObjectsTypeAttributeName)){
                                    operationsDescriptor.SourceObjectsType = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(displayNameAttributeName)){
                                    operationsDescriptor.DisplayName = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(operationsCountAttributeName)){
                                    operationsDescriptor.OperationsCount = reader.ReadContentAsInt();
                                }

                                request.NestedOperations.Add(operationsDescriptor);
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Update requests carry only id, path, name and the shared child sections; there is no
        /// type-specific XML attribute to read.
        /// </summary>
        private static void ReadXml (XmlReader reader, UpdateRequest request)
        {
            while (reader.Read())
            {
                switch (reader.NodeType){
                    case XmlNodeType.Element:
                        switch (reader.Name){
                            case requestTag:
                                if (reader.MoveToAttribute(requestIdAttributeName)){
                                    request.RequestId = new Guid(reader.ReadContentAsString());
                                }

                                if (reader.MoveToAttribute(ParentPathAttributeName)){
                                    request.ParentPath = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(NameAttributeName))
                                {
                                    request.Name = reader.ReadContentAsString();
                                }

                                break;
                            case aNameTag:
                                if (reader.MoveToAttribute(valueAttributeName)){
                                    request.AlternativeNames.Add(reader.ReadContentAsString());
                                }

                                break;
                            case qcAttributeCollectionTag:
                                XmlTools.ReadInOuterScope(reader, request.Attributes,
                                                          (r, attrs) => SerializationHelper.ReadXml(attrs, r), false);
                                break;
                            case referenceAttributesTag:
                                if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement()){
                                    XmlTools.ReadInOuterScope(reader, request.UpdatedRefAttributes,
                                                          (r, col) => SerializationHelper.ReadXml(col, r));
                                }
                                break;
                            // Nested operation descriptors are read the same way for all three
                            // request types.
                            case nestedOperationsDescriprorTag:
                                NestedOperationsDescriptor operationsDescriptor = new NestedOperationsDescriptor();
                                if (reader.MoveToAttribute(cookieAttributeName)){
                                    operationsDescriptor.Cookie = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(targetObjectsTypeAttributeName)){
                                    operationsDescriptor.TargetObjectsType = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(sourceObjectsTypeAttributeName)){
                                    operationsDescriptor.SourceObjectsType = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(displayNameAttributeName)){
                                    operationsDescriptor.DisplayName = reader.ReadContentAsString();
                                }

                                if (reader.MoveToAttribute(operationsCountAttributeName)){
                                    operationsDescriptor.OperationsCount = reader.ReadContentAsInt();
                                }

                                request.NestedOperations.Add(operationsDescriptor);
                                break;
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// Dispatches on request.Type, not on the runtime class, to one of the three private
        /// writers; each writes one complete request element from start tag to end tag.
        /// </summary>
        public static void WriteXml (XmlWriter writer, RequestBase request)
        {
            switch (request.Type){
                case RequestType.Provision:
                    WriteXml(writer, request as ProvisionRequest);
                    break;
                case RequestType.Deprovision:
                    WriteXml(writer, request as DeprovisionRequest);
                    break;
                case RequestType.Update:
                    WriteXml(writer, request as UpdateRequest);
                    break;
                default:
                    // A RequestType value other than these three is rejected before anything is
                    // written.
                    throw new InvalidOperationException("Unknown request type");
            }
        }

        /// <summary>
        /// Writes requestType, requestId and ObjectType always, Name and ParentPath only when
        /// non-null, then each child section only when its collection is non-empty, so an empty
        /// collection produces no element and reads back empty.
        /// </summary>
        private static void WriteXml (XmlWriter writer, ProvisionRequest request)
        {
            writer.WriteStartElement(requestTag);
            // requestType is written first, but the public ReadXml looks it up by name, so
            // attribute order does not matter.
            writer.WriteAttributeString(requestTypeAttributeName, provisionRequestTypeName);
            // The "B" format wraps the GUID in braces; the Guid constructor on the reading side
            // accepts that form.
            writer.WriteAttributeString(requestIdAttributeName, request.RequestId.ToString("B"));
            writer.WriteAttributeString(ObjectTypeAttributeName, request.ObjectType);
            // A null Name is left out rather than written as an empty attribute, so it does not
            // read back as an empty string.
            if (request.Name != null){
                writer.WriteAttributeString(NameAttributeName, request.Name);
            }
            if (request.ParentPath != null){
                writer.WriteAttributeString(ParentPathAttributeName, request.ParentPath);
            }
            // alternativeNames wraps one aName element per name, each name held in a value
            // attribute.
            if (request.AlternativeNames.Count > 0){
                writer.WriteStartElement(alternativeNamesTag);

                foreach (string aName in request.AlternativeNames){
                    writer.WriteStartElement(aNameTag);
                    writer.WriteAttributeString(valueAttributeName, aName);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
            // No wrapper is added around the plain attributes section, unlike the reference
            // attributes below.
            if (request.Attributes.Count > 0){
                SerializationHelper.WriteXml(request.Attributes, writer);
            }
            // Wrapped in referenceAttributes so the reader can tell this collection apart from the
            // plain attributes section.
            if (request.UpdatedRefAttributes.Count > 0){
                writer.WriteStartElement(referenceAttributesTag);
                SerializationHelper.WriteXml(request.UpdatedRefAttributes, writer);
                writer.WriteEndElement();
            }

            // Each descriptor becomes a nestedOperationsDescriptor element inside a single
            // nestedOperations wrapper.
            if (request.NestedOperations.Count > 0){
                writer.WriteStartElement(nestedOperationsTag);
                foreach (NestedOperationsDescriptor descriptor in request.NestedOperations){
                    writer.WriteStartElement(nestedOperationsDescriprorTag);
                    // Descriptor XML attributes are written unconditionally; the reader sets only
                    // those it finds.
                    writer.WriteAttributeString(cookieAttributeName, descriptor.Cookie);
                    writer.WriteAttributeString(targetObjectsTypeAttributeName, descriptor.TargetObjectsType);
                    writer.WriteAttributeString(sourceObjectsTypeAttributeName, descriptor.SourceObjectsType);
                    writer.WriteAttributeString(displayNameAttributeName, descriptor.DisplayName);
                    // XmlConvert.ToString formats the count without culture settings, matching
                    // ReadContentAsInt on read.
                    writer.WriteAttributeString(operationsCountAttributeName,
                                                XmlConvert.ToString(descriptor.OperationsCount));
                    writer.WriteEndElement();

                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }


        /// <summary>
        /// Deprovision writer: as the provision writer, but with deprovisionActionType in place of
        /// ObjectType.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "0#",
            Justification = "System.Xml.XmlWriter.WriteAttributeString(System.String,System.String)")]
        private static void WriteXml (XmlWriter writer, DeprovisionRequest request)
        {
            writer.WriteStartElement(requestTag);
            writer.WriteAttributeString(requestTypeAttributeName, deprovisionRequestTypeName);
            writer.WriteAttributeString(requestIdAttributeName, request.RequestId.ToString("B"));
            // The enum's name from ToString is the text the deprovision reader passes to
            // Enum.Parse.
            writer.WriteAttributeString(deprovisionActionTypeAttributeName, request.DeprovisionActionType.ToString());
            if (request.Name != null){
                writer.WriteAttributeString(NameAttributeName, request.Name);
            }
            if (request.ParentPath != null){
                writer.WriteAttributeString(ParentPathAttributeName, request.ParentPath);
            }
            if (request.AlternativeNames.Count > 0){
                writer.WriteStartElement(alternativeNamesTag);

                foreach (string aName in request.AlternativeNames){
                    writer.WriteStartElement(aNameTag);
                    writer.WriteAttributeString(valueAttributeName, aName);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
            if (request.Attributes.Count > 0){
                SerializationHelper.WriteXml(request.Attributes, writer);
            }
            if (request.UpdatedRefAttributes.Count > 0){
                writer.WriteStartElement(referenceAttributesTag);
                SerializationHelper.WriteXml(request.UpdatedRefAttributes, writer);
                writer.WriteEndElement();
            }

            if (request.NestedOperations.Count > 0){
                writer.WriteStartElement(nestedOperationsTag);
                foreach (NestedOperationsDescriptor descriptor in request.NestedOperations){
                    writer.WriteStartElement(nestedOperationsDescriprorTag);
                    writer.WriteAttributeString(cookieAttributeName, descriptor.Cookie);
                    writer.WriteAttributeString(targetObjectsTypeAttributeName, descriptor.TargetObjectsType);
                    writer.WriteAttributeString(sourceObjectsTypeAttributeName, descriptor.SourceObjectsType);
                    writer.WriteAttributeString(displayNameAttributeName, descriptor.DisplayName);
                    writer.WriteAttributeString(operationsCountAttributeName,
                                                XmlConvert.ToString(descriptor.OperationsCount));
                    writer.WriteEndElement();                    
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Update writer: only the shared attributes and sections, with no ObjectType and no action
        /// type.
        /// </summary>
        private static void WriteXml (XmlWriter writer, UpdateRequest request)
        {
            writer.WriteStartElement(requestTag);
            writer.WriteAttributeString(requestTypeAttributeName, updateRequestTypeName);
            writer.WriteAttributeString(requestIdAttributeName, request.RequestId.ToString("B"));
            if (request.Name != null)
            {
                writer.WriteAttributeString(NameAttributeName, request.Name);
            }
            if (request.ParentPath != null)
            {
                writer.WriteAttributeString(ParentPathAttributeName, request.ParentPath);
            }
            if (request.AlternativeNames.Count > 0)
            {
                writer.WriteStartElement(alternativeNamesTag);

                foreach (string aName in request.AlternativeNames)
                {
                    writer.WriteStartElement(aNameTag);
                    writer.WriteAttributeString(valueAttributeName, aName);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
            if (request.Attributes.Count > 0)
            {
                SerializationHelper.WriteXml(request.Attributes, writer);
            }
            // Wrapped the same way as in the other writers, so the shared reading logic applies.
            if (request.UpdatedRefAttributes.Count > 0)
            {
                writer.WriteStartElement(referenceAttributesTag);
                SerializationHelper.WriteXml(request.UpdatedRefAttributes, writer);
                writer.WriteEndElement();
            }

            if (request.NestedOperations.Count > 0)
            {
                writer.WriteStartElement(nestedOperationsTag);
                foreach (NestedOperationsDescriptor descriptor in request.NestedOperations)
                {
                    writer.WriteStartElement(nestedOperationsDescriprorTag);
                    writer.WriteAttributeString(cookieAttributeName, descriptor.Cookie);
                    writer.WriteAttributeString(targetObjectsTypeAttributeName, descriptor.TargetObjectsType);
                    writer.WriteAttributeString(sourceObjectsTypeAttributeName, descriptor.SourceObjectsType);
                    writer.WriteAttributeString(displayNameAttributeName, descriptor.DisplayName);
                    writer.WriteAttributeString(operationsCountAttributeName,
                                                XmlConvert.ToString(descriptor.OperationsCount));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

    }
}
