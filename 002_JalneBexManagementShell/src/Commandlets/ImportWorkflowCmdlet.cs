/*
 * Imports a workflow from a file. The source and log paths are resolved against the shell's
 * current folder before processing. Three switches set the overwrite flags for workflows,
 * connections and mapping pairs. Each record runs the import through a workflow manager, passing
 * ShouldContinue so the manager can put confirmation questions to the user. A warning then lists
 * what the import leaves out, and the result is written.
 */
using System;
using System.Management.Automation;

using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Generic;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet("Import", "QCWorkflow")]
    public class ImportWorkflowCmdlet : QCCmdletBase
    {
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true)]
        public string Path
        {
            get
            {
                return Parameters.Get<string>(ParameterId.Path);
            }
            set
            {
                Parameters.Set(ParameterId.Path, value);
            }
        }

        /// <summary>
        /// The parameter of the cmdlet
        /// </summary>
        [Parameter(Position = 1)]
        public string LogPath
        {
            get
            {
                return Parameters.Get<string>(ParameterId.Log);
            }
            set
            {
                Parameters.Set(ParameterId.Log, value);
            }
        }

        [Parameter]
        public SwitchParameter OverwriteWorkflow
        {
            set
            {
                Parameters.Set(ParameterId.ForceUpdateWorkflow, value);
            }
        }

        [Parameter]
        public SwitchParameter OverwriteConnection
        {
            set
            {
                Parameters.Set(ParameterId.ForceUpdateConnection, value);
            }
        }

		[Parameter]
		public SwitchParameter OverwriteMappingPair
		{
			set
			{
				Parameters.Set(ParameterId.ForceUpdateMappinPair, value);
			}
		}

		protected override void ProcessRecord()
		{
			base.ProcessRecord();
            try
            {
                object ret = ManagersFactory.CreateWorkflowManager(GetConnection(), Parameters).ImportWorkflow(ShouldContinue);

                // Written only after ImportWorkflow returns without throwing; a failure goes to
                // the catch instead.
                WriteWarning(
@"Import completed successfully. The following is not imported:
-Synchronization scope conditions.
-Source and target containers explicitly in workflow steps.
-Connection settings for the connections that already exist in the target Sync Engine instance.");
                // ret is typed object, so this picks the single-item overload. The result is
                // written as one object, and nothing is written when it is null.
                this.PrintList<object>(ret);
            }
            catch (Exception ex)
            {
                WriteErrorToConsole(ex);
            }
		}

        protected override void PrepareParameters()
        {
            Path = GetRightPath(Path);
            // A null or empty log path is returned unchanged.
            LogPath = GetRightPath(LogPath);
        }
	}
}
