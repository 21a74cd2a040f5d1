using System.Collections.Generic;
using System.Linq;

#nullable enable

namespace MsmsImportExport
{
    /// <summary>
    /// The sequence of a peptide with its variable modifications and mass.
    /// </summary>
    public class PeptideSequence
    {
        private readonly string sequence;
        private readonly List<PeptideModification> variableModifications;
        private readonly double molecularMass;

        /// <summary>
        /// A molecular mass of -1 means that none was given, and the mass is calculated from the
        /// sequence.
        /// </summary>
        public PeptideSequence(string sequence, IEnumerable<PeptideModification> variableModifications, double molecularMass)
        {
            this.sequence = sequence;
            this.variableModifications = new List<PeptideModification>(variableModifications);
            this.molecularMass = molecularMass;
        }

        /// <summary>
        /// The given molecular mass, or the monoisotopic mass of the sequence when none was given.
        /// </summary>
        public double CalculatedMolecularMass => molecularMass == -1 ? AminoAcidMass.MonoisotopicProteinMass(sequence) : molecularMass;

        public string Sequence => sequence;

        public int ModificationCount => variableModifications.Count;

        public IList<PeptideModification> VariableModifications => variableModifications;

        public void AddModification(PeptideModification modification)
        {
            variableModifications.Add(modification);
        }

        public void AddModifications(IEnumerable<PeptideModification> modifications)
        {
            variableModifications.AddRange(modifications);
        }

        /// <summary>
        /// The peptide's place in its protein is not known, so both ends read -1.
        /// </summary>
        public int NTerminal => -1;

        public int CTerminal => -1;

        /// <summary>
        /// The modification whose Position is the index, or null when that residue is unmodified.
        /// </summary>
        public PeptideModification? ModificationAtPosition(int index)
        {
            return variableModifications.FirstOrDefault(modification => modification.Position == index);
        }
    }
}
