/*
 * Checks SpectrumMillReader against tab-separated Spectrum Mill search results, and checks the
 * plug-in's MEF exports. Header and Row give one valid record. The tests either add rows or
 * corrupt that record by text replacement, then compare each hit's export dictionary with expected
 * values or the InvalidOperationException message. The last test loads the plug-in assembly into a
 * CompositionContainer as the host does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using Xunit;

namespace SpectrumMillMsmsImporter.Tests
{
    public class ImportTests
    {
        private const string Header = "filename\tsequence\tprevious_aa\tnext_aa\tmatched_parent_mass\taccession_number\tentry_name\tprotein_mw\tparent_charge\tscore\tvarMods";
        private const string Row = "run_09.10030.10031.PKL\tPEPcTIDE\t(K)\t(A)\t1000.0\t12345\tSome protein\t50000.5\t2\t15.5\tC:57.0215 M:Oxidation";

        /// <summary>
        /// Reads the hits and their export format as ImportSearchResults joins them.
        /// </summary>
        private static List<IDictionary<string, object>> Import(string text)
        {
            // ToList runs the whole read at once, so a bad row throws inside the call that
            // Assert.Throws wraps.
            return SpectrumMillReader.ReadHits(new StringReader(text)).Select(h => h.ToExportFormat()).ToList();
        }

        [Fact]
        public void ImportGivesOneHitPerScanOfEachRow()
        {
            // The second row has an empty protein_mw and varMods, a "-" preceding residue and a
            // charge of 3.9. The first row's scans 10030 and 10031 give two hits and 2001.2001
            // gives one, three in all.
            var hits = Import(Header + "\n" + Row + "\nr.2001.2001.3.pkl\tSAMPLER\t-\t(G)\t800.4\tP01234\tOther\t\t3.9\t9.8\t\n");

            Assert.Equal(3, hits.Count);
            Assert.Equal(new object[] { 10030, 10031, 2001 }, hits.Select(h => h["scanNumber"]));
            var first = hits[0];
            Assert.Equal("run_09", first["runName"]);
            Assert.Equal(2, first["z"]);
            Assert.Equal(15.5, first["score"]);
            // A purely numeric accession is expected to gain a "gi|" prefix, while P01234 stays as
            // it is.
            Assert.Equal("gi|12345", first["accession"]);
            Assert.Equal("Some protein", first["description"]);
            Assert.Equal(50000.5, first["proteinMass"]);
            Assert.Equal("PEPCTIDE", first["sequence"]);
            Assert.Equal('K', first["precedingAminoAcid"]);
            Assert.Equal('A', first["followingAminoAcid"]);
            // The parent mass is expected to lose one proton mass: 1000.0 - 1.00727646688 =
            // 998.99272353312, compared to 9 decimal places.
            Assert.Equal(1000.0 - 1.00727646688, (double)first["molecularMass"], 9);
            // The lowercase c at index 3 is uppercased in the sequence and matched to "C:57.0215".
            // "M:Oxidation" gives nothing, as no lowercase m appears.
            Assert.Equal(new Dictionary<int, string> { { 3, "57.0215" } }, first["modifications"]);

            var last = hits[2];
            Assert.Equal("r", last["runName"]);
            Assert.Equal(3, last["z"]);
            Assert.Equal("P01234", last["accession"]);
            // An empty protein_mw gives -1, and "-" as previous_aa gives a space.
            Assert.Equal(-1.0, last["proteinMass"]);
            Assert.Equal(' ', last["precedingAminoAcid"]);
            Assert.Empty((IDictionary<int, string>)last["modifications"]);
        }

        [Theory]
        [InlineData("varMods", "vm", "Missing column 'varMods'")]
        [InlineData("PEPcTIDE", "", "Missing peptide sequence on line 2")]
        [InlineData("1000.0", "heavy", "Invalid numeric entry 'heavy'")]
        [InlineData("run_09.10030.10031.PKL", "run_09.PKL", "Invalid filename format 'run_09.PKL'")]
        [InlineData("run_09.10030.10031.PKL", "run_09.x.10031.PKL", "Invalid scan number 'x'")]
        [InlineData("PEPcTIDE", "PEPcTIDEk", "No modification listed for amino acid 'k'")]
        public void ImportRejectsBadInput(string original, string replacement, string message)
        {
            var text = (Header + "\n" + Row + "\n").Replace(original, replacement);

            var error = Assert.Throws<InvalidOperationException>(() => Import(text));
            Assert.Equal(message, error.Message);
        }

        [Fact]
        public void ImportNamesTheExporterTheHostLoads()
        {
            using (var container = new CompositionContainer(new AssemblyCatalog(typeof(SpectrumMillReaderExtension).Assembly)))
            {
                var import = container.GetExports<Func<IEnumerable<IDictionary<string, object>>>, IDictionary<string, object>>("Nonlinear.Rothbury.Lcms.ProteinIdImportMethod").Single();
                var exporters = container.GetExports<Func<Nonlinear.Extensibility.IExtensibilityDataWriter>, IDictionary<string, object>>("Nonlinear.Rothbury.Lcms.MsmsExportMethod");

                Assert.Equal("SpectrumMill", import.Metadata["Identifier"]);
                // Exactly one exporter must carry the Identifier that the import names in
                // MsmsExportMethod, the same lookup the host makes before exporting.
                Assert.Single(exporters, e => Equals(e.Metadata["Identifier"], import.Metadata["MsmsExportMethod"]));
            }
        }
    }
}
