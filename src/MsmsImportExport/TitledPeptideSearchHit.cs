using System.Collections.Generic;
using System.Linq;

#nullable enable

namespace MsmsImportExport
{
    /// <summary>
    /// A search hit for the MS/MS spectrum of a given run, scan and charge.
    /// </summary>
    public class TitledPeptideSearchHit : PeptideSearchHit
    {
        public TitledPeptideSearchHit(ProteinInformation protein, PeptideInformation peptide, double score, string runName, int charge, int scanNumber)
            : base(protein, peptide, score)
        {
            RunName = runName;
            Charge = charge;
            ScanNumber = scanNumber;
        }

        public string RunName { get; private set; }

        public int Charge { get; private set; }

        public int ScanNumber { get; private set; }

        /// <summary>
        /// Run name, scan number and charge carry the keys of the host's MS/MS traces, so that a
        /// hit finds its spectrum. Modifications map each position to its description.
        /// </summary>
        public override IDictionary<string, object> ToExportFormat()
        {
            return new Dictionary<string, object>
            {
                { "runName", RunName },
                { "scanNumber", ScanNumber },
                { PeakToExportFormat.Z, Charge },
                { "score", Score },
                { "accession", Protein.Accession },
                { "description", Protein.Description },
                { "proteinMass", Protein.ExpectedMass },
                { "sequence", Peptide.Sequence },
                { "precedingAminoAcid", Peptide.PrecedingAminoAcid },
                { "followingAminoAcid", Peptide.FollowingAminoAcid },
                { "molecularMass", Peptide.CalculatedMolecularMass },
                { "modifications", Peptide.VariableModifications.ToDictionary(modification => modification.Position, modification => modification.Description) },
            };
        }
    }
}
