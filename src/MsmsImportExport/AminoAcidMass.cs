using System;
using System.Globalization;
using System.Linq;

#nullable enable

namespace MsmsImportExport
{
    internal static class AminoAcidMass
    {
        /// <summary>
        /// Indexed by letter minus 'A'. The value -1 marks O, U and X, which ResidueMass rejects. B
        /// and Z hold the means of D/N and E/Q.
        /// </summary>
        private static readonly double[] monoisotopicMass = {
            71.037114, // A
            (115.02694 + 114.04293) / 2, // B
            103.00919, // C
            115.02694, // D
            129.04259, // E
            147.06841, // F
            57.021464, // G
            137.05891, // H
            113.08406, // I
            113.08406, // J
            128.09496, // K
            113.08406, // L
            131.040485, // M
            114.04293, // N
            -1, // O
            97.052764, // P
            128.05858, // Q
            156.10111, // R
            87.032028, // S
            101.04768, // T
            -1, // U
            99.068414, // V
            186.07931, // W
            -1, // X
            163.06332, // Y
            128.550585 // Z
        };

        /// <summary>
        /// Water is added once per chain, and characters at or below a space are skipped. "G" gives
        /// 18.010565 + 57.021464 = 75.032029.
        /// </summary>
        public static double MonoisotopicProteinMass(string sequence)
        {
            var totalMass = 18.010565; //water
            foreach (var symbol in sequence.ToCharArray().Where(c=>c > ' '))
            {
                totalMass += ResidueMass(symbol);
            }
            return totalMass;
        }

        public static int MonoisotopicNominalProteinMass(string sequence)
        {
            // Math.Round uses banker's rounding, so an exact .5 goes to the even integer.
            return (int) Math.Round(MonoisotopicProteinMass(sequence));
        }

        public static double ResidueMass(char residue)
        {
            // Lowercase letters fall outside 'A'-'Z' and throw.
            if (residue is < 'A' or > 'Z')
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "{0} is not a valid residue symbol", residue));
            }
            var mass = monoisotopicMass[residue - 'A'];
            if (mass < 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "{0} is not a valid residue symbol", residue));
            }
            return mass;
        }
    }
}
