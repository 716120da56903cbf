/*
 * Sets and reads named SecureValue pairs; a list keeps order and allows repeated names.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace JalneBex.ServiceModel
{
	public interface IDynamicParameters
	{
		void SetDynamicParameters(IList<KeyValuePair<string, SecureValue>> parameters);

		IList<KeyValuePair<string, SecureValue>> GetDynamicParameters();
	}
}
