/*
 * Binds the VideoGateMethod parameter to the dependency framework, passing only the parameter to
 * the base and overriding nothing.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class VideoGateMethodDepInfo : DataObjDepInfo
    {
        public VideoGateMethodDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>("VideoGateMethod"))
        {

        }
    }
}
