/*
 * Bit flags that combine with OR; None, zero, sets no criterion.
 */
using System;

namespace JalneBex.ServiceModel
{
	[Flags]
	public enum DeprovisionCriteria
	{
		None = 0,
		IsDeleted = 1,
		IsDeprovisioned = 2,
		MeetsConditions = 4
	}
}
