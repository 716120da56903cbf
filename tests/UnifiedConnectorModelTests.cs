/*
 * Each collection is written to XML with XmlTools.GetXmlRepresentation, then read back into a
 * fresh instance through ReadXml. The tests check that names, types, values, secure and encrypted
 * flags, operations and the merge subtype all survive the trip. They also check that a nameless
 * entry is dropped by the name collection but makes the attribute collection throw. The last test
 * covers the helpers that check and correct XML text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;
using Xunit;

namespace JalneBex.Tests
{
    public class UnifiedConnectorModelTests
    {
        /// <summary>
        /// The write delegate takes (collection, writer) while GetXmlRepresentation passes (writer,
        /// collection), so the lambda swaps them. The text is then read into a new T, which is why
        /// T needs a parameterless constructor.
        /// </summary>
        private static T RoundTrip<T>(T collection, Action<T, XmlWriter> write, Action<T, XmlReader> read) where T : new()
        {
            string xml = XmlTools.GetXmlRepresentation(collection, (w, c) => write(c, w));
            var result = new T();
            using (var reader = XmlReader.Create(new StringReader(xml)))
                read(result, reader);
            return result;
        }

        [Fact]
        public void AttributesRoundTripWithTypesFlagsAndHardStrings()
        {
            // The values cover the hard cases: a CRLF inside a string, a whitespace-only string,
            // an empty byte array, an attribute with no values, and an attribute flagged both
            // secure and encrypted.
            var attributes = new QcAttributeCollection
            {
                new QcAttribute("cn", new[] { "plain", "line1\r\nline2", "   " }),
                new QcAttribute("count", QcAttributeType.Integer, new[] { 3, 4 }, false, false),
                new QcAttribute("photo", QcAttributeType.Binary, new[] { new byte[] { 0x0A, 0xFF }, new byte[0] }, false, false),
                new QcAttribute("pwd", QcAttributeType.String, new[] { new byte[] { 1, 2 } }, true, true),
                new QcAttribute("empty", QcAttributeType.Boolean, new bool[0], false, false),
            };

            var read = RoundTrip(attributes, (c, w) => c.WriteXml(w), (c, r) => c.ReadXml(r));

            Assert.Equal(new[] { "cn", "count", "photo", "pwd", "empty" }, read.Select(a => a.Name));
            // A whitespace-only value or an embedded CRLF must come back unchanged, not trimmed or
            // normalised.
            Assert.Equal(new object[] { "plain", "line1\r\nline2", "   " }, read[0].Values);
            Assert.Equal(QcAttributeType.Integer, read[1].Type);
            Assert.Equal(new object[] { 3, 4 }, read[1].Values);
            Assert.Equal(new byte[] { 0x0A, 0xFF }, (byte[])read[2].Values[0]);
            Assert.Empty((byte[])read[2].Values[1]);
            Assert.True(read[3].Secure && read[3].Encrypted);
            // For the encrypted attribute the bytes are read back through EncryptedValues.
            Assert.Equal(new byte[] { 1, 2 }, read[3].EncryptedValues.Single());
            // The plain string attribute is expected to have no EncryptedValues at all, not an
            // empty list.
            Assert.Null(read[0].EncryptedValues);
            Assert.Empty(read[4].Values);
        }

        [Fact]
        public void ModificationsKeepOperationAndMergeSource()
        {
            var modifications = new QcAttributeModificationCollection
            {
                new QcAttributeModification("member", QcAttributeType.String, new[] { "a" }, QcAttributeOperation.Add, false, false),
                new QcMergeAttributeModification("mail", QcAttributeType.String, new string[0], QcAttributeOperation.Replace, "proxy", false, false),
            };

            var read = RoundTrip(modifications, (c, w) => c.WriteXml(w), (c, r) => c.ReadXml(r));

            Assert.Equal(QcAttributeOperation.Add, read[0].Operation);
            // The reader must pick the subtype from the XML, so a plain modification must not come
            // back as a merge modification.
            Assert.IsNotType<QcMergeAttributeModification>(read[0]);
            var merge = Assert.IsType<QcMergeAttributeModification>(read[1]);
            Assert.Equal(QcAttributeOperation.Replace, merge.Operation);
            Assert.Equal("proxy", merge.SourceAttributeName);
        }

        [Fact]
        public void NameCollectionRoundTripsInOuterScopeAndSkipsNamelessEntries()
        {
            var names = new QcAttributeNameCollection { "cn", "objectGUID" };
            // The fragment is wrapped in a root element so that ReadInOuterScope has an enclosing
            // element to read around it.
            string xml = "<root>" + XmlTools.GetXmlRepresentation(names, (w, c) => c.WriteXml(w)) + "</root>";

            var read = XmlTools.ReadInOuterScope(xml, new QcAttributeNameCollection(), (r, c) => c.ReadXml(r));
            Assert.Equal(names, read);

            var partial = new QcAttributeNameCollection();
            // The second attr has no name attribute and is expected to be skipped silently,
            // leaving only "a".
            using (var reader = XmlReader.Create(new StringReader("<attributes><attr name=\"a\"/><attr/></attributes>")))
                partial.ReadXml(reader);
            Assert.Equal(new[] { "a" }, partial);
        }

        [Fact]
        public void AttributeWithoutNameIsRefused()
        {
            // Unlike the name collection, the attribute collection rejects an entry with no name
            // and throws instead.
            var attributes = new QcAttributeCollection();
            using (var reader = XmlReader.Create(new StringReader("<attributes><attr type=\"Integer\"/></attributes>")))
                Assert.Throws<InvalidOperationException>(() => attributes.ReadXml(reader));
        }

        [Fact]
        public void XmlStringHelpersDetectAndCorrectInvalidText()
        {
            Assert.True(XmlTools.IsValidXmlString("ok"));
            Assert.False(XmlTools.IsValidXmlString("bad\u0001"));
            Assert.True(XmlTools.IsValidXmlString(XmlTools.CorrectXmlStringToMakeValid("bad\u0001")));
            Assert.Equal("badok", XmlTools.CorrectXmlStringToMakeValid("bad\u0001ok"));
            Assert.True(XmlTools.IsWhiteSpaceXmlString(" \t"));
        }
    }
}
