/*
 * Exposes one shared QcNopExtension instance, created along with the class.
 */
namespace JalneBex.ServiceModel.Internal
{
    public static class WellKnownQcExtensions
    {
        public static QcNopExtension NopExtension => nopExtension;

        private static QcNopExtension nopExtension = new QcNopExtension();
    }
}
