/*
 * Request objects for create, modify, move and rename; DeprovisionAction is nullable, so it may
 * hold no value.
 */
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
	public interface IQcOperationVars
	{
		ICreateRequest CreateRequest { get; }

		IModifyAttributesRequest ModifyAttributesRequest { get; }

		IMoveRequest MoveRequest { get; }

		IRenameRequest RenameRequest { get; }

		DeprovisionAction? DeprovisionAction { get; }
	}
}
