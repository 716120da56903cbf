using System;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    public class DeprovisionRequest: UpdateRequestBase, IModifyAttributesRequest, IMoveRequest, IRenameRequest
    {
        /// <summary>
        /// By default a deprovision modifies the entry rather than taking another
        /// DeprovisionAction.
        /// </summary>
        private DeprovisionAction deprovisionActionType = DeprovisionAction.Modify;
        
        //although the concrete classes (ie this one) are technically public, they are all created through factory methods, hence we internalize the constructor.
        internal DeprovisionRequest()
        { }

        public DeprovisionAction DeprovisionActionType 
        {
            get { return deprovisionActionType; }
            set { deprovisionActionType = value; }
        }

        public override RequestType Type
        {
            get { return RequestType.Deprovision; }
        }
    }
}
