// Stand-in for the host application's MS/MS query: the one property this plug-in reads from it.
namespace Host
{
    /// <summary>
    /// The precursor of an MS/MS spectrum, as the host hands it on with each trace.
    /// </summary>
    public class MsmsQuery
    {
        public MsmsQuery(double precursorIntensity)
        {
            PrecursorIntensity = precursorIntensity;
        }

        public double PrecursorIntensity { get; private set; }
    }
}
