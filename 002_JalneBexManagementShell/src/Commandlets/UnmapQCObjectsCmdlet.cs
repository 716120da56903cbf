using System.Management.Automation;
using JalneBex.ManagementShell.QCServiceClient;
using JalneBex.ManagementShell.QCServiceClient.Interfaces;

namespace JalneBex.ManagementShell.Commandlets
{
  /// <summary>
  /// <para type="synopsis">The Unmap QCObject Cmdlet is used to unmap two objects: the unmapping objects should be specified in the parameters.</para>
  /// <para type="description">The Unmap QCObject Cmdlet was created to be able to perform objects' unmapping operations.</para>
  /// </summary>
  [Cmdlet(VerbsLifecycle.Start, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.ObjectUnmap)]
  public class UnmapQCObjectsCmdlet : QCServiceCmdlet
  {
    /// <summary>
    /// <para type="description">The first object from the target pair. It can be an identifier or a record from mapped object list DataSet.</para>
    /// </summary>
    [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
    [ValidateNotNullOrEmpty]
    [Alias("Object1")]
    public QCObject QCObject1 { get; set; }

    /// <summary>
    /// <para type="description">The second object from the target pair. It can be an identifier or a record from mapped object list DataSet.</para>
    /// </summary>
    [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
    [ValidateNotNullOrEmpty]
    [Alias("Object2")]
    public QCObject QCObject2 { get; set; }

    /// <summary>
    /// Asks the service to unmap the two objects and writes the boolean result, followed by any
    /// message the service returned.
    /// </summary>
    protected override void ProcessRecord()
    {
      base.ProcessRecord();

      var connection = GetConnection("DefaultConnection");
      IQCMappingOperaionsManager manager = QCManagersFactory.GetQCMappingOperaionsManager(connection);

      string resultMsg;
      // The result message can be non-empty whether the call succeeds or not.
      bool isObjectsUnmapped = manager.Unmap(QCObject1, QCObject2, out resultMsg);

      // The boolean is written before the warning, so scripts can test the output whatever the
      // warning says.
      WriteObject(isObjectsUnmapped);

      // A null or empty message produces no warning.
      if (!string.IsNullOrEmpty(resultMsg))
        WriteWarning(resultMsg);
    }
  }
}
