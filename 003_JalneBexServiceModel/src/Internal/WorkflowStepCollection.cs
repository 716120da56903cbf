using System;
using System.Linq;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Steps are keyed by Id, so two steps with the same Id cannot coexist. Each step's
    /// OrderInWorkflow is kept equal to its index.
    /// </summary>
    public class WorkflowStepCollection : ConfigurationObjectsKeyedCollection<Guid, WorkflowStep>
    {
        internal WorkflowStepCollection(Workflow parent) : base(step => step.Id)
        {
            parentWorkflow = parent; 
        }

        /// <summary>
        /// Moves the step from a certain position to a new position specified.
        /// </summary>
        /// <param name="oldStepIndex">From index.</param>
        /// <param name="newStepIndex">To index.</param>
        public void MoveStep(int oldStepIndex, int newStepIndex)
        {
            var item = this[oldStepIndex];
            // The base methods are used so the overrides do not renumber twice. Orders are fixed
            // once below.
            base.RemoveItem(oldStepIndex);
            base.InsertItem(newStepIndex, item);
            // Only positions from the lower of the two indexes change. For example, moving 4 to 1
            // renumbers indexes 1 onward.
            SetStepOrders(Math.Min(oldStepIndex, newStepIndex));
        }

        /// <summary>
        /// Moves the step down in the collection.
        /// </summary>
        /// <param name="stepIndex">The index of the step to be moved.</param>
        public void MoveStepDown(int stepIndex)
        {
            // The last step has no position below it, so it stays where it is.
            if (stepIndex == Count - 1)
            {
                return;
            }
            MoveStep(stepIndex, stepIndex + 1);
        }

        /// <summary>
        /// Moves the step up in the collection.
        /// </summary>
        /// <param name="stepIndex">The index of the step to be moved.</param>
        public void MoveStepUp(int stepIndex)
        {
            // The first step has no position above it, so it stays where it is.
            if (stepIndex == 0)
            {
                return;
            }
            MoveStep(stepIndex, stepIndex - 1);
        }

        readonly Workflow parentWorkflow;

        protected override void InsertItem(int index, WorkflowStep item)
        {
            base.InsertItem(index, item);
            // The step's WorkflowId follows the parent, whatever it carried before.
            item.WorkflowId = parentWorkflow.Id;
            // Every later item shifts by one, so all orders from the insert point are rewritten.
            SetStepOrders(index);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            // Items after the removed one move down, so they are renumbered from the removed
            // index.
            SetStepOrders(index);
        }

        protected override void SetItem(int index, WorkflowStep item)
        {
            base.SetItem(index, item);
            item.WorkflowId = parentWorkflow.Id;
            // Replacing does not shift other items, so only this one needs its order set.
            item.OrderInWorkflow = index;
        }

        void SetStepOrders(int fromIndex)
        {
            for (int i = fromIndex; i < Count; i++)
            {
                Items[i].OrderInWorkflow = i;
            }
        }
    }
}
