/*
 * Names of the remote-connector connection parameters. RemoteParameterNames is built by reflection
 * from the constants, so a new constant joins that list without further edits.
 */
using System.Collections.Generic;
using System.Reflection;

namespace JalneBex.ServiceModel
{
    public static class RemoteConnectionParameterNames
    {
        public const string UseRemoteConnector = "useRemotedConnector";
        public const string RemoteServer = "remotedServer";
        public const string RemoteServerPort = "remotedServerPort";
        public const string UseServiceAccountForRemoteConnector = "useServiceAccountForRemotedConnector";
        public const string RemoteServerLogin = "remotedServerLogin";
        public const string RemoteServerPassword = "remotedServerPassword";

        /// <summary>
        /// Has a public setter, so any code can replace the list that the static constructor
        /// assigned.
        /// </summary>
        public static IEnumerable<string> RemoteParameterNames { get; set; }

        static RemoteConnectionParameterNames()
        {
            RemoteParameterNames = EnumerateRemoteParameterNames();
        }

        /// <summary>
        /// IsLiteral together with !IsInitOnly selects only const fields. The iterator is lazy, so
        /// the reflection runs again on each enumeration and yields the six constant values in
        /// whatever order GetFields returns them.
        /// </summary>
        private static IEnumerable<string> EnumerateRemoteParameterNames()
        {
            var type = typeof(RemoteConnectionParameterNames);
            foreach (FieldInfo fieldInfo in type.GetFields(BindingFlags.Static |
                                          BindingFlags.Public | BindingFlags.FlattenHierarchy))
            {
                if (fieldInfo.IsLiteral && !fieldInfo.IsInitOnly)
                    yield return fieldInfo.GetRawConstantValue().ToString();
            }
        }
    }
}
