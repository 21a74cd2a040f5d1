/*
 * Converts between an ion's m/z, its charge and the neutral molecular mass by adding or removing
 * one proton mass per charge, and instances cannot change once built.
 */
#nullable enable

namespace MsmsImportExport
{
    internal class MassCharge
    {
        private const double protonMass = 1.00727646688;
        private readonly double mz;
        private readonly int charge;

        public static MassCharge FromMolecularMass(double molecularMass, int charge)
        {
            // Example: mass 1000 at charge 2 gives m/z 500 + 1.00727646688 = 501.00727646688, so
            // charge must be nonzero.
            return new MassCharge(molecularMass/charge + protonMass, charge);
        }

        public static MassCharge FromMHPlus(double mhPlus, int charge)
        {
            return FromMolecularMass(mhPlus - protonMass, charge);
        }

        public MassCharge(double mz, int charge)
        {
            this.mz = mz;
            this.charge = charge;
        }

        public double MZ => mz;

        public int Charge => charge;

        public MassCharge SinglyProtonatedMZ()
        {
            return new MassCharge(MolecularMass + protonMass, 1);
        }

        public double MolecularMass => (mz - protonMass)*charge;
    }
}
