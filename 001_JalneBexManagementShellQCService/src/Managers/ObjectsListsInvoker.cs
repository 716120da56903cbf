/*
 * Lazily fetches pages from a server-side channel through a delegate and converts each page to the
 * output type before yielding it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JalneBex.ManagementShell.QCServiceClient.Converters;

namespace JalneBex.ManagementShell.QCServiceClient.Managers
{
    internal static class ObjectsListsInvoker
    {
        public delegate IList<TOut> GetPageDelegate<TOut>(Guid channelId, Int32 pageSize);

        public static IEnumerable<IList<TOut>> GetObjectsLists<TOut, TIn>(
            GetPageDelegate<TIn> methodToGetPage, Guid channelId, Int32 pageSize, IConverterEx<TOut, TIn> converter)
        {
            IList<TIn> page;
            do
            {
                // Each call reads the next page of the same channel. With a size of 10, pages of
                // 10, 10 and 3 items yield three lists. A total of exactly 20 items costs a third
                // call, and that short page is also yielded.
                page = methodToGetPage(channelId, pageSize);
                IList<TOut> convertedPage = converter.Convert(page);
                yield return convertedPage;
            } while (page.Count == pageSize);
        }
    }
}
