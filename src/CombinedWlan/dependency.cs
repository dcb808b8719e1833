/*
 * Couples the RMS measurement settings to two drivers: the measurement optimization and the radio
 * standard. MinBurstLengthArrayDepInfo and ResolutionBandWidthDepInfo follow MeasOptimization,
 * while MaxResultLength, ResultLengthIn, MeasInterval, MeasOffset and TrkPhase follow RadioStd.
 * The RadioStd-driven classes reset units, range and default only when the resolver's Instigator
 * is a RadioFormatDepInfo or null. MeasIntervalDepInfo and MeasOffsetDepInfo then clamp against
 * the result length picked by ResultLengthInAuto, so after each clamp MeasInterval fits that
 * length and MeasOffset plus MeasInterval stays within it.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.CombinedWlan
{
    /// <summary>
    /// RMS measurement meas method parameter dependency class
    /// </summary>
    public class MeasMethodDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Wraps MeasOptimization with no superiors and an empty FirstChange; the burst-length and
        /// bandwidth classes name this type as their superior.
        /// </summary>
        public MeasMethodDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("MeasOptimization"), data)
        { }


        /// <summary>
        /// First time change function definition.
        /// </summary>
        public override void FirstChange()
        {
        }
    }// end of class MeasMethodDepInfo

	/// <summary>
    /// RMS measurement min burst length array parameter dependency class
    /// </summary>
    public class MinBurstLengthArrayDepInfo : ParameterArrayDepInfo
    {
        static Type[] m_superiors = new Type[] { typeof(MeasMethodDepInfo) };

        /// <summary>
        /// Registers the BurstLengthArray time array with MeasMethodDepInfo as its only superior.
        /// </summary>
        public MinBurstLengthArrayDepInfo(IDataDictionary data)
            : base((IParameterArray)data.SafeGet<ITimeParameterArray>("BurstLengthArray"), data, m_superiors)
        { }

        /// <summary>
        /// Adjust function definition.
        /// </summary>
        public override void Adjust()
        {
            WlanModeParamFactory.MeasOptimization meas_optmzn = (WlanModeParamFactory.MeasOptimization)DDUtil.ExtractEnumVal(_data, "MeasOptimization");
            // Cast to the time-parameter array type this class registers with its base; only each
            // entry's MinValue is changed, never its value.
            ITimeParameterArray BurstLengthArray = (ITimeParameterArray)_externalObj;
            if (meas_optmzn == WlanModeParamFactory.MeasOptimization.ACCURACY)
            {
                // The loops touch indices 0 to 35, so the array must hold at least 36 entries;
                // minimums are 38e-6 for ACCURACY, 19e-6 for BALANCED and 10e-6 for any other
                // optimization.
                for (int i = 0; i < 36; i++)
                    BurstLengthArray[i].MinValue = 38e-6;
            }
            else if (meas_optmzn == WlanModeParamFactory.MeasOptimization.BALANCED)
            {
                for (int i = 0; i < 36; i++)
                    BurstLengthArray[i].MinValue = 19e-6;
            }
            else
            {
                for (int i = 0; i < 36; i++)
                    BurstLengthArray[i].MinValue = 10e-6;
            }
        }

    }// end of class MinBurstLengthArrayDepInfo

	/// <summary>
    /// RMS measurement resolution bandwidth parameter dependency class
    /// </summary>
    public class ResolutionBandWidthDepInfo : DataObjDepInfo
    {
        static Type[] m_superiors = new Type[] { typeof(MeasMethodDepInfo) };

        public ResolutionBandWidthDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IFrequencyParameter>("ResolutionBandwodth"), data, m_superiors)
        { }

        /// <summary>
        /// Adjust function definition.
        /// </summary>
        public override void Adjust()
        {
            // The optimization is read fresh from _data on each call through
            // DDUtil.ExtractEnumVal.
            WlanModeParamFactory.MeasOptimization meas_optmzn = (WlanModeParamFactory.MeasOptimization)DDUtil.ExtractEnumVal(_data, "MeasOptimization");
            IFrequencyParameter ResolutionBandWidth = (IFrequencyParameter)_externalObj;
            // ACCURACY gives 1e5, BALANCED 2e5 and every other optimization 4e5, so each step
            // doubles the bandwidth; the value is overwritten even if the user set it.
            if (meas_optmzn == WlanModeParamFactory.MeasOptimization.ACCURACY)
                ResolutionBandWidth.Value = 1e5;
            else if (meas_optmzn == WlanModeParamFactory.MeasOptimization.BALANCED)
                ResolutionBandWidth.Value = 2e5;
            else
                ResolutionBandWidth.Value = 4e5;
        }
    }// end of class ResolutionBandWidthDepInfo

	/// <summary>
    /// RMS measurement radio standard parameter dependency class
    /// </summary>
    public class RadioFormatDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Wraps RadioStd with no superiors; the radio-dependent classes below test for this type
        /// as the Instigator to tell a standard change from other changes.
        /// </summary>
        public RadioFormatDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("RadioStd"), data)
        { }
    }// end of class RadioFormatDepInfo

	/// <summary>
    /// RMS measurement result length automatic parameter dependency class
    /// </summary>
    public class ResultLengthInAutoDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Wraps the flag that chooses which length caps MeasInterval and MeasOffset:
        /// MaxResultLength when true, ResultLengthIn when false.
        /// </summary>
        public ResultLengthInAutoDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("ResultLengthInAuto"), data)
        { }
    }// end of class ResultLengthInAutoDepInfo

	/// <summary>
    /// RMS measurement measurement interval parameter dependency class
    /// </summary>
    public class MeasIntervalDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The fields cache parameters fetched from _data; FirstChange and Adjust each reload them
        /// before use, so no stale reference carries over between calls.
        /// </summary>
        private IIntParameter m_MeasInterval = null;
        private IIntParameter m_ResultLength = null;
        private IBooleanParameter m_ResultSel = null;
        private IIntParameter m_ResultLengthMax = null;

        /// <summary>
        /// MeasInterval depends on the standard, both result lengths and the auto flag, since all
        /// four feed the reset or the clamp in Adjust.
        /// </summary>
        static Type[] m_superiors = new Type[] { typeof(RadioFormatDepInfo), typeof(ResultLengthInDepInfo), typeof(ResultLengthInAutoDepInfo), typeof(MaxResultLengthDepInfo) };

        public MeasIntervalDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IIntParameter>("MeasInterval"), data, m_superiors)
        { }

        /// <summary>
        /// First time change function definition.
        /// </summary>
        public override void FirstChange()
        {
            // FirstChange loads all four parameters itself because the fields are still null until
            // something assigns them.
            m_MeasInterval = (IIntParameter)_data.SafeGet("MeasInterval");
            m_ResultLength = (IIntParameter)_data.SafeGet("ResultLengthIn");
            m_ResultSel = (IBooleanParameter)_data.SafeGet("ResultLengthInAuto");
            m_ResultLengthMax = (IIntParameter)_data.SafeGet("MaxResultLength");
            // Clamps only, without touching units or defaults: with auto on and MaxResultLength
            // 60, an interval of 100 becomes 60; with auto off and ResultLengthIn 50, it becomes
            // 50.
            if (m_ResultSel.Value)
            {
                if (m_MeasInterval.Value > m_ResultLengthMax.Value)
                    m_MeasInterval.Value = m_ResultLengthMax.Value;
            }
            else
            {
                if (m_MeasInterval.Value > m_ResultLength.Value)
                    m_MeasInterval.Value = m_ResultLength.Value;
            }
        }


        /// <summary>
        /// Adjust function definition.
        /// </summary>
        public override void Adjust()
        {
            m_MeasInterval = (IIntParameter)_data.SafeGet("MeasInterval");

            IEnumParameter radio_std = (IEnumParameter)_data.SafeGet("RadioStd");
            // A reset happens only for a radio standard change or when no instigator is recorded;
            // a change from a result-length superior skips to the clamp and keeps the user's
            // interval unless the clamp lowers it.
            if ((_dependencyResolver.Instigator is RadioFormatDepInfo) || (_dependencyResolver.Instigator == null))
            {
                // STD_A, G_OFDM and STD_N count in symbols (max 1397, default 60); every other
                // standard counts in chips (max 96360, default 2794).
                if (((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.STD_A
                    || ((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.G_OFDM
                    || ((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.STD_N)
                {
                    m_MeasInterval.FormattedValueSuffix = "symbols";
                    m_MeasInterval.MaxValue = 1397;
                    m_MeasInterval.DefaultValue = 60;
                    m_MeasInterval.Value = m_MeasInterval.DefaultValue;
                }
                else
                {
                    m_MeasInterval.FormattedValueSuffix = "chips";
                    m_MeasInterval.MaxValue = 96360;
                    m_MeasInterval.DefaultValue = 2794;
                    m_MeasInterval.Value = m_MeasInterval.DefaultValue;
                }
            }
            // The clamp runs after the reset so the new default is checked too; if MaxResultLength
            // holds its chip default 2816, the interval default 2794 fits and stays.
            m_ResultLength = (IIntParameter)_data.SafeGet("ResultLengthIn");
            m_ResultSel = (IBooleanParameter)_data.SafeGet("ResultLengthInAuto");
            m_ResultLengthMax = (IIntParameter)_data.SafeGet("MaxResultLength");
            if (m_ResultSel.Value)
            {
                // E.g. auto on, interval 2794 and MaxResultLength lowered to 1000: the interval
                // drops to 1000.
                if (m_MeasInterval.Value > m_ResultLengthMax.Value)
                    m_MeasInterval.Value = m_ResultLengthMax.Value;
            }
            else
            {
                if (m_MeasInterval.Value > m_ResultLength.Value)
                    m_MeasInterval.Value = m_ResultLength.Value;
            }
        }

    }// end of class MeasIntervalDepInfo

	 /// <summary>
    /// RMS measurement measurement offset parameter dependency class
    /// </summary>
    public class MeasOffsetDepInfo : DataObjDepInfo
    {
        private IIntParameter m_MeasOffset = null;
        private IIntParameter m_MeasInterval = null;
        private IIntParameter m_ResultLength = null;
        private IBooleanParameter m_ResultSel = null;
        private IIntParameter m_ResultLengthMax = null;

        /// <summary>
        /// MeasIntervalDepInfo is among the superiors because the offset cap is computed from
        /// MeasInterval.
        /// </summary>
        static Type[] m_superiors = new Type[] { typeof(RadioFormatDepInfo), typeof(MeasIntervalDepInfo), typeof(ResultLengthInDepInfo), typeof(ResultLengthInAutoDepInfo), typeof(MaxResultLengthDepInfo) };

        public MeasOffsetDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IIntParameter>("MeasOffset"), data, m_superiors)
        { }

        /// <summary>
        /// First time change function definition.
        /// </summary>
        public override void FirstChange()
        {
            m_MeasOffset = (IIntParameter)_data.SafeGet("MeasOffset");
            m_MeasInterval = (IIntParameter)_data.SafeGet("MeasInterval");
            m_ResultLength = (IIntParameter)_data.SafeGet("ResultLengthIn");
            m_ResultSel = (IBooleanParameter)_data.SafeGet("ResultLengthInAuto");
            m_ResultLengthMax = (IIntParameter)_data.SafeGet("MaxResultLength");

            // In auto mode the offset is capped at MaxResultLength - MeasInterval.
            if (m_ResultSel.Value)
            {
                // With auto on, MaxResultLength 60 and MeasInterval 60, the cap is 0 and any
                // positive offset becomes 0.
                if (m_MeasOffset.Value > (m_ResultLengthMax.Value - m_MeasInterval.Value))
                    m_MeasOffset.Value = m_ResultLengthMax.Value - m_MeasInterval.Value;
            }
            else
            {
                // Manual mode uses ResultLengthIn instead; ResultLengthIn 100 with MeasInterval 60
                // caps the offset at 40.
                if (m_MeasOffset.Value > (m_ResultLength.Value - m_MeasInterval.Value))
                    m_MeasOffset.Value = m_ResultLength.Value - m_MeasInterval.Value;
            }
        }


        /// <summary>
        /// Adjust function definition.
        /// </summary>
        public override void Adjust()
        {
            m_MeasOffset = (IIntParameter)_data.SafeGet("MeasOffset");

            IEnumParameter radio_std = (IEnumParameter)_data.SafeGet("RadioStd");
            // Same instigator test as MeasIntervalDepInfo: units, range and default are reset only
            // for a standard change or when no instigator is recorded.
            if ((_dependencyResolver.Instigator is RadioFormatDepInfo) || (_dependencyResolver.Instigator == null))
            {
                if (((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.STD_A
                    || ((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.G_OFDM
                    || ((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.STD_N)
                {
                    m_MeasOffset.FormattedValueSuffix = "symbols";
                    m_MeasOffset.DefaultValue = 0;
                    m_MeasOffset.MaxValue = 1397;
                    m_MeasOffset.Value = m_MeasOffset.DefaultValue;
                }
                else
                {
                    m_MeasOffset.FormattedValueSuffix = "chips";
                    // Chip standards default to offset 22 with a range up to 96360; the symbol
                    // branch defaults to 0 with max 1397.
                    m_MeasOffset.DefaultValue = 22;
                    m_MeasOffset.MaxValue = 96360;
                    m_MeasOffset.Value = m_MeasOffset.DefaultValue;
                }
            }

            // Interval and lengths are fetched after the reset so the clamp also checks the new
            // default: chip defaults give 2816 - 2794 = 22, exactly the default offset, so it
            // stays; symbol defaults give 60 - 60 = 0.
            m_MeasInterval = (IIntParameter)_data.SafeGet("MeasInterval");
            m_ResultLength = (IIntParameter)_data.SafeGet("ResultLengthIn");
            m_ResultSel = (IBooleanParameter)_data.SafeGet("ResultLengthInAuto");
            m_ResultLengthMax = (IIntParameter)_data.SafeGet("MaxResultLength");
            if (m_ResultSel.Value)
            {
                if (m_MeasOffset.Value > (m_ResultLengthMax.Value - m_MeasInterval.Value))
                    m_MeasOffset.Value = m_ResultLengthMax.Value - m_MeasInterval.Value;
            }
            else
            {
                if (m_MeasOffset.Value > (m_ResultLength.Value - m_MeasInterval.Value))
                    m_MeasOffset.Value = m_ResultLength.Value - m_MeasInterval.Value;
            }
        }

    }// end of class MeasOffsetDepInfo

	/// <summary>
    /// RMS measurement maximum result length parameter dependency class
    /// </summary>
    public class MaxResultLengthDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Cached MaxResultLength parameter, reloaded at the start of Adjust.
        /// </summary>
        private IIntParameter m_MaxResultLength = null;

        static Type[] m_superiors = new Type[] { typeof(RadioFormatDepInfo) };

        public MaxResultLengthDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IIntParameter>("MaxResultLength"), data, m_superiors)
        { }

        /// <summary>
        /// Adjust function definition.
        /// </summary>
        public override void Adjust()
        {
            m_MaxResultLength = (IIntParameter)_data.SafeGet("MaxResultLength");

            IEnumParameter radio_std = (IEnumParameter)_data.SafeGet("RadioStd");
            // Only a standard change or a missing instigator resets this parameter; this class
            // never clamps it.
            if ((_dependencyResolver.Instigator is RadioFormatDepInfo) || (_dependencyResolver.Instigator == null))
            {
                if (((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.STD_A
                    || ((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.G_OFDM
                    || ((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.STD_N)
                {
                    // Symbol standards get max 1397 and default 60; the chip branch uses max 96360
                    // and default 2816, which is 22 above MeasInterval's chip default of 2794.
                    m_MaxResultLength.FormattedValueSuffix = "symbols";
                    m_MaxResultLength.MaxValue = 1397;
                    m_MaxResultLength.DefaultValue = 60;
                    m_MaxResultLength.Value = m_MaxResultLength.DefaultValue;
                }
                else
                {
                    m_MaxResultLength.FormattedValueSuffix = "chips";
                    m_MaxResultLength.MaxValue = 96360;
                    m_MaxResultLength.DefaultValue = 2816;
                    m_MaxResultLength.Value = m_MaxResultLength.DefaultValue;
                }
            }
        }

    }// end of class MaxResultLengthDepInfo

	/// <summary>
    /// RMS measurement result length parameter dependency class
    /// </summary>
    public class ResultLengthInDepInfo : DataObjDepInfo
    {
        private IIntParameter m_ResultLengthIn = null;

        /// <summary>
        /// Adjust reads only RadioStd, so a change instigated by MaxResultLengthDepInfo fails the
        /// instigator test and leaves ResultLengthIn as it is.
        /// </summary>
        static Type[] m_superiors = new Type[] { typeof(RadioFormatDepInfo), typeof(MaxResultLengthDepInfo) };

        public ResultLengthInDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IIntParameter>("ResultLengthIn"), data, m_superiors)
        { }

        /// <summary>
        /// First time change function definition.
        /// </summary>
        public override void FirstChange()
        { }


        /// <summary>
        /// Adjust function definition.
        /// </summary>
        public override void Adjust()
        {
            // FirstChange does nothing, so this method is the only place in this class that
            // touches ResultLengthIn.
            m_ResultLengthIn = (IIntParameter)_data.SafeGet("ResultLengthIn");

            IEnumParameter radio_std = (IEnumParameter)_data.SafeGet("RadioStd");
            if ((_dependencyResolver.Instigator is RadioFormatDepInfo) || (_dependencyResolver.Instigator == null))
            {
                // Resets to the same tables as MaxResultLength: symbols with max 1397 and default
                // 60, or chips with max 96360 and default 2816.
                if (((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.STD_A
                    || ((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.G_OFDM
                    || ((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.STD_N)
                {
                    m_ResultLengthIn.FormattedValueSuffix = "symbols";
                    m_ResultLengthIn.MaxValue = 1397;
                    m_ResultLengthIn.DefaultValue = 60;
                    m_ResultLengthIn.Value = m_ResultLengthIn.DefaultValue;
                }
                else
                {
                    m_ResultLengthIn.FormattedValueSuffix = "chips";
                    m_ResultLengthIn.MaxValue = 96360;
                    m_ResultLengthIn.DefaultValue = 2816;
                    m_ResultLengthIn.Value = m_ResultLengthIn.DefaultValue;
                }
            }
        }

    }// end of class ResultLengthInDepInfo

    /// <summary>
    /// RMS measurement phase tracking parameter dependency class
    /// </summary>
    public class TrkPhaseDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Cached TrkPhase flag, reloaded in Adjust; FirstChange does not use it.
        /// </summary>
        private IBooleanParameter m_TrkPhase = null;
        static Type[] m_superiors = new Type[] { typeof(RadioFormatDepInfo) };

        public TrkPhaseDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("TrkPhase"), data, m_superiors)
        { }

        /// <summary>
        /// First time change function definition.
        /// </summary>
        public override void FirstChange()
        {
            
        }


        /// <summary>
        /// Adjust function definition.
        /// </summary>
        public override void Adjust()
        {
            m_TrkPhase = (IBooleanParameter)_data.SafeGet("TrkPhase");

            IEnumParameter radio_std = (IEnumParameter)_data.SafeGet("RadioStd");
            // Only a standard change or a missing instigator rewrites the flag, so a user's choice
            // survives other changes.
            if ((_dependencyResolver.Instigator is RadioFormatDepInfo) || (_dependencyResolver.Instigator == null))
            {
                if (((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.STD_A
                    || ((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.G_OFDM
                    || ((WlanModeParamFactory.RadioStd)radio_std.Value) == WlanModeParamFactory.RadioStd.STD_N)
                {
                    // Phase tracking defaults to on for STD_A, G_OFDM and STD_N and off for every
                    // other standard, and the current value is reset to that default.
                    m_TrkPhase.DefaultValue = true;
                    m_TrkPhase.Value = m_TrkPhase.DefaultValue;
                }
                else
                {
                    m_TrkPhase.DefaultValue = false;
                    m_TrkPhase.Value = m_TrkPhase.DefaultValue;
                }
            }
        }

    }// end of class TrkPhaseDepInfo
}
