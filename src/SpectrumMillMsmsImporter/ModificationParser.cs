using System;
using System.Collections.Generic;
using System.Globalization;
using MsmsImportExport;

#nullable enable

namespace SpectrumMillMsmsImporter
{
    /// <summary>
    /// Compose a list of peptide modifications from the modified amino acids list given in the Spectrum Mill output.
    /// An example of this string is "C:57.0999 M:O 12.0379 Q:Omega-N-methylarginine".
    /// </summary>
    internal class ModificationParser
    {
        private readonly Dictionary<string, string> descriptions = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Tokens are split on spaces and kept only if they hold exactly one colon. In "C:57.0999
        /// M:O 12.0379" the token "12.0379" is dropped and M maps to "O".
        /// </summary>
        public ModificationParser(string modificationDescription)
        {
            foreach (var modification in modificationDescription.Split(' '))
            {
                var modificationParts = modification.Split(new[] { ':' });
                if (modificationParts.Length == 2)
                {
                    AddModificationDescription(modificationParts[0], modificationParts[1]);
                }
            }
        }

        private void AddModificationDescription(string modifiedAminoAcid, string description)
        {
            // A residue listed twice throws instead of letting one description win.
            if (descriptions.ContainsKey(modifiedAminoAcid))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Duplicate modification listed for amino acid '{0}'", modifiedAminoAcid));
            }
            descriptions.Add(modifiedAminoAcid, description);
        }

        /// <summary>
        /// Lowercase letters mark modified residues. Each one is looked up whatever its case and
        /// recorded at its zero-based index, so "PEpTIDE" gives one modification at position 2.
        /// </summary>
        public IEnumerable<PeptideModification> Modifications(string sequence)
        {
            var modifications = new List<PeptideModification>();
            for (var i = 0; i < sequence.Length; i++)
            {
                if (char.IsLower(sequence[i]))
                {
                    try
                    {
                        modifications.Add(new PeptideModification(descriptions[sequence.Substring(i, 1)], i));
                    }
                    catch (KeyNotFoundException)
                    {
                        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "No modification listed for amino acid '{0}'", sequence[i]));
                    }
                }
            }
            return modifications;
        }
    }
}
