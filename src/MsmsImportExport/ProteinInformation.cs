#nullable enable

namespace MsmsImportExport
{
    /// <summary>
    /// The protein that a search result hit matches.
    /// </summary>
    public class ProteinInformation
    {
        /// <summary>
        /// An expected mass of -1 means that none was given.
        /// </summary>
        public ProteinInformation(string accession, string description, double expectedMass)
        {
            Accession = accession;
            Description = description;
            ExpectedMass = expectedMass;
        }

        /// <summary>
        /// The identifier of the protein in its database.
        /// </summary>
        public string Accession { get; private set; }

        /// <summary>
        /// The name or description of the protein.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// The mass of the protein, or -1 when none was given.
        /// </summary>
        public double ExpectedMass { get; private set; }
    }
}
