/*
 * Ties the WLAN view-select enum parameter into the dependency framework, adding no validation or
 * adjustment of its own.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.WlanEvm;

namespace BriroDor.Measurements.WlanEvmMimo
{
    public class WlanMimoViewSelectDepInfo : DataObjDepInfo
    {
        public WlanMimoViewSelectDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(WlanEvm.NameStrings.ViewSelect), data)
        {

        }

    }
}
