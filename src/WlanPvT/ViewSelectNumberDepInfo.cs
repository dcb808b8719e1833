/*
 * Sets the "ViewSwitchNum" integer from the "ViewSwitch" enum; ViewSelectEnumDepInfo performs the
 * reverse copy.
 */
using System.Windows.Forms;

using BriroDor.InstInterfaces;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanPvT
{
    public class ViewSelectNumberDepInfo : DataObjDepInfo
    {
        IIntParameter m_viewSelNum;
        IEnumParameter m_viewSelEnum;
        public ViewSelectNumberDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IIntParameter>("ViewSwitchNum"), typeof(ViewSelectEnumDepInfo))
        {
            m_viewSelNum = data.SafeGet<IIntParameter>("ViewSwitchNum");
            m_viewSelEnum = data.SafeGet<IEnumParameter>("ViewSwitch");
        }
        public override void Adjust()
        {
            // The integer is the enum's underlying value, so the pair round-trips for valid
            // members.
            m_viewSelNum.Value = (int)m_viewSelEnum.Value;
        }
    }
}
