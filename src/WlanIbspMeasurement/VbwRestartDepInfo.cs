/*
 * When the first change is processed and the measurement method is FFT, forces the video bandwidth
 * to 30 kHz and posts a settings-conflict error if it held any other value.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.Types;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class VbwRestartDepInfo : DataObjDepInfo
    {
        IFrequencyParameter m_vbw;
        IEnumParameter m_measMethod;

        public VbwRestartDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Video Bandwidth"], dd)
        {
            m_vbw = dd.SafeGet<IFrequencyParameter>("Video Bandwidth");
            m_measMethod = dd.SafeGet<IEnumParameter>("MeasMethod");
        }
        public override void FirstChange()
        {
            base.FirstChange();
            // The braced block belongs to the inner if, so both conditions must hold: the method
            // is FFT and the value differs from 30 kHz. Otherwise no change or message occurs.
            if ((MeasureMethod)m_measMethod.Value == MeasureMethod.FFT)
                if (m_vbw.Value != 30000.0)
            {
                m_vbw.Value = 30000.0; //30kHz

                IMessageService m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
                m_messageService.PostErrorMsg(ScpiStatusNumber.settingsConflict, "Video BW is fixed to 30 kHz when Meas Method is FFT");
            }
        }
    }
}
