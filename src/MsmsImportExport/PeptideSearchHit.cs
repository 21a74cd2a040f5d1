using System.Collections.Generic;

#nullable enable

namespace MsmsImportExport
{
    /// <summary>
    /// A match between an MS/MS spectrum and a peptide
    /// </summary>
    public abstract class PeptideSearchHit
    {
        /// <summary>
        /// Create the search hit with normalized keys
        /// </summary>
        /// <returns>A dictionary export format representation of the search hit.</returns>
        public abstract IDictionary<string, object> ToExportFormat();
        /// <summary>
        /// Protected, so hits come only from subclasses, which also define the export dictionary
        /// keys. The private setters fix Protein, Score and Peptide once they are constructed.
        /// </summary>
        protected PeptideSearchHit(ProteinInformation protein, PeptideInformation peptide, double score)
        {
            Protein = protein;
            Score = score;
            Peptide = peptide;
        }

        /// <summary>
        /// The protein that matches the peptide
        /// </summary>
        public ProteinInformation Protein { get; private set; }

        /// <summary>
        /// The score of the match between the peptide and the spectrum
        /// </summary>
        public double Score { get; private set; }

        /// <summary>
        /// The matching peptide
        /// </summary>
        public PeptideInformation Peptide { get; private set; }
    }
}
