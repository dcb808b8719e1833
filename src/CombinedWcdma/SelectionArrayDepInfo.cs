/*
 * Base for the result selection arrays: each boolean entry is copied from a list parameter named
 * by key.
 */
using System;
using Keysight.SA.Data;
using IBooleanParameterArray = Keysight.SA.Data.IBooleanParameterArray;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;
using IListParameter = Keysight.SA.Data.IListParameter;

namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    class SelectionArrayDepInfo : ParameterArrayDepInfo
    {
        protected string m_listParamKey;
        public SelectionArrayDepInfo(IBooleanParameterArray paramArray, IDataDictionary data, Type[] superiors, string listParamKey) : base(paramArray, data, superiors) { m_listParamKey = listParamKey; }
        public override void Adjust()
        {
            IBooleanParameterArray array = (IBooleanParameterArray)_externalObj;
            IListParameter listParam = _data.SafeGet<IListParameter>(m_listParamKey);
            // Runs over the array's Size, so the list must have at least that many boolean
            // entries. For example, the list [true, false, true] sets three entries to true, false
            // and true.
            for (int i = 0; i < array.Size; i++)
            {
                array[i].Value = (bool)listParam.Value[i];
            }
        }
    }
}
