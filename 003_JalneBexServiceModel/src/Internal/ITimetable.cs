using System;

namespace JalneBex.ServiceModel.Internal
{
/// <summary>
/// TimetableProvider object.
/// </summary>
public interface ITimetable
{
    ///<summary>
    /// The next date-time according to the current time
    ///</summary>
    ///<param name="currentTime">The sample date-time</param>
    ///<returns>
    /// if the specified interation is daily, hourly, weekly basis. 
    /// we have more than one next date-time value, so will closer returned 
    ///</returns>
    DateTime GetNextTime(DateTime currentTime);
}
}
