/*
 * Makes the boolean detector-bar parameter, looked up by name in the data dictionary, the data
 * object this dependency entry tracks.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class DetectorBarStateDepInfo : DataObjDepInfo
    {
        public DetectorBarStateDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn))
        {
        }
    }
}
