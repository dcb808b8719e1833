/*
 * Numeric counterpart of ViewEnumDepInfo: on first change, a ViewSelectNum of 1 is refused with
 * the same IllegalParameterValue error and replaced by 2.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class ViewNumDepInfo : DataObjDepInfo
    {
        IIntParameter m_ViewSwitchNum;

        public ViewNumDepInfo(IDataDictionary dd)
            : base(dd["ViewSelectNum"] as IIntParameter, dd)
        {
            m_ViewSwitchNum = dd.SafeGet<IIntParameter>("ViewSelectNum");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Other values pass through unchanged.
            if (m_ViewSwitchNum.Value == 1)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, "rfen is not a valid choice");
                m_ViewSwitchNum.Value = 2;
            }
        }
    }
}
