/*
 * Ordered list of connection extension handlers that only this assembly can create and that
 * callers can reorder by index.
 */
namespace JalneBex.ServiceModel
{
    public class ConnectionExtensionHandlers : ConfigurationObjectsCollection<ConnectionExtensionHandler>
    {
        internal ConnectionExtensionHandlers()
        {
        }

        /// <summary>
        /// Removes the item, then reinserts it through the overridden InsertItem, so it is
        /// validated again. newIndex counts positions after the removal: moving 0 to 1 in [A,B,C]
        /// gives [B,A,C].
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
