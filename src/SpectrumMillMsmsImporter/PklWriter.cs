/*
 * Writes one PKL text file per MS/MS trace dictionary, using streams supplied by the creator
 * passed in. Each file starts with a line of precursor m/z, intensity and charge, followed by one
 * mass and intensity pair per line. The file name is built from the trace's run name, scan number
 * and charge, and all numbers are formatted with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using MsmsImportExport;
using Nonlinear.Extensibility;

#nullable enable

namespace SpectrumMillMsmsImporter
{
    /// <summary>
    /// Write a PKL file with the contents of a given msms trace (PeakToExportFormat.MsmsTrace dictionary)
    /// </summary>
    public class PklWriter : IExtensibilityDataWriter
    {
        private readonly IExportStreamCreator fileCreator;

        public PklWriter(IExportStreamCreator fileCreator)
        {
            this.fileCreator = fileCreator;
        }

        ~PklWriter()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {}

        public void Write(IDictionary<string, object> msmsTrace)
        {
            using (var stream = fileCreator.CreateExportStream(FileName(msmsTrace)))
            using (var writer = new StreamWriter(stream))
            {
                var precursorMz = msmsTrace.Get<double>("mz");
                var charge = msmsTrace.Get<int>("z");
                // The query value is read before the intensity check, so this key must exist even
                // when precursorIntensity is supplied.
                var query = msmsTrace.Get<object>("query");
                var precursorIntensity = msmsTrace.Get("precursorIntensity", double.NaN);
                // NaN is the default for an absent precursorIntensity key, so only in that case is
                // the intensity taken from the query object's PrecursorIntensity property.
                if (double.IsNaN(precursorIntensity))
                {
                    precursorIntensity = ReflectionHelper.GetProperty<double>(query, "PrecursorIntensity");
                }
                writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}", precursorMz, precursorIntensity, charge));
                var masses = (IEnumerable<double>)msmsTrace.Get<double[]>("masses");
                var intensities = (IEnumerable<double>)msmsTrace.Get<double[]>("intensities");
                var massEnumerator = masses.GetEnumerator();
                var intensityEnumerator = intensities.GetEnumerator();
                // Pairs stop at the end of the shorter array, so trailing masses or intensities
                // without a partner are not written.
                while (massEnumerator.MoveNext() && intensityEnumerator.MoveNext())
                {
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}", massEnumerator.Current, intensityEnumerator.Current));
                }
            }
        }

        public static string FileName(IDictionary<string, object> msmsTrace)
        {
            var runName = msmsTrace.Get<string>("runName");
            var scanNumber = msmsTrace.Get<int>("scanNumber");
            var charge = msmsTrace.Get<int>("z");
            // Example: run "runA", scan 17 and charge 2 give "runA.17.17.2.pkl", with the scan
            // repeated as both start and end.
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{1}.{2}.pkl", runName, scanNumber, charge);
        }
    }
}
