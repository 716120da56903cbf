/*
 * Holds descriptive data for one extension (id, name, description and usage targets), settable
 * only inside this assembly.
 */
using System.Security;

namespace JalneBex.ServiceModel
{
    public class ExtensionInfo
    {
        public string Id { get; internal set; }
        public string Name { get; internal set; }
        public string Description { get; internal set; }
        public ExtensionTargets ExtensionUsage { get; internal set; }
    }

}
