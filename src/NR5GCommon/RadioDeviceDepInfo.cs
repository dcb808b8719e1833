/*
 * Derives the Radio Device parameter from DemodLinkType, its single superior name.
 */
using BriroDor.Types;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GCommon
{
    public class RadioDeviceDepInfo : DataObjDepInfo
    {
        public RadioDeviceDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("Radio Device"), data, new string[] { "DemodLinkType" })
        {
        }

        /// <summary>
        /// UpLink maps to RadioDevice value 0 and every other link type to 1, written through the
        /// IDataObject view of the external object.
        /// </summary>
        public override void Adjust()
        {
            var linkType = (NR5GLinkType)_data.SafeGet<IEnumParameter>("DemodLinkType").Value;
            ((IDataObject)_externalObj).Value = (RadioDevice)(linkType == NR5GLinkType.UpLink ? 0 : 1);
        }
    }
}
