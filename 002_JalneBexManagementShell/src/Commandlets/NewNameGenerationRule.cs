/*
 * Creates a name generation rule from the value given as Rule. Before processing, validation
 * refuses any list of more than one element unless it is a list of rule entries. Each record then
 * prints the rules the manager builds from the stored value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;

using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Generic;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.New, "QCNameGenerationRule")]
    internal class NewNameGenerationRule : QCCmdletBase
    {
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        public object Rule
        {
            set
            {
                Parameters.Set(ParameterId.SourceGenerationRule, value);
            }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            try
            {
                this.PrintList<QCNameGenerationRule> (ManagersFactory.CreateNameGenerationRuleManager(GetConnection(), Parameters).NewNameGenerationRule());
            }
            catch (Exception ex)
            {
                WriteErrorToConsole(ex);
            }
        }

        protected override void ValidateParameters()
        {
            ParameterValue p = Parameters.Get(ParameterId.SourceGenerationRule);

            // A two-element object[] is refused, while a List<QCRuleEntry> with three entries, a
            // one-element array or a value that is not a list passes. The message mimics a
            // PowerShell binding error and names the parameter and the runtime type.
            if (!p.IsEmpty && p.Value is IList && (p.Value as IList).Count > 1 && !(p.Value is List<QCRuleEntry>))
            {
                throw new Exception(string.Format("Cannot bind parameter '{0}'. Type \"{1}\" is invalid. Error: \"Input string was not in a correct format.\"",
                    PareameterNameLibrary.GetName(ParameterId.SourceGenerationRule), Parameters.Get(ParameterId.SourceGenerationRule).Value.GetType().ToString()));
            }
        }
    }
}
