/*
 * Sets the allowed range and the default of the carrier reference frequency whenever the current
 * center-frequency limits change. The base class supplies the clip limits. The default comes from
 * the platform database and is replaced by a port-2 default for RF2 input, or by the midpoint of
 * the hardware range for IQ input. The range is then narrowed by 5 on each side before it is
 * applied.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;//MeasMode, InsertVsaParameters
using BriroDor.Types;
using System.Collections;
using BriroDor.Measurements.Interfaces.MultiCarrier;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// The reference freq of the carriers is restricted to be 
    /// between CurrentCFMin and CurrentCFMax
    /// </summary>
    internal class LteAdvChpCurrentRefFreqMinMaxDepInfo : CurrentCFMinMaxDepInfo
    {
        internal LteAdvChpCurrentRefFreqMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        { }
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            IFrequencyParameter refFreqP = _dic.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            IFrequencyParameter spanP = _dic.SafeGet<IFrequencyParameter>("Span");
            IEnumParameter inputPortP = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfInputPortP = _dic.SafeGet<IEnumParameter>("RF Input Port");
            Hashtable plat = _dic.SafeGet<Hashtable>("PlatformDatabase");
            ActiveDatabase db = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            double refFreqDefVal = (double)plat["CFDefault"];
            if (inputPortP.Value.Equals(SignalInput.RF) && rfInputPortP.Value.Equals(BriroDor.Types.RfInputPort.RF2))
            {
                refFreqDefVal = (double)plat["RFPreselPort2CFDef"];
                // With RF2 the current value is also pulled down so the whole span fits below the
                // upper limit; clipMax 1000 and span 100 cap the value at 950.
                if (refFreqP.Value > clipMax - spanP.Value / 2)
                    refFreqP.Value = clipMax - spanP.Value / 2;
            }

            // For IQ input the default is the midpoint of the active database's hardware limits,
            // so min 10 and max 30 give 20; unlike the RF2 branch, the current value is not
            // clipped here.
            if (inputPortP.Value.Equals(SignalInput.IQ))
            {
                double clipMin1, clipMax1;
                clipMin1 = (double)db["ExmCfHwMin"];
                clipMax1 = (double)db["ExmCfHwMax"];
                refFreqDefVal = (clipMin1 + clipMax1) / 2.0;
            }

            //leave some room for carriers since carrier reference freq input is not limited to marker center +/- span/2.
            clipMax -= 5.0;
            clipMin += 5.0;

            // The range is set before the default, so limits 100 and 900 are applied as 105 and
            // 895.
            FreqAdjUtilities.SafeSetMinMaxValue(refFreqP, clipMin, clipMax);
            refFreqP.DefaultValue = refFreqDefVal;
        }
    }
}
