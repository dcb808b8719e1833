/*
 * Wraps the Deemphasis enumerated parameter as a dependency node with no adjustment logic of its
 * own.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class DeEmphasisDepInfo : DataObjDepInfo
    {

        public DeEmphasisDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("Deemphasis"))
        {
        }
    }
}
