/*
 * Rejects the RfEnvelope choice for the view selector: on first change it posts an
 * IllegalParameterValue error and switches the selector to RfSpectrum.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class ViewEnumDepInfo : DataObjDepInfo
    {
        IEnumParameter m_ViewSwitch;

        public ViewEnumDepInfo(IDataDictionary dd)
            : base(dd["ViewSelect"] as IEnumParameter, dd)
        {
            m_ViewSwitch = dd.SafeGet<IEnumParameter>("ViewSelect");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Only RfEnvelope is refused; every other view passes through unchanged.
            if ((ViewSelect)m_ViewSwitch.Value == ViewSelect.RfEnvelope)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, "rfen is not a valid choice");
                m_ViewSwitch.Value = ViewSelect.RfSpectrum;
            }
        }

    }
}
