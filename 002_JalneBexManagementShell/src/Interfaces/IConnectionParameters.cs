/*
 * Read-only settings for reaching a server as a user; Port is nullable, and the password is held
 * as a SecureString.
 */
using System.Security;

namespace JalneBex.ManagementShell.Interfaces
{
    public interface IConnectionParameters
    {
        string ServerName { get; }
        int? Port { get; }
        string User { get; }
        string Domain { get; }
        SecureString Password { get; }
    }
}
