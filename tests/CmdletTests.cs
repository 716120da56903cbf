/*
 * Runs the module's cmdlets inside an in-process PowerShell runspace and judges each command by
 * its output, error and warning streams. Run builds a fresh runspace for every script, imports the
 * module and sets the session variables that scripts use. Connected runs also get saved-connection
 * variables pointing at the test port. AssertReaches treats an error that names a service's
 * endpoint URL as proof that the command got as far as calling that service. The remaining checks
 * cover parameter-binding refusals, the exported command list and Connect-QCService's warning.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using JalneBex.ManagementShell.QCServiceClient;
using JalneBex.ManagementShell.QCServiceClient.Converters;
using JalneBex.ServiceModelPublic;
using JalneBex.UnifiedConnectorModel;
using Xunit;
using ShellConnectionParameters = JalneBex.ManagementShell.Commandlets.BusinessLogic.ConnectionParameters;

namespace JalneBex.Tests
{
    /// <summary>
    /// Runs the shell's commands as a user does: a runspace that imports the built module, with
    /// both kinds of saved connection pointing at localhost on a port where nothing listens.
    /// </summary>
    public class CmdletTests
    {
        /// <summary>
        /// The snap-in assembly is expected in the test output directory.
        /// </summary>
        private static readonly string ModulePath = Path.Combine(AppContext.BaseDirectory, "JalneBex.ManagementShell.SnapIn.dll");
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test looks up its own port
        /// value.
        /// </summary>
        private readonly int port = ClosedPort.Find();

        private string Endpoint(string service) => $"net.tcp://localhost:{port}/JalneBex.Server/{service}";

        /// <summary>
        /// The shell is returned alongside the collected streams so a caller can look at more than
        /// this method gathers.
        /// </summary>
        private (Collection<PSObject> Output, List<string> Errors, List<string> Warnings, PowerShell Shell) Run(string script, bool connected = true, params SessionStateCmdletEntry[] otherVersionCmdlets)
        {
            var state = InitialSessionState.CreateDefault2();
            state.ImportPSModule(new[] { ModulePath });
            // An empty array adds nothing; tests pass entries here for cmdlets that the module
            // does not export, such as Remove-QCNameGenerationRule.
            state.Commands.Add(otherVersionCmdlets);
            var shell = PowerShell.Create(state);
            // Runs with connected false start with no saved connection, which the export-list and
            // Connect-QCService tests need.
            if (connected)
            {
                // The two connections that Connect-QCService saves once it reaches the server.
                var parameters = new ConnectionParameters("localhost", port, null, null, null, "DefaultConnection");
                shell.Runspace.SessionStateProxy.SetVariable("DefaultConnection", new QCServiceConnection(parameters));
                shell.Runspace.SessionStateProxy.SetVariable("DefaultQCConnection", new ShellConnectionParameters("localhost", port, null, null));
            }
            // Builds $object, $category and $rule locally with the converters, so scripts can pass
            // objects without a server.
            shell.Runspace.SessionStateProxy.SetVariable("object", new ConverterForQCObjects().Convert(new QCObjectEntry { ConnectionName = "AD", ObjectEntry = new SystemEntry { Name = "Ann" } }));
            shell.Runspace.SessionStateProxy.SetVariable("category", new ConverterForSyncHistoryObjects().Convert(new QCSyncHistoryStepCounter { Name = QCCounterNames.UpdatedObj }));
            shell.Runspace.SessionStateProxy.SetVariable("rule", JalneBex.ManagementShell.Generic.QCNameGenerationRule.Create(new List<string> { "cn" }));
            shell.AddScript(script);
            var errors = new List<string>();
            Collection<PSObject> output = new Collection<PSObject>();
            try
            {
                // Terminating errors, including parameter-binding failures, surface as a
                // RuntimeException and land in errors, so tests check them the same way as
                // non-terminating ones.
                output = shell.Invoke();
            }
            catch (RuntimeException ex)
            {
                errors.Add(ex.Message);
            }
            // Non-terminating error records are appended after any terminating message.
            errors.AddRange(shell.Streams.Error.Select(e => e.Exception.Message));
            return (output, errors, shell.Streams.Warning.Select(w => w.Message).ToList(), shell);
        }

        private void AssertReaches(string script, string service)
        {
            var result = Run(script);
            // No output plus an error naming the endpoint means the call reached that service and
            // failed there.
            Assert.Empty(result.Output);
            Assert.Contains(result.Errors, e => e.Contains(Endpoint(service)));
        }

        [Fact]
        public void ModuleExportsThePublicCmdlets()
        {
            var names = Run("(Get-Command -Module JalneBex.ManagementShell.SnapIn).Name", false).Output.Select(o => o.ToString());
            // Names are sorted ordinally, so listing order doesn't matter, but adding or dropping
            // any exported cmdlet fails the test.
            Assert.Equal(new[]
            {
                "Connect-QCService", "Export-QCWorkflow", "Get-QCMappedObjects", "Get-QCObject", "Get-QCSyncHistoryDetails",
                "Get-QCSyncHistoryObjectCategory", "Get-QCSyncHistoryStep", "Get-QCSyncHistorySummaryRun", "Get-QCSyncHistorySummaryStep",
                "Get-QCSyncHistoryWorkflow", "Get-QCWorkflow", "Get-QCWorkflowStatus", "Import-QCWorkflow", "Set-QCObjectPassword",
                "Start-QCObjectMap", "Start-QCObjectUnmap", "Start-QCWorkflow",
            }, names.OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void ConnectWarnsAndSavesNoConnection()
        {
            // Get-Variable with SilentlyContinue outputs nothing when the variable is unset, so
            // empty output shows no connection was saved.
            var result = Run($"Connect-QCService -Server localhost -Port {port}; Get-Variable DefaultQCConnection -ErrorAction SilentlyContinue", false);
            Assert.Empty(result.Output);
            // Exactly one warning is expected, and it must name the reader service endpoint.
            Assert.Contains(Endpoint("QCSyncHistoryReaderService"), Assert.Single(result.Warnings));
        }

        [Fact]
        public void GetWorkflowReachesTheServiceAndRefusesBothIdAndName()
        {
            AssertReaches("Get-QCWorkflow", "QcServiceConfiguration");
            // Single() also fails if binding produced more than one error.
            Assert.Contains("Parameter set cannot be resolved", Run("Get-QCWorkflow -Id wf -Name wf").Errors.Single());
        }

        [Fact]
        public void RemoveNameGenerationRuleTakesClearWithTheRule()
        {
            var remove = new SessionStateCmdletEntry("Remove-QCNameGenerationRule", typeof(JalneBex.ManagementShell.Commandlets.RemoveNameGenerationRule), null);
            // The extra entry makes the unexported cmdlet callable so -Identity and -Clear can be
            // bound together.
            var result = Run("Remove-QCNameGenerationRule -Identity $rule -Clear", true, remove);
            Assert.Contains(Endpoint("QcServiceConfiguration"), Assert.Single(result.Errors));
        }

        [Fact]
        public void StartWorkflowReachesTheServiceAndRefusesAnEmptyName()
        {
            AssertReaches("Start-QCWorkflow -Id 6f1c2a3b-0d4e-4f5a-8b9c-0a1b2c3d4e5f", "QcServiceConfiguration");
            // The empty name is rejected with a "null or empty" message before any service call.
            Assert.Contains("null or empty", Run("Start-QCWorkflow -Name ''").Errors.Single());
        }

        [Fact]
        public void GetWorkflowStatusReachesTheService()
        {
            AssertReaches("Get-QCWorkflowStatus -Name wf", "QcServiceConfiguration");
        }

        [Fact]
        public void SyncHistorySummariesReachTheReader()
        {
            AssertReaches("Get-QCSyncHistorySummaryRun -RunId 1", "QCSyncHistoryReaderService");
            AssertReaches("Get-QCSyncHistorySummaryStep -RunId 1", "QCSyncHistoryReaderService");
        }

        [Fact]
        public void ObjectCategoriesAndDetailsReachTheReader()
        {
            AssertReaches("Get-QCSyncHistoryObjectCategory -RunId 1", "QCSyncHistoryReaderService");
            AssertReaches("Get-QCSyncHistoryDetails -ObjectCategory $category", "QCSyncHistoryReaderService");
        }

        [Fact]
        public void SyncHistoryStepReachesTheServiceAndRefusesCountWithARunId()
        {
            AssertReaches("Get-QCSyncHistoryStep", "QcServiceConfiguration");
            // -WorkflowRunId and -Count together match no parameter set.
            Assert.Contains("Parameter set cannot be resolved", Run("Get-QCSyncHistoryStep -WorkflowRunId 5 -Count 3").Errors.Single());
        }

        [Fact]
        public void SyncHistoryWorkflowReachesTheService()
        {
            AssertReaches("Get-QCSyncHistoryWorkflow -Workflow wf", "QcServiceConfiguration");
        }

        [Fact]
        public void ObjectsAndMappedObjectsReachTheObjectsReader()
        {
            AssertReaches("Get-QCObject -Connection AD -ObjectType user", "QCObjectsReaderService");
            AssertReaches("Get-QCMappedObjects -QCObject $object", "QCObjectsReaderService");
        }

        [Fact]
        public void MapAndUnmapReachTheObjectsReader()
        {
            AssertReaches("Start-QCObjectMap $object $object", "QCObjectsReaderService");
            AssertReaches("Start-QCObjectUnmap $object $object", "QCObjectsReaderService");
        }

        [Fact]
        public void SetPasswordReachesThePasswordService()
        {
            AssertReaches("Set-QCObjectPassword $object -Reset -NewPassword (ConvertTo-SecureString 'pw' -AsPlainText -Force)", "QCPasswordSyncService");
        }

        [Fact]
        public void ExportAndImportReachTheService()
        {
            AssertReaches("Export-QCWorkflow -Id wf -Path wf.xml", "QcServiceConfiguration");
            AssertReaches("Import-QCWorkflow -Path wf.xml", "QcServiceConfiguration");
        }
    }
}
