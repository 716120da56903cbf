/*
 * Exposes a parameter's underlying value as an untyped object.
 */
using System.Security;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
  interface IParameterType
  {
    object Value { get; }
  }
}
