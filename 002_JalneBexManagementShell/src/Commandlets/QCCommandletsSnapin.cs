/*
 * Describes the QC cmdlets to PowerShell as a snap-in. Fixed Name, Description and Vendor values
 * identify it. Cmdlets lazily builds one configuration entry per cmdlet class, and Formats points
 * PowerShell at an optional format file beside the assembly. The Name value is also the stem of
 * that format file name, so renaming the snap-in changes which file Formats looks for.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;

namespace JalneBex.ManagementShell.Commandlets
{
  /// <summary>
  /// RunInstaller(true) lets installutil run this PSSnapIn installer for the assembly, which
  /// records the snap-in so Add-PSSnapin can load it.
  /// </summary>
  [RunInstaller(true)]
  public class QCCommandletsSnapin : PSSnapIn
  {
    /// <summary>
    /// Every entry in Cmdlets points at this one help file, so all cmdlets share it.
    /// </summary>
    private const string helpFile = "JalneBex.ManagementShell.SnapIn.dll-Help.xml";

    /// <summary>
    ///   Collection of commandlets.
    /// </summary>
    private Collection<CmdletConfigurationEntry> cmdlets;
    /// <summary>
    /// Description for this PowerShell snap-in.
    /// </summary>
    public override string Description
    {
      // Fixed text reported as the snap-in's description once it is registered.
      get
      {
        return "This is a QCManagementShellSnapin PowerShell snap-in that includes Quick Connect commandlets.";
      }
    }
    /// <summary>
    /// Returns name for this PowerShell snap-in.
    /// </summary>
    public override string Name
    {
      get
      {
        // Changing this value changes both the snap-in's registered name and the format file name
        // that GetFileNames builds.
        return "JalneBex.ManagementShell.SnapIn";
      }
    }
    /// <summary>
    /// Returns vendor name for this PowerShell snap-in.
    /// </summary>
    public override string Vendor
    {
      get
      {
        return "Quest Software, Inc.";
      }
    }
    /// <summary>
    /// Gets the collection of commandlets exported by this snap-in.
    /// </summary>
    public Collection<CmdletConfigurationEntry> Cmdlets
    {
      get
      {
        // The collection is built on the first read and cached in the field, so later reads return
        // the same instance.
        if (cmdlets == null)
        {
          cmdlets = new Collection<CmdletConfigurationEntry>();
          // Each entry name is the verb, a hyphen, then "QC" plus the noun; here "Connect" and
          // "QCService" give "Connect-QCService", paired with the class that implements it.
          string cmdletImplTypeName = string.Format("{0}-{1}", VerbsCommunications.Connect, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.Service);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(ConnectQCServiceCmdlet), helpFile));

          // This name is built here, apart from the class's [Cmdlet] attribute; changing one does
          // not change the other.
          cmdletImplTypeName = string.Format("{0}-{1}", VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.Workflow);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(GetQCWorkflowCmdlet), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.WorkflowStatus);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(GetQCWorkflowStatusCmdlet), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsLifecycle.Start, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.Workflow);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(StartQCWorkflowCmdlet), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.SyncHistorySummaryRun);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(GetQCSyncHistorySummaryCmdlet), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.SyncHistorySummaryStep);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(GetQCSyncHistorySummaryStepCmdlet), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.SyncHistoryObjectCategory);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(GetQCSyncHistoryObjectCategoryCmdlet), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.SyncHistoryDetails);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(GetQCSyncHistoryDetailsCmdlet), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.Object);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(GetQCObjectCmdlet), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.MappedObjects);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(GetQCMappedObjectsCmdlet), helpFile));

          // Mapping and unmapping are registered under the Start verb, which gives
          // Start-QCObjectMap and Start-QCObjectUnmap.
          cmdletImplTypeName = string.Format("{0}-{1}", VerbsLifecycle.Start, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.ObjectMap);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(MapQCObjectsCmdlet), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsLifecycle.Start, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.ObjectUnmap);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(UnmapQCObjectsCmdlet), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsCommon.Set, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.ObjectPassword);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(SetQCObjectPasswordCmdlet), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.SyncHistoryStep);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(GetQCSyncHistoryStep), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.SyncHistoryWorkflow);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(GetQCSyncHistoryWorkflow), helpFile));

          // Export and Import come from the data verbs with the Workflow noun, which gives
          // Export-QCWorkflow and Import-QCWorkflow.
          cmdletImplTypeName = string.Format("{0}-{1}", VerbsData.Export, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.Workflow);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(ExportWorkflowCmdlet), helpFile));

          cmdletImplTypeName = string.Format("{0}-{1}", VerbsData.Import, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.Workflow);
          cmdlets.Add(new CmdletConfigurationEntry(cmdletImplTypeName, typeof(ImportWorkflowCmdlet), helpFile));
        }
        // Seventeen entries are added in all, one per cmdlet class.
        return cmdlets;
      }
    }

    public override string[] Formats
    {
      get
      {
        // The property asks GetFileNames for the "Format" suffix on every read, so the file's
        // presence is checked again each time.
        return GetFileNames("Format");
      }
    }
    /// <summary>
    /// Returns the "&lt;Name&gt;.&lt;suffix&gt;.ps1xml" file from the assembly folder, or an empty
    /// array if it is missing. For example, "Format" gives
    /// "JalneBex.ManagementShell.SnapIn.Format.ps1xml".
    /// </summary>
    private string[] GetFileNames(string suffix)
    {
      // Location is the loaded DLL's full path, and the next line keeps only its folder, so the
      // file is looked for next to the assembly rather than in the current directory.
      var dllPath = Assembly.GetExecutingAssembly().Location;
      dllPath = Path.GetDirectoryName(dllPath);
      dllPath = Path.Combine(dllPath, Name + string.Format(".{0}.ps1xml", suffix));
      // A missing file yields an empty array rather than a path to a file that does not exist.
      if (!File.Exists(dllPath))
        return new string[0];
      return new string[] { dllPath };
    }
  }
}
