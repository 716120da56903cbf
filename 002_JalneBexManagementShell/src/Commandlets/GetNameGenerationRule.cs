/*
 * Lists name generation rules, filtered by step or by workflow. Both filters are stored as untyped
 * values, and one combination of them is refused before processing. Each record then prints every
 * rule the manager returns, one object per rule.
 */
using System;
using System.Management.Automation;

using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Generic;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Get, "QCNameGenerationRule")]
    internal class GetNameGenerationRule : QCCmdletBase
    {
        /// <summary>
        /// Typed as object, so any value binds here; ValidateParameters inspects it with
        /// IsSyncStepList.
        /// </summary>
        [Parameter(Position = 0)]
        [ValidateNotNullOrEmpty]
        public object Step
        {
            set
            {
                Parameters.Set(ParameterId.Steps, value);
            }

            get
            {
                return Parameters.Get(ParameterId.Steps);
            }
        }

        [Parameter(Position = 1)]
        [ValidateNotNullOrEmpty]
        public object Workflow
        {
            set
            {
                Parameters.Set(ParameterId.Workflows, value);
            }
            
            get
            {
                return Parameters.Get(ParameterId.Workflows);
            }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            try
            {
                this.PrintList<QCNameGenerationRule> (ManagersFactory.CreateNameGenerationRuleManager(GetConnection(), Parameters).GetNameGenerationRule());
            }
            catch (Exception ex)
            {
                WriteErrorToConsole(ex);
            }
        }

        protected override void ValidateParameters()
        {
            // The request is refused only when both filters are set and Step holds a sync step
            // list. Whenever IsSyncStepList reports false for the Step value, giving both filters
            // is allowed. The base class turns this exception into a terminating error.
            if (!Parameters.Get(ParameterId.Steps).IsEmpty && !Parameters.Get(ParameterId.Workflows).IsEmpty 
                && ManagersFactory.IsSyncStepList(Parameters.Get(ParameterId.Steps).Value))
            {
                throw new Exception("Parameter set cannot be resolved using the specified named parameters.");
            }
        }
    }
}
