/*
 * Abstract base for region limit arrays: hands the parameter array to ParameterArrayDepInfo and
 * keeps its own reference.
 */
using Keysight.SA.Data;
using global::Common.DR;

namespace BriroDor.Measurements.PvT
{
    public abstract class RegionLimitArrayDepInfoBase : ParameterArrayDepInfo
    {
        private readonly IParameterArray m_Array;

        public RegionLimitArrayDepInfoBase(IParameterArray array)
            : base(array)
        {
            this.m_Array = array;
        }
    }
}
