#nullable enable

namespace MsmsImportExport
{
    /// <summary>
    /// A peptide's modified amino acid
    /// </summary>
    public class PeptideModification
    {
        private readonly int position;

        /// <summary>
        /// Position is the zero-based index of the residue in the peptide. Description stays
        /// settable, while Position is fixed at construction.
        /// </summary>
        public PeptideModification(string description, int position)
        {
            Description = description;
            this.position = position;
        }

        /// <summary>
        /// The identifier for this modification.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The index of the modified amino acid in the peptide. 
        /// </summary>
        public int Position => position;
    }
}
