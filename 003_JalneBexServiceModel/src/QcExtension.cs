/*
 * Base class for extensions, which report output through the Write methods and read variables
 * through GetWellKnownVars. All of these route through ExecuteImpl, which reads ExtensionServices
 * once and does nothing, or returns a default, when no services are attached. ExtensionServices
 * must be assigned for any output to go anywhere. Subclasses must supply GetUIPages, and the three
 * processing hooks are empty unless a subclass overrides them.
 */
using System;
using System.Collections.Generic;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public abstract class QcExtension
    {
        #region Services/Collections

        public abstract IList<QcExtensionPage> GetUIPages();

        #endregion Services/Collections

        #region Public Properties

        public IQcExtensionServices ExtensionServices { get; set; }

        #endregion Public Properties

        #region Write* methods

        public void WriteDebug(string text)
        {
            ExecuteImpl(o => o.WriteDebug(text));
        }

        public void WriteError(string text)
        {
            ExecuteImpl(o => o.WriteError(text));
        }

        public void WriteObject(Object item)
        {
            ExecuteImpl(o => o.WriteObject(item));
        }

        public void WriteVerbose(string text)
        {
            ExecuteImpl(o => o.WriteVerbose(text));
        }

        public void WriteWarning(string text)
        {
            ExecuteImpl(o => o.WriteWarning(text));
        }

        #endregion Write* methods


        #region Public Methods

        public IQcWellKnownVars GetWellKnownVars()
        {
            // Without services attached this returns null, the default for an interface type.
            return ExecuteImpl(o => o.WellKnownVars);
        }

        public virtual void BeginProcessing()
        {
        }

        public virtual void EndProcessing()
        {
        }

        public virtual void ProcessRecord()
        {
            // default does nothing
        }

        private void ExecuteImpl(Action<IQcExtensionServices> action)
        {
            // Reading the property once into a local means a concurrent change to null between the
            // check and the call can't cause a null dereference.
            IQcExtensionServices context = ExtensionServices;
            if (context != null)
            {
                action(context);
            }
        }

        private T ExecuteImpl<T>(Func<IQcExtensionServices, T> action)
        {
            IQcExtensionServices context = ExtensionServices;
            if (context != null)
            {
                return action(context);
            }

            return default(T);
        }

        #endregion Public Methods

    }
}
