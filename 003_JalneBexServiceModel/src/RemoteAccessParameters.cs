/*
 * Typed view over a connection parameter collection for remote access. Each property reads or
 * writes one named string parameter and converts it to int, bool or SecureString as needed.
 * Reading an absent parameter gives null or false. Writing updates an existing parameter's value
 * or adds a new parameter.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class RemoteAccessParameters
    {
        private ConnectionParameterCollection connectionParametersInternal;

        internal RemoteAccessParameters(ConnectionParameterCollection connectionParamsRemote)
        {
            connectionParametersInternal = connectionParamsRemote;
        }

        // Remote server name
        public string Server
        {
            get { return GetConnectionParameterValue(RemoteConnectionParameterNames.RemoteServer); }
            set { SetConnectionParameterValue(RemoteConnectionParameterNames.RemoteServer, value, false); }
        }

        // Remote QC service port
        public int? Port
        {
            get
            {
                // Absent or non-numeric text gives null: "8080" yields 8080, while "" or "80a"
                // yields null.
                string s = GetConnectionParameterValue(RemoteConnectionParameterNames.RemoteServerPort);
                int port;
                if (!int.TryParse(s, out port))
                {
                    return null;
                }
                return port;
            }
            set
            {
                // Assigning null stores a null value; the parameter itself stays in the
                // collection.
                string s = value.HasValue ? value.ToString() : null;
                SetConnectionParameterValue(RemoteConnectionParameterNames.RemoteServerPort, s, false);
            }
        }

        // Use service account for remote connector
        public bool UseServiceAccountForRemoteConnector
        { 
            get
            {
                string s = GetConnectionParameterValue(RemoteConnectionParameterNames.UseServiceAccountForRemoteConnector);
                // Absent or unparsable text falls back to false; values written by the setter are
                // bool ToString output such as "True".
                bool val = false;
                bool.TryParse(s, out val);
                return val;
            }
            set
            {
                string s = value.ToString();
                SetConnectionParameterValue(RemoteConnectionParameterNames.UseServiceAccountForRemoteConnector, s, false);
            }
        }


        // Login to use
        public string UserName
        {
            get { return GetConnectionParameterValue(RemoteConnectionParameterNames.RemoteServerLogin); }
            set { SetConnectionParameterValue(RemoteConnectionParameterNames.RemoteServerLogin, value, false); }
        }

        // Password to use
        public SecureString Password
        {
            get
            {
                // Copies the stored plain text into a new SecureString on each call, so each
                // caller gets its own instance.
                string s = GetConnectionParameterValue(RemoteConnectionParameterNames.RemoteServerPassword);
                if (s == null) return null;

                var res = new SecureString();
                foreach (char c in s)
                {
                    res.AppendChar(c);
                }
                return res;
            }
            set
            {
                var s = value;
                // Password is the only property that passes true, so a newly created password
                // parameter is marked for encryption. A null SecureString stores null.
                SetConnectionParameterValue(RemoteConnectionParameterNames.RemoteServerPassword, s != null ? ToUnsecureString(s) : null, true);
            }
        }

        /// <summary>
        /// Copies the secret into unmanaged memory and builds a managed string from it. The finally
        /// block zero-fills and frees that buffer even if building the string throws.
        /// </summary>
        private static string ToUnsecureString(SecureString secureString)
        {
            IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            try
            {
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }


        /// <summary>
        /// Looks the parameter up by name; a missing parameter yields null, which each property
        /// maps to its own empty result.
        /// </summary>
        private string GetConnectionParameterValue(string parName)
        {
            ConnectionParameter connectionParameter = null;
            if (!connectionParametersInternal.TryGetValue(parName, out connectionParameter))
            {
                return null;
            }
            return connectionParameter.Value;
        }

        /// <summary>
        /// Creates the parameter on the first write and afterwards only replaces Value, so
        /// encryptValue matters only when the parameter is created.
        /// </summary>
        private void SetConnectionParameterValue(string parName, string value, bool encryptValue)
        {
            ConnectionParameter connectionParameter = null;
            if (!connectionParametersInternal.TryGetValue(parName, out connectionParameter))
            {
                connectionParameter = new ConnectionParameter(parName, value, encryptValue);
                connectionParametersInternal.Add(connectionParameter);
                return;
            }
            connectionParameter.Value = value;
        }

    }
}
