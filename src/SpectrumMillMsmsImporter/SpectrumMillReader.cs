/*
 * Parses a tab-separated Spectrum Mill summary, finding eleven columns by header name, and turns
 * each record into one search hit per distinct scan number in its filename column. ReadHits drives
 * the private MoveNext/Current pair. MoveNext reads a record, builds a peptide and protein from
 * it, and stores a lazy sequence of hits in Current, which ReadHits drains before reading the next
 * record. Missing columns, empty required fields and unparsable numbers raise
 * InvalidOperationException, which ends the enumeration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MsmsImportExport;
using Nonlinear.Detroit.CsvParse;

#nullable enable

namespace SpectrumMillMsmsImporter
{
    /// <summary>
    /// Reader of Spectrum Mill summary files
    /// </summary>
    public class SpectrumMillReader : IDisposable
    {
        private readonly CsvReader csvReader;
        private readonly int fileNameColumn;
        private readonly int sequenceColumn;
        private readonly int nextAAColumn;
        private readonly int previousAAColumn;
        private readonly int peptideMassColumn;
        private readonly int accessionColumn;
        private readonly int descriptionColumn;
        private readonly int proteinMassColumn;
        private readonly int chargeColumn;
        private readonly int scoreColumn;
        private readonly int modificationColumn;

        /// <summary>
        /// Read records from a text stream
        /// </summary>
        /// <param name="textReader">a text stream that represents a Spectrum Mill summary file</param>
        /// <returns>an enumerable collection of search hits</returns>
        public static IEnumerable<TitledPeptideSearchHit> ReadHits(TextReader textReader)
        {
            // Because this is an iterator, the body runs only when enumeration begins, so
            // missing-column errors appear then, and the reader is disposed when the enumeration
            // finishes or its enumerator is disposed.
            using (var reader = new SpectrumMillReader(textReader))
            {
                while (reader.MoveNext())
                {
                    foreach (var searchResult in reader.Current)
                    {
                        yield return searchResult;
                    }
                }
            }
        }

        private SpectrumMillReader(TextReader textReader)
        {
            csvReader = new CsvReader(textReader, true, '\t');
            fileNameColumn = RequiredColumn("filename");
            sequenceColumn = RequiredColumn("sequence");
            nextAAColumn = RequiredColumn("next_aa");
            previousAAColumn = RequiredColumn("previous_aa");
            peptideMassColumn = RequiredColumn("matched_parent_mass");
            accessionColumn = RequiredColumn("accession_number");
            descriptionColumn = RequiredColumn("entry_name");
            proteinMassColumn = RequiredColumn("protein_mw");
            chargeColumn = RequiredColumn("parent_charge");
            scoreColumn = RequiredColumn("score");
            modificationColumn = RequiredColumn("varMods");
        }

        private int RequiredColumn(string columnHeader)
        {
            // A negative index means the header row has no such column.
            var index = csvReader.GetFieldIndex(columnHeader);
            if (index < 0)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Missing column '{0}'", columnHeader));
            }
            return index;
        }

        ~SpectrumMillReader()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the managed disposal path releases the CSV reader, and the finalizer path
                // leaves it alone.
                csvReader.Dispose();
            }           
        }

        IEnumerable<TitledPeptideSearchHit> Current { get; set; }

        private bool MoveNext()
        {
            var success = csvReader.ReadNextRecord();
            if (success)
            {
                var fileName = new FilenameParser(csvReader[fileNameColumn]);
                var sequence = ReadRequiredField("peptide sequence", sequenceColumn);
                var next = csvReader[nextAAColumn];
                var previous = csvReader[previousAAColumn];
                var peptideMass = Parse(csvReader[peptideMassColumn]);
                var rawAccession = ReadRequiredField("accession number", accessionColumn);
                var textDescription = csvReader[descriptionColumn];
                var textExpectedMass = csvReader[proteinMassColumn];
                // An empty protein mass becomes -1 rather than an error.
                var expectedMass = string.IsNullOrEmpty(textExpectedMass) ? -1 : Parse(textExpectedMass);
                // Charge is parsed as a double and truncated by the cast, so "2.0" and "2.7" both
                // give 2.
                var charge = (int)Parse(csvReader[chargeColumn]);
                var score = Parse(csvReader[scoreColumn]);
                var modificationDescriptions = new ModificationParser(csvReader[modificationColumn]);
                // The matched parent mass is treated as a singly charged m/z, so MolecularMass
                // removes one proton: 1001.00727646688 becomes 1000.
                var massCharge = new MassCharge(peptideMass, 1);
                // Modifications are found in the original-case sequence because lowercase letters
                // mark modified residues, while the stored sequence is uppercased.
                var peptide = new PeptideInformation(AminoAcid(previous), sequence.ToUpper(CultureInfo.InvariantCulture), AminoAcid(next), modificationDescriptions.Modifications(sequence), massCharge.MolecularMass);
                var protein = new ProteinInformation(Accession(rawAccession), textDescription, expectedMass);
                var runName = fileName.RunName;
                // Every hit from one record shares the same peptide and protein instances, so a
                // change to one hit's peptide shows in the others.
                Current = fileName.ScanNumbers.Select(scan => new TitledPeptideSearchHit(protein, peptide, score, runName, charge, scan));
            }
            return success;
        }

        private string ReadRequiredField(string userPresentableFieldName, int fieldIndex)
        {
            var field = csvReader[fieldIndex];
            if (string.IsNullOrEmpty(field))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Missing {0} on line {1}", userPresentableFieldName,  csvReader.CurrentRecordIndex + 2));
            }
            return field;
        }

        private static string Accession(string text)
        {
            var accession = text;
            // An all-digit accession gets a "gi|" prefix, so "12345" becomes "gi|12345", and any
            // other text passes through unchanged.
            if (text.All(char.IsNumber))
            {
                accession = string.Format(CultureInfo.InvariantCulture, "gi|{0}", text);
            }
            return accession;
        }

        private static double Parse(string text)
        {
            // Both parse failures are rethrown as InvalidOperationException quoting the text,
            // matching the other errors this reader raises.
            try
            {
                return double.Parse(text, CultureInfo.InvariantCulture);
            }
            catch (OverflowException)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Invalid numeric entry '{0}'", text));
            }
            catch (FormatException)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Invalid numeric entry '{0}'", text));
            }
        }

        private static char AminoAcid(string text)
        {
            // Parentheses are dropped and '-' becomes a space, so "(K)" gives 'K', "-" gives ' ',
            // and an empty field gives NoBorderAminoAcid; only the first character is kept.
            var amino = text.Replace("(", string.Empty).Replace(")", string.Empty).Replace('-', ' ');
            if (string.IsNullOrEmpty(amino))
            {
                amino = new string(PeptideInformation.NoBorderAminoAcid, 1);
            }
            return amino[0];
        }
    }
}
