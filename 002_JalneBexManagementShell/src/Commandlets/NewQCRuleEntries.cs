/*
 * Builds one rule entry. Each bound parameter is written into the parameter collection under its
 * own id. Type and Name are required; the rest are flags, two positions, a padding character and a
 * capitalization string, all passed through unchanged. Each record asks a rule entry manager to
 * build the entry from that collection and writes it to the pipeline.
 */
using System;
using System.Management.Automation;

using JalneBex.ManagementShell.Commandlets.BusinessLogic;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.New, "QCRuleEntry")]
    internal class NewQCRuleEntries : QCCmdletBase
    {
        [Parameter(Position = 0, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string Type
        {
            set
            {
                Parameters.Set(ParameterId.Type, value);
            }
        }

        [Parameter(Position = 1, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string Name
        {
            set
            {
                Parameters.Set(ParameterId.Name, value);
            }
        }

        /// <summary>
        /// An optional parameter that is not given never calls its setter, so its id stays unset
        /// and the manager sees only what the user supplied. A given false or 0 is still stored.
        /// </summary>
        [Parameter]
        public bool CutValue
        {
            set
            {
                Parameters.Set(ParameterId.CutValue, value);
            }
        }

        [Parameter]
        public int FromPosition
        {
            set
            {
                Parameters.Set(ParameterId.FromPosition, value);
            }
        }

        [Parameter]
        public int ToPosition
        {
            set
            {
                Parameters.Set(ParameterId.ToPosition, value);
            }
        }

        [Parameter]
        public bool PadRight
        {
            set
            {
                Parameters.Set(ParameterId.PadRight, value);
            }
        }

        [Parameter]
        public char PaddingChar
        {
            set
            {
                Parameters.Set(ParameterId.PaddingChar, value);
            }
        }

        [Parameter]
        public bool Trim
        {
            set
            {
                Parameters.Set(ParameterId.Trim, value);
            }
        }

        [Parameter]
        public bool ChangeCapitalization
        {
            set
            {
                Parameters.Set(ParameterId.ChangeCapitalization, value);
            }
        }

        [Parameter]
        [ValidateNotNullOrEmpty]
        public string Capitalization
        {
            set
            {
                Parameters.Set(ParameterId.Capitalization, value);
            }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            try
            {
                // The manager's result is written as a single object, because WriteObject without
                // the enumerate flag does not unroll collections.
                WriteObject(ManagersFactory.CreateRuleEntryManager(GetConnection(), Parameters).NewRuleEntry());
            }
            catch (Exception ex)
            {
                WriteErrorToConsole(ex);
            }
        }
    }
}
