// Stand-in for the LC-MS host application: loads the plug-in through MEF and calls its exports the
// way the host does, printing what comes back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.IO;
using System.Linq;
using Nonlinear.Extensibility;

namespace Host
{
    public static class Program
    {
        private const string ImportContract = "Nonlinear.Rothbury.Lcms.ProteinIdImportMethod";
        private const string ExportContract = "Nonlinear.Rothbury.Lcms.MsmsExportMethod";

        /// <summary>
        /// Host.exe PLUGIN.dll import | Host.exe PLUGIN.dll export SPECTRA.tsv
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 2 && args[1] == "import" || args.Length == 3 && args[1] == "export")
            {
                try
                {
                    using (var catalog = new AssemblyCatalog(Path.GetFullPath(args[0])))
                    using (var container = new CompositionContainer(catalog))
                    {
                        var import = Find<Func<IEnumerable<IDictionary<string, object>>>>(container, ImportContract, "SpectrumMill");
                        if (args[1] == "import")
                        {
                            Import(import.Value);
                        }
                        else
                        {
                            var exporter = Find<Func<IExtensibilityDataWriter>>(container, ExportContract, import.Metadata["MsmsExportMethod"]);
                            Export(exporter.Value, args[2]);
                        }
                    }
                    return 0;
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                    return 1;
                }
            }
            Console.Error.WriteLine("usage: Host.exe PLUGIN.dll import | Host.exe PLUGIN.dll export SPECTRA.tsv");
            return 2;
        }

        private static Lazy<T, IDictionary<string, object>> Find<T>(CompositionContainer container, string contract, object identifier)
        {
            return container.GetExports<T, IDictionary<string, object>>(contract).Single(e => Equals(e.Metadata["Identifier"], identifier));
        }

        private static void Import(Func<IEnumerable<IDictionary<string, object>>> importMethod)
        {
            var hits = importMethod();
            if (hits == null)
            {
                Console.WriteLine("cancelled");
                return;
            }
            foreach (var hit in hits)
            {
                Console.WriteLine(string.Join("\t", hit.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + Format(p.Value))));
            }
        }

        private static string Format(object value)
        {
            if (value is IDictionary dictionary)
            {
                return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(key => Format(key) + "=" + Format(dictionary[key]))) + "}";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// One spectrum a line: runName, scanNumber, mz, z, precursor intensity, masses and
        /// intensities (comma-separated), tab-separated, numbers in invariant culture.
        /// </summary>
        private static void Export(Func<IExtensibilityDataWriter> createExporter, string spectraFile)
        {
            var traces = File.ReadAllLines(spectraFile).Where(line => line.Length > 0).Select(line => line.Split('\t')).Select(fields => new Dictionary<string, object>
            {
                { "runName", fields[0] },
                { "scanNumber", int.Parse(fields[1], CultureInfo.InvariantCulture) },
                { "mz", double.Parse(fields[2], CultureInfo.InvariantCulture) },
                { "z", int.Parse(fields[3], CultureInfo.InvariantCulture) },
                { "query", new MsmsQuery(double.Parse(fields[4], CultureInfo.InvariantCulture)) },
                { "masses", Numbers(fields[5]) },
                { "intensities", Numbers(fields[6]) },
            }).ToList();
            using (var writer = createExporter())
            {
                foreach (var trace in traces)
                {
                    writer.Write(trace);
                }
            }
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "wrote {0} spectra", traces.Count));
        }

        private static double[] Numbers(string text)
        {
            return text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
        }
    }
}
