/*
 * Binds the dependency base class to the dictionary's "Resolution Bandwidth Shape" parameter and
 * adds no behavior of its own.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class RbwFilterShapeDepInfo : DataObjDepInfo
    {
        public RbwFilterShapeDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Resolution Bandwidth Shape"], dd)

        {
        }

    }
}
