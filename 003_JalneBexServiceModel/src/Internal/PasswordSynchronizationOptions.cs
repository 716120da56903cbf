/*
 * Holds a single flag, IsPasswordSyncEnabled; the internal constructor restricts creating
 * instances to code with internal access.
 */
namespace JalneBex.ServiceModel.Internal
{
    public class PasswordSynchronizationOptions
    {
        internal PasswordSynchronizationOptions() { }

        bool isPasswordSyncEnabled;

        public bool IsPasswordSyncEnabled
        {
            get { return isPasswordSyncEnabled; }
            set { isPasswordSyncEnabled = value; }
        }
    }
}
