/*
 * Bounds the "Center Sub-channel" integer parameter according to the "SegNumEnum" selection, with
 * SegNumDepInfo named to the base class as its one superior type. The constructor fetches both
 * parameters from the data dictionary. Adjust rewrites only MinValue and MaxValue and never the
 * current value.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;


namespace BriroDor.Measurements
{
    /// <summary>
    /// CenterSubChan Dependence Information
    /// </summary>
    public class CenterSubChanDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors =
            new Type[] { 
                typeof(SegNumDepInfo),
      };

         
        private IEnumParameter m_SegNumEnum;

        private IIntParameter m_CenterSubChan;


        /// <summary>
        /// CenterSubChan Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public CenterSubChanDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Center Sub-channel"), data, m_superiors)
        {
            m_SegNumEnum = data.SafeGet<IEnumParameter>("SegNumEnum");
            m_CenterSubChan = data.SafeGet<IIntParameter>("Center Sub-channel");


        }

        /// <summary>
        /// Make Automatic adjustments due to dependency checking
        /// </summary>
        public override void Adjust()
        {
          
            // The enum value is unboxed through object before it is compared. Seg_3 gives a range
            // of 4 to 37 and Seg_1 gives 1 to 40, so the three-segment range is three narrower at
            // each end. Any other enum value leaves both bounds as they were.
            if (((ISDBTModeParamStateFactory.enumSegNum)(object)m_SegNumEnum.Value) == ISDBTModeParamStateFactory.enumSegNum.Seg_3)
            {

                m_CenterSubChan.MaxValue = 37;
                m_CenterSubChan.MinValue = 4;
            
            
            }
            else if ((ISDBTModeParamStateFactory.enumSegNum)(object)m_SegNumEnum.Value == ISDBTModeParamStateFactory.enumSegNum.Seg_1)
            {

                m_CenterSubChan.MaxValue = 40;
                m_CenterSubChan.MinValue = 1;
            }
              
            
        }

    }
}
