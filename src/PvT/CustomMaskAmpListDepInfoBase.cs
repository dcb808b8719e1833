/*
 * Mirrors a custom mask amplitude list into a parameter array and resizes the list to the mask
 * point count. FirstChange copies each list entry into the array, growing the array if needed.
 * When the list length differs from the point count, it calls Adjust, which rebuilds the list from
 * the array at exactly that count. Subclasses supply the list, array, point-count parameter and
 * element type.
 */
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// A base class for the custom mask abs/rel amp lists
    /// </summary>
    public abstract class CustomMaskAmpListDepInfoBase : global::Common.DR.DataObjDepInfo
    {
        readonly IListParameter m_ListParam;
        readonly IParameterArray m_Array;
        readonly Type m_ArrayType;
        readonly IIntParameter m_MaskPoints;

        public CustomMaskAmpListDepInfoBase(
            IListParameter listParam,
            IParameterArray array,
            IIntParameter maskPoints,
            Type arrayType,
            Type[] superiors
        ) : base(listParam, superiors)
        {
            m_ListParam = listParam;
            m_Array = array;
            m_MaskPoints = maskPoints;
            m_ArrayType = arrayType;
        }

        public override void FirstChange()
        {
            // The array only grows here, so slots past the list's end keep their earlier values
            // and Adjust may copy them back.
            if (m_Array.Size < m_ListParam.Value.Length)
                m_Array.Size = m_ListParam.Value.Length;

            for (var i = 0; i < m_ListParam.Value.Length; i++)
                m_Array[i].Value = m_ListParam.Value[i];

            if (m_ListParam.Value.Length != m_MaskPoints.Value)
                Adjust();
        }

        public override void Adjust()
        {
            // Example: count 5 with array size 3 gives the three array values, then element 0's
            // default twice; count 2 keeps only the first two array values.
            var values = Array.CreateInstance(m_ArrayType, m_MaskPoints.Value);
            for (int i = 0; i < m_MaskPoints.Value; i++)
                if (i < m_Array.Size)
                    values.SetValue(m_Array[i].Value, i);
                else
                    values.SetValue(m_Array[0].DefaultValue, i);

            m_ListParam.Value = new Keysight.Ccl.Api.UI.ListValue(values);
        }
    }
}
