/*
 * Sets the "ViewSwitch" enum from the "ViewSwitchNum" integer by casting the number to ViewSelect.
 */
using System.Windows.Forms;

using BriroDor.InstInterfaces;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanPvT
{
    public class ViewSelectEnumDepInfo : DataObjDepInfo
    {
        IEnumParameter m_viewSelEnum;
        IIntParameter m_viewSelNum;
        /// <summary>
        /// The base constructor is given ViewSelectNumberDepInfo's type rather than the dictionary,
        /// so the fields captured here are the only parameter access.
        /// </summary>
        public ViewSelectEnumDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("ViewSwitch"), typeof(ViewSelectNumberDepInfo))
        {
            m_viewSelEnum = data.SafeGet<IEnumParameter>("ViewSwitch");
            m_viewSelNum = data.SafeGet<IIntParameter>("ViewSwitchNum");
        }
        public override void Adjust()
        {
            // A number with no matching ViewSelect member still casts without error.
            m_viewSelEnum.Value = (ViewSelect)m_viewSelNum.Value;
        }        
    }
}
