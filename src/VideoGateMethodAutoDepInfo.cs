/*
 * Binds the VideoGateMethodAuto boolean parameter to the dependency system; all of its behaviour
 * comes from the base class.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class VideoGateMethodAutoDepInfo : DataObjDepInfo
    {
        public VideoGateMethodAutoDepInfo(IDataDictionary dict): base(dict.SafeGet<IBooleanParameter>("VideoGateMethodAuto"))
        {
        }                    
    }
}
