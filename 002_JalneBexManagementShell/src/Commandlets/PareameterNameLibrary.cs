using JalneBex.ManagementShell.Commandlets.BusinessLogic;

namespace JalneBex.ManagementShell.Commandlets
{
    /// <summary>
    /// The cmdlet parameter name under which a parameter id is given, for messages that name the
    /// parameter as the user typed it.
    /// </summary>
    internal static class PareameterNameLibrary
    {
        public static string GetName(ParameterId parameterId)
        {
            switch (parameterId)
            {
                case ParameterId.SourceGenerationRule:
                    return "Rule";
                default:
                    return parameterId.ToString();
            }
        }
    }
}
