namespace JalneBex.ManagementShell.Generic
{
    /// <summary>
    /// The base of the objects the shell writes: each wraps an object of the service model, and
    /// shows as that object's text.
    /// </summary>
    public abstract class QCBase
    {
        private readonly object wrapped;

        internal QCBase(object source)
        {
            this.wrapped = source;
        }

        public override string ToString()
        {
            return wrapped == null ? base.ToString() : wrapped.ToString();
        }
    }
}
