/*
 * Splits a Spectrum Mill spectrum filename on periods. The first part becomes the run name and the
 * second and third parts become scan numbers, and any parts after the third are ignored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

#nullable enable

namespace SpectrumMillMsmsImporter
{
    /// <summary>
    /// Determines the run name and scan number to use when handling the Spectrum Mill msms file with this filename.
    /// Example entry: 20091125_FT-ETD_PlatAdlHi_104467_09.10030.10031.PKL
    /// </summary>
    internal class FilenameParser
    {
        public string RunName { get; private set; }
        public IEnumerable<int> ScanNumbers { get; private set; }

        public FilenameParser(string fileNameEntry)
        {
            var partsByPeriod = fileNameEntry.Split(new[] { '.' });
            if (partsByPeriod.Length < 3)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Invalid filename format '{0}'", fileNameEntry));
            }
            RunName = partsByPeriod[0];
            var scanOne = Parse(partsByPeriod[1]);
            var scanTwo = Parse(partsByPeriod[2]);
            // Distinct merges equal scans, so "runA.200.200.pkl" yields run "runA" with the single
            // scan 200, while "runA.200.201.pkl" yields 200 and 201.
            ScanNumbers = new[] { scanOne, scanTwo }.Distinct();
        }

        private static int Parse(string scanNumber)
        {
            try
            {
                return int.Parse(scanNumber, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // A non-integer part such as "abc" is reported with the same exception type as a
                // filename with too few parts.
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Invalid scan number '{0}'", scanNumber));
            }
        }
    }
}
