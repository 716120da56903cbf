using System.Collections.Generic;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Provides access to secure parameters.
    /// </summary>
    public interface IEmailConfigBase
    {
        /// <summary>
        /// Returns the parameters that must be stored encrypted rather than in plain configuration.
        /// </summary>
        IEnumerable<SecureParameter> GetSecureParameters();
    }
}
