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

        /// <summary>
        /// Clear and Identity cannot be used together. Identity is mandatory, so in practice this
        /// fails whenever Clear is set.
        /// </summary>
        protected override void ValidateParameters()
        {
            if (!Parameters.Get(ParameterId.IsClear).IsEmpty && !Parameters.Get(ParameterId.NameGenerationRule).IsEmpty)
            {
                throw new Exception("Parameter set cannot be resolved using the specified named parameters.");
            }
        }
    }
}
