using System.Collections.Generic;
using System.Linq;

#nullable enable

namespace MsmsImportExport
{
    /// <summary>
    /// A peptide from a search result hit.
    /// </summary>
    public class PeptideInformation
    {
        /// <summary>
        /// The amino acid that is not part of a peptide will be represented by a space.
        /// </summary>
        public const char NoBorderAminoAcid = ' ';

        /// <summary>
        /// Gets the amino acid residue in the protein at the N-terminal end of this peptide.
        /// </summary>
        private readonly char precedingAminoAcid;
        
        /// <summary>
        /// Gets the amino acid residue in the protein at the C-terminal side of this peptide
        /// </summary>
        private readonly char followingAminoAcid;

        /// <summary>
        /// The flanking residues are held here, while everything else about the peptide is kept in
        /// this sequence object.
        /// </summary>
        private readonly PeptideSequence peptideSequence;

        /// <summary>
        /// Overloads without modifications pass an empty array, and those without a mass pass -1.
        /// </summary>
        public PeptideInformation(char precedingAminoAcid, string sequence, char followingAminoAcid)
            : this(precedingAminoAcid, sequence, followingAminoAcid, new PeptideModification[0], -1 )
        {}

        public PeptideInformation(char precedingAminoAcid, string sequence, char followingAminoAcid, double molecularMass)
            : this(precedingAminoAcid, sequence, followingAminoAcid, new PeptideModification[0], molecularMass)
        { }

        /// <summary>
        /// Overloads without flanking residues use NoBorderAminoAcid on both sides.
        /// </summary>
        public PeptideInformation(string sequence, IEnumerable<PeptideModification> variableModifications)
            : this(NoBorderAminoAcid, sequence, NoBorderAminoAcid, variableModifications, -1)
        { }

        public PeptideInformation(string sequence, IEnumerable<PeptideModification> variableModifications, double molecularMass)
            : this(NoBorderAminoAcid, sequence, NoBorderAminoAcid, variableModifications, molecularMass)
        { }

        public PeptideInformation(string sequence, double molecularMass)
            : this(NoBorderAminoAcid, sequence, NoBorderAminoAcid, new PeptideModification[0], molecularMass)
        { }

        public PeptideInformation(char precedingAminoAcid, string sequence, char followingAminoAcid, IEnumerable<PeptideModification> variableModifications)
            : this(precedingAminoAcid, sequence, followingAminoAcid, variableModifications, -1)
        {}

        /// <summary>
        /// Builds the PeptideSequence from the sequence, the modifications and the mass. The
        /// flanking residues stay outside it.
        /// </summary>
        public PeptideInformation(char precedingAminoAcid, string sequence, char followingAminoAcid, IEnumerable<PeptideModification> variableModifications, double molecularMass)
            : this(precedingAminoAcid, followingAminoAcid, new (sequence, variableModifications, molecularMass))
        {}
        
        /// <summary>
        /// Every other constructor ends here. The sequence, modifications, mass and terminal
        /// positions all come from peptideSequence, and this class only forwards them.
        /// </summary>
        public PeptideInformation(char precedingAminoAcid, char followingAminoAcid, PeptideSequence peptideSequence)
        {
            this.precedingAminoAcid = precedingAminoAcid;
            this.followingAminoAcid = followingAminoAcid;
            this.peptideSequence = peptideSequence;
        }

        /// <summary>
        /// The molecular mass calculated from peptide sequence.
        /// </summary>
        public double CalculatedMolecularMass => peptideSequence.CalculatedMolecularMass;

        /// <summary>
        /// Changes go to the peptide sequence, because this class keeps no modification list of its
        /// own.
        /// </summary>
        public void AddModification(PeptideModification modification)
        {
            peptideSequence.AddModification(modification);
        }

        /// <summary>
        /// Gets the amino acid residue in the protein at the N-terminal end of this peptide.
        /// </summary>
        public char PrecedingAminoAcid => precedingAminoAcid;

        /// <summary>
        /// Gets the amino acid residue in the protein at the C-terminal side of this peptide.
        /// </summary>
        public char FollowingAminoAcid => followingAminoAcid;

        /// <summary>
        /// The sequence that makes up the peptide in PROTEINCENTER format.
        /// </summary>
        public string Sequence => peptideSequence.Sequence;

        /// <summary>
        /// The number of variable modifications to this peptide.
        /// </summary>
        public int ModificationCount => peptideSequence.ModificationCount;

        /// <summary>
        /// The list of variable modifications to this peptide.
        /// </summary>
        public IList<PeptideModification> VariableModifications => peptideSequence.VariableModifications;

        /// <summary>
        /// Forwards the whole batch to the peptide sequence, as AddModification does for one.
        /// </summary>
        public void AddModifications(IEnumerable<PeptideModification> modifications)
        {
            peptideSequence.AddModifications(modifications);
        }

        /// <summary>
        /// The index of the amino acid on the N-terminal side of the sequence of the peptide in the protein.
        /// Counting from zero.
        /// </summary>
        public int NTerminal => peptideSequence.NTerminal;

        /// <summary>
        /// The index in the protein of the amino acid at the C-terminal side of the sequence of the peptide.
        /// </summary>
        public int CTerminal => peptideSequence.CTerminal;

        /// <summary>
        /// The result is nullable, so callers must handle a null return.
        /// </summary>
        public PeptideModification? ModificationAtPosition(int index)
        {
            return peptideSequence.ModificationAtPosition(index);
        }
    }
}
