/*
 * Tests of the management shell: how ParameterCollection tells absent values from supplied ones
 * and converts them on read, how a cmdlet turns wildcards into a filter pattern, and how
 * WorkflowTransfer writes a workflow with its steps, rules and connections to an XML file and
 * reads it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using JalneBex.ManagementShell.Commandlets;
using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Commandlets.Export;
using JalneBex.ManagementShell.Parameter;
using JalneBex.ServiceModel;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;
using Xunit;

namespace JalneBex.Tests
{
    public class ShellRulesTests
    {
        [Fact]
        public void ParameterCollectionTellsAbsentFromSuppliedAndConvertsOnRead()
        {
            // An empty collection gives an empty value, the supplied default from GetLong and
            // false from GetBool.
            var parameters = new ParameterCollection();
            Assert.True(parameters.Get(ParameterId.Name).IsEmpty);
            Assert.Equal(-1L, parameters.GetLong(ParameterId.RunId, -1L));
            Assert.False(parameters.GetBool(ParameterId.IsClear));

            parameters.Set(ParameterId.RunId, "42");
            parameters.Set(ParameterId.Name, 5);
            parameters.Set(ParameterId.IsClear, new SwitchParameter(true));
            // The string "42" is parsed when read, so GetLong gives 42.
            Assert.Equal(42L, parameters.GetLong(ParameterId.RunId, -1L));
            // Name holds the int 5: Get<string> gives null because no conversion to string is
            // made, yet the value still counts as supplied.
            Assert.Null(parameters.Get<string>(ParameterId.Name));
            Assert.False(parameters.Get(ParameterId.Name).IsEmpty);
            // A SwitchParameter set to true reads as true.
            Assert.True(parameters.GetBool(ParameterId.IsClear));

            // Setting null empties Name, but Log set to null still counts as supplied, so null
            // handling differs by parameter.
            parameters.Set(ParameterId.Name, null);
            Assert.True(parameters.Get(ParameterId.Name).IsEmpty);
            parameters.Set(ParameterId.Log, null);
            Assert.False(parameters.Get(ParameterId.Log).IsEmpty);
            // Enumeration yields the ids held now, and Name is gone; both sides are sorted, so
            // their order does not matter.
            Assert.Equal(new[] { ParameterId.RunId, ParameterId.IsClear, ParameterId.Log }.OrderBy(x => x), parameters.OrderBy(x => x));
        }

        [Fact]
        public void FilterStringsTurnWildcardsIntoPatterns()
        {
            var cmdlet = new GetQCWorkflowCmdlet();
            // An asterisk becomes % and a question mark becomes _, the SQL LIKE wildcards; null
            // passes through as null.
            Assert.Equal("a%b_", cmdlet.GetFilterString("a*b?"));
            Assert.Null(cmdlet.GetFilterString(null));
        }

        [Fact]
        public void WorkflowTransferRoundTripsThroughItsXmlFile()
        {
            var rules = new AttributeGenerationRuleCollection
            {
                new AttributeGenerationRule(ValueGenerationRule.CreateAttributeValueRule(), "mail") { AttributeOperation = QcAttributeOperation.Add },
            };
            var transfer = new WorkflowTransfer { Name = "Nightly" };
            transfer.Steps.Add(new StepTransfer
            {
                Name = "Provision users",
                RunPreSyncScript = true,
                PreSyncScript = "Write-Host 'before'\nexit 0",
                UserAccountOptions = new AccountControlOptionsTransfer { PasswordNeverExpires = true },
                AttributeRules = WorkflowTransfer.ExportCollection<AttributeGenerationRuleCollection, AttributeGenerationRule>(rules),
            });
            transfer.Connections.Add(new ConnectionTransfer
            {
                Name = "AD",
                Scope = new List<ScopeNodeTrancfer> { new ScopeNodeTrancfer("OU=People", ScopeEntryType.Include.ToString()) },
                ConnectionParameters = new List<ConnectionParameterTransfer> { new ConnectionParameterTransfer("password", "secret", true) },
            });

            string path = Path.GetTempFileName();
            transfer.Serialize(path);
            var read = WorkflowTransfer.Deserialize(path);

            var step = read.Steps.Single();
            Assert.Equal(("Provision users", true, "Write-Host 'before'\nexit 0"), (step.Name, step.RunPreSyncScript, step.PreSyncScript));
            Assert.True(step.UserAccountOptions.PasswordNeverExpires);
            var importedRules = new AttributeGenerationRuleCollection();
            WorkflowTransfer.ImportCollection<AttributeGenerationRuleCollection, AttributeGenerationRule>(step.AttributeRules, importedRules);
            Assert.Equal(("mail", QcAttributeOperation.Add), (importedRules.Single().TargetAttributeName, importedRules.Single().AttributeOperation));
            var connection = read.Connections.Single();
            Assert.Equal(("OU=People", "Include"), (connection.Scope.Single().Path, connection.Scope.Single().Type));
            Assert.True(connection.ConnectionParameters.Single().IsEncrypt);

            // A truncated file makes Deserialize throw InvalidOperationException.
            File.WriteAllText(path, "<Workflow Name='x'><Steps><Step>");
            Assert.Throws<InvalidOperationException>(() => WorkflowTransfer.Deserialize(path));
            File.Delete(path);
        }
    }
}
