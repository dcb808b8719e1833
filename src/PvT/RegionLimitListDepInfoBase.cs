/*
 * Mirrors a region parameter array into one list parameter, using an element type chosen by the
 * subclass (double, bool or an enum). FirstChange pushes list values into the array, and Adjust
 * rebuilds the whole list from the array.
 */
using System;
using BriroDor.Utils;
using Keysight.SA.Data;
using global::Common.DR;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.PvT
{
    public abstract class RegionLimitListDepInfoBase : DataObjDepInfo
    {
        public RegionLimitListDepInfoBase(IListParameter listParam,
                                          IParameterArray array,
                                          Type arrayType,
                                          Type[] superiors)
            : base(listParam, superiors)
        {
            this.m_ListParam = listParam;
            this.m_Array = array;
            this.m_ArrayType = arrayType;
        }

        public override void FirstChange()
        {
            // Only indices present in both are copied, and a list of a different length is then
            // rebuilt. Example: a five-entry list against three array elements copies three, and
            // Adjust cuts the list to three.
            for (int i = 0; i < m_ListParam.Value.Length; i++)
            {
                if (i < m_Array.Value.Count)
                {
                    m_Array[i].Value = m_ListParam.Value[i];
                }
            }

            if (m_ListParam.Value.Length != m_Array.Value.Count)
            {
                Adjust();
            }
        }

        public override void Adjust()
        {
            // The new array has exactly the parameter array's count, so after Adjust the list
            // length always matches it.
            Array retVal = Array.CreateInstance(m_ArrayType, m_Array.Value.Count);
            for (int i = 0; i < m_Array.Value.Count; i++)
            {
                retVal.SetValue(m_Array[i].Value, i);
            }
            m_ListParam.Value = new ListValue(retVal);
        }

        private readonly IListParameter m_ListParam;
        private readonly IParameterArray m_Array;
        private readonly Type m_ArrayType;
    }
}
