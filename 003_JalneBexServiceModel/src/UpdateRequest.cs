/*
 * Update request that reports RequestType.Update, the value RequestSerializer.WriteXml switches
 * on; only code in this assembly can construct it.
 */
using JalneBex.UnifiedConnectorModel;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class UpdateRequest: UpdateRequestBase, IModifyAttributesRequest, IMoveRequest, IRenameRequest {
        internal UpdateRequest () {}

        public override RequestType Type {
            get { return RequestType.Update; }
        }

    }
}
