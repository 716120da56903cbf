/*
 * Puts string, parameter and attribute encryption helpers in front of an IEncryptionManager and
 * keeps two process-wide instances. LocalEncryption is created lazily on first use around
 * ProtectedDataEncryption. SharedEncryption exists only after ResetSharedEncryption has been
 * called with an algorithm, and reading it throws until then. CreateNewEncryption chooses a
 * SymmetricEncryptionManager or an RsaEncryptionManager from the wrapper's algorithm type, and the
 * helpers route their byte work through that manager's EncryptString and DecryptToString.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using JalneBex.UnifiedConnectorModel;
using QcAttribute = JalneBex.UnifiedConnectorModel.QcAttribute;
using System.Collections.Generic;

namespace JalneBex.ServiceModel.Internal
{
    public class Encryption : IDisposable
    {
        /// <summary>
        /// Set to null by Dispose, after which this instance can't encrypt or decrypt.
        /// </summary>
        private IEncryptionManager encryptionManager;

        private static Encryption localEncryption;

        private static Encryption sharedEncryption;

        private Encryption(IEncryptionManager encryptionManager)
        {
            this.encryptionManager = encryptionManager;
        }

        public static Encryption LocalEncryption
        {
            get
            {
                // Checked once outside the lock to avoid locking on every read, and again inside
                // it so that two threads racing on first use still create only one instance.
                if (localEncryption == null)
                {
                    lock (typeof(Encryption))
                    {
                        if (localEncryption == null)
                        {
                            localEncryption = new Encryption(new ProtectedDataEncryption());
                        }
                    }
                }
                return localEncryption;
            }
        }

        /// <summary>
        /// Never creates an instance; callers must call ResetSharedEncryption first or they get an
        /// ApplicationException.
        /// </summary>
        public static Encryption SharedEncryption
        {
            get
            {
                if (sharedEncryption == null)
                {
                    throw new ApplicationException("Shared Encryption is not configured");
                }
                return sharedEncryption;
            }
        }

        /// <summary>
        /// Disposes the previous shared manager under the lock before replacing it. A null wrapper
        /// makes CreateNewEncryption return null, so later reads of SharedEncryption throw again.
        /// Any caller still holding the old instance now holds one whose manager has been disposed.
        /// </summary>
        public static void ResetSharedEncryption(AlgorithmWrapper algorithmWrapper)
        {
            lock (typeof(Encryption))
            {
                if (sharedEncryption != null)
                {
                    sharedEncryption.encryptionManager.Dispose();
                }
                sharedEncryption = CreateNewEncryption(algorithmWrapper);
            }
        }

        /// <summary>
        /// Returns null for a null wrapper and throws ArgumentException for a type with no case.
        /// Aes and Rijndael both use the symmetric manager, each with its own algorithm object from
        /// the wrapper.
        /// </summary>
        public static Encryption CreateNewEncryption(AlgorithmWrapper algorithmWrapper)
        {
            Encryption encryption = null;


            if (algorithmWrapper != null)
            {
                switch (algorithmWrapper.AlgorithmType)
                {
                    case AlgorithmTypes.Aes:
                        encryption = new Encryption(new SymmetricEncryptionManager(algorithmWrapper.AesAlgorithm));
                        break;
                    case AlgorithmTypes.RSA:
                        encryption = new Encryption(new RsaEncryptionManager(algorithmWrapper.RSAAlgorithm));
                        break;
                    case AlgorithmTypes.Rijndael:
                        encryption = new Encryption(new SymmetricEncryptionManager(algorithmWrapper.RijndaelAlgorithm));
                        break;
                    default:
                        throw new ArgumentException("Can't make Encryption for this algorithm");
                }
            }
            return encryption;
        }

        public byte[] EncryptString(string str)
        {
            return this.encryptionManager.EncryptString(str);
        }

        public string DecryptString(byte[] bytes)
        {
            return this.encryptionManager.DecryptToString(bytes);
        }

        /// <summary>
        /// Covers both static and dynamic parameters and skips those already encrypted or not
        /// required to be. A null or empty value stores an empty array instead of calling the
        /// manager. Only EncryptedValue is assigned here.
        /// </summary>
        public void EncryptExtension(ExtensionCommand ext)
        {
            foreach (ExtensionParameter extensionParameter in ext.Parameters.Concat(ext.DynamicParameters))
            {
                if (!extensionParameter.IsEncrypted && extensionParameter.MustBeEncrypted)
                {
                    extensionParameter.EncryptedValue = string.IsNullOrEmpty(extensionParameter.Value) ? new byte[0] : EncryptString(extensionParameter.Value);
                }
            }
        }

        /// <summary>
        /// Unlike EncryptExtension, null or empty values are left untouched, so their
        /// EncryptedValue keeps whatever it held.
        /// </summary>
        public void EncryptConnectionParameters(IEnumerable<ConnectionParameter> connectionParameters)
        {
            foreach (ConnectionParameter connectionParameter in connectionParameters)
            {
                if (connectionParameter.MustBeEncrypted && !connectionParameter.IsEncrypted && !string.IsNullOrEmpty(connectionParameter.Value))
                {
                    connectionParameter.EncryptedValue = this.encryptionManager.EncryptString(connectionParameter.Value);
                }
            }
        }

        /// <summary>
        /// Only parameters marked encrypted are decrypted; the others keep their current Value.
        /// </summary>
        public void DecryptConnectionParameters(IEnumerable<ConnectionParameter> connectionParameters)
        {
            foreach (ConnectionParameter connectionParameter in connectionParameters)
            {
                if (connectionParameter.IsEncrypted)
                {
                    connectionParameter.Value = this.encryptionManager.DecryptToString(connectionParameter.EncryptedValue);
                }
            }
        }

        /// <summary>
        /// Accepts only COMMON attributes. Each value is cast to string and encrypted separately,
        /// so a non-string value makes Cast throw InvalidCastException while the array is built.
        /// </summary>
        public JalneBex.UnifiedConnectorModel.QcAttribute EncryptQcAttribute(QcAttribute src)
        {
            if (src.Type != QcAttributeType.COMMON)
            {
                throw new ArgumentOutOfRangeException("src.Type");
            }
            return new QcAttribute(src.Name, src.Type, src.Values.Cast<string>().Select(i => this.EncryptString(i)).ToArray(), true, true);
        }

        /// <summary>
        /// Requires a COMMON attribute that is marked encrypted and has encrypted values; otherwise
        /// it throws ArgumentOutOfRangeException naming the failed check. Returns a plain attribute
        /// built from the decrypted strings.
        /// </summary>
        public JalneBex.UnifiedConnectorModel.QcAttribute DecryptQcAttribute(QcAttribute src)
        {
            if (src.Type != QcAttributeType.COMMON)
            {
                throw new ArgumentOutOfRangeException("src.Type");
            }
            if (!src.Encrypted)
            {
                throw new ArgumentOutOfRangeException("src.Encrypted");
            }
            if (src.EncryptedValues == null)
            {
                throw new ArgumentOutOfRangeException("src.EncryptedValues");
            }
            return new QcAttribute(src.Name, src.EncryptedValues.Select(i => this.DecryptString(i)).ToArray());
        }

        /// <summary>
        /// Stores cipher bytes as text. DecryptFromBase64String reverses this and throws
        /// FormatException on invalid base64.
        /// </summary>
        public string EncryptToBase64String(string str)
        {
            return Convert.ToBase64String(this.EncryptString(str));
        }

        public string DecryptFromBase64String(string base64Str)
        {
            return this.DecryptString(Convert.FromBase64String(base64Str));
        }

        /// <summary>
        /// The Guid constructor needs exactly 16 bytes from GetHashBytes. The manager isn't used,
        /// so the result is the same on any instance.
        /// </summary>
        public Guid CreateMD5Hash(string str)
        {
            return new Guid(JalneBex.UnifiedConnectorModel.Md5HashGenerator.Md5HashGenerator.GetHashBytes(str));
        }

        /// <summary>
        /// The manager is set to null after disposal, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.encryptionManager != null)
            {
                this.encryptionManager.Dispose();
                this.encryptionManager = null;
            }
        }
    }
}
