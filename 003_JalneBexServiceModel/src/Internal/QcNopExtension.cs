/*
 * Extension that does nothing when processing records and offers no UI pages, returning null
 * instead of a list.
 */
using System.Collections.Generic;

namespace JalneBex.ServiceModel.Internal
{
    public class QcNopExtension : QcExtension
    {
        public override void ProcessRecord()
        {
        }

        public override IList<QcExtensionPage> GetUIPages()
        {
            return null;
        }
    }
}
