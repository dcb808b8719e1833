/*
 * Exposes the boolean CenterFrequencyAuto parameter as a dependency node with no adjust logic; the
 * center frequency and offset nodes read it.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class CenterFrequencyAutoDepInfo : DataObjDepInfo
    {
        public CenterFrequencyAutoDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IBooleanParameter>("CenterFrequencyAuto"))
        {
        }
    }
}
