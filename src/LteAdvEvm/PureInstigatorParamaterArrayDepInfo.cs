/*
 * A parameter-array dependency with no superiors, so it only starts changes in others and is never
 * adjusted by them.
 */
using Keysight.SA.Data;
using BriroDor.Measurements.Lte;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// ParamaterArray Dep Info for instigators located at ParameterArray level
    /// </summary>
    public class PureInstigatorParamaterArrayDepInfo : ParameterArrayDepInfo
    {
        public PureInstigatorParamaterArrayDepInfo(IDataDictionary data, string key, string depInfoName) : base(data, key, null, depInfoName) { }
    }
}
