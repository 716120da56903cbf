/*
 * A collection that enumerates ParameterId keys and returns a key's value in one of four ways: as
 * a ParameterValue, as a caller-chosen reference type, as a long, or as a bool.
 */
using System.Collections.Generic;
using JalneBex.ManagementShell.Commandlets.BusinessLogic;

namespace JalneBex.ManagementShell.Interfaces
{
    public interface IParameterCollection : IEnumerable<ParameterId>
    {
        ParameterValue Get(ParameterId parameterId);
        T Get<T>(ParameterId parameterId) where T : class;
        /// <summary>
        /// The caller supplies the fallback in defaulValue.
        /// </summary>
        long GetLong(ParameterId parameterId, long defaulValue);
        bool GetBool(ParameterId parameterId);
    }
}
