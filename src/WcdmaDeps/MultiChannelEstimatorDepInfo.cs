/*
 * Registers a boolean parameter found under the caller's key as a dependency node;
 * TimingEstimationDepInfo lists this type as its superior.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class MultiChannelEstimatorDepInfo : DataObjDepInfo
    {
		public MultiChannelEstimatorDepInfo(IDataDictionary data, string key)
            : base((IParameter)(IBooleanParameter)DDUtil.NullCheck(data, key))
        {
        }
    }
}
