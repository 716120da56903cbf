/*
 * Adds name generation rules to a sync step. PowerShell binds the step, the rules and the Clear
 * switch into the shared parameter collection. Each pipeline record then hands that collection,
 * with the session connection, to a name generation rule manager that does the work.
 */
using System;
using System.Management.Automation;

using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Generic;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Add, "QCNameGenerationRule")]
    internal class AddNameGenerationRule : QCCmdletBase
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        public QCSyncStep Step
        {
            set
            {
                Parameters.Set(ParameterId.StepReference, value);
            }

            get
            {
                // The as cast yields null when the stored value is not a QCSyncStep.
                return Parameters.Get(ParameterId.StepReference).Value as QCSyncStep;
            }
        }

        [Parameter(Position = 1, Mandatory = true)]
        [Alias("Source")]
        public QCNameGenerationRule[] NameGenerationRule
        {
            set
            {
                Parameters.Set(ParameterId.NameGenerationRules, value);
            }
        }

		[Parameter]
		public SwitchParameter Clear
		{
			set
			{
				Parameters.Set(ParameterId.IsClear, value);
			}
		}

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            try
            {
                // A failure becomes a non-terminating error, so later piped steps are still
                // processed.
                ManagersFactory.CreateNameGenerationRuleManager(GetConnection(), Parameters).AddNameGenerationRule();
            }
            catch (Exception ex)
            {
                WriteErrorToConsole(ex);
            }

        }
    }
}
