/*
 * Describes a request to create an object: its type, name, parent path, alternative names,
 * attributes, updated reference attribute names and nested operations. The collection members are
 * readonly and created with the instance, so they are never null; callers fill them in place and
 * cannot replace them. Type is fixed at Provision, which Request.Type reports when it wraps this
 * object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    public class ProvisionRequest: RequestBase, ICreateRequest
    {
        private string objectType;
        private string name;
        private string parentPath;
        /// <summary>
        /// Each getter returns this same list instance every time, so items added through it stay
        /// with the request.
        /// </summary>
        private readonly IList<string> alternativeNames = new List<string>();
        private readonly QcAttributeCollection attributes = new QcAttributeCollection();
        private readonly QcAttributeNameCollection referenceAttributes = new QcAttributeNameCollection();
        private readonly IList<NestedOperationsDescriptor> neestedOperationsDescriptors = new List<NestedOperationsDescriptor>();
        //although the concrete classes (ie this one) are technically public, they are all created through factory methods, hence we internalize the constructor.
        internal ProvisionRequest() { }

        public override RequestType Type
        {
            get { return RequestType.Provision; }
        }

        public string ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ParentPath
        {
            get { return parentPath; }
            set { parentPath = value; }
        }

        public IList<string> AlternativeNames
        {
            get { return alternativeNames; }
        }

        public QcAttributeCollection Attributes
        {
            get { return attributes; }
        }

        public QcAttributeNameCollection UpdatedRefAttributes
        {
            get { return referenceAttributes; }
        }

        public IList<NestedOperationsDescriptor> NestedOperations
        {
            get { return neestedOperationsDescriptors; }
        }
    }
}
