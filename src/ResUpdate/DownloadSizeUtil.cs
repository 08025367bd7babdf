/*
 * Turns a byte count or a bytes-per-second rate into a short label, choosing B, KB or MB by
 * 1024-based thresholds.
 */
using System;

namespace ResUpdate
{
    public class DownloadSizeUtil
    {
        private static readonly float OneKb = 1024;
        private static readonly float OneMb = 1024 * OneKb;

        public static string GetSizeFormatString(float totalSize)
        {
            if (totalSize < OneKb)
            {
                return string.Format("{0}B", totalSize);
            }

            if (totalSize < OneMb)
            {
                // Sizes keep one decimal, with halves rounded away from zero: for example, 1536
                // bytes gives 1.5KB and 2,621,440 bytes gives 2.5MB.
                return string.Format("{0}KB", Math.Round(totalSize / OneKb, 1, MidpointRounding.AwayFromZero));
            }

            return string.Format("{0}MB", Math.Round(totalSize / OneMb, 1, MidpointRounding.AwayFromZero));
        }

        public static string GetSpeedFormatString(float speed)
        {
            if (speed < OneKb)
            {
                return string.Format("{0}B/S", speed);
            }

            if (speed < OneMb)
            {
                // Speeds round to whole units using the default to-even rounding, so 2560 B/s (2.5
                // KB) shows as 2KB/S.
                return string.Format("{0}KB/S",Math.Round(speed / OneKb));
            }

            return string.Format("{0}MB/S", Math.Round(speed / OneMb));
        }
    }
}
