/*
 * Sets "Radio Device" from the "DemodLTELinkType" superior.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class RadioDeviceDepInfo : DataObjDepInfo
    {
        public RadioDeviceDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("Radio Device"), data, new string[] { "DemodLTELinkType" }, null)
        {

        }

        public override void Adjust()
        {
            IEnumParameter type = _data.SafeGet<IEnumParameter>("DemodLTELinkType");
            // FDD selects NativeLCL. Every other link type, such as TDD, falls through to
            // NativeLCU.
            if ((LteLinkType)type.Value == LteLinkType.FDD)
            {
                _externalObj.Value = RadioDevice.NativeLCL;
                return;
            }

            _externalObj.Value = RadioDevice.NativeLCU;
        }
    }
}
