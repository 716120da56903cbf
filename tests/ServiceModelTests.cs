/*
 * Tests of the service and connector model types: cloning of attribute rules and provision
 * settings, requests carried through their XML envelopes, connector info read from XML with its
 * super-key password lookup, encryption with fixed and password-based keys, filter conversion, and
 * the endpoints the service clients call. ClosedPort supplies a loopback port with no listener, so
 * network calls fail fast with a message that shows the address tried.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Xml;
using JalneBex.ServiceModel;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;
using Xunit;

namespace JalneBex.Tests
{
    internal static class ClosedPort
    {
        /// <summary>
        /// A loopback port that nothing listens on: taken from the system, then released.
        /// </summary>
        public static int Find()
        {
            // Port 0 asks the system for a free port; stopping the listener at once leaves nothing
            // listening there, so connections to it are refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    public class ServiceModelTests
    {
        [Fact]
        public void AttributeRuleKeepsOperationAndDefaultsToUpdate()
        {
            var rule = new AttributeGenerationRule(ValueGenerationRule.CreateAttributeValueRule(), "mail");
            rule.ValueRule.AsAttributeValueRule.SourceAttributeName = "proxy";
            // The operation was never set, so the clone shows the default, Update.
            Assert.Equal(QcAttributeOperation.Update, rule.Clone().AttributeOperation);

            rule.AttributeOperation = QcAttributeOperation.Add;
            // The clone carries the operation, the target name, the value rule type with its
            // source attribute, and the default references option.
            var copy = rule.Clone();

            Assert.Equal(QcAttributeOperation.Add, copy.AttributeOperation);
            Assert.Equal("mail", copy.TargetAttributeName);
            Assert.Equal(ValueGenerationRuleType.AttributeValue, copy.ValueRule.RuleType);
            Assert.Equal("proxy", copy.ValueRule.AsAttributeValueRule.SourceAttributeName);
            Assert.Equal(ReferencesSyncOptions.DefaultNotMappedAction, copy.ReferencesSyncOptions.NotMappedAction);
        }

        [Fact]
        public void ProvisionSettingsKeepAccountFlagsAndRules()
        {
            var settings = SyncSettingsFactory.CreateProvisionSyncSettings();
            settings.AsProvisionSyncSettings.AccountControl.AccountIsDisabled = true;
            settings.AsProvisionSyncSettings.AccountControl.PasswordNeverExpires = true;
            settings.AsProvisionSyncSettings.InitialPopulationRules.Add(new AttributeGenerationRule(ValueGenerationRule.CreateAttributeValueRule(), "cn"));

            var copy = settings.Clone().AsProvisionSyncSettings;

            // Only the two flags set above come back true; the other two keep their false
            // defaults.
            Assert.Equal((true, false, false, true), (copy.AccountControl.AccountIsDisabled, copy.AccountControl.CannotChangePassword,
                copy.AccountControl.ChangePasswordAtNextLogon, copy.AccountControl.PasswordNeverExpires));
            Assert.Equal("cn", copy.InitialPopulationRules.Single().TargetAttributeName);
            // The copy's rules collection refuses null items.
            Assert.Throws<ArgumentNullException>(() => copy.InitialPopulationRules.Add(null));
        }

        [Fact]
        public void RequestsRoundTripThroughTheirEnvelope()
        {
            var provision = RequestFactory.CreateProvisionRequest();
            var create = provision.AsProvisionRequest();
            create.ObjectType = "user";
            create.Name = "cn=Ann";
            create.ParentPath = "ou=People";
            create.Attributes.Add(new QcAttribute("sn", new[] { "Lee" }));

            // XmlTools.Clone writes the envelope to XML and reads it back; two separate clones
            // keep the same RequestId, so the id travels with the request rather than being made
            // anew on read.
            var read = XmlTools.Clone(provision).AsProvisionRequest();
            Assert.Equal(provision.RequestId, XmlTools.Clone(provision).RequestId);
            Assert.Equal(("user", "cn=Ann", "ou=People"), (read.ObjectType, read.Name, read.ParentPath));
            Assert.Equal("Lee", read.Attributes.Single().Values.Single());

            // The attribute is added through the typed Request yet appears in the cloned
            // SerializableRequest, so a change through one view reaches the other.
            var update = SpecializedRequestFactory.CreateUpdateRequest();
            update.Request.Attributes.Add(new QcAttributeModification("member", QcAttributeType.String, new[] { "x" }, QcAttributeOperation.Delete, false, false));
            var modify = XmlTools.Clone(update.SerializableRequest).AsUpdateRequest();
            Assert.Equal(RequestType.Update, modify.Type);
            Assert.Equal(QcAttributeOperation.Delete, modify.Attributes.Single().Operation);
        }

        [Fact]
        public void ConnectorInfoReadsSettingsAndAppliesTheSuperKey()
        {
            const string xml = "<ConnectorInfo><Id>ldap</Id><Name>Directory</Name>" +
                "<PasswordsConfiguration><PasswordConfigurationEntry><ObjectType></ObjectType><PwdAttr>pwd</PwdAttr><OldPwdAttr /></PasswordConfigurationEntry>" +
                "<PasswordConfigurationEntry><ObjectType>Group</ObjectType><PwdAttr>gpwd</PwdAttr><OldPwdAttr /></PasswordConfigurationEntry></PasswordsConfiguration>" +
                "</ConnectorInfo>";

            var info = XmlTools.CreateFromXmlString<QcConnectorInfo>(xml);

            Assert.Equal("ldap", info.Id);
            // A lookup of "group" finds the Group entry, so object types compare without regard to
            // case.
            Assert.Equal("gpwd", info.PasswordsConfiguration["group"].PwdAttr);
            // User has no entry of its own, so the lookup falls back to the super-key entry, the
            // one with pwd.
            Assert.Equal("pwd", info.PasswordsConfiguration["user"].PwdAttr);
            // The fallback still holds after an XML round trip, so reading rebuilds the dictionary
            // with its super key.
            Assert.Equal("pwd", XmlTools.Clone(info).PasswordsConfiguration["contact"].PwdAttr);
        }

        [Fact]
        public void EncryptionRoundTripsWithEachAlgorithm()
        {
            foreach (var wrapper in new[] { AlgorithmFactory.CreateAes256Algorithm(), AlgorithmFactory.CreateRSA1024Algorithm() })
            {
                using (var encryption = Encryption.CreateNewEncryption(wrapper))
                {
                    byte[] secret = encryption.EncryptString("s3cret");
                    // The cipher text differs from the string's UTF-16 bytes, and decrypting gives
                    // the text back.
                    Assert.NotEqual(System.Text.Encoding.Unicode.GetBytes("s3cret"), secret);
                    Assert.Equal("s3cret", encryption.DecryptString(secret));
                }
            }
        }

        [Fact]
        public void PasswordBasedKeysAgreeAndAttributesEncryptOnlyWhenCommon()
        {
            // Two instances built from the same password agree: one decrypts what the other
            // encrypted, and their MD5 hashes of the same text match.
            var first = Encryption.CreateNewEncryption(AlgorithmFactory.CreatePasswordBasedAes256Algorithm("pw"));
            var second = Encryption.CreateNewEncryption(AlgorithmFactory.CreatePasswordBasedAes256Algorithm("pw"));
            Assert.Equal("text", second.DecryptFromBase64String(first.EncryptToBase64String("text")));
            Assert.Equal(first.CreateMD5Hash("a"), second.CreateMD5Hash("a"));

            // Encrypting a COMMON attribute sets both Encrypted and Secure; its EncryptedValues
            // are then handed to the second instance as a new encrypted attribute, which decrypts
            // to the first value.
            var encrypted = first.EncryptQcAttribute(new QcAttribute("pwd", QcAttributeType.COMMON, new[] { "one" }, false, false));
            Assert.True(encrypted.Encrypted && encrypted.Secure);
            var plain = second.DecryptQcAttribute(new QcAttribute("pwd", QcAttributeType.COMMON, encrypted.EncryptedValues, true, true));
            Assert.Equal("one", plain.Values.Single());
            // An Integer attribute is refused with ArgumentOutOfRangeException instead of being
            // encrypted.
            Assert.Throws<ArgumentOutOfRangeException>(() => first.EncryptQcAttribute(new QcAttribute("n", QcAttributeType.Integer, new[] { 1 }, false, false)));
        }

        [Fact]
        public void FiltersConvertAndPropertyFiltersKeepTheirOrder()
        {
            var converter = new ConverterForSyncHistoryFilters();
            // A null filter converts to null; set fields are copied across, with ConnectionName1
            // becoming Connection1.
            Assert.Null(converter.Convert((QcWorkflowSyncHistoryQueryFilter)null));
            var workflowFilter = converter.Convert(new QcWorkflowSyncHistoryQueryFilter { WorkflowNameFilter = "wf", ServiceNameFilter = "svc" });
            Assert.Equal(("wf", "svc"), (workflowFilter.WorkflowNameFilter, workflowFilter.ServiceNameFilter));
            var mappingFilter = converter.Convert(new QcMappingSyncHistoryQueryFilter { ConnectionName1 = "a", ObjectType2 = "user" });
            Assert.Equal(("a", "user"), (mappingFilter.Connection1, mappingFilter.ObjectType2));

            // Name and the mail attribute become filters, in that order; Path, set to an empty
            // string, gives none, while mail gives one even though its value is null.
            var entryFilter = new QcEntryFilter { Name = "Ann", Path = "" };
            entryFilter["mail"] = null;
            var filters = JalneBex.ServiceModel.ToolsForPropertyFilters.GetPropertyFilters(entryFilter);
            Assert.Equal(new[] { "Name", "mail" }, filters.Select(f => f.PropertyDescriptor.PropertyName));
            Assert.IsType<QcAttributePropertyDescriptor>(filters[1].PropertyDescriptor);
            Assert.Empty(JalneBex.ServiceModel.ToolsForPropertyFilters.GetPropertyFilters(null));

            // The read runs on a task with a 30-second limit, so a reader that never gets past the
            // unknown element fails the test instead of hanging it.
            var reading = Task.Run(() => XmlTools.ReadInOuterScope("<filter><newerElement /><subFilter /></filter>", new Filter(), (r, f) => f.ReadXml(r)));
            Assert.True(reading.Wait(TimeSpan.FromSeconds(30)), "a filter with an unknown element is read to its end");
            Assert.Single(reading.Result);
        }

        [Fact]
        public void ServiceCallsReachTheNamedEndpoint()
        {
            int port = ClosedPort.Find();
            // With no listener on the port, GetConnections fails, and the message holds the full
            // net.tcp address of the QcService endpoint.
            using (var service = new QcService("localhost", port))
            {
                var error = Assert.ThrowsAny<CommunicationException>(() => service.GetConnections());
                Assert.Contains($"net.tcp://localhost:{port}/JalneBex.Server/QcService", error.Message);
                // A profile path that does not exist surfaces as ApplicationException.
                Assert.Throws<ApplicationException>(() => service.ShareExistingConfiguration("/nonexistent/profile", "pw", new QcSqlCredentials()));
            }
            // Built directly with a plain NetTcpBinding, the cache client also names its service
            // in the failure message.
            var cache = new QcConnectionCacheClient(new NetTcpBinding(), new EndpointAddress($"net.tcp://localhost:{port}/JalneBex.Server/ConnectionCache"));
            Assert.Contains("ConnectionCache", Assert.ThrowsAny<CommunicationException>(() => cache.GetObjects("user", null, 10)).Message);
        }
    }
}
