/*
 * Tests of the management shell's client layer: that each manager calls its own endpoint, how sync
 * history filters, counters and operations convert into service records, and that an entry with an
 * encrypted attribute survives the data contract serializer of the objects reader service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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
        /// <summary>
        /// One converter is shared by the tests below, which only call Convert on it.
        /// </summary>
        private static readonly ConverterForSyncHistoryObjects historyConverter = new ConverterForSyncHistoryObjects();

        [Fact]
        public void ManagersCallTheirOwnEndpoints()
        {
            // Nothing listens on this port, so each call fails with EndpointNotFoundException, and
            // the message names the address tried, which shows the service segment each manager
            // uses.
            int port = ClosedPort.Find();
            var serviceConnection = new QCServiceConnection(new ConnectionParameters("localhost", port, null, null, null, null));
            var calls = new Dictionary<string, Action>
            {
                ["QCWorkflowService"] = () => QCManagersFactory.GetQCWorkflowManager(serviceConnection).GetQCWorkflowStatus("wf"),
                ["QCConfigurationService"] = () => QCManagersFactory.GetQCConfigurationManager(serviceConnection).GetQCWorkflows("*").First(),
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
            // LastN becomes NumberOfRuns and StartedAfter the lower start bound; every bound left
            // unset widens to DateTime.MinValue or DateTime.MaxValue.
            var runs = historyConverter.Convert(new FilterForSyncHistoryRuns { LastN = 3, StartedAfter = new DateTime(2020, 1, 1) });
            Assert.Equal(3, runs.NumberOfRuns);
            Assert.Equal((new DateTime(2020, 1, 1), DateTime.MaxValue), (runs.MinStartDate, runs.MaxStartDate));
            Assert.Equal((DateTime.MinValue, DateTime.MaxValue), (runs.MinEndDate, runs.MaxEndDate));

            // With no count given, the operations filter asks for up to int.MaxValue objects.
            var operations = historyConverter.Convert(new FilterForSyncHistoryOperations { SrcFilter = new Hashtable { ["cn"] = "a" } });
            Assert.Equal(int.MaxValue, operations.NumberOfObjects);
            Assert.Null(historyConverter.Convert((FilterForSyncHistoryRuns)null));
        }

        [Fact]
        public void HistoryRecordsReadTheirCountersAndOperations()
        {
            var counter = new QCSyncHistoryStepCounter { Name = QCCounterNames.ProvisionErrors, StepType = SyncSettingsType.Provision };
            // The null in the input stays a null at the same index, so the results line up with
            // the counters they came from.
            var categories = historyConverter.Convert(new List<QCSyncHistoryStepCounter> { counter, null });

            Assert.Null(categories[1]);
            Assert.Equal(("Provisioning errors", "Provision"), (categories[0].ObjectCategoryDescription, categories[0].StepType));
            // An unknown counter name yields no description rather than an exception.
            Assert.Null(QCCounterDescriptions.GetCounterDescription("NoSuchCounter"));

            // Only a source object is set, so the target type stays null; the request type and the
            // category description come from the request and the counter name.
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
            // The serializer is taken from the GetObjectsPage operation's own behavior and known
            // types, so the entry is written exactly as that contract would write it.
            var operation = ContractDescription.GetContract(typeof(IQCObjectsReaderService)).Operations.Find("GetObjectsPage");
            var serializer = ((DataContractSerializerOperationBehavior)operation.OperationBehaviors[typeof(DataContractSerializerOperationBehavior)])
                .CreateSerializer(typeof(QCObjectEntry), "entry", "ns", operation.KnownTypes);
            var entry = new QCObjectEntry { ConnectionName = "AD", ObjectEntry = new SystemEntry { Name = "Ann" } };
            entry.ObjectEntry.Attributes.Add(new QcAttribute("pwd", QcAttributeType.Binary, new[] { new byte[] { 1, 2 } }, true, true));

            var stream = new MemoryStream();
            serializer.WriteObject(stream, entry);
            // Rewind so ReadObject starts at the written data.
            stream.Position = 0;
            var attribute = ((QCObjectEntry)serializer.ReadObject(stream)).ObjectEntry.Attributes.Single();

            // EncryptedValues is not serialized; after the round trip it is recomputed from
            // Values, which must still hold the byte arrays.
            Assert.Equal(new byte[] { 1, 2 }, attribute.EncryptedValues.Single());
        }
    }
}
