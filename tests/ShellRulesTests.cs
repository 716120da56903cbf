using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Xml.Serialization;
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
            var parameters = new ParameterCollection();
            Assert.True(parameters.Get(ParameterId.Name).IsEmpty);
            Assert.Equal(-1L, parameters.GetLong(ParameterId.RunId, -1L));
            Assert.False(parameters.GetBool(ParameterId.IsClear));

            parameters.Set(ParameterId.RunId, "42");
            parameters.Set(ParameterId.Name, 5);
            parameters.Set(ParameterId.IsClear, new SwitchParameter(true));
            Assert.Equal(42L, parameters.GetLong(ParameterId.RunId, -1L));
            Assert.Null(parameters.Get<string>(ParameterId.Name));
            Assert.False(parameters.Get(ParameterId.Name).IsEmpty);
            Assert.True(parameters.GetBool(ParameterId.IsClear));

            parameters.Set(ParameterId.Name, null);
            Assert.True(parameters.Get(ParameterId.Name).IsEmpty);
            parameters.Set(ParameterId.Log, null);
            Assert.False(parameters.Get(ParameterId.Log).IsEmpty);
            Assert.Equal(new[] { ParameterId.RunId, ParameterId.IsClear, ParameterId.Log }.OrderBy(x => x), parameters.OrderBy(x => x));
        }

        [Fact]
        public void ParameterTypesHandOnWhatWorkflowAndHistoryManagersRead()
        {
            var parameters = new ParameterCollection();
            parameters.Set(ParameterId.Workflow, new WorkflowIdParameter("Nightly"));
            Assert.Equal("Nightly", parameters.Get(ParameterId.Workflow).Value);

            var id = Guid.NewGuid();
            parameters.Set(ParameterId.Workflow, new WorkflowIdParameter(id.ToString()));
            Assert.Equal(id, parameters.Get(ParameterId.Workflow).Value);
            Assert.Null(parameters.Get<WorkflowIdParameter>(ParameterId.Workflow));

            parameters.Set(ParameterId.WorkflowHistory, new SyncHistoryWorkflowIdParameter("7"));
            Assert.Equal(7L, parameters.Get(ParameterId.WorkflowHistory).Value);
            Assert.Throws<FormatException>(() => new SyncHistoryWorkflowIdParameter("seven"));
        }

        [Fact]
        public void FilterStringsTurnWildcardsIntoPatterns()
        {
            var method = typeof(QCCmdletBase).GetMethod("GetFilterString", BindingFlags.NonPublic | BindingFlags.Instance);
            var cmdlet = new GetQCWorkflowCmdlet();
            Assert.Equal("a%b_", method.Invoke(cmdlet, new object[] { "a*b?" }));
            Assert.Null(method.Invoke(cmdlet, new object[] { null }));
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

            var serializer = new XmlSerializer(typeof(WorkflowTransfer));
            var writer = new StringWriter();
            serializer.Serialize(writer, transfer);
            var read = (WorkflowTransfer)serializer.Deserialize(new StringReader(writer.ToString()));

            var step = read.Steps.Single();
            Assert.Equal(("Provision users", true, "Write-Host 'before'\nexit 0"), (step.Name, step.RunPreSyncScript, step.PreSyncScript));
            Assert.True(step.UserAccountOptions.PasswordNeverExpires);
            var importedRules = new AttributeGenerationRuleCollection();
            WorkflowTransfer.ImportCollection<AttributeGenerationRuleCollection, AttributeGenerationRule>(step.AttributeRules, importedRules);
            Assert.Equal(("mail", QcAttributeOperation.Add), (importedRules.Single().TargetAttributeName, importedRules.Single().AttributeOperation));
            var connection = read.Connections.Single();
            Assert.Equal(("OU=People", "Include"), (connection.Scope.Single().Path, connection.Scope.Single().Type));
            Assert.True(connection.ConnectionParameters.Single().IsEncrypt);

            Assert.Throws<InvalidOperationException>(() => serializer.Deserialize(new StringReader("<Workflow Name='x'><Steps><Step>")));
        }

        [Fact]
        public void StepConfigurationKeepsItsSyncScripts()
        {
            var step = new WorkflowStep { RunPostSyncScript = true, PostSyncScript = "line1\r\nline2" };
            var copy = step.Clone();
            Assert.Equal((false, "", true, "line1\r\nline2"), (copy.RunPreSyncScript, copy.PreSyncScript, copy.RunPostSyncScript, copy.PostSyncScript));
        }
    }
}
