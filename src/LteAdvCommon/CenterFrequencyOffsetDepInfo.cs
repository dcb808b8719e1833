/*
 * Keeps the center frequency offset inside the range that the center frequency limits allow around
 * the carrier reference frequency. FirstChange clamps an offset the user has set. Adjust acts only
 * when auto is off: it rederives the offset from the current center and reference, then clamps it.
 * The base is given the names of the center frequency, reference frequency and auto nodes.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class CenterFrequencyOffsetDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter centerFreqParam = null;
        private IBooleanParameter centerFreqAutoParam = null;
        private IFrequencyParameter carrierRefFreqParam = null;
        private static readonly string[] Superios =
            {
                typeof (AppCenterFrequencyDepInfo).Name,
                typeof (CarrierRefFrequencyDepInfo).Name,
                typeof (CenterFrequencyAutoDepInfo).Name
            };

        public CenterFrequencyOffsetDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("CenterFreqOffset"),
                    dict, Superios, null)
        {
            centerFreqParam = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            centerFreqAutoParam = _data.SafeGet<IBooleanParameter>("CenterFrequencyAuto");
            carrierRefFreqParam = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
        }

        public override void FirstChange()
        {
            LimitCheck();
        }

        public override void Adjust()
        {
            bool centerFrequencyAuto = centerFreqAutoParam.Value;

            if (!centerFrequencyAuto)
            {
                double centerFreq = centerFreqParam.Value;
                double carrierRefFrequency = carrierRefFreqParam.Value;                
                // Example: a center of 1.010 GHz and a reference of 1.000 GHz give an offset of 10
                // MHz, so reference plus offset still equals the manual center.
                double newOffset = centerFreq - carrierRefFrequency;
                ExternalObject.Value = newOffset;
                LimitCheck();
            }
        }

        private void LimitCheck()
        {
            double maxFreq = centerFreqParam.MaxValue;
            double minFreq = centerFreqParam.MinValue;
            double carrierRefFrequency = carrierRefFreqParam.Value; 

            // The bounds are the center limits shifted by the reference, so reference plus offset
            // stays within them; e.g. limits of 0 to 6 GHz with a 2 GHz reference allow −2 to 4
            // GHz, and an offset of 5 GHz is clipped to 4 GHz.
            double min=minFreq - carrierRefFrequency;
            double max=maxFreq - carrierRefFrequency;

            double offsetValue = (double)ExternalObject.Value;
            offsetValue = offsetValue < min ? min : offsetValue;
            offsetValue = offsetValue > max ? max : offsetValue;
            ExternalObject.Value = offsetValue;
        }
    }
}
