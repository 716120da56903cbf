/*
 * Keys scope nodes by their container's ContainerId and refuses nodes that have no container.
 */
using System;

namespace JalneBex.ServiceModel
{
    public class ScopeNodeCollection : ConfigurationObjectsKeyedCollection<string, ScopeNode>
    {
        public ScopeNodeCollection()
            : base(
                (node) => { return node.Container.ContainerId; })
        {
        }

        protected override void ValidateItem(ScopeNode item)
        {
            base.ValidateItem(item);
            // Nodes from the parameterless ScopeNode constructor have no container and so no key.
            if (item.Container == null)
                throw new System.ArgumentException("invalid scope node", "item.Container");
        }
    }
}
