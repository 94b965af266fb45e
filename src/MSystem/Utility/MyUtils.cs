/*
 * Gives the current UTC time as whole seconds since the Unix epoch.
 */
using System;

namespace MSystem.Utility
{
    public static class MyUtils
    {
        public static long getTimeSec()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
