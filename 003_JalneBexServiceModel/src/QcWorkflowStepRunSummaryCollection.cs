/*
 * Holds step-run summaries keyed by StepId, with a lookup that returns false instead of throwing
 * and a bulk add.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JalneBex.ServiceModel
{
	class QcWorkflowStepRunSummaryCollection : KeyedCollection<Guid, QcWorkflowStepRunSummary>
	{
		public bool TryGetValue(Guid key, out QcWorkflowStepRunSummary value)
		{
			// KeyedCollection creates its lookup dictionary lazily, so it is null while the
			// collection is empty.
			if (Dictionary == null)
			{
				value = null;
				return false;
			}

			return Dictionary.TryGetValue(key, out value);
		}

		public void AddRange(IEnumerable<QcWorkflowStepRunSummary> source)
		{
			foreach (var qcWorkflowStepRunSummary in source)
			{
				// A duplicate StepId makes Add throw, leaving the items before it already added.
				Add(qcWorkflowStepRunSummary);
			}
		}
		
		protected override Guid GetKeyForItem(QcWorkflowStepRunSummary item)
		{
			return item.StepId;
		}
	}
}
