/*
 * Declares read-only lookup of a system entry by connection identifier.
 */
using System;

namespace JalneBex.ServiceModel.Internal
{
using JalneBex.UnifiedConnectorModel;

public interface ISystemEntryAccessor
{
    SystemEntry this[Guid connectionId]{get;}
}
}
