using System;

namespace IxnoTro.WindowsPhone
{
    public static class Time
    {
        /// <summary>
        /// Gets the minutes elapsed since the specified start time.
        /// </summary>
        /// <param name="startTime">The start time.</param>
        /// <returns></returns>
        public static int ElapsedMinutes(DateTime startTime)
        {
            // Convert.ToInt32 rounds to the nearest whole number, banker's style, so 2.5 minutes
            // gives 2. A future start time gives a negative value.
            return Convert.ToInt32((DateTime.Now - startTime).TotalMinutes);
        }

        /// <summary>
        /// Elapsedseconds the specified start time.
        /// </summary>
        /// <param name="startTime">The start time.</param>
        /// <returns></returns>
        public static int ElapsedSeconds(DateTime startTime)
        {
            return Convert.ToInt32((DateTime.Now - startTime).TotalSeconds);
        }
    }
}
