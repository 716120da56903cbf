using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security.Cryptography;
using JalneBex.UnifiedConnectorModel.Md5HashGenerator;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Wrapper class is used to store instances of System.Security.Cryptography's algorithms. Stores AES-256, RSA-1024 or Rijndael-256 algorithm instance.
    /// </summary>
    public class AlgorithmWrapper : IXmlSerializable, IDisposable
    {
        /// <summary>
        /// Current algorithm type.
        /// </summary>
        private AlgorithmTypes algorihtmType;

        /// <summary>
        /// Current <see cref="System.Security.Cryptography.Aes"/> instance.
        /// </summary>
        private Aes aesAlgorithm;

        /// <summary>
        /// Current <see cref="System.Security.Cryptography.RSA"/> instance.
        /// </summary>
        private RSA rsaAlgorithm;

        /// <summary>
        /// Current <see cref="System.Security.Cryptography.RijndaelManaged"/> instance.
        /// </summary>
        private RijndaelManaged rijndaelAlgorithm;



        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlgorithmWrapper"/> class. Used for XML serialization.
        /// </summary>
        internal AlgorithmWrapper()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlgorithmWrapper"/> class with the specified <see cref="System.Security.Cryptography.Aes"/> algorithm instance.
        /// </summary>
        /// <param name="algorithm">The <see cref="System.Security.Cryptography.Aes"/> algorithm instance.</param>
        public AlgorithmWrapper(Aes algorithm)
        {
            // From here on the wrapper owns the passed instance, and Dispose clears it.
            this.aesAlgorithm = algorithm;
            this.algorihtmType = AlgorithmTypes.Aes;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlgorithmWrapper"/> class with the specified <see cref="System.Security.Cryptography.RSA"/> algorithm instance.
        /// </summary>
        /// <param name="algorithm">The <see cref="System.Security.Cryptography.RSA"/> algorithm instance.</param>
        public AlgorithmWrapper(RSA algorithm)
        {
            this.rsaAlgorithm = algorithm;
            this.algorihtmType = AlgorithmTypes.RSA;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlgorithmWrapper"/> class with the specified <see cref="System.Security.Cryptography.RijndaelManaged"/> algorithm instance.
        /// </summary>
        /// <param name="algorithm">The <see cref="System.Security.Cryptography.RijndaelManaged"/> algorithm instance.</param>
        public AlgorithmWrapper(RijndaelManaged algorithm)
        {
            this.rijndaelAlgorithm = algorithm;
            this.algorihtmType = AlgorithmTypes.Rijndael;
        }

        #endregion

        /// <summary>
        /// Gets the type of the algorithm stored in this instance.
        /// </summary>
        public AlgorithmTypes AlgorithmType { get { return this.algorihtmType; } }

        /// <summary>
        /// Gets an <see cref="System.Security.Cryptography.Aes"/> instance wrapped by this instance.
        /// </summary>
        public Aes AesAlgorithm { get { return this.aesAlgorithm; } }

        /// <summary>
        /// Gets an <see cref="System.Security.Cryptography.RSA"/> instance wrapped by this instance.
        /// </summary>
        public RSA RSAAlgorithm { get { return this.rsaAlgorithm; } }

        /// <summary>
        /// Gets an <see cref="System.Security.Cryptography.RijndaelManaged"/> instance wrapped by this instance.
        /// </summary>
        public RijndaelManaged RijndaelAlgorithm { get { return this.rijndaelAlgorithm; } }

        /// <summary>
        /// Calculates the hash of the current algorithm's XML representation.
        /// </summary>
        /// <returns>The string containing hash value of the current algorithm's XML representation.</returns>
        public string CalclulateHash()
        {
            // The XML includes the key material. The hash therefore changes whenever a key or IV
            // changes, and is equal for wrappers holding the same keys.
            var xml = XmlTools.GetXmlRepresentation(this);
            return Md5HashGenerator.GetHashString(xml); 
        }

        /// <summary>
        /// Returns <c>null</c>
        /// </summary>
        /// <returns>Nothing.</returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null is what IXmlSerializable expects when no schema is provided.
            return null;
        }

        /// <summary>
        /// Generates the underlaying algorithm from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> stream from which the underlaying algorithm object is deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            // Each recognized element replaces the matching field and the type, and fields set
            // earlier are kept. After several elements, AlgorithmType names the last one read.
            // Unknown elements are skipped.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "Aes":
                            {
                                this.aesAlgorithm = new AesCryptoServiceProvider();
                                this.algorihtmType = AlgorithmTypes.Aes;
                                // The method group binds to the private Aes overload by the type
                                // of the second argument.
                                XmlTools.ReadInOuterScope(reader, this.aesAlgorithm, ReadXml);
                            }
                            break;
                        case "RSA":
                            {
                                this.rsaAlgorithm = new RSACryptoServiceProvider();
                                this.algorihtmType = AlgorithmTypes.RSA;
                                XmlTools.ReadInOuterScope(reader, this.rsaAlgorithm, ReadXml);
                            }
                            break;
                        case "Rijndael":
                            {
                                this.rijndaelAlgorithm = new RijndaelManaged();
                                this.algorihtmType = AlgorithmTypes.Rijndael;
                                XmlTools.ReadInOuterScope(reader, this.rijndaelAlgorithm, ReadXml);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Converts an item of this configuration object to its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Only the first non-null algorithm is written, in the order Aes, RSA, Rijndael. After
            // Dispose all of them are null and no element is written.
            if (this.aesAlgorithm != null)
            {
                WriteXml(writer, this.aesAlgorithm);
            }
            else if (this.rsaAlgorithm != null)
            {
                WriteXml(writer, this.rsaAlgorithm);
            }
            else if (this.rijndaelAlgorithm != null)
            {
                WriteXml(writer, this.rijndaelAlgorithm);
            }
        }

        #region Private methods

        /// <summary>
        /// Generates a <see cref="System.Security.Cryptography.Aes"/> algorithm from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> stream from which the <see cref="System.Security.Cryptography.Aes"/> algorithm object is deserialized.</param>
        /// <param name="alg">The <see cref="System.Security.Cryptography.Aes"/> algorithm object.</param>
        private static void ReadXml(XmlReader reader, Aes alg)
        {
            // If no Aes element follows, alg keeps the key and IV it was created with. Elements
            // other than key and iv are ignored, and bad Base64 throws FormatException.
            if (reader.ReadToFollowing("Aes"))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "key":
                                {
                                    // The Aes setter rejects a key whose length is not a legal AES
                                    // key size.
                                    alg.Key = Convert.FromBase64String(reader.ReadString());
                                }
                                break;
                            case "iv":
                                {
                                    alg.IV = Convert.FromBase64String(reader.ReadString());
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generates a <see cref="System.Security.Cryptography.RSA"/> algorithm from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> stream from which the <see cref="System.Security.Cryptography.RSA"/> algorithm object is deserialized.</param>
        /// <param name="alg">The <see cref="System.Security.Cryptography.RSA"/> algorithm object.</param>
        private static void ReadXml(XmlReader reader, RSA alg)
        {
            if (reader.ReadToFollowing("RSA"))
            {
                // ReadOuterXml returns the whole RSA element, wrapper tag included, and moves the
                // reader past its end.
                alg.FromXmlString(reader.ReadOuterXml());
            }
        }

        /// <summary>
        /// Generates a <see cref="System.Security.Cryptography.RijndaelManaged"/> algorithm from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> stream from which the <see cref="System.Security.Cryptography.RijndaelManaged"/> algorithm object is deserialized.</param>
        /// <param name="alg">The <see cref="System.Security.Cryptography.RijndaelManaged"/> algorithm object.</param>
        private static void ReadXml(XmlReader reader, RijndaelManaged alg)
        {
            // Same element layout as the Aes reader.
            if (reader.ReadToFollowing("Rijndael"))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "key":
                                {
                                    alg.Key = Convert.FromBase64String(reader.ReadString());
                                }
                                break;
                            case "iv":
                                {
                                    alg.IV = Convert.FromBase64String(reader.ReadString());
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts an item of the specified <see cref="System.Security.Cryptography.Aes"/> object to its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        /// <param name="alg">The specified <see cref="System.Security.Cryptography.Aes"/> object.</param>
        private static void WriteXml(XmlWriter writer, Aes alg)
        {
            // Element names here must match the strings that ReadXml and the private readers
            // switch on.
            writer.WriteStartElement("Aes");

            // Reading Key or IV on an algorithm that has none yet generates a random one, so
            // serializing a fresh instance fixes its key at this point.
            writer.WriteElementString("key", Convert.ToBase64String(alg.Key));
            writer.WriteElementString("iv", Convert.ToBase64String(alg.IV));

            writer.WriteEndElement();
        }

        /// <summary>
        /// Converts an item of the specified <see cref="System.Security.Cryptography.RSA"/> object to its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        /// <param name="alg">The specified <see cref="System.Security.Cryptography.RSA"/> object.</param>
        private static void WriteXml(XmlWriter writer, RSA alg)
        {
            writer.WriteStartElement("RSA");

            // ToXmlString(true) includes the private parameters. WriteRaw inserts that XML
            // unescaped, so it must already be well-formed.
            writer.WriteRaw(alg.ToXmlString(true));

            writer.WriteEndElement();
        }

        /// <summary>
        /// Converts an item of the specified <see cref="System.Security.Cryptography.RijndaelManaged"/> object to its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        /// <param name="alg">The specified <see cref="System.Security.Cryptography.RijndaelManaged"/> object.</param>
        private static void WriteXml(XmlWriter writer, RijndaelManaged alg)
        {
            writer.WriteStartElement("Rijndael");

            writer.WriteElementString("key", Convert.ToBase64String(alg.Key));
            writer.WriteElementString("iv", Convert.ToBase64String(alg.IV));

            writer.WriteEndElement();
        }

        #endregion


        /// <summary>
        /// Clear releases each algorithm and the field is then nulled, so a second call does
        /// nothing and later WriteXml writes no element. AlgorithmType is left unchanged.
        /// </summary>
        public void Dispose()
        {
            if (this.aesAlgorithm != null)
            {
                this.aesAlgorithm.Clear();
                this.aesAlgorithm = null;
            }
            if (this.rsaAlgorithm != null)
            {
                this.rsaAlgorithm.Clear();
                this.rsaAlgorithm = null;
            }
            if (this.rijndaelAlgorithm != null)
            {
                this.rijndaelAlgorithm.Clear();
                this.rijndaelAlgorithm = null;
            }
        }
    }
}
