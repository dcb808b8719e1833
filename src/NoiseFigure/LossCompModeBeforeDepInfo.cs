/*
 * Holds four infos that keep each loss-compensation mode enum, before and after the DUT, in step
 * with a boolean flag. The mode infos set the mode to None whenever the flag is false and leave it
 * alone when the flag is true. The flag infos set the flag false when the mode is None and true
 * otherwise. Each mode info names its flag info in its type array, and each flag info names the
 * mode info. The after-DUT mode info derives from NFDataObjDepInfo with flags true, false, while
 * the other three derive from DataObjDepInfo.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.NoiseFigure
{  // LossCompModeDepInfo
    class LossCompModeBeforeDepInfo : DataObjDepInfo
    {
        #region privates
        private IEnumParameter m_LossCompMode;
        private IBooleanParameter m_BWCC_LossCompMode;

        #endregion

        public LossCompModeBeforeDepInfo(IDataDictionary info)
            : base(info["Loss Before DUT Mode"], info, sups)
        {
            m_LossCompMode = info["Loss Before DUT Mode"] as IEnumParameter;
            m_BWCC_LossCompMode = info[NameStrings.BWCC_LossBeforeDUTMode] as IBooleanParameter;
        }
        public override void Adjust()
        {
            // choose none first
            if (!m_BWCC_LossCompMode.Value)
            {
                // A true flag leaves the current mode unchanged, so Fixed stays Fixed; only false
                // forces None.
                m_LossCompMode.Value = LossCompMode.None;
            }

        }

        #region ---- Statics ----
        static Type[] sups = {   
			typeof(BWCCLossCompModeBeforeDepInfo)
        };
        #endregion
    }

    /// <summary>
    /// Applies the same rule to the after-DUT mode and flag, but is built on NFDataObjDepInfo with
    /// the flags true, false.
    /// </summary>
    class LossCompModeAfterDepInfo : NFDataObjDepInfo
    {
        #region privates
        private IEnumParameter m_LossCompMode;
        private IBooleanParameter m_BWCC_LossCompMode;

        #endregion

        public LossCompModeAfterDepInfo(IDataDictionary info)
            : base(info["Loss After DUT Mode"], info, sups, true, false)
        {
            m_LossCompMode = info["Loss After DUT Mode"] as IEnumParameter;
            m_BWCC_LossCompMode = info[NameStrings.BWCC_LossAfterDUTMode] as IBooleanParameter;
        }
        public override void Adjust()
        {
            // choose none first
            if (!m_BWCC_LossCompMode.Value)
            {
                m_LossCompMode.Value = LossCompMode.None;
            }

        }

        #region ---- Statics ----
        static Type[] sups = {   
			typeof(BWCCLossCompModeAfterDepInfo)
        };
        #endregion
    }

    /// <summary>
    /// Works in the opposite direction from LossCompModeBeforeDepInfo: it derives the before-DUT
    /// flag from the mode.
    /// </summary>
    class BWCCLossCompModeBeforeDepInfo : DataObjDepInfo
    {
        #region privates
        private IEnumParameter m_LossCompMode;
        private IBooleanParameter m_BWCC_LossCompMode;

        #endregion

        public BWCCLossCompModeBeforeDepInfo(IDataDictionary info)
            : base(info[NameStrings.BWCC_LossBeforeDUTMode], info, sups)
        {
            m_LossCompMode = info["Loss Before DUT Mode"] as IEnumParameter;
            m_BWCC_LossCompMode = info[NameStrings.BWCC_LossBeforeDUTMode] as IBooleanParameter;
        }
        public override void Adjust()
        {
            // choose none first
            if ((LossCompMode)m_LossCompMode.Value == LossCompMode.None)
            {
                // Trace: mode None gives false, which LossCompModeBeforeDepInfo reads back as
                // None, so the pair agrees. Mode Fixed gives true, which leaves Fixed in place.
                m_BWCC_LossCompMode.Value = false;
            }else
                m_BWCC_LossCompMode.Value = true;
            }


        #region ---- Statics ----
        static Type[] sups = {   
			typeof(LossCompModeBeforeDepInfo)
        };
        #endregion
    }

        /// <summary>
        /// After-DUT counterpart of BWCCLossCompModeBeforeDepInfo; it reads Loss After DUT Mode and
        /// writes the after-DUT flag.
        /// </summary>
        class BWCCLossCompModeAfterDepInfo : DataObjDepInfo
    {
        #region privates
        private IEnumParameter m_LossCompMode;
        private IBooleanParameter m_BWCC_LossCompMode;

        #endregion

        public BWCCLossCompModeAfterDepInfo(IDataDictionary info)
            : base(info[NameStrings.BWCC_LossAfterDUTMode], info, sups)
        {
            m_LossCompMode = info["Loss After DUT Mode"] as IEnumParameter;
            m_BWCC_LossCompMode = info[NameStrings.BWCC_LossAfterDUTMode] as IBooleanParameter;
        }
        public override void Adjust()
        {
            // choose none first
            if ((LossCompMode)m_LossCompMode.Value == LossCompMode.None)
            {
                // As before the DUT, any mode other than None sets the flag true.
                m_BWCC_LossCompMode.Value = false;
            }else
                m_BWCC_LossCompMode.Value = true;
            }


        #region ---- Statics ----
        static Type[] sups = {   
			typeof(LossCompModeAfterDepInfo)
        };
        #endregion
    }
}
