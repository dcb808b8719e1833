/*
 * Builds the sense-state parameter set for a WLAN sequence measurement. Each parameter gets its
 * key, limits, defaults and save/recall behaviour, and is then handed to the base factory through
 * SetScpiCommand under the "[:SENSe]:WLSequence" node. Six parameters are seven-element arrays
 * registered under an EVM:STANdard path, one entry per index. The rest are single values for chip
 * rate, clock adjust, descrambling, equalizer, filters and the TXP, SEM and EVM enables. All setup
 * runs once, from the constructor, so every field is populated before the factory is used.
 */
namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    using System.ComponentModel;
    using Agilent.MMDS.Adapters;
    using BriroDor.Application;
    using BriroDor.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using System;

    [DesignerCategory("")]
    public class FlexCapSenseStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Per-standard settings. Each is sized to seven elements in Initialize and registered
        /// under an EVM:STANdard&lt;7&gt; command path.
        /// </summary>
        private IIntParameterArray m_measInterval;
        private IFrequencyParameterArray m_subCarrSpacing;
        private IDoubleParameterArray m_GuardIntvl;
        private IDoubleParameterArray m_symbolTimeAdjust;
        private IEnumParameterArray m_syncTrainingSeq;
        private IBooleanParameterArray m_iqCompensation;

        /// <summary>
        /// Single-valued settings that are not indexed by standard. Each is seeded with its default
        /// value when it is built.
        /// </summary>
        private IFrequencyParameter m_chipRate;
        private IDoubleParameter m_clockAdjust;
        private IEnumParameter m_descrambel;
        private IBooleanParameter m_eqFilter;
        private IIntParameter m_eqFiltLen;
        private IDoubleParameter m_eqFiltAlpha;
        private IEnumParameter m_measFilter;
        private IEnumParameter m_refFilter;
        private IBooleanParameter m_TXPEnable;
        private IBooleanParameter m_SEMEnable;
        private IBooleanParameter m_EVMEnable;

		/// <summary>
		/// IF gain settings. These are built with keys, defaults and save/recall behaviour, but
		/// Initialize gives them no command path.
		/// </summary>
		private IBooleanParameter m_ifGainAuto;
		private IBooleanParameter m_ifGainState;

		/// <summary>
		/// Passes the fixed name "SenseStateFactory" to the base class and builds every parameter
		/// under one WLSequence sense node.
		/// </summary>
		public FlexCapSenseStateFactory(IDataDictionary data):base("SenseStateFactory")
        {
            // Square brackets mark an optional SCPI keyword, so the paths below also match without
            // the SENSe prefix, as with [:STATe] and [:ENABle] later.
            string node = @"[:SENSe]:WLSequence";
            Initialize(node);
        }

        /// <summary>
        /// Builds each parameter in turn, and no block reads another's parameter. Inside an array
        /// block, though, Size must be set before any element is indexed.
        /// </summary>
        private void Initialize(string node)
        {
			// Meas Interval------------------------------------------------------------
            m_measInterval = new IntParameterArray();
            m_measInterval.Key = "Meas Interval";
            // These array-wide values set a default of 60 and a range of 1 to 100000. The
            // per-element settings below narrow them.
            m_measInterval.DefaultValue = 60;
            m_measInterval.MaximumValue = 100000;
            m_measInterval.MinimumValue = 1;
			
            // Size is set before the loop and the indexed writes that follow, which address
            // elements 0 to 6.
            m_measInterval.Size = 7;
            m_measInterval.SaveRecallType = SaveRecallType.Always;

            for (int n = 0; n < m_measInterval.Size; ++n)
            {
                // Every element gets 60 explicitly, and element 1 is then overridden to 2794.
                m_measInterval[n].DefaultValue = 60;
            }

            m_measInterval[1].DefaultValue = 2794;
			// Per-element maxima tighten the array-wide 100000 limit. Elements 0 and 2 allow up to
			// 1367, element 1 allows up to 96360, and elements 3 to 6 allow up to 21848. Element
			// 1's default of 2794 stays inside its own range.
			m_measInterval[0].MaxValue = 1367;
			m_measInterval[1].MaxValue = 96360;
			m_measInterval[2].MaxValue = 1367;
			m_measInterval[3].MaxValue = 21848;
			m_measInterval[4].MaxValue = 21848;
			m_measInterval[5].MaxValue = 21848;
			m_measInterval[6].MaxValue = 21848;

			// With Size 7 the path becomes "[:SENSe]:WLSequence:EVM:STANdard<7>:TIME:INTerval".
			// Every array parameter passes false as the last argument.
			SetScpiCommand(m_measInterval, node + @":EVM:STANdard<" + m_measInterval.Size + ">" + @":TIME:INTerval", false);

            // Sub Carrier Spacing------------------------------------------------------
            m_subCarrSpacing = new FrequencyParameterArray();
            m_subCarrSpacing.Key = "Sub Carrier Spacing";
            // The range runs from 78125 to 1250000, and the default of 312500 is four times the
            // minimum and a quarter of the maximum.
            m_subCarrSpacing.DefaultValue = 312500.0;
            m_subCarrSpacing.MaximumValue = 1250000.0;
            m_subCarrSpacing.MinimumValue = 78125.0;
			
			m_subCarrSpacing.SaveRecallType = SaveRecallType.Always;
            m_subCarrSpacing.Size = 7;
            SetScpiCommand(m_subCarrSpacing, node + @":EVM:STANdard<" + m_subCarrSpacing.Size + ">" + @":SUBCarrier:SPACing", false);

            // Guard Interval---------------------------------------------------------
            m_GuardIntvl = new DoubleParameterArray();
            m_GuardIntvl.Key = "GuardInterval";
            m_GuardIntvl.DefaultValue = 0.25;
            m_GuardIntvl.MaximumValue = 1.0;
            // The lower bound 0.0078125 is 1/128, and the default 0.25 lies inside the 0.0078125
            // to 1.0 range.
            m_GuardIntvl.MinimumValue = 0.0078125;
			
            m_GuardIntvl.SaveRecallType = SaveRecallType.Always;
            m_GuardIntvl.Size = 7;
            SetScpiCommand(m_GuardIntvl, node + @":EVM:STANdard<" + m_GuardIntvl.Size + ">" + @":GINTerval:LENGth", false);

            // Symbol Time Adjust----------------------------------------------------------
            m_symbolTimeAdjust = new DoubleParameterArray();
            m_symbolTimeAdjust.Key = "Symbol Time Adjust";
            // The range is non-positive, from -100 up to 0, and the default is -3.125.
            m_symbolTimeAdjust.MaximumValue = 0.0;
            m_symbolTimeAdjust.MinimumValue = -100.00;
            m_symbolTimeAdjust.DefaultValue = -3.125;
            m_symbolTimeAdjust.SaveRecallType = SaveRecallType.Always;
            m_symbolTimeAdjust.Size = 7;
            SetScpiCommand(m_symbolTimeAdjust, node + @":EVM:STANdard<" + m_symbolTimeAdjust.Size + ">" + @":SYMBol:ADJust", false);

            // Sync Training Sequence
            m_syncTrainingSeq = EnumParameterArray<WLSSyncTraininType>.EasyCreateEnumParameterArray(WLSSyncTraininType.Auto, true);
            m_syncTrainingSeq.Key = "Sync Training Seq";
			m_syncTrainingSeq.CustomerVisible = true;
			m_syncTrainingSeq.DisabledErrorMessage = "";
            m_syncTrainingSeq.SaveRecallType = SaveRecallType.Always;
            m_syncTrainingSeq.Size = 7;
            m_syncTrainingSeq.DefaultValue = WLSSyncTraininType.Auto;
            SetScpiCommand(m_syncTrainingSeq, node + @":EVM:STANdard<" + m_syncTrainingSeq.Size + ">" + @":STSequence", false);

            // IQ Compensation
            m_iqCompensation = new BooleanParameterArray();
            m_iqCompensation.Key = "IQ Compensation";
			m_iqCompensation.CustomerVisible = true;
			m_iqCompensation.DisabledErrorMessage = "";
            m_iqCompensation.SaveRecallType = SaveRecallType.Always;
            m_iqCompensation.Size = 7;
            // The array-level default for compensation is false.
            m_iqCompensation.DefaultValue = false;
            SetScpiCommand(m_iqCompensation, node + @":EVM:STANdard<" + m_iqCompensation.Size + ">" + @":COMPensate", false);
			
            m_chipRate = new FrequencyParameter();
            m_chipRate.Key = "Chip Rate";
            m_chipRate.DisplayName = "Chip Rate";

            // Chip rate is limited to 1e6 through 2.5e7 with a default of 1.1e7. Value is seeded
            // from the default, so the parameter starts there.
            m_chipRate.MaxValue = 25000000.0;
            m_chipRate.MinValue = 1e6;
            m_chipRate.DefaultValue = 1.1e7;
            m_chipRate.Value = m_chipRate.DefaultValue;
            m_chipRate.Accuracy = AccuracyFactory.Fixed(0);

            // The RPG increment is 1e3 and the step increment is 1e4, so one step equals ten RPG
            // increments. For example, one step moves 1.1e7 to 1.101e7.
            m_chipRate.RpgProvider = new ConstantStepProvider(1e3);
            m_chipRate.StepProvider = new ConstantStepProvider(1e4);

            m_chipRate.SaveRecallType = SaveRecallType.Always;
            // Single-valued parameters use the two-argument SetScpiCommand, without the trailing
            // flag the arrays pass.
            this.SetScpiCommand(m_chipRate, node + ":EVM:CRATe");

            m_clockAdjust = new DoubleParameter();
            m_clockAdjust.Key = "Clock Adjust";
            m_clockAdjust.DisplayName = "Clock Adjust";

            // Clock Adjust stays within plus or minus 0.5 around a default of 0, and its value
            // carries the suffix "chips".
            m_clockAdjust.MaxValue = .5;
            m_clockAdjust.MinValue = -.5;
            m_clockAdjust.DefaultValue = 0;
            m_clockAdjust.StepProvider = new ConstantStepProvider(.01);
            m_clockAdjust.FormatString = "{0:F3}";
            m_clockAdjust.Value = m_clockAdjust.DefaultValue;
            m_clockAdjust.Accuracy = AccuracyFactory.Fixed(2);

            m_clockAdjust.RpgProvider = new ConstantStepProvider(.01);
            m_clockAdjust.StepProvider = new ConstantStepProvider(.1);
            m_clockAdjust.FormattedValueSuffix = "chips";

            m_clockAdjust.SaveRecallType = SaveRecallType.Always;
            this.SetScpiCommand(m_clockAdjust, node + ":EVM:CADJust");

			m_descrambel = new EnumParameter<WLSDescrType>(true);
            m_descrambel.DisplayName = "Descrambel Select";
            m_descrambel.Key = "Descramble";
            // Descrambling starts at OCTO, and the WLSDescrType enum fixes which choices exist.
            m_descrambel.DefaultValue = WLSDescrType.OCTO;
            m_descrambel.Value = m_descrambel.DefaultValue;
            m_descrambel.SaveRecallType = SaveRecallType.Always;
            this.SetScpiCommand(m_descrambel, node + ":EVM:DESCramble");

			m_eqFilter = new BooleanParameter();
            m_eqFilter.Key = "Eq Filter State";
            m_eqFilter.DisplayName = "EqFilter On/Off";
            m_eqFilter.DefaultValue = false;
            m_eqFilter.Value = m_eqFilter.DefaultValue;
            m_eqFilter.SaveRecallType = SaveRecallType.Always;
            // Because [:STATe] is optional, the path also matches when it ends at EQUalizer.
            this.SetScpiCommand(m_eqFilter, node + ":EVM:EQUalizer[:STATe]");

			m_eqFiltLen = new IntParameter();
			m_eqFiltLen.Key = "Eq FiltLen";
            m_eqFiltLen.DisplayName = "Equalizer";
			m_eqFiltLen.FormatString = "{0:D}";
            // Steps of 2 from the default of 21 give 23, 25 and so on, keeping the length odd
            // within 3 to 99.
            m_eqFiltLen.MinValue = 3;
            m_eqFiltLen.MaxValue = 99;
			m_eqFiltLen.DefaultValue = 21;
            m_eqFiltLen.Value = m_eqFiltLen.DefaultValue;
			m_eqFiltLen.FormattedValueSuffix = "chips";
			m_eqFiltLen.StepProvider = new ConstantStepProvider(2);
			m_eqFiltLen.RpgProvider = new ConstantStepProvider(2);
            m_eqFiltLen.SaveRecallType = SaveRecallType.Always;
            this.SetScpiCommand(m_eqFiltLen, node + ":EVM:EQUalizer:LENGth");
			
			m_refFilter = new EnumParameter<WLSRefFilterType>(true);
			m_refFilter.Key = "Reference Filter Type";
			m_refFilter.DisplayName = "Ref Filter";
			// The reference filter starts at Root_Raised_Cosine.
			m_refFilter.DefaultValue = WLSRefFilterType.Root_Raised_Cosine;
			m_refFilter.Value = m_refFilter.DefaultValue;
			m_refFilter.SaveRecallType = SaveRecallType.Always;
			this.SetScpiCommand(m_refFilter, node + ":EVM:FILTer:REFerence:TYPE");

          	m_eqFiltAlpha = new DoubleParameter();
			m_eqFiltAlpha.Key = "Eq Filter Alpha";
            m_eqFiltAlpha.DisplayName = "Alpha/BT";
            m_eqFiltAlpha.MaxValue = 100.0;
            // The range is 0.05 to 100 with a default of 0.5, stepped by 0.01 and shown to two
            // decimals.
            m_eqFiltAlpha.MinValue = 0.05;
            m_eqFiltAlpha.DefaultValue = 0.5;
			m_eqFiltAlpha.RpgProvider = new ConstantStepProvider(0.01);
			m_eqFiltAlpha.StepProvider = new ConstantStepProvider(0.01);
			m_eqFiltAlpha.FormatString = "{0:F2}";
            m_eqFiltAlpha.Value = m_eqFiltAlpha.DefaultValue;
            m_eqFiltAlpha.SaveRecallType = SaveRecallType.Always;
            // The parameter is registered under both FILTer:ALPHa and FILTer:BT, so both commands
            // share this one value.
            this.SetScpiCommand(m_eqFiltAlpha, node + ":EVM:FILTer:ALPHa");
            this.SetScpiCommand(m_eqFiltAlpha, node + ":EVM:FILTer:BT");

			m_measFilter = new EnumParameter<WLSMeasFilterType>(true);
			m_measFilter.DisplayName = "Meas Filter";
			m_measFilter.Key = "Meas Filter Type";
			// The measurement filter starts at None.
			m_measFilter.DefaultValue = WLSMeasFilterType.None;
			m_measFilter.Value = m_measFilter.DefaultValue;
			m_measFilter.SaveRecallType = SaveRecallType.Always;
			SetScpiCommand(m_measFilter, node + ":EVM:FILTer:MEASurement:TYPE");

            m_TXPEnable = new BooleanParameter();
            m_TXPEnable.Key = "TXP Enable";
            m_TXPEnable.DisplayName = "TXP On/Off";
			
            // TXP, SEM and EVM all start enabled, each under its own optional [:ENABle] command.
            m_TXPEnable.DefaultValue = true;
            m_TXPEnable.Value = m_TXPEnable.DefaultValue;
            m_TXPEnable.SaveRecallType = SaveRecallType.Always;
            this.SetScpiCommand(m_TXPEnable, node + ":TXPower[:ENABle]");

            m_SEMEnable = new BooleanParameter();
            m_SEMEnable.Key = "SEM Enable";
            m_SEMEnable.DisplayName = "SEM On/Off";
			
            m_SEMEnable.DefaultValue = true;
            m_SEMEnable.Value = m_SEMEnable.DefaultValue;
            m_SEMEnable.SaveRecallType = SaveRecallType.Always;
            this.SetScpiCommand(m_SEMEnable, node + ":TOSPectrum[:ENABle]");

            m_EVMEnable = new BooleanParameter();
            m_EVMEnable.Key = "EVM Enable";
            m_EVMEnable.DisplayName = "EVM On/Off";
			
            m_EVMEnable.DefaultValue = true;
            m_EVMEnable.Value = m_EVMEnable.DefaultValue;
            m_EVMEnable.SaveRecallType = SaveRecallType.Always;
            this.SetScpiCommand(m_EVMEnable, node + ":EVM[:ENABle]");

			// Both IF gain flags start false, set through both DefaultValue and Value, and are
			// saved and recalled with the state.
			m_ifGainAuto = new BooleanParameter();
            m_ifGainAuto.Key = "IFGainAuto";            
            m_ifGainAuto.DefaultValue = false;
            m_ifGainAuto.DisplayName = "IF Gain Auto";
            m_ifGainAuto.Value = false;
            m_ifGainAuto.SaveRecallType = SaveRecallType.Always;
			
			m_ifGainState = new BooleanParameter();
            m_ifGainState.Key = "IFGain";            
            m_ifGainState.DefaultValue = false;
            m_ifGainState.DisplayName = "IF Gain State";
            m_ifGainState.Value = false;
            m_ifGainState.SaveRecallType = SaveRecallType.Always;
        }
	}
}
