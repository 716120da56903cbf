/*
 * Removes a name generation rule. The rule bound as Identity, from the command line or the
 * pipeline, and the Clear switch go into the parameter collection. Each record asks the name
 * generation rule manager to remove the rule over the session connection, and any failure is
 * reported as a non-terminating error.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Generic;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Remove, "QCNameGenerationRule")]
    internal class RemoveNameGenerationRule : QCCmdletBase
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        public QCNameGenerationRule Identity
        {
            get 
            {
                // Yields null when nothing of type QCNameGenerationRule is stored under this id.
                return Parameters.Get(ParameterId.NameGenerationRule).Value as QCNameGenerationRule;
            }

            set
            {
                Parameters.Set(ParameterId.NameGenerationRule, value);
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
                ManagersFactory.CreateNameGenerationRuleManager(GetConnection(), Parameters).RemoveNameGenerationRule();
            }
            catch (Exception ex)
            {
                WriteErrorToConsole(ex);
            }
        }
    }
}
