/*
 * Binds the WCDMA code-domain measurement's attenuator, display-scale and test-model parameters
 * out of the data dictionary, keeps one parameter's availability in line with a license, and packs
 * scalar results into two result traces. The binding methods only fill fields, so they must run
 * before any code that reads those fields. License handling runs one update at setup and then
 * reruns the same update whenever the license state changes. The two packing methods copy result
 * values into reused double arrays in a fixed index order, then publish each array as a list value
 * on its own trace slot.
 */
using System;
using Keysight.NativeMemory.Arrays;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI.Scpi;
using MeasCoreCommon;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// CdpWcdmaMeasurement partial class:
    ///		setup of measurement parameters, license dependent availability
    ///		and packing of the scalar results.
    /// </summary>
    public partial class CdpWcdmaMeasurement : MeasurementBase, IIQCaptureMeasurement
	{
        /// <summary>
        /// Caches references to the attenuation, front-end gain, preamp and attenuation-policy
        /// parameters. Most are fetched with the dictionary indexer and a cast, which throws
        /// InvalidCastException if the stored object does not implement the named interface. The
        /// auto-calculated values and the pre-adjust setting are fetched through SafeGet instead.
        /// </summary>
        private void InitializeAttenuatorParameters()
        {

            m_ElecAtten = (IRelativeAmplitudeParameter)DataDictionary["Electrical Atten"];
            // Get the reference for default structure
            m_autoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");

            m_ElecAttenEnable = (IBooleanParameter)DataDictionary["Electrical Atten State"];
            m_MechAtten = (IRelativeAmplitudeParameter)DataDictionary["Mechanical Atten"];
            // Get the reference for default structure
            m_autoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");

            m_FeGain = (IRelativeAmplitudeParameter)DataDictionary["FrontEnd Gain"];
            m_FeGainMode = (IEnumParameter)DataDictionary["FrontEnd Gain Mode"];
            m_MPAdapterPreamp = (IBooleanParameter)DataDictionary["Multiport Adapter Preamp"];

            // The type is written with its full namespace here, unlike the other enum bindings in
            // this method.
            m_preAdjustAtten = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Pre-Adjust Atten");

            m_ElecAttenAvailable = (IBooleanParameter)DataDictionary["ElecAttenuationAvailable"];
            m_EnforceAutoAtten = (IBooleanParameter)DataDictionary["_EnforceAutoAtten"];
            m_ElecAttBypass = (IBooleanParameter)DataDictionary["Electrical Atten Bypass"];
        }

        /// <summary>
        /// Binds the per-trace display scaling parameters. Each key is a scale prefix joined to a
        /// trace suffix. There are eight prefixes (Y and X axis, each with div, ref, ref position
        /// and auto) and six suffixes (mag error, phase error, EVM, symbol power 1 to 3), giving 48
        /// bindings. The method then binds the code-span and composite parameters.
        /// </summary>
        private void InitializeDisplayParameters()
        {
            m_ViewSwitch = (IEnumParameter)DicUtil.SafeBind(DataDictionary, NameStrings.ViewSwitch, typeof(IEnumParameter));
            m_ViewSwitchNum = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.ViewSwitchNum, typeof(IIntParameter));

            // The key is a plain string concatenation, for example YScaleDiv followed by
            // MagErrorInSymbol. Changing either constant changes every key built from it.
            m_yScaleDivMagError = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleDiv + DisplayNameStrings.MagErrorInSymbol, typeof(IDoubleParameter));
            m_yScaleDivPhaseError = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleDiv + DisplayNameStrings.PhaseErrorInSymbol, typeof(IDoubleParameter));
            m_yScaleDivSymbolEvm = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleDiv + DisplayNameStrings.EvmInSymbol, typeof(IDoubleParameter));
            m_yScaleDivSymbolPower1 = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower1, typeof(IDoubleParameter));
            m_yScaleDivSymbolPower2 = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower2, typeof(IDoubleParameter));
            m_yScaleDivSymbolPower3 = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower3, typeof(IDoubleParameter));

            m_yScaleRefMagError = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleRef + DisplayNameStrings.MagErrorInSymbol, typeof(IDoubleParameter));
            m_yScaleRefPhaseError = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleRef + DisplayNameStrings.PhaseErrorInSymbol, typeof(IDoubleParameter));
            m_yScaleRefSymbolEvm = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleRef + DisplayNameStrings.EvmInSymbol, typeof(IDoubleParameter));
            m_yScaleRefSymbolPower1 = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower1, typeof(IDoubleParameter));
            m_yScaleRefSymbolPower2 = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower2, typeof(IDoubleParameter));
            m_yScaleRefSymbolPower3 = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower3, typeof(IDoubleParameter));

            // The reference-position settings are enums, while the reference and division settings
            // are doubles, so each group is cast to a different interface.
            m_yScaleRefPosMagError = (IEnumParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleRefPos + DisplayNameStrings.MagErrorInSymbol, typeof(IEnumParameter));
            m_yScaleRefPosPhaseError = (IEnumParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol, typeof(IEnumParameter));
            m_yScaleRefPosSymbolEvm = (IEnumParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleRefPos + DisplayNameStrings.EvmInSymbol, typeof(IEnumParameter));
            m_yScaleRefPosSymbolPower1 = (IEnumParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower1, typeof(IEnumParameter));
            m_yScaleRefPosSymbolPower2 = (IEnumParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower2, typeof(IEnumParameter));
            m_yScaleRefPosSymbolPower3 = (IEnumParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower3, typeof(IEnumParameter));

            // The auto-scale flags are booleans kept per trace and per axis, separate from the div
            // and ref values bound above.
            m_yScaleAutoMagError = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleAuto + DisplayNameStrings.MagErrorInSymbol, typeof(IBooleanParameter));
            m_yScaleAutoPhaseError = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleAuto + DisplayNameStrings.PhaseErrorInSymbol, typeof(IBooleanParameter));
            m_yScaleAutoSymbolEvm = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleAuto + DisplayNameStrings.EvmInSymbol, typeof(IBooleanParameter));
            m_yScaleAutoSymbolPower1 = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower1, typeof(IBooleanParameter));
            m_yScaleAutoSymbolPower2 = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower2, typeof(IBooleanParameter));
            m_yScaleAutoSymbolPower3 = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower3, typeof(IBooleanParameter));

            m_xScaleDivMagError = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleDiv + DisplayNameStrings.MagErrorInSymbol, typeof(IDoubleParameter));
            m_xScaleDivPhaseError = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleDiv + DisplayNameStrings.PhaseErrorInSymbol, typeof(IDoubleParameter));
            m_xScaleDivSymbolEvm = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleDiv + DisplayNameStrings.EvmInSymbol, typeof(IDoubleParameter));
            m_xScaleDivSymbolPower1 = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower1, typeof(IDoubleParameter));
            m_xScaleDivSymbolPower2 = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower2, typeof(IDoubleParameter));
            m_xScaleDivSymbolPower3 = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower3, typeof(IDoubleParameter));

            m_xScaleRefMagError = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleRef + DisplayNameStrings.MagErrorInSymbol, typeof(IDoubleParameter));
            m_xScaleRefPhaseError = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleRef + DisplayNameStrings.PhaseErrorInSymbol, typeof(IDoubleParameter));
            m_xScaleRefSymbolEvm = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleRef + DisplayNameStrings.EvmInSymbol, typeof(IDoubleParameter));
            m_xScaleRefSymbolPower1 = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower1, typeof(IDoubleParameter));
            m_xScaleRefSymbolPower2 = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower2, typeof(IDoubleParameter));
            m_xScaleRefSymbolPower3 = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower3, typeof(IDoubleParameter));

            m_xScaleRefPosMagError = (IEnumParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleRefPos + DisplayNameStrings.MagErrorInSymbol, typeof(IEnumParameter));
            m_xScaleRefPosPhaseError = (IEnumParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol, typeof(IEnumParameter));
            m_xScaleRefPosSymbolEvm = (IEnumParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleRefPos + DisplayNameStrings.EvmInSymbol, typeof(IEnumParameter));
            m_xScaleRefPosSymbolPower1 = (IEnumParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower1, typeof(IEnumParameter));
            m_xScaleRefPosSymbolPower2 = (IEnumParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower2, typeof(IEnumParameter));
            m_xScaleRefPosSymbolPower3 = (IEnumParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower3, typeof(IEnumParameter));

            m_xScaleAutoMagError = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleAuto + DisplayNameStrings.MagErrorInSymbol, typeof(IBooleanParameter));
            m_xScaleAutoPhaseError = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleAuto + DisplayNameStrings.PhaseErrorInSymbol, typeof(IBooleanParameter));
            m_xScaleAutoSymbolEvm = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleAuto + DisplayNameStrings.EvmInSymbol, typeof(IBooleanParameter));
            m_xScaleAutoSymbolPower1 = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower1, typeof(IBooleanParameter));
            m_xScaleAutoSymbolPower2 = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower2, typeof(IBooleanParameter));
            m_xScaleAutoSymbolPower3 = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower3, typeof(IBooleanParameter));

            // The start and stop code numbers and the expand flag share the CodeSpan prefix, so
            // they form one group under that key family.
            m_codeSpanStartCodeNumber = (IIntParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber, typeof(IIntParameter));
            m_codeSpanStopCodeNumber = (IIntParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber, typeof(IIntParameter));
            m_codeSpanExpand = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.CodeSpan + DisplayNameStrings.Expand, typeof(IBooleanParameter));

            m_codeDomainComposite = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.CodeDomainComposite, typeof(IBooleanParameter));
            m_codeDomainCompositeSymbolRate = (IIntParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.CodeDomainCompositeSymbolRate, typeof(IIntParameter));
            // One object serves as the step, RPG and entry-quantizer provider. Knob turns, step
            // keys and typed entries for the composite symbol rate are therefore all handled by
            // the same rules. m_stepProviderSymbolRateDownlink must already be assigned when this
            // runs, or these three properties receive null.
            m_codeDomainCompositeSymbolRate.StepProvider = m_stepProviderSymbolRateDownlink;
            m_codeDomainCompositeSymbolRate.RpgProvider = m_stepProviderSymbolRateDownlink;
            m_codeDomainCompositeSymbolRate.EntryQuantizer = m_stepProviderSymbolRateDownlink;
            m_chipPowerComposite = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, DisplayNameStrings.ChipPowerComposite, typeof(IBooleanParameter));
        }

        /// <summary>
        /// Reads the base-station and mobile symbol-boundary enums from m_data rather than from
        /// DataDictionary, which the other binding methods use.
        /// </summary>
        private void GetReferenceDataObjectsForTestModel()
        {
            m_symbolBoundaryBs = m_data.SafeGet<IEnumParameter>("Symbol Boundary BTS");
            m_symbolBoundaryMs = m_data.SafeGet<IEnumParameter>("Symbol Boundary MS");
        }

		/// <summary>
		/// Applies the current license state before subscribing, so the parameters are correct even
		/// if no license event ever fires. After that, every license change calls the same update
		/// through WcdmaLicense_StateChanged.
		/// </summary>
		private void SetupForLicenseStatus()
		{
			UpdateParametersAvailability();
			Measurements.DemodMeasUtil.WcdmaCommonUtil.SubscribeToLicenseHandler(WcdmaLicense_StateChanged);
		}

		/// <summary>
		/// Ties the primary-scramble-code auto parameter to the HSUPA_cdp enhanced license. Without
		/// the license, the parameter is forced off and disabled. With it, the parameter is enabled
		/// and its current value is kept. The MEQ parameter's enable state is then set by
		/// WcdmaCommonUtil on every call, whatever the license result. This method reads
		/// _dataDictionary, while the binding methods above read DataDictionary.
		/// </summary>
		private void UpdateParametersAvailability()
		{
			bool flag = Measurements.DemodMeasUtil.WcdmaCommonUtil.CheckWcdmaEnhancedLicense(BriroDor.LogicalLicenseInterfaces.WCDMAType.HSUPA_cdp);
			IBooleanParameter parameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.PrimaryScrambleCodeAuto);
			if (!flag)
			{
				// The value is cleared only when the license is missing. If the license later
				// returns, the value stays false until someone sets it again, because nothing here
				// restores it.
				parameter.Value = false;
			}
			parameter.Enabled = flag;
			// The default enable state is updated along with the current one, so both follow the
			// same license result.
			parameter.DefaultEnableState = flag;
			Measurements.DemodMeasUtil.WcdmaCommonUtil.SetEnableOfMEQParameter(_dataDictionary);
		}

		/// <summary>
		/// Ignores sender and event arguments and simply reruns the full availability update.
		/// Repeated events are harmless because the update sets absolute states rather than
		/// toggling them.
		/// </summary>
		private void WcdmaLicense_StateChanged(object sender, System.EventArgs e)
		{
			UpdateParametersAvailability();
		}

		/// <summary>
		/// Registers the base measurement's commands first, then the test model's commands, into
		/// the same tree. m_testModelWcdma must be constructed before this is called.
		/// </summary>
		public override void AddScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree)
		{
			base.AddScpi(theTree);
			m_testModelWcdma.AddScpi(theTree);
		}

		/// <summary>
		/// Copies 44 scalar results into indices 0 to 43 of m_traceScalarResults and publishes the
		/// array on trace 1. The index is the contract with whatever reads trace 1. Inserting or
		/// reordering an entry shifts every later result, so readers must change along with this
		/// method. The array must hold at least 44 elements, or the assignment to index 43 throws
		/// IndexOutOfRangeException.
		/// </summary>
		private void PackScalarResults()
		{
			m_traceScalarResults[0] = m_sresSymbolEvmRms.Value;
			m_traceScalarResults[1] = m_sresSymbolEvmPeak.Value;
			m_traceScalarResults[2] = m_sresSymbolMagError.Value;
			m_traceScalarResults[3] = m_sresSymbolPhaseError.Value;
			m_traceScalarResults[4] = m_sresTotalPowerByChip.Value;
			m_traceScalarResults[5] = m_sresAvgChannelPower.Value;
			m_traceScalarResults[6] = m_sresTDpch.Value;
			m_traceScalarResults[7] = m_sresTotalPowerByCdp.Value;
			m_traceScalarResults[8] = m_sresTotalActivePower.Value;
			m_traceScalarResults[9] = m_sresPilotPower.Value;
			m_traceScalarResults[10] = m_sresMaxActivePower.Value;
			m_traceScalarResults[11] = m_sresAvgActivePower.Value;
			m_traceScalarResults[12] = m_sresMaxInactivePower.Value;
			m_traceScalarResults[13] = m_sresAvgInactivePower.Value;
			// Counts, such as the number of active channels, are stored as doubles in the same
			// array as power values.
			m_traceScalarResults[14] = m_sresNumOfActiveChannel.Value;
			m_traceScalarResults[15] = m_sresPSchPower.Value;
			m_traceScalarResults[16] = m_sresSSchPower.Value;
			m_traceScalarResults[17] = m_sresDpcchPower.Value;
			// Beta results come in nominal and measured pairs. The DPDCH block has one nominal
			// entry followed by six measured entries, at indices 20 to 26.
			m_traceScalarResults[18] = m_sresDpcchBetaNominal.Value;
			m_traceScalarResults[19] = m_sresDpcchBetaMeasured.Value;
			m_traceScalarResults[20] = m_sresDpdchBetaNominal.Value;
			m_traceScalarResults[21] = m_sresDpdchBeta1Measured.Value;
			m_traceScalarResults[22] = m_sresDpdchBeta2Measured.Value;
			m_traceScalarResults[23] = m_sresDpdchBeta3Measured.Value;
			m_traceScalarResults[24] = m_sresDpdchBeta4Measured.Value;
			m_traceScalarResults[25] = m_sresDpdchBeta5Measured.Value;
			m_traceScalarResults[26] = m_sresDpdchBeta6Measured.Value;
			m_traceScalarResults[27] = m_sresIChanAvgActivePower.Value;
			m_traceScalarResults[28] = m_sresIChanMaxInactivePower.Value;
			m_traceScalarResults[29] = m_sresQChanAvgActivePower.Value;
			m_traceScalarResults[30] = m_sresQChanMaxInactivePower.Value;
			m_traceScalarResults[31] = m_sresHsDpcchBetaNominal.Value;
			m_traceScalarResults[32] = m_sresHsDpcchBetaMeasured.Value;
			// From this index onward, several entries are identifiers rather than levels:
			// modulation scheme, first slot, channel, slot format and preamble signature. They are
			// still carried as doubles.
			m_traceScalarResults[33] = m_sresModScheme.Value;
			m_traceScalarResults[34] = m_sresFirstSlotNumber.Value;
			m_traceScalarResults[35] = m_sresChannelCde.Value;
			m_traceScalarResults[36] = m_sresDpcchSlotFormat.Value;
			m_traceScalarResults[37] = m_sresPrachPreambleSignature.Value;
			m_traceScalarResults[38] = m_sresEDpcchBetaNominal.Value;
			m_traceScalarResults[39] = m_sresEDpcchBetaMeasured.Value;
			m_traceScalarResults[40] = m_sresEDpdch1IBetaMeasured.Value;
			m_traceScalarResults[41] = m_sresEDpdch1QBetaMeasured.Value;
			m_traceScalarResults[42] = m_sresEDpdch2IBetaMeasured.Value;
			m_traceScalarResults[43] = m_sresEDpdch2QBetaMeasured.Value;
			// The same array is reused on every call. A new SAListValue wraps its current contents
			// each time the results are packed.
			m_traceArray[1].Value = new SAListValue<double>(m_traceScalarResults);
		}

		/// <summary>
		/// Publishes a 10-entry list on trace 15. Only slot 0 carries a result: the detected
		/// primary scramble code. For example, a detected code of 16 gives the list [16, NaN, NaN,
		/// NaN, NaN, NaN, NaN, NaN, NaN, NaN].
		/// </summary>
		private void PackScalarResults15()
		{
			m_traceScalarResults15[0] = m_sresDetectedPScrambleCode.Value;
			// Remaining entries carry no result
			for (int index = 1; index < 10; index++)
			{
				// The loop rewrites slots 1 to 9 on every call, so they are always NaN when the
				// list is published. m_traceScalarResults15 must have at least 10 elements.
				m_traceScalarResults15[index] = double.NaN;
			}
			// Trace 15 is kept separate from the trace 1 list, so the scramble-code result does
			// not shift the 44 indices packed above.
			m_traceArray[15].Value = new SAListValue<double>(m_traceScalarResults15);
		}
	}
}
