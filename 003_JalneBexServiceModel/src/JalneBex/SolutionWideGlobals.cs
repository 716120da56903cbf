/*
 * Holds identity strings for the whole assembly set, including version text taken from the
 * executing assembly's file version attribute.
 */
using System;
using System.Reflection;

// ReSharper disable CheckNamespace
namespace JalneBex
{
    internal static class SolutionWideGlobals
    {
        public const string ProgIdOrigin = "JalneBex4";

        // ReSharper disable InconsistentNaming
        private static readonly Version fileVersion =
            new Version(
                ((AssemblyFileVersionAttribute) Assembly.GetExecutingAssembly()
                    .GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true)[0]).Version);

        /// <summary>
        /// Static initializers run in text order, so fileVersion must stay above these lines.
        /// ToString(2), (3) and (4) give major.minor, then that plus build, then that plus
        /// revision, and throw if the version has fewer parts. A missing attribute makes the [0]
        /// index fail inside the type initializer, so the first use of this class throws.
        /// </summary>
        public static readonly string ProductVersion = fileVersion.ToString(2);
        public static readonly string ProductVersionWithBuildNumber = fileVersion.ToString(3);
        public static readonly string ProductVersionWithBuildAndRevisionNumber = fileVersion.ToString(4);

        public static readonly string InternalProductNameWithoutVersion = @"Quick Connect";
        public static readonly string ManufacturerName = "Quest Software, Inc.";

        /// <summary>
        /// Must come after ProductVersion and the name field; placed earlier, it would be built
        /// while both are still null and would lack them.
        /// </summary>
        public static readonly string InternalProductNameWithVersion =
            InternalProductNameWithoutVersion + " " + ProductVersion;

        public static readonly string RegistryFolderName = InternalProductNameWithVersion;
    }
}
