using System.Collections.Generic;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    //typically an abstract class like this would not have an internal ctor, and only derived classes would have internal ctors.
    //unfortunately, protected internal is not allowed (starts off with a public view).
    public abstract class UpdateRequestBase : RequestBase
    {
        internal UpdateRequestBase()
        {
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string parentPath;
        public string ParentPath
        {
            get { return parentPath; }
            set { parentPath = value; }
        }

        /// <summary>
        /// The collections are created once and exposed read-only. Callers fill them in place but
        /// cannot swap them.
        /// </summary>
        private readonly IList<string> alternativeNames = new List<string>();
        public IList<string> AlternativeNames
        {
            get { return alternativeNames; }
        }

        private readonly QcAttributeModificationCollection attributes = new QcAttributeModificationCollection();
        public QcAttributeModificationCollection Attributes
        {
            get { return attributes; }
        }

        private readonly QcAttributeNameCollection referenceAttributes = new QcAttributeNameCollection();
        /// <summary>
        /// This lists names of reference attributes in a collection separate from the attribute
        /// modifications in Attributes.
        /// </summary>
        public QcAttributeNameCollection UpdatedRefAttributes
        {
            get { return referenceAttributes; }
        }

        private readonly IList<NestedOperationsDescriptor> neestedOperationsDescriptors =
            new List<NestedOperationsDescriptor>();
        public IList<NestedOperationsDescriptor> NestedOperations
        {
            get { return neestedOperationsDescriptors; }
        }
    }
}
