/*
 * Converts one TIn to one TOut; covariant in TOut and contravariant in TIn.
 */
using System;
using System.ServiceModel;

namespace JalneBex.ServiceModel
{
	public interface IConverter<out TOut, in TIn>
	{
		TOut Convert(TIn inputObject);
	}
}
