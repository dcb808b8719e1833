/*
 * Binds VideoGateMethod, fetched as a boolean parameter, to the dependency system with no
 * behaviour beyond the base class.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class VideoGateMethodDepInfo : DataObjDepInfo
    {
        public VideoGateMethodDepInfo(IDataDictionary dict): base(dict.SafeGet<IBooleanParameter>("VideoGateMethod"))
        {
        }                    
    }
}
