/*
 * Plain holders for current and voltage harmonic limits.
 */
namespace GBLibrary
{
    public class AHarmLimit
    {
        public AHarmLimit()
        {

        }
        /// <summary>
        /// Left null by the constructor until assigned.
        /// </summary>
        public double[] AmpLimits;

    }
    public class VHarmLimit
    {
        public VHarmLimit()
        {

        }
        public double THD { set; get; }
        public double ODD { set; get; }
        public double EVEN { set; get; }
    }
}
