/*
 * Rebuilds the "SegConfigV" float list from the per-layer segment counts and modulation types,
 * with every layer count, every modulation type and the radio standard type listed as superiors.
 * Adjust copies the current list into an array and overwrites the entries for each segment
 * according to "Radio Std". It then assigns the whole array back as a new list value. Each segment
 * takes four consecutive floats: the first holds the layer number 1, 2 or 3, and the second holds
 * that layer's modulation type as an integer. The other two are never written here.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;


namespace BriroDor.Measurements
{
    /// <summary>
    /// SegConfigV Dependence Information
    /// </summary>
    public class SegConfigVDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors =
         new Type[] { 
                typeof(RadioStdDepInfo),
                typeof(LASegCountDepInfo),
                typeof(LAModTypeDepInfo),
                typeof(LBSegCountDepInfo),
                typeof(LBModTypeDepInfo),
                typeof(LCSegCountDepInfo),
                typeof(LCModTypeDepInfo),
                typeof(LAModTypeTsbDepInfo),
                typeof(LBSegCountTsbDepInfo),
                typeof(LBModTypeTsbDepInfo),
      };

        private IEnumParameter m_RadioStd;

        private IIntParameter m_LayerASegCount;

        private IEnumParameter m_LayerAModType;

        private IIntParameter m_LayerBSegCount;

        private IEnumParameter m_LayerBModType;

        private IIntParameter m_LayerCSegCount;

        private IEnumParameter m_LayerCModType;


        /// <summary>
        /// The Tsb fields are read only when "Radio Std" equals ISDBTsb, and the other layer fields
        /// only for ISDBT.
        /// </summary>
        private IIntParameter m_LayerASegCount_Tsb;

        private IEnumParameter m_LayerAModType_Tsb;

        private IIntParameter m_LayerBSegCount_Tsb;

        private IEnumParameter m_LayerBModType_Tsb;

        private SAListParameter<float> m_SegConfigV;


        /// <summary>
        /// SegConfigV Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public SegConfigVDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<float>>("SegConfigV"), data, m_superiors)
        {
            m_RadioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_LayerASegCount = data.SafeGet<IIntParameter>("Layer A Segment Count");
            m_LayerAModType = data.SafeGet<IEnumParameter>("Layer A Mod Type");
            m_LayerBSegCount = data.SafeGet<IIntParameter>("Layer B Segment Count");
            m_LayerBModType = data.SafeGet<IEnumParameter>("Layer B Mod Type");
            m_LayerCSegCount = data.SafeGet<IIntParameter>("Layer C Segment Count");
            m_LayerCModType = data.SafeGet<IEnumParameter>("Layer C Mod Type");

            m_LayerASegCount_Tsb = data.SafeGet<IIntParameter>("Layer A Segment Count Tsb");
            m_LayerAModType_Tsb = data.SafeGet<IEnumParameter>("Layer A Mod Type Tsb");
            m_LayerBSegCount_Tsb = data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
            m_LayerBModType_Tsb = data.SafeGet<IEnumParameter>("Layer B Mod Type Tsb");

            m_SegConfigV = data.SafeGet<SAListParameter<float>>("SegConfigV");
        }

        /// <summary>
        /// Make Automatic adjustments due to dependency checking
        /// </summary>
        public override void Adjust()
        {
            

            // The array must already hold at least 52 floats for ISDBT (13 segments times 4), or
            // 12 for ISDBTsb; otherwise indexing throws.
            float[] value = (float[])m_SegConfigV.Value.ToArray();


            if (m_RadioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT))
            {
                // Segments are filled in order A, then B, then C. With A = 4 and B = 5, segments
                // 0-3 get layer 1, segments 4-8 get layer 2 and segments 9-12 get layer 3. Layer
                // C's count is not read; layer C receives every segment left after A and B.
                for (int i = 0; i < 13; i++)
                {
                    if (i < m_LayerASegCount.Value)
                    {
                        value[i * 4] = 1;
                        // The boxed enum value is unboxed to int through object, which requires
                        // the enum's underlying type to be int.
                        value[i * 4 + 1] = (int)(object)m_LayerAModType.Value;
                    }
                    else if (i < (m_LayerASegCount.Value + m_LayerBSegCount.Value))
                    {
                        value[i * 4] = 2;
                        value[i * 4 + 1] = (int)(object)m_LayerBModType.Value;
                    }
                    else
                    {
                        value[i * 4] = 3;
                        value[i * 4 + 1] = (int)(object)m_LayerCModType.Value;
                    }
                }
            }
            else if(m_RadioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb))
            {

                // Only three segments are written and there is no layer C branch, so a segment
                // past A plus B keeps its previous entries.
                for (int i = 0; i < 3; i++)
                {
                    if (i < m_LayerASegCount_Tsb.Value)
                    {
                        value[i * 4] = 1;
                        value[i * 4 + 1] = (int)(object)m_LayerAModType_Tsb.Value;
                    }
                    else if (i < (m_LayerASegCount_Tsb.Value + m_LayerBSegCount_Tsb.Value))
                    {
                        value[i * 4] = 2;
                        value[i * 4 + 1] = (int)(object)m_LayerBModType_Tsb.Value;
                    }
                }

            }

          

            // For any other radio standard, the array reaches this line unchanged and the same
            // values are assigned back.
            m_SegConfigV.Value = new SAListValue<float>(value);

        }
    }
}
