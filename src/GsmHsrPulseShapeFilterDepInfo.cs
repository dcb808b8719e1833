/*
 * Gives the HsrPulseShapeFilter enum a dependency node, with no superior types and no adjustment
 * logic of its own.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// This class listens to "HsrPulseShapeFilter".
    /// </summary>
    public class GsmHsrPulseShapeFilterDepInfo : DataObjDepInfo
    {
        public GsmHsrPulseShapeFilterDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("HsrPulseShapeFilter"))
        {
        }
    }
}
