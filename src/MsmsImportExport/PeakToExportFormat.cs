using System;
using System.Collections.Generic;

namespace MsmsImportExport
{
    /// <summary>
    /// A helper class with constants to use when creating and decoding data export format dictionaries
    /// </summary>
    internal static class PeakToExportFormat
    {
        public const string PeakObject = "peak";
        public const string Id = "id";
        public const string Mz = "mz";
        public const string Z = "z";
        public const string ChromatogramStartReferenceRetentionTime = "minimumRetentionTime";
        public const string ChromatogramEndReferenceRetentionTime = "maximumRetentionTime";

        /* NOTE: these values are obsolete and may not be set.
         * Use the mean and/or standard deviation
         * to record the minimum and maximum retention times instead
        */
        public const string NominalReferenceRetentionTime = "referenceRetentionTime";
        public const string MaximumNominalRetentionTimeAllRuns = "maximumRetentionTimeAllRuns";
        public const string MinimumNominalRetentionTimeAllRuns = "minimumRetentionTimeAllRuns";

        /// <summary>
        /// The mean retention time.
        /// </summary>
        public const string NominalRetentionTimeMean = "retentionTimeMean";

        /// <summary>
        /// The standard deviation of the retention time.
        /// If the maximum and minimum retention times are set but the mean and standard deviation are not, use the maximum and minimum.
        /// </summary>
        public const string NominalRetentionTimeStandardDeviation = "retentionTimeStd";

        // the maximum retention time is (mean) + 3 * (standard deviation)
        public static TimeSpan ChooseMaximumRetentionTime(IDictionary<string, object> peak)
        {
            return RetentionTimeLimit(peak, ChromatogramEndReferenceRetentionTime, 3);
        }

        // the minimum retention time is (mean) - 3 * (standard deviation)
        public static TimeSpan ChooseMinimumRetentionTime(IDictionary<string, object> peak)
        {
            return RetentionTimeLimit(peak, ChromatogramStartReferenceRetentionTime, -3);
        }

        /// <summary>
        /// The standard deviation key must always be present, because Get throws on a missing key.
        /// A zero value selects the stored limit instead of mean ± 3 sd, and the mean key is needed
        /// only when sd is nonzero.
        /// </summary>
        private static TimeSpan RetentionTimeLimit(IDictionary<string, object> peak, string chromatogramLimit,  int standardDeviations)
        {
            var sd = peak.Get<TimeSpan>(NominalRetentionTimeStandardDeviation);
            TimeSpan value;
            if (sd.Ticks == 0)
            {
                value = peak.Get<TimeSpan>(chromatogramLimit);
            }
            else
            {
                var mean = peak.Get<TimeSpan>(NominalRetentionTimeMean);
                // A mean of 10:00 and an sd of 0:30 give a maximum of 11:30 and a minimum of 8:30.
                // Multiplying ticks keeps the result exact.
                value = mean + TimeSpan.FromTicks(sd.Ticks * standardDeviations);
            }
            return value;
        }
    }
}
