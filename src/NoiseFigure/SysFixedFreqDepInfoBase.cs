/*
 * Shares the enable rule for the system-downconversion fixed IF and LO frequency parameters. The
 * base holds the parameter given by the subclass plus the downconversion flag, its LO mode, the
 * DUT enum and a license flag. Each subclass sets the LO mode it expects. On Adjust the parameter
 * is enabled only when downconversion is on and the LO mode matches that expectation. Without the
 * license flag, the DUT must also be None.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using BriroDor.Types;

namespace BriroDor.Measurements.NoiseFigure
{
    public class SysFixedFreqDepInfoBase : NFDataObjDepInfo
    {
        private IBooleanParameter m_SysDownconv;
        private IEnumParameter m_SysDownconvLOMde;
        private IFrequencyParameter m_SysDownconvFixedFreq;
        private IBooleanParameter m_TwoFP;
        private IEnumParameter m_DUT;
        /// <summary>
        /// Set by each subclass constructor after the base constructor returns, and read only in
        /// Adjust.
        /// </summary>
        protected ExtLOMode m_ExpectedSysLOFreqMode;

        public SysFixedFreqDepInfoBase(IDataDictionary info, IFrequencyParameter param) : base(param, info, m_sups, false, true)
        {
            m_SysDownconv = info.SafeGet<IBooleanParameter>("SysDownConv");
            m_SysDownconvLOMde = info.SafeGet<IEnumParameter>(BriroDor.Names.NFSysLOFreqMode);
            m_SysDownconvFixedFreq = param;
            m_DUT = info.SafeGet<IEnumParameter>("DUT");
            m_TwoFP = info.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);
        }

        #region --- Methods ---
        public override void Adjust()
        {
            base.Adjust();
            if (!m_TwoFP.Value)
            {
                // Example: license off, DUT None, downconversion on and LO mode BoardMixer enable
                // the IF fixed frequency; any other DUT disables it.
                if ((m_DUT.Value.Equals(DUTTypes.None))
                && (m_SysDownconv.Value)
                && (m_SysDownconvLOMde.Value.Equals(m_ExpectedSysLOFreqMode)))
                {
                    m_SysDownconvFixedFreq.Enabled = true;
                }
                else
                {
                    m_SysDownconvFixedFreq.Enabled = false;
                }
            }
            else
            {
                // With the license flag the DUT type no longer matters; only downconversion and
                // the LO mode decide.
                if (m_SysDownconvLOMde.Value.Equals(m_ExpectedSysLOFreqMode)
                    && m_SysDownconv.Value)
                {
                    m_SysDownconvFixedFreq.Enabled = true;
                }
                else
                {
                    m_SysDownconvFixedFreq.Enabled = false;
                }
            }

        }
        #endregion

        #region ---- Statics ----

        static Type[] m_sups = {   
			typeof(SysDownconvDepInfo),
			typeof(SysDownconvLOModeDepInfo),
            typeof(DUTTypeDepInfo)
        };
        #endregion
    }

    public class SysIFFixedDepInfo : SysFixedFreqDepInfoBase
    {
        public SysIFFixedDepInfo(IDataDictionary info)
            : base(info, info.SafeGet<IFrequencyParameter>("IFFixedFreqSystDownConv"))
        {
            // The IF fixed frequency can be enabled only while the downconversion LO mode is
            // BoardMixer.
            this.m_ExpectedSysLOFreqMode = ExtLOMode.BoardMixer;
        }
    }


    public class SysLOFixedDepInfo : SysFixedFreqDepInfoBase
    {
        public SysLOFixedDepInfo(IDataDictionary info)
            : base(info, info.SafeGet<IFrequencyParameter>("LOFixedFreqSystDownConv"))
        {
            // The LO fixed frequency needs ExternalMixer. Since the mode holds one value, at most
            // one of the two fixed frequencies is enabled at a time.
            this.m_ExpectedSysLOFreqMode = ExtLOMode.ExternalMixer;
        }
    }

}
