namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Represents variables available for extensions and in PowerShell scripts.
    /// </summary>
    public interface IQcWellKnownVars
    {
        /// <summary>
        /// Gets common QC variables.
        /// </summary>
        IQcCommonVars CommonVars { get; }

        /// <summary>
        /// Gets QC operation variables.
        /// </summary>
        IQcOperationVars OperationVars { get; }

        /// <summary>
        /// Gets QC password service operation variables.
        /// </summary>
        IQcPasswordServiceOperationVars PasswordServiceVars { get; }
    }
}
