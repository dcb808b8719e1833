/*
 * A ParameterArrayDepInfo located by key name, which passes null for the base constructor's
 * superiors argument and its own dep info name.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Vsa;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Support Class for ParameterArrayDepInfo
    /// </summary>
    public class ParameterArraySupDepInfo : ParameterArrayDepInfo
    {
        public ParameterArraySupDepInfo(IDataDictionary data, string keyName, string depInfoName)
            : base(data, keyName, null, depInfoName)
        {
        }
    }
}
