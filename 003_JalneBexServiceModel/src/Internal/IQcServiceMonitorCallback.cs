using System.ServiceModel;

namespace JalneBex.ServiceModel.Internal
{
///<summary>
/// Mapping status callback contract interface
///</summary>
public interface IQcServiceMonitorCallback
{
    /// <summary>
    /// Workflow status changed callback contract method
    /// </summary>
    /// <param name="time">Event listener time</param>
    /// <param name="status">Workflow status</param>
    [OperationContract(IsOneWay = true, Name = "WorkflowStatusChanged")]
    void WorkflowStatusChanged(System.DateTime time, WorkflowStatus status);

    /// <summary>
    /// Mapping status changed callback contract method
    /// </summary>
    /// <param name="time">Event listener time</param>
    /// <param name="status">Mapping status</param>
    [OperationContract(IsOneWay = true, Name = "MappingStatusChanged")]
    void MappingStatusChanged(System.DateTime time, MappingStatus status);

    
    /// <summary>
    /// Test Mode Mapping Counters Changed callback contract method
    /// </summary>
    /// <param name="time">Event listener time</param>
    /// <param name="mappingRunId">Mapping Run Id</param>
    /// <param name="counters">Mapping Test Mode Counters</param>
    [OperationContract(IsOneWay = true, Name = "TestModeMappingCountersChanged")]
    void TestModeMappingCountersChanged(System.DateTime time, long mappingRunId, QcCounterCollection counters);
}
}
