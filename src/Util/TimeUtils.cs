using System;

namespace Renrebex.Util {
    public static class TimeUtils {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>This machine's clock in milliseconds since 1970 UTC.</summary>
        public static long CurrentTimeMillis {
            get { return DateTime.UtcNow.ToTimeMillis(); }
        }

        /// <summary>Milliseconds since 1970 UTC; a local time is converted to UTC first.</summary>
        public static long ToTimeMillis(this DateTime dateTime) {
            if (dateTime.Kind == DateTimeKind.Local) {
                dateTime = dateTime.ToUniversalTime();
            }
            return (dateTime.Ticks - Epoch.Ticks) / TimeSpan.TicksPerMillisecond;
        }
    }
}
