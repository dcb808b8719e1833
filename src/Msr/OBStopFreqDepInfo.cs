/*
 * Keeps "OBStopFreq" either tied to the operating band or, when set by hand, no lower than
 * "OBStartFreq". With auto on, Adjust writes the band's stop frequency from MsrUtils; with auto
 * off it runs LimitCheck, which raises the stop to the start frequency and clears auto.
 * FirstChange clears auto before that same check.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Measurements;
using BriroDor.Measurements.Msr;
using BriroDor.Msr;
using Common;
using Common.DR;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Used to resolve "OB Stop Freq" fixed value dependency, this dependency will change the
    /// "OB Stop Freq" value based on operating band and Auto state.
    /// </summary>
    public class OBStopFreqDepInfo : DataObjDepInfo
    {
        public OBStopFreqDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("OBStopFreq"),
                    dict, new string[] { "OBStopFreqAuto",
                                         "OperatingBand",
                                         typeof(OBStartFreqDepInfo).Name }, 
                   "OBStopFreqDepInfo")
        {
        }

        public override void FirstChange()
        {
            IBooleanParameter OBStopFreqAuto = _data.SafeGet<IBooleanParameter>("OBStopFreqAuto");

            if ((null != OBStopFreqAuto) && (OBStopFreqAuto.Value == true))
            {
                OBStopFreqAuto.Value = false;
            }

            // The check runs after auto is cleared, so a hand-entered stop below the start is
            // raised at once.
            LimitCheck();
        }

        public override void Adjust()
        {
            IBooleanParameter OBStopFreqAuto = _data.SafeGet<IBooleanParameter>("OBStopFreqAuto");

            bool OBStopFreqAutoOn = OBStopFreqAuto.Value;

            if (OBStopFreqAutoOn)
            {
                IEnumParameter oBKBandPropertyParam = _data.SafeGet<IEnumParameter>("OperatingBand");
                OperatingBand operatingBand = (OperatingBand)oBKBandPropertyParam.Value;

                // With the band None, the stop frequency keeps its value, and the auto path does
                // not compare it with the start frequency.
                if (operatingBand != OperatingBand.None)
                {
                    ExternalObject.Value = MsrUtils.GetBsObStopFreq(operatingBand);
                }
            }
            else
            {
                LimitCheck();
            }
        }

        private void LimitCheck()
        {
            double newStopFreq = (double)ExternalObject.Value;
            double startFreq = _data.SafeGet<IFrequencyParameter>("OBStartFreq").Value;

            // Example: a start of 2.11e9 and a stop of 2.10e9 set the stop to 2.11e9; equal values
            // pass unchanged.
            if (newStopFreq < startFreq)
            {
                ExternalObject.Value = startFreq;

                IBooleanParameter OBStopFreqAuto = _data.SafeGet<IBooleanParameter>("OBStopFreqAuto");

                if ((null != OBStopFreqAuto) && (OBStopFreqAuto.Value == true))
                {
                    OBStopFreqAuto.Value = false;
                }
            }
        }
    }
}
