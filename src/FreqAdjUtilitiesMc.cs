using System.Collections;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
    public class FreqAdjUtilitiesMc
    {

        /// <summary>
        /// Clips a trial center frequency at rfbwCenterVal, then moves the carrier reference by the
        /// same shift, e.g. clipped from 100 to 95 moves the reference down by 5.
        /// </summary>
        public static void AdjustCarrierRefFreq(IFrequencyParameter carrierRefFreq, double rfbwCenterVal, IFrequencyParameter span, Hashtable platformDB)
        {
            // estimate the new CF position
            IFrequencyParameter newCF = new FrequencyParameter();
            newCF.Value = rfbwCenterVal;

            // adjust the estimated position within the allowed range
            FreqAdjUtilities.AdjustCenterFreq(newCF, span, platformDB);

            // set the CarrierRef return the adjustment
            double adjustedFreq = newCF.Value;
            double span2 = adjustedFreq - rfbwCenterVal; //amount the CF was adjusted
            // When no clip happened the carrier reference is left alone, and a null reference is
            // skipped as well.
            if (span2 == 0) return;

            if ((carrierRefFreq != null))
                carrierRefFreq.Value = carrierRefFreq.Value + span2;
        }
    }
}
