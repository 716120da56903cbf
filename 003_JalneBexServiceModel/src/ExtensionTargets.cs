/*
 * Bit flags 1, 2 and 4 combine, so 3 means the first two targets.
 */
using System;

namespace JalneBex.ServiceModel
{
	[Flags]
	public enum ExtensionTargets
	{
		ValueGenerationRule = 1,
		WorkflowStepHandler = 2,
		ConnectionHandler = 4
	}
}
