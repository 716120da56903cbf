/*
 * Readonly shared descriptors for four kinds of operation counters, built once when the class is
 * first used, so callers can reuse the same instances instead of creating new ones.
 */
namespace JalneBex.ServiceModel.Internal
{
    public static class WellKnownCounterDescriptors
    {
        public static readonly OperationsCounterDescriptor TestModeOperationsCounterDescriptor = new OperationsCounterDescriptor(QcCounterType.TestModeOperations);
        public static readonly OperationsCounterDescriptor OperationCreationErrorsCounterDescriptor = new OperationsCounterDescriptor(QcCounterType.OperationCreationErrors);
        public static readonly OperationsCounterDescriptor SuccessOperationsCounterDescriptor = new OperationsCounterDescriptor(QcCounterType.SuccessOperations);
        public static readonly OperationsCounterDescriptor FailedOperationsCounterDescriptor = new OperationsCounterDescriptor(QcCounterType.FailedOperations);
    }
}
