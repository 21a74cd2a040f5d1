/*
 * Checks that PklWriter, writing through a WriteToFolderStreamCreator, turns each host trace
 * dictionary into its own peak-list file in a folder, and that a folder that cannot be written to
 * surfaces as MS2FileCreationException. Trace builds dictionaries in the shape the host passes,
 * with a fixed m/z of 501.25 and a query whose precursor intensity is 2000.5.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Host;
using MsmsImportExport;
using Xunit;

namespace SpectrumMillMsmsImporter.Tests
{
    public class ExportTests
    {
        private static Dictionary<string, object> Trace(string runName, int scanNumber, int charge, double[] masses, double[] intensities)
        {
            return new Dictionary<string, object>
            {
                { "runName", runName },
                { "scanNumber", scanNumber },
                { "mz", 501.25 },
                { "z", charge },
                { "query", new MsmsQuery(2000.5) },
                { "masses", masses },
                { "intensities", intensities },
            };
        }

        [Fact]
        public void ExportWritesEachTraceToItsPklFile()
        {
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            try
            {
                var withIntensity = Trace("runA", 10030, 2, new[] { 100.1, 200.25 }, new[] { 10.0, 20.5 });
                // An explicit precursorIntensity entry is expected to win over the query's value:
                // runA's header line reads 123.5, while runB, lacking the entry, takes 2000.5 from
                // its MsmsQuery.
                withIntensity["precursorIntensity"] = 123.5;
                // Surplus masses are not written.
                var fromQuery = Trace("runB", 2001, 3, new[] { 150.0, 250.0, 350.0 }, new[] { 5.0, 6.0 });
                // The old file has four lines, so the assertion of exactly three lines below shows
                // that a file of the same name is replaced, not appended to.
                File.WriteAllText(Path.Combine(directory.FullName, "runB.2001.2001.3.pkl"), "old contents\nold\nold\nold\n");

                using (var writer = new PklWriter(new WriteToFolderStreamCreator(directory)))
                {
                    writer.Write(withIntensity);
                    writer.Write(fromQuery);
                }

                // Files are named run.scan.scan.charge.pkl, with m/z, precursor intensity and
                // charge on the first line, then one mass and intensity per line; whole numbers
                // lose their decimal part, as 10.0 becomes "10".
                Assert.Equal(new[] { "501.25\t123.5\t2", "100.1\t10", "200.25\t20.5" }, File.ReadAllLines(Path.Combine(directory.FullName, "runA.10030.10030.2.pkl")));
                Assert.Equal(new[] { "501.25\t2000.5\t3", "150\t5", "250\t6" }, File.ReadAllLines(Path.Combine(directory.FullName, "runB.2001.2001.3.pkl")));
            }
            finally
            {
                directory.Delete(true);
            }
        }

        [Fact]
        public void ExportToAFolderThatIsNotThereFails()
        {
            var missing = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            var writer = new PklWriter(new WriteToFolderStreamCreator(missing));

            // Nothing creates the folder, so opening the file fails with
            // DirectoryNotFoundException, an IOException that WriteToFolderStreamCreator wraps.
            var error = Assert.Throws<MS2FileCreationException>(() => writer.Write(Trace("runA", 1, 2, new double[0], new double[0])));
            Assert.IsAssignableFrom<IOException>(error.InnerException);
        }
    }
}
