/*
 * Ordered list of workflow step extension handlers that only this assembly can create and that
 * callers can reorder by index.
 */
namespace JalneBex.ServiceModel
{
    public class WorkflowStepExtensionHandlers: ConfigurationObjectsCollection<WorkflowStepExtensionHandler>
    {
        internal  WorkflowStepExtensionHandlers ()
        {
        }

        /// <summary>
        /// Removes the item, then reinserts it through the overridden InsertItem, so it is checked
        /// again. newIndex counts positions after the removal: MoveItemUp(2) on [A,B,C] gives
        /// [A,C,B].
        /// </summary>
        public void MoveItem(int oldIndex, int newIndex)
        {
            var item = this[oldIndex];
            RemoveItem(oldIndex);
            InsertItem(newIndex, item);
        }

        public void MoveItemDown(int index)
        {
            MoveItem(index, index + 1);
        }

        public void MoveItemUp(int index)
        {
            MoveItem(index, index - 1);
        }
    }
}
