/*
 * Disposable; raises events when workflow or mapping status changes.
 */
using System;

namespace JalneBex.ServiceModel
{
	public interface IQcExecutionMonitor : IDisposable
	{
		event EventHandler<QcWorkflowEventArgs> OnWorkflowStatusChanged;

		event EventHandler<QcMappingEventArgs> OnMappingStatusChanged;
	}
}
