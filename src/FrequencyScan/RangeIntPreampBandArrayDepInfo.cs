/*
 * Guards each range's internal preamp band choice. When an element is first changed to the high
 * band and the data shows no high-band preamp, an error is posted and that element is put back to
 * the low band. Low-band choices are never changed.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeIntPreampBandArrayDepInfo : ParameterArrayDepInfo
    {
        private Keysight.SA.Data.IEnumParameterArray m_preampBandArray;

        public RangeIntPreampBandArrayDepInfo(InstInterfaces.IDataDictionary info)
            : base((Keysight.SA.Data.IParameterArray)info[NameStrings.RangeIntPreampBand])
        {
            _data = info;
            m_preampBandArray = _data.SafeGet<Keysight.SA.Data.IEnumParameterArray>(NameStrings.RangeIntPreampBand);
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            if ((m_preampBandArray[indexThatChanged].Value).Equals(PreampBand.High))
            {
                if (!PreampBandUtilities.HighbandPreampExists(_data))
                {
                    // The message service may be absent. In that case the error is skipped, but
                    // the band is still forced to low.
                    IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                    if (msg != null)
                        msg.PostErrorMsg(ScpiStatusNumber.HardwareMissing, " Option not installed");

                    m_preampBandArray[indexThatChanged].Value = PreampBand.Low;
                }
            }
        }
    }
}
