/*
 * Converts '*' and '?' wildcards into '%' and '_', the wildcard characters of SQL LIKE patterns,
 * for single strings, for every value of a hashtable and for selected members of two filter types.
 */
using System.Collections;
using JalneBex.ManagementShell.QCServiceClient.Filters;

namespace JalneBex.ManagementShell
{
  /// <summary>
  /// Represents a class containing some static methods for QCSynHistory managers 
  /// which were created to perform operations with a QCSyncHistory service.
  /// </summary>
  internal static class Tools
  {
    public static Hashtable CorrectWildcards(this Hashtable source)
    {
      if (source == null)
        return null;
      // The method works on a copy, so the caller's hashtable is unchanged; each value is turned
      // into its string form first, so 5 becomes "5" and null stays null.
      var result = new Hashtable(source);
      foreach (DictionaryEntry item in source)
      {
        object key = item.Key;
        var value = item.Value != null ? item.Value.ToString() : null;
        object correctedValue = CorrectWildcards(value);
        result[key] = correctedValue;
      }
      return result;
    }

    public static string CorrectWildcards(this string value)
    {
      if (value == null)
        return null;

      // For example, "Jo*n?" becomes "Jo%n_"; characters that are already '%' or '_' pass through
      // unchanged.
      string result = value.Replace('*', '%');

      result = result.Replace('?', '_');

      return result;
    }

    public static FilterForSyncHistoryOperations CorrectWildcards(this FilterForSyncHistoryOperations filter)
    {
      if (filter == null)
        return null;

      // The filter overloads change the given filter in place and return that same instance.
      filter.DstFilter = CorrectWildcards(filter.DstFilter);
      filter.SrcFilter = CorrectWildcards(filter.SrcFilter);
      filter.RequestFilter = CorrectWildcards(filter.RequestFilter);

      return filter;
    }

    public static FilterForQCObjects CorrectWildcards(this FilterForQCObjects filter)
    {
      if (filter == null)
        return null;

      filter.EntryFilter = CorrectWildcards(filter.EntryFilter);
      return filter;
    }
  }
}
