using System;
using UnityEngine;

namespace Stuff
{
    public class DataTimeUtilities
    {
        //How long will it take to reach the time present in the DateTime parameter from now;
        public static TimeSpan TimeSpanTo(DateTime time)
        {
            // Negative when the time has already passed; this uses local time.
            return (time - DateTime.Now);
        }
    }
}
