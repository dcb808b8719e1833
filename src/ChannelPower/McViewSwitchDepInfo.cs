/*
 * Derives the McView enum from the numeric McViewNsel selector. It runs after
 * McViewSwitchNselDepInfo, which does the reverse, so either parameter can be set and the other
 * follows.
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
using BriroDor.Measurements.Interfaces.MultiCarrier;


namespace BriroDor.Measurements.ChannelPower
{
    internal class McViewSwitchDepInfo : DataObjDepInfo
    {
        public McViewSwitchDepInfo(IDataDictionary dic) :
            base(dic.SafeGet<IEnumParameter>("McView"), dic,
                new Type[] { typeof(McViewSwitchNselDepInfo) }) //End of McViewSwitchDepInfo
        {
        }

        public override void Adjust()
		{
            IEnumParameter ChpViewParam = _data.SafeGet<IEnumParameter>("McView");
            IIntParameter ChpViewNselParam = _data.SafeGet<IIntParameter>("McViewNsel");

            int numPara = (int)ChpViewNselParam.Value;

            // 1 gives PowerResults and 2 gives CarrierInfo; any other number, such as 0 or 3,
            // falls back to PowerResults.
            switch (numPara)
            {
                case 1:
                    ChpViewParam.Value = McView.PowerResults;
                    break;
                case 2:
                    ChpViewParam.Value = McView.CarrierInfo;
                    break;
                default:
                    ChpViewParam.Value = McView.PowerResults;
                    break;
            }
        } //End of McViewSwitchDepInfo::Adjust
    }
}
