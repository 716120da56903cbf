using System;
using System.IO;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Collection of utils for working with Database Auto Configuration Wizard pages.
    /// </summary>
    public static class DbWizardUtils
    {
        /// <summary>
        /// Tries to read code file.
        /// </summary>
        /// <param name="filePath">A path to a file.</param>
        /// <param name="filePwd">File password.</param>
        /// <param name="codeFile">A reference to a code file object.</param>
        /// <param name="errorMessage">Error message (contains a string).</param>
        /// <param name="errorDescription">Full error description (contains a string).</param>
        /// <returns><c>True</c> if the operation succeeded. Otherwise returns <c>False</c> and sets out parameters.</returns>
        public static bool TryReadCodeFile(
            string filePath,
            string filePwd,
            out CodeFile codeFile,
            out string errorMessage,
            out string errorDescription)
        {
            // The out parameters are assigned up front, so every early return leaves codeFile null
            // and a successful run leaves both messages null.
            codeFile = null;
            errorMessage = null;
            errorDescription = null;

            CodeFileDescription fileDescription = null;
            string fileContent = null;
            try
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    // The first line is a plain-text header, and everything after it is the
                    // content, either XML or Base64 cipher text. A header that does not parse
                    // stops the read before the content is loaded.
                    string firstLine = sr.ReadLine();
                    fileDescription = CodeFileDescription.CreateFromString(firstLine);
                    if (fileDescription == null)
                    {
                        errorMessage = "Cannot read the specified configuration profile file";
                        errorDescription = "The file is corrupt or has an incorrect format. Specify a valid configuration profile file.";
                        return false;
                    }

                    fileContent = sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
                errorMessage = "Cannot read the specified configuration profile file";
                errorDescription = "The file is corrupt or has an incorrect format. Specify a valid configuration profile file.";
                return false;
            }

            // An encrypted file without a password is reported before any decryption is tried.
            if (fileDescription.IsEncrypted && string.IsNullOrEmpty(filePwd))
            {
                errorMessage = "Specify password to open the file";
                errorDescription = "This configuration profile file is password-protected. You must specify the password to open the file.";
                return false;
            }

            // Decrypt content if necessary
            if (fileDescription.IsEncrypted && !string.IsNullOrEmpty(filePwd))
            {
                try
                {
                    using (AlgorithmWrapper algWrapper = AlgorithmFactory.CreatePasswordBasedAes256Algorithm(filePwd))
                    using (Encryption encryption = Encryption.CreateNewEncryption(algWrapper))
                    {
                        fileContent = encryption.DecryptFromBase64String(fileContent);
                    }
                }
                catch (Exception)
                {
                    // Any decryption failure, including damaged cipher text, is reported as a
                    // wrong password.
                    errorMessage = "The password you provided is incorrect";
                    errorDescription = "Provide the correct password to open the configuration profile file.";
                    return false;
                }
            }

            // Unencrypted files reach this point with their content as read, and any supplied
            // password is ignored for them.
            try
            {
                codeFile = XmlTools.CreateFromXmlString<CodeFile>(fileContent);
            }
            catch (Exception)
            {
                errorMessage = "Cannot read the specified configuration profile file";
                errorDescription = "The file is corrupt or has an incorrect format. Specify a valid configuration profile file.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves a code file to disk.
        /// </summary>
        /// <param name="filePath">A path to a file.</param>
        /// <param name="filePwd">File password.</param>
        /// <param name="codeFile">A code file.</param>
        public static void SaveCodeFile(string filePath, string filePwd, CodeFile codeFile)
        {
            using (StreamWriter sw = File.CreateText(filePath))
            {
                bool isEncrypted = !string.IsNullOrEmpty(filePwd);

                // TryReadCodeFile relies on IsEncrypted in this header line to decide whether to
                // decrypt.
                CodeFileDescription description = new CodeFileDescription("5.0", isEncrypted);
                sw.WriteLine(description.ToString());

                string content = XmlTools.GetXmlRepresentation(codeFile);
                if (isEncrypted)
                {
                    content = EncryptWithPassword(content, filePwd);
                }

                // Write, not WriteLine, so ReadToEnd returns the content without an added trailing
                // newline.
                sw.Write(content);
                sw.Close();
            }
        }

        /// <summary>
        /// Creates a shared connector key. Key is a Base64-encoded string - the result of AES-256 algorithm's XML serialization.
        /// </summary>
        /// <returns>A string containing shared connector key.</returns>
        public static string CreateSharedKey()
        {
            // The key and IV are generated when first read during serialization, so each call
            // returns a new key.
            return XmlTools.GetXmlRepresentation(AlgorithmFactory.CreateAes256Algorithm());
        }

        /// <summary>
        /// This must use the same password-based algorithm as TryReadCodeFile. The Base64 output
        /// keeps the file plain text.
        /// </summary>
        private static string EncryptWithPassword(string content, string password)
        {
            using (AlgorithmWrapper algWrapper = AlgorithmFactory.CreatePasswordBasedAes256Algorithm(password))
            using (Encryption encryptor = Encryption.CreateNewEncryption(algWrapper))
            {
                return encryptor.EncryptToBase64String(content); 
            }
        }
    }
}
