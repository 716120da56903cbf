using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.IO;
using JalneBex.ManagementShell.QCServiceClient;
using JalneBex.ManagementShell.QCServiceClient.Converters;
using JalneBex.ManagementShell.QCServiceClient.Filters;
using JalneBex.ServiceModel.Internal;
using JalneBex.ServiceModelPublic;
using JalneBex.UnifiedConnectorModel;
using Xunit;

namespace JalneBex.Tests
{
    public class ServiceClientTests
    {
        private static readonly ConverterForSyncHistoryObjects historyConverter = new ConverterForSyncHistoryObjects();

        [Fact]
        public void TryConnectReportsTheEndpointItCouldNotReach()
        {
            int port = ClosedPort.Find();
            var manager = QCManagersFactory.GetQCServiceConnectionManager();

            bool connected = manager.TryConnectQCService(new ConnectionParameters("localhost", port, null, null, null, null), out var connection, out var message);

            Assert.False(connected);
            Assert.Null(connection);
            Assert.Contains($"net.tcp://localhost:{port}/JalneBex.Server/QCSyncHistoryReaderService", message);

            var password = new SecureString();
            password.AppendChar('p');
            Assert.False(manager.TryConnectQCService(new ConnectionParameters("localhost", port, null, "user", password, null), out connection, out message));
            Assert.StartsWith("Communication error", message);
        }

        [Fact]
        public void ManagersCallTheirOwnEndpoints()
        {
            int port = ClosedPort.Find();
            // Nothing connects here, so the connection object is made as ConnectQCService makes it.
            var serviceConnection = (QCServiceConnection)typeof(QCServiceConnection)
                .GetConstructors(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)[0]
                .Invoke(new object[] { new ConnectionParameters("localhost", port, null, null, null, null) });
            var calls = new Dictionary<string, Action>
            {
                ["QCWorkflowService"] = () => QCManagersFactory.GetQCWorkflowManager(serviceConnection).GetQCWorkflowStatus("wf"),
                ["QCConfigurationService"] = () => QCManagersFactory.GetQCConfigurationManager(serviceConnection).GetQCWorkflows("*").First(),
                ["QCObjectsReaderService"] = () => QCManagersFactory.GetQCObjectsManager(serviceConnection).GetQCObjects("conn", "user", null).First(),
                ["QCSyncHistoryReaderService"] = () => QCManagersFactory.GetQCSyncHistoryManager(serviceConnection).GetQCSyncHistorySummary(1),
            };
            foreach (var call in calls)
            {
                var error = Assert.Throws<EndpointNotFoundException>(call.Value);
                Assert.Contains($"localhost:{port}/JalneBex.Server/{call.Key}", error.Message);
            }
        }

        [Fact]
        public void EmptyHistoryFiltersBecomeTheWidestBounds()
        {
            var runs = historyConverter.Convert(new FilterForSyncHistoryRuns { LastN = 3, StartedAfter = new DateTime(2020, 1, 1) });
            Assert.Equal(3, runs.NumberOfRuns);
            Assert.Equal((new DateTime(2020, 1, 1), DateTime.MaxValue), (runs.MinStartDate, runs.MaxStartDate));
            Assert.Equal((DateTime.MinValue, DateTime.MaxValue), (runs.MinEndDate, runs.MaxEndDate));

            var src = new Hashtable { ["cn"] = "a" };
            var operations = historyConverter.Convert(new FilterForSyncHistoryOperations { SrcFilter = src });
            Assert.Equal(int.MaxValue, operations.NumberOfObjects);
            Assert.Same(src, operations.SrcFilter);
            Assert.Null(historyConverter.Convert((FilterForSyncHistoryRuns)null));
        }

        [Fact]
        public void HistoryRecordsReadTheirCountersAndOperations()
        {
            var counter = new QCSyncHistoryStepCounter { Name = QCCounterNames.ProvisionErrors, Value = 2, StepType = SyncSettingsType.Provision, IsCounterResultsAvailable = true };
            var categories = historyConverter.Convert(new List<QCSyncHistoryStepCounter> { counter, null });

            Assert.Null(categories[1]);
            Assert.Equal(("Provisioning errors", 2, "Provision", true), (categories[0].ObjectCategoryDescription, categories[0].ObjectCounter, categories[0].StepType, categories[0].DetailsAvailable));
            Assert.Same(counter, historyConverter.Convert(categories[0]));
            Assert.Null(QCCounterDescriptions.GetCounterDescription("NoSuchCounter"));

            var record = historyConverter.Convert(new QCSyncHistoryOperation
            {
                SrcObject = new SystemEntry { ObjectType = "user" },
                Request = RequestFactory.CreateUpdateRequest(),
                CounterName = QCCounterNames.UpdatedObj,
            });
            Assert.Equal(("user", null, "Update", "Updated objects"), (record.SrcObjectType, record.TgtObjectType, record.RequestType, record.ObjectCategoryDescription));
        }

        [Fact]
        public void AnObjectWithAnEncryptedAttributeCrossesTheObjectReadersContract()
        {
            var operation = ContractDescription.GetContract(typeof(IQCObjectsReaderService)).Operations.Find("GetObjectsPage");
            var serializer = ((DataContractSerializerOperationBehavior)operation.OperationBehaviors[typeof(DataContractSerializerOperationBehavior)])
                .CreateSerializer(typeof(QCObjectEntry), "entry", "ns", operation.KnownTypes);
            var entry = new QCObjectEntry { ConnectionName = "AD", ObjectEntry = new SystemEntry { Name = "Ann" } };
            entry.ObjectEntry.Attributes.Add(new QcAttribute("pwd", QcAttributeType.Binary, new[] { new byte[] { 1, 2 } }, true, true));

            var stream = new MemoryStream();
            serializer.WriteObject(stream, entry);
            stream.Position = 0;
            var attribute = ((QCObjectEntry)serializer.ReadObject(stream)).ObjectEntry.Attributes.Single();

            Assert.Equal(new byte[] { 1, 2 }, attribute.EncryptedValues.Single());
        }

        [Fact]
        public void ObjectsAndWorkflowsConvertBothWays()
        {
            var converter = new ConverterForQCObjects();
            var entry = new QCObjectEntry { ConnectionName = "AD", ObjectEntry = new SystemEntry { ObjectType = "group" } };
            QCObject qcObject = converter.Convert(new List<QCObjectEntry> { entry }).Single();
            Assert.Equal(("AD", "group"), (qcObject.ConnectionName, qcObject.ObjectType));
            Assert.Same(entry, converter.Convert(qcObject));

            var filter = new Hashtable { ["mail"] = "a@b" };
            Assert.Same(filter, converter.Convert(new FilterForQCObjects { EntryFilter = filter }).EntryFilter);

            var workflow = new Workflow { Name = "Nightly" };
            var converted = new ConverterForQCConfigurationObjects().Convert(new List<Workflow> { workflow, null });
            Assert.Equal((workflow.Id, "Nightly"), (converted[0].Id, converted[0].Name));
            Assert.Null(converted[1]);
        }
    }
}
