/*
 * Changes or resets the password of a QCObject through the password-sync manager on
 * "DefaultConnection", with passwords passed as SecureString values. Two parameter sets decide the
 * operation: ChangePassword needs the -Change switch, the old password and the new one, while
 * ResetPassword needs -Reset and only the new password. ProcessRecord calls the matching manager
 * method, writes its boolean result and shows any returned message as a warning.
 */
using System;
using System.Management.Automation;
using JalneBex.ManagementShell.QCServiceClient;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Set, "QCObjectPassword")]
    public class SetQCObjectPasswordCmdlet : QCServiceCmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("Object")]
        public QCObject QCObject { get; set; }

        [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = "ChangePassword")]
        [Alias("Change")]
        public SwitchParameter ChangePassword { get; set; }

        [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = "ResetPassword")]
        [Alias("Reset")]
        public SwitchParameter ResetPassword { get; set; }

        [Parameter(Position = 2, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = "ChangePassword")]
        [ValidateNotNullOrEmpty]
        [Alias("OPassword")]
        public System.Security.SecureString OldPassword { get; set; }

        /// <summary>
        /// Two Parameter attributes give this one property position 2 in the reset set and position
        /// 3 in the change set, after OldPassword.
        /// </summary>
        [Parameter(Position = 2, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = "ResetPassword")]
        [Parameter(Position = 3, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = "ChangePassword")]
        [ValidateNotNullOrEmpty]
        [Alias("Password")]
        public System.Security.SecureString NewPassword { get; set; }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            var connection = GetConnection("DefaultConnection");
            var manager = QCManagersFactory.GetQCPasswordSyncManager(connection);

            bool operationResult;
            string message;

            // A mandatory switch can still be bound false, as with -Reset:$false, so each flag is
            // tested and the else branch throws when neither is set.
            if (ResetPassword)
            {
                operationResult = manager.ResetObjectPassword(QCObject, NewPassword, out message);
            }
            else if (ChangePassword)
            {
                operationResult = manager.SetObjectPassword(QCObject, OldPassword, NewPassword, out message);
            }
            else
            {
                throw new ApplicationException("Reset/Change flag is not specified!");
            }


            WriteObject(operationResult);
            // Only null is skipped here; an empty message still reaches WriteWarning.
            if (message != null)
                WriteWarning(message);
        }
    }
}
