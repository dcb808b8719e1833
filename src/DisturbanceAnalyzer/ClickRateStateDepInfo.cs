/*
 * Keeps the click-rate LQ type in step with the boolean click-rate LQ state: whenever the state
 * changes, the type is rewritten to Measure or User, and ClickRateTypeDepInfo makes the reverse
 * update.
 */
using System;

using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class ClickRateStateDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_clickRateLqType;

        public ClickRateStateDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>(NameStrings.ClickRateLqState), data)
        {
            m_clickRateLqType = _data[NameStrings.ClickRateLqType] as IEnumParameter;
        }

        public override void OnChanged(object sender, System.EventArgs e)
        {
            base.OnChanged(sender, e);
            // _externalObj is the ClickRateLqState parameter given to the base constructor, so
            // true selects Measure and false selects User.
            if (((IBooleanParameter)_externalObj).Value)
            {
                m_clickRateLqType.Value = ClickRateLqType.Measure;
            }
            else
            {
                m_clickRateLqType.Value = ClickRateLqType.User;
            }
        }
    }
}
