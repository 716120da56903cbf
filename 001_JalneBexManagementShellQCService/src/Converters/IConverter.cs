/*
 * Contracts for converting TIn values into TOut, singly or, through the Ex variant, a whole list
 * at once.
 */
using System;
using System.Collections.Generic;

namespace JalneBex.ManagementShell.QCServiceClient.Converters
{
    public interface IConverterEx<TOut, TIn> : IConverter<TOut, TIn>
    {
        IList<TOut> Convert(IList<TIn> inputList);
    }
    public interface IConverter<out TOut, in TIn>
    {
        TOut Convert(TIn inputObject);
    }
}
