/*
 * Adds a list overload; IList forces both type parameters to be invariant.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;

namespace JalneBex.ServiceModel
{
	public interface IConverterEx<TOut, TIn> : IConverter<TOut, TIn>
	{
		IList<TOut> Convert(IList<TIn> inputList);
	}
}
