/*
 * Works out the stop frequency of one spurious-emission range. A direct write marks the range as
 * absolute. Adjust hands absolute ranges to the base stop-frequency logic. For offset ranges it
 * derives the stop from an operating band edge and an offset, and posts a range warning when the
 * result is outside the parameter limits.
 */
using System;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.Application;


namespace BriroDor.Measurements.SpuriousEmission
{
    public class MsrSpurRangeAbsoluteStopFreqDepInfo : SpurRangeStopFrequencyDepInfo
    {
        public MsrSpurRangeAbsoluteStopFreqDepInfo(int index, IDataDictionary data)
            : base(index, data, BuildSuperiorsList(index))
        {
        }

        private static string[] BuildSuperiorsList(int index)
        {
            // The range's own start, offset, type and side dependencies are listed by index; the
            // operating band start and stop dependencies are listed by type name, since they are
            // shared by all ranges.
            return new string[]{SpurRangeStartFrequencyDepInfo.BuildName(index), MsrSpurRangeOffsetStartFreqDepInfo.BuildName(index),
                                MsrSpurRangeOffsetStopFreqDepInfo.BuildName(index), MsrSpurFreqTypeDepInfo.BuildName(index), 
                                MsrSpurOffsetSideDepInfo.BuildName(index),
                                //dependency on OperationBand
                                typeof(MsrSpurOperationBandStartFreqDepInfo).Name,
                                typeof(MsrSpurOperationBandStopFreqDepInfo).Name};
        }

        public override void FirstChange()
        {
            IEnumParameter freqType = _data.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray")[m_index];
            // Setting the stop frequency directly switches this range to absolute, so the next
            // Adjust takes the base-class path.
            freqType.Value = FrequencyType.Absolute;
        }

        public override void Adjust()
        {
            IEnumParameter freqType = _data.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray")[m_index];
            IEnumParameter offsetSide = _data.SafeGet<IEnumParameterArray>("MsrSpurOffsetSideArray")[m_index];
            IFrequencyParameter offsetStartFreq = _data.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStartFreqArray")[m_index];
            IFrequencyParameter offsetStopFreq = _data.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStopFreqArray")[m_index];
            IFrequencyParameter OBStartFreq = _data.SafeGet<IFrequencyParameter>("OBStartFreq");
            IFrequencyParameter OBStopFreq = _data.SafeGet<IFrequencyParameter>("OBStopFreq");

            // If Freq Type is Absolute, call base class dependency(independent logic)
            if (freqType.Value.Equals(FrequencyType.Absolute))
            {
                base.Adjust();
                return;
            }

            // if Freq Type is Offset
            // Calc StopFreq by Offset-Side
            if (offsetSide.Value.Equals(OffsetSide.Positive))
            {
                // Positive side: operating band stop plus offset stop, for example 2.17 GHz + 30
                // MHz = 2.2 GHz.
                double stopFreq = OBStopFreq.Value + offsetStopFreq.Value;
                if (stopFreq > ((IFrequencyParameter)ExternalObject).MaxValue)
                {
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    if (msgService != null)
                    {
                        msgService.PostWarningMsg(ScpiStatusNumber.DataOutOfRange, "");
                    }
                }
                // The value is assigned even after the warning, so an out-of-range result is still
                // written.
                ExternalObject.Value = stopFreq;
            }
            else
            {
                // Negative side takes operating band start minus offset start, not offset stop,
                // for example 1.92 GHz - 10 MHz = 1.91 GHz.
                double stopFreq = OBStartFreq.Value - offsetStartFreq.Value;
                if (stopFreq < ((IFrequencyParameter)ExternalObject).MinValue)
                {
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    if (msgService != null)
                    {
                        msgService.PostWarningMsg(ScpiStatusNumber.DataOutOfRange, "");
                    }
                }
                ExternalObject.Value = stopFreq;
                return;
            }
        }

    }
}
