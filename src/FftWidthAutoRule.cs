/*
 * Picks an FFT width from platform-database entries, a stop frequency and the auto, gate and
 * sweep-type settings. A configured high-band width is checked first. Otherwise, and only in auto
 * mode, gating forces 7.99e6 and the sweep-type rule chooses between a maximum width and 0.4119e6.
 * Manual mode returns null.
 */
using System;
using System.Collections;
using BriroDor.GPSA;
using BriroDor.Types;

namespace BriroDor.Measurements
{
	public class FftWidthAutoRule
	{
        public static double? CalcAutoFftWidth(bool fftWidthAuto, bool gateState, SwpTypeAutoRule swpTypeRule, double stopFrequency, Hashtable pdb, bool allowWideband = false, bool uwPreselectorOn = false)
        {
            double highBandFrequenceThreshold = (double)pdb["HighBandThreshold"];
            double fftWidthHi = (double)pdb["FftWidthHi"];

            // A stored -1 turns the high-band override off. Because this test comes before the
            // auto check, it returns a width even when fftWidthAuto is false.
            if (fftWidthHi != -1 && stopFrequency >= highBandFrequenceThreshold)
            {
                return fftWidthHi;
            }

            double maxFftBw;

            if (allowWideband)
            {
                maxFftBw = uwPreselectorOn ? (double)pdb["FftWidthUwPreselected"] : (double)pdb["MaxIFBW"];
            }
            else
            {
                maxFftBw = 7.99e6;
            }

            // FFT Width is "Auto"
            if (fftWidthAuto)
            {
                if (gateState)
                {
                    // when Gate is on, always 7.99e6
                    return 7.99e6;
                }

                switch (swpTypeRule)
                {
                    case SwpTypeAutoRule.VBWdependent:
                        return maxFftBw;
                    case SwpTypeAutoRule.RBWdependent:
                        return 0.4119e6;
                    // should never get here, something is screwed
                    default:
                        throw new ArgumentOutOfRangeException("Unsupported SwpTypeAUtoRule:" + swpTypeRule);
                }
            }
            return null;
        }
	}
}
