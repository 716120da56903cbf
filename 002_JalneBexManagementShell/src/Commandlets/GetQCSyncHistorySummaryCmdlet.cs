using System;
using System.Linq;
using System.Management.Automation;

using JalneBex.ManagementShell.QCServiceClient;
using JalneBex.ManagementShell.QCServiceClient.Filters;

namespace JalneBex.ManagementShell.Commandlets
{
  /// <summary>
  /// <para type="synopsis">Returns summary information for the specified run as a collection of initial summary, object summary and summary steps.</para>
  /// <para type="description">This command is used to get information about the specified sync operation. This information includes start and end times for the sync op, workflow ID, run ID, and overall status of the operation.</para>
  /// </summary>
  [Cmdlet(VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.SyncHistorySummaryRun, DefaultParameterSetName = "RunId")]
  public class GetQCSyncHistorySummaryCmdlet : QCServiceCmdlet
  {
    /// <summary>
    /// The filter parameters write through to this object, which is passed as is to the
    /// workflow-name query.
    /// </summary>
    private readonly FilterForSyncHistoryRuns Filter = new FilterForSyncHistoryRuns();

    /// <summary>
    /// <para type="description">Specifies the run ID (the unique numeric identifier for the sync op).</para>
    /// </summary>
    [Parameter(
      ParameterSetName = "RunId",
      Position = 0,
      Mandatory = true,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [ValidateNotNullOrEmpty]
    [Alias("Run")]
    public long? RunId { get; set; }

    /// <summary>
    /// <para type="description">Specifies the workflow name. Wildcard characters can be used. </para>
    /// </summary>
    [Parameter(
      ParameterSetName = "Workflow",
      Position = 0,
      Mandatory = true,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [ValidateNotNullOrEmpty]
    [Alias("Workflow")]
    public string WorkflowName { get; set; }

    #region Filter's params

    /// <summary>
    /// <para type="description">Returns not more than N rows with the information about sync operations.</para>
    /// </summary>
    [Parameter(
      Position = 1,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [Alias("N")]
    [ValidateNotNullOrEmpty]
    public int? LastN { get { return Filter.LastN; } set { Filter.LastN = value; } }
    
    /// <summary>
    /// <para type="description">If specified, returns only sync operations started before the specified date.</para>
    /// <para type="description">The settings should be specified as a string in YYYY-MM-DDThh:mm:ss format; YYYY-MM-DDThh:mm format; YYYY-MM-DD format; Thh:mm:ss format; or Thh:mm format.</para>
    /// </summary>
    [Parameter(
      Position = 2,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [Alias("StartedB")]
    [ValidateNotNullOrEmpty]
    public DateTime? StartedBefore { get { return Filter.StartedBefore; } set { Filter.StartedBefore = value; } }
    
    /// <summary>
    /// <para type="description">If specified, returns only sync operations started after the specified date.</para>
    /// <para type="description">The settings should be specified as a string in YYYY-MM-DDThh:mm:ss format; YYYY-MM-DDThh:mm format; YYYY-MM-DD format; Thh:mm:ss format; or Thh:mm format.</para>
    /// </summary>
    [Parameter(
      Position = 3,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [Alias("StartedA")]
    [ValidateNotNullOrEmpty]
    public DateTime? StartedAfter { get { return Filter.StartedAfter; } set { Filter.StartedAfter = value; } }
    
    /// <summary>
    /// <para type="description">If specified, returns only sync runs ended before the specified date.</para>
    /// <para type="description">The settings should be specified as a string in YYYY-MM-DDThh:mm:ss format; YYYY-MM-DDThh:mm format; YYYY-MM-DD format; Thh:mm:ss format; or Thh:mm format.</para>
    /// </summary>
    [Parameter(
      Position = 4,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [Alias("EndedB")]
    [ValidateNotNullOrEmpty]
    public DateTime? EndedBefore { get { return Filter.EndedBefore; } set { Filter.EndedBefore = value; } }
    
    /// <summary>
    /// <para type="description">If specified, returns only sync runs ended after the specified date.</para>
    /// <para type="description">The settings should be specified as a string in YYYY-MM-DDThh:mm:ss format; YYYY-MM-DDThh:mm format; YYYY-MM-DD format; Thh:mm:ss format; or Thh:mm format.</para>
    /// </summary>
    [Parameter(
      Position = 5,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [Alias("EndedA")]
    [ValidateNotNullOrEmpty]
    public DateTime? EndedAfter { get { return Filter.EndedAfter; } set { Filter.EndedAfter = value; } }

    #endregion

    /// <summary>
    /// Writes one run summary for a run ID, or every run summary of the workflows that match a name
    /// and the filter.
    /// </summary>
    protected override void ProcessRecord()
    {
      base.ProcessRecord();

      // Uses the connection saved under this name. The workflow cmdlets use
      // GlobalConstants.ConnectionName instead.
      var connection = GetConnection("DefaultConnection");

      var manager = QCManagersFactory.GetQCSyncHistoryManager(connection);

      // A bound RunId means the RunId parameter set was chosen. The filter parameters are ignored
      // on this path.
      if (RunId != null)
      {
        QCHystorySummaryRun result;

        //to obtaine a run summary info by id
        result = manager.GetQCSyncHistorySummary(RunId.Value);

        // Writes the single result as it comes back, with no check for null.
        WriteObject(result);
      }
      else
      {
        // Converts "*" to "%" and "?" to "_", so "Wf?*" is sent as "Wf_%".
        var correctWorkflowName = Tools.CorrectWildcards(WorkflowName);

        var operations = manager.GetQCSyncHistorySummary(correctWorkflowName, Filter);

        // Merges the grouped result lists so that each run goes down the pipeline on its own.
        var summaryRuns = operations.SelectMany(list => list);

        foreach (var run in summaryRuns)
          WriteObject(run);
      }
    }

  }
}
