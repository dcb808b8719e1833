/*
 * Reads the platform's maximum IF gain in dB once; IfHighGain returns it when asked for high gain
 * and 0 otherwise.
 */
using System.Collections;
using BriroDor.GPSA;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.GPSA
{
    public class PlatformInfo : IPlatformInfo
    {
        private double ifHighGain;

        public PlatformInfo(Hashtable platformDatabase)
        {
            this.ifHighGain = platformDatabase.SafeGet<double>("MaxIfGainInDb");
        }

        public double IfHighGain(bool highGain)
        {
            if (!highGain)
                return 0;

            return ifHighGain;
        }
    }
}
