/*
 * Base for the per-frequency enable arrays: it combines one measurement-state flag, named by key,
 * with the hopping state list into a boolean array.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using IBooleanParameterArray = Keysight.SA.Data.IBooleanParameterArray;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;
using IListParameter = Keysight.SA.Data.IListParameter;
using IParameterArray = Keysight.SA.Data.IParameterArray;

namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    class EnableArrayDepInfo : ParameterArrayDepInfo
    {
        protected string m_boolParamKey;
        public EnableArrayDepInfo(IBooleanParameterArray paramArray, IDataDictionary data, Type[] superiors, string boolParamKey) : base(paramArray, data, superiors) { m_boolParamKey = boolParamKey; }
        public override void Adjust()
        {
            IBooleanParameterArray array = (IBooleanParameterArray)_externalObj;
            IBooleanParameter boolParam = _data.SafeGet<IBooleanParameter>(m_boolParamKey);
            IListParameter hoppingStateList = _data.SafeGet<IListParameter>("Hopping State List");
            // Only the first 12 entries are written, so the array and the hopping state list need
            // at least 12 entries. For example, flag true with states [true, false, ...] gives
            // [true, false, ...], while flag false gives all false.
            for (int i = 0; i < 12; i++)
            {
                array[i].Value = boolParam.Value && (bool)hoppingStateList.Value[i];
            }
        }
    }
}
