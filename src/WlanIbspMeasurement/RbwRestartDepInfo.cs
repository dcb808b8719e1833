/*
 * When the first change is processed and the measurement method is FFT, forces the resolution
 * bandwidth to 10 kHz and posts a settings-conflict error if the value was anything else.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.Types;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class RbwRestartDepInfo : DataObjDepInfo
    {
        IFrequencyParameter m_rbw;
        IEnumParameter m_measMethod;

        public RbwRestartDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Resolution Band Width"], dd)
        {
            m_rbw = dd.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_measMethod = dd.SafeGet<IEnumParameter>("MeasMethod");
        }
        public override void FirstChange()
        {
            base.FirstChange();
            // Nothing changes and no message is posted when the value is already 10 kHz or the
            // method is not FFT. The message service is fetched only in the case where it is
            // needed.
            if ((MeasureMethod)m_measMethod.Value == MeasureMethod.FFT && m_rbw.Value != 10000.0)
            {
                m_rbw.Value = 10000.0; //10kHz

                IMessageService m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
                m_messageService.PostErrorMsg(ScpiStatusNumber.settingsConflict, "Resolution BW is fixed to 10 kHz when Meas Method is FFT");
            }
        }
    }
}
