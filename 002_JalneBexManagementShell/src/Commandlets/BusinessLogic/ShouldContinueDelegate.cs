/*
 * A yes/no prompt callback; its ref flags let answers such as yes-to-all or no-to-all reach the
 * caller.
 */
namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    internal delegate bool ShouldContinueDelegate(string query, string caption, ref bool yesToAll, ref bool noToAll);
}
