/*
 * Counterpart to McViewSwitchDepInfo: it copies the McView enum's value into McViewNsel and runs
 * after that dependency.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Measurements;//MeasMode, InsertVsaParameters
using BriroDor.Graph;
using Agilent.SAPhysics;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.ChannelPower
{
    internal class McViewSwitchNselDepInfo : DataObjDepInfo
    {
        public McViewSwitchNselDepInfo(IDataDictionary dic) :
            base(dic.SafeGet<IIntParameter>("McViewNsel"), dic, new Type[] {
            typeof(McViewSwitchDepInfo) })//End of McViewSwitchNselDepInfo
        {
            
        }

        public override void Adjust()
		{
            IEnumParameter ChpViewParam = _data.SafeGet<IEnumParameter>("McView");
            IIntParameter ChpViewNselParam = _data.SafeGet<IIntParameter>("McViewNsel");
            // The enum's integer value is used unchanged as the selector number.
            ChpViewNselParam.Value = (int)ChpViewParam.Value;
        } //End of McViewSwitchNselDepInfo::Adjust
    }
}
