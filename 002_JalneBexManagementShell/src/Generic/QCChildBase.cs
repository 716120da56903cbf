/*
 * Base for wrappers that sit under a parent wrapper; it keeps a name field and a parent link that
 * SetParent sets and Parent reads.
 */
namespace JalneBex.ManagementShell.Generic
{
    // ReSharper disable once InconsistentNaming
    public abstract class QCChildBase : QCBase
    {
        protected string name = string.Empty;
        /// <summary>
        /// Stays null until SetParent is called.
        /// </summary>
        protected QCChildBase parent;

        internal QCChildBase(object source) : base(source)
        {
        }

        internal QCChildBase Parent => parent;

        internal void SetParent(QCChildBase parent)
        {
            this.parent = parent;
        }
    }
}
