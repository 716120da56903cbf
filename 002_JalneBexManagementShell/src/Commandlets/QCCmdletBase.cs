/*
 * Base class shared by the cmdlets. It keeps one parameter collection per cmdlet instance, which
 * property setters fill during binding. BeginProcessing runs ValidateParameters and then
 * PrepareParameters, once. A service connection is opened lazily from a session variable, cached
 * and disposed in EndProcessing. Helpers write results and errors and resolve paths and wildcards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Provider;

using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Interfaces;

namespace JalneBex.ManagementShell.Commandlets
{
    public abstract class QCCmdletBase : PSCmdlet, IQCCmdletBase
    {
        private readonly ParameterCollection parameters = new ParameterCollection();
        /// <summary>
        /// Opened by the first GetConnection call and reused for every record until EndProcessing
        /// disposes it.
        /// </summary>
        private ConnectionEntry connection = null;

        protected ParameterCollection Parameters
        {
            get { return parameters; }
        }

        protected override void BeginProcessing()
        {
            try
            {
                ValidateParameters();
            }
            catch (Exception ex)
            {
                // ThrowTerminatingError throws, so PrepareParameters and every ProcessRecord are
                // skipped when validation fails.
                ThrowTerminatingError(new ErrorRecord(ex, "AmbiguousParameterSet", ErrorCategory.InvalidArgument, null));
            }
            
            PrepareParameters();
        }

        protected override void ProcessRecord()
        {
            
        }

        protected override void EndProcessing()
        {
            // Covers runs where no record asked for a connection. Resetting the field makes a
            // second call do nothing.
            if (this.connection != null)
            {
                this.connection.Dispose();
                this.connection = null;
            }
        }

        protected virtual void ValidateParameters()
        {
            
        }

        protected virtual void PrepareParameters()
        {
            
        }

        public void SaveConnection(object connection, string name = "DefaultQCConnection")
        {
            this.SessionState.PSVariable.Set(name, connection);
        }

        public object GetConnection (string name = "DefaultQCConnection")
        {
            if (this.connection != null)
            {
                return this.connection;
            }

            // Anything stored under this name that is not IConnectionParameters is treated as
            // absent, and a connection is built from default ConnectionParameters instead.
            object item = this.SessionState.PSVariable.GetValue(name, null);
            if (item == null || !(item is IConnectionParameters))
            {
                IConnectionParameters p = CreateDefaultConnection ();

                SaveConnection (item, "DefaultQCConnection");
                this.connection = ManagersFactory.CreateServiceConnection(p);
                return this.connection;
            }
            
            this.connection = ManagersFactory.CreateServiceConnection(item as IConnectionParameters);
            return this.connection;
        }

        public void WriteErrorToConsole(Exception ex)
        {
            // Every exception is written as a non-terminating record with the ObjectNotFound
            // category and no error id, whatever its type.
            base.WriteError(new ErrorRecord(ex, null, ErrorCategory.ObjectNotFound, null));
        }

        public void PrintList<T>(List<T> list)
        {
            // A null list writes a single null to the pipeline, while an empty list writes
            // nothing.
            if(list == null)
            {
                WriteObject(null);
                return;
            }

            foreach (T item in list)
            {
                WriteObject(item);
            }
        }

        public void PrintList<T>(T item)
        {
            if (item != null)
            {
                WriteObject(item);
            }
        }

        private static IConnectionParameters CreateDefaultConnection ()
        {
            ConnectionParameters p = new ConnectionParameters ();

            return p;
        }

        internal string GetRightPath(string path)
        {
            // Only a bare name is rebased. With the current location C:\work, "wf.xml" becomes
            // "C:\work\wf.xml", while "sub\wf.xml" and "D:\wf.xml" are returned unchanged.
            if (!string.IsNullOrEmpty(path) && string.IsNullOrEmpty(Path.GetDirectoryName(path)))
            {
                path = Path.Combine(this.SessionState.Path.CurrentFileSystemLocation.Path, path);
            }

            return path;
        }

        internal string GetFilterString(string str)
        {
            // Replaces * with % and ? with _, so "Sync*?" becomes "Sync%_"; null stays null.
            return str == null ? null : str.Replace('*', '%').Replace('?', '_');
        }
    }
}
