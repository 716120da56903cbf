/*
 * Stores cmdlet parameter values keyed by ParameterId and reads them back with typed fallbacks. A
 * lookup of a missing id returns the collection's empty ParameterValue. Each typed getter checks
 * IsEmpty before it reads Value, so an absent parameter gives a default instead of an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using JalneBex.ManagementShell.Interfaces;
using System.Management.Automation.Runspaces;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
	public class ParameterCollection : IParameterCollection, IEnumerable<ParameterId>
	{
		/// <summary>
		/// Sentinel that Get returns for every missing id. It is created once per collection, so
		/// all misses within one collection return the same object.
		/// </summary>
		readonly ParameterValue empty = ParameterValue.Empty;
		readonly Dictionary<ParameterId, ParameterValue> parameters = new Dictionary<ParameterId, ParameterValue>();
		public ParameterCollection()
		{
		}
		public ParameterValue Get(ParameterId parameterId)
		{
			ParameterValue result;
			if (!this.parameters.TryGetValue(parameterId, out result)) {
				return this.empty;
			}
			return result;
		}
		/// <summary>
		/// Returns null both when the id is missing and when the stored value is not a T.
		/// </summary>
		public T Get<T>(ParameterId parameterId) where T : class
		{
			ParameterValue parameterValue = this.Get(parameterId);
			if (parameterValue.IsEmpty) {
				return default(T);
			}
			return parameterValue.Value as T;
		}
		/// <summary>
		/// Parses the text form of the stored value, so a stored int 42 or string "42" both give
		/// 42. An entry holding "abc", or no entry at all, returns defaulValue.
		/// </summary>
		public long GetLong(ParameterId parameterId, long defaulValue)
		{
			ParameterValue parameterValue = this.Get(parameterId);
			if (parameterValue.IsEmpty) {
				return defaulValue;
			}
			long result;
			if (!Int64.TryParse(parameterValue.Value.ToString(), out result)) {
				return defaulValue;
			}
			return result;
		}
		/// <summary>
		/// Gives false when the id is absent. Otherwise the stored value must cast to
		/// SwitchParameter, and its conversion to bool gives the result.
		/// </summary>
		public bool GetBool(ParameterId parameterId)
		{
			return !this.Get(parameterId).IsEmpty && (bool)(SwitchParameter)this.Get(parameterId).Value;
		}
		/// <summary>
		/// A null value removes an existing entry, so later reads treat it as missing. For an id
		/// not yet stored, the value is added as given.
		/// </summary>
		public void Set(ParameterId parameterId, object value)
		{
			if (this.parameters.ContainsKey(parameterId)) {
				if (value == null) {
					this.parameters.Remove(parameterId);
					return;
				}
				ParameterValue parameterValue = new ParameterValue(value);
				this.parameters[parameterId] = parameterValue;
				return;
			} else {
				ParameterValue parameterValue2 = new ParameterValue(value);
				this.parameters.Add(parameterId, parameterValue2);
			}
		}
		/// <summary>
		/// Enumerates the stored ids, not their values.
		/// </summary>
		public IEnumerator<ParameterId> GetEnumerator()
		{
			return this.parameters.Keys.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
