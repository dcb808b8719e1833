/*
 * Wraps the RRCFilterState boolean from the data dictionary as a dependency node, with no
 * superiors listed and no overrides of its own.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class RRCFilterStateDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_rrcFilterState;

        public RRCFilterStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("RRCFilterState"), data)
        {
            m_rrcFilterState = data.SafeGet<IBooleanParameter>("RRCFilterState");
        }
    }
}
