/*
 * Wires the ACPR measurement to its parameters, SCPI commands, helpers and result buffers.
 * Offset-limit settings for the outer and inner offsets are looked up by key in DataDictionary and
 * stored in fields, mostly as BS/MS pairs. CreateCommonObjects builds the shared helpers: message
 * service, external-gain references, the diagnostic acquisition group, radio-standard defaults,
 * read/fetch handling and the noise-bandwidth tables from the parent application's platform
 * database. ConfigureObjects puts the averaging parameters under both ACPR and MCPower SCPI trees,
 * binds the span commands, sets up marker X parameters and fills the power result arrays with
 * InvalidValueDouble. OnAllocateArraySegments sizes the trace segments when the base class raises
 * its allocation event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Agilent.Common;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MacUtilities;
using BriroDor.Physics;
using BriroDor.Types;
using Keysight.SA.Data;
using Common;
namespace BriroDor.Measurements.Acpr
{
	/// <summary>
	/// This class is the ACPR measurement
	/// </summary>
	public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
	{
		/// <summary>
		/// Looks up every outer-offset limit parameter array by its dictionary key and keeps it in
		/// a field. Each setting is bound as a BS and an MS array. Filter type, filter bandwidth,
		/// side and fail condition are bound here as untyped IEnumParameterArray, unlike the typed
		/// arrays in the inner-offset binding, so readers of these fields get no enum type from
		/// them.
		/// </summary>
		private void BindOffsetLimitParameters()
		{
			// ACP Offset Limits
			OffsetFrequencyBS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetFrequencyArray_BS");
			OffsetFrequencyMS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetFrequencyArray_MS");
			OffsetFrequencyStateBS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetFrequencyStateArrayBS");
			OffsetFrequencyStateMS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetFrequencyStateArrayMS");

			OffsetIntegrationBandWidthBS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetIntegrationBandwidthArray_BS");
			OffsetIntegrationBandWidthMS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetIntegrationBandwidthArray_MS");
			OffsetRbwUI_BS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetResolutionBandwidthArrayUI_BS");
			OffsetRbwUI_MS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetResolutionBandwidthArrayUI_MS");
			OffsetResBwArrayBS_Hw = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetResolutionBandwidthArrayHW_BS");
			OffsetResBwArrayMS_Hw = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetResolutionBandwidthArrayHW_MS");
			OffsetRbwModeBS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetResolutionBandwidthModeArrayBS");
			OffsetRbwModeMS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetResolutionBandwidthModeArrayMS");

			OffsetVideoBandwidthBS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetVideoBandwidthArray_BS");
			OffsetVideoBandwidthMS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetVideoBandwidthArray_MS");
			OffsetVideoBandwidthStateBS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetVideoBandwidthStateArrayBS");
			OffsetVideoBandwidthStateMS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetVideoBandwidthStateArrayMS");

			OffsetFilterTypeArrayBS = DataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetFilterTypeArrayBS");
			OffsetFilterTypeArrayMS = DataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetFilterTypeArrayMS");
			OffsetFilterBwArrayBS = DataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetFilterBandwidthArrayBS");
			OffsetFilterBwArrayMS = DataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetFilterBandwidthArrayMS");

			// Side, method and filter alpha each have one shared list array in addition to their
			// BS and MS arrays.
			OffsetSideListArray = DataDictionary.SafeGet<IListParameterArray>("AcpOffsetSideListArray");
			OffsetSideArrayBS = DataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetSideArrayBS");
			OffsetSideArrayMS = DataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetSideArrayMS");
			OffsetAbsLimitBS = DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpOffsetAbsoluteLimitArrayBS");
			OffsetAbsLimitMS = DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpOffsetAbsoluteLimitArrayMS");

			OffsetMethodListArray = DataDictionary.SafeGet<IListParameterArray>("AcpOffsetMethodListArray");
			OffsetMethodBS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayBS");
			OffsetMethodMS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayMS");

			OffsetFilterAlphaListArray = DataDictionary.SafeGet<IListParameterArray>("AcpOffsetFilterAlphaListArray");
			OffsetFilterAlphaArrayBS = DataDictionary.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayBS");
			OffsetFilterAlphaArrayMS = DataDictionary.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayMS");

			OffsetFailConditionBS = DataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetFailConditionArrayBS");
			OffsetFailConditionMS = DataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetFailConditionArrayMS");

			CarRelativeLimitBS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetCarrierRelativeLimitArrayBS");
			CarRelativeLimitMS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetCarrierRelativeLimitArrayMS");

			OffsetPsdRelLimArrayBS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetPsdRelativeLimitArrayBS");
			OffsetPsdRelLimArrayMS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetPsdRelativeLimitArrayMS");

			// The frequency-define array is a single typed array, not a BS/MS pair.
			OffsetFreqDefineArray = DataDictionary.SafeGet<IEnumParameterArray<OffsetFreqDefineType>>("AcpOffsetFreqDefineArray");
		}

		/// <summary>
		/// Mirrors the outer-offset binding for the inner offsets. It also binds
		/// power-reference-type arrays and separate positive and negative limit arrays. Enum arrays
		/// here are typed with their enum, for example FilterType, FilterBW, OffsetSideSelection
		/// and FailCondition.
		/// </summary>
		private void BindInnerOffsetLimitParameters()
		{
			// ACP Inner Offset Limits
			InnerOffsetFrequencyBS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetFrequencyArray_BS");
			InnerOffsetFrequencyMS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetFrequencyArray_MS");
			InnerOffsetFrequencyStateBS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetFrequencyStateArrayBS");
			InnerOffsetFrequencyStateMS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetFrequencyStateArrayMS");

			InnerOffsetIntegrationBandWidthBS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetIntegrationBandwidthArray_BS");
			InnerOffsetIntegrationBandWidthMS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetIntegrationBandwidthArray_MS");
			InnerOffsetRbwUI_BS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetResolutionBandwidthArrayUI_BS");
			InnerOffsetRbwUI_MS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetResolutionBandwidthArrayUI_MS");
			InnerOffsetResBwArrayBS_Hw = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetResolutionBandwidthArrayHW_BS");
			InnerOffsetResBwArrayMS_Hw = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetResolutionBandwidthArrayHW_MS");
			InnerOffsetRbwModeBS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetResolutionBandwidthModeArrayBS");
			InnerOffsetRbwModeMS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetResolutionBandwidthModeArrayMS");

			InnerOffsetVideoBandwidthBS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetVideoBandwidthArray_BS");
			InnerOffsetVideoBandwidthMS = DataDictionary.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetVideoBandwidthArray_MS");
			InnerOffsetVideoBandwidthStateBS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetVideoBandwidthStateArrayBS");
			InnerOffsetVideoBandwidthStateMS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetVideoBandwidthStateArrayMS");

			InnerOffsetFilterTypeArrayBS = DataDictionary.SafeGet<IEnumParameterArray<Measurements.FilterType>>("AcpInnerOffsetFilterTypeArrayBS");
			InnerOffsetFilterTypeArrayMS = DataDictionary.SafeGet<IEnumParameterArray<Measurements.FilterType>>("AcpInnerOffsetFilterTypeArrayMS");
			InnerOffsetFilterBwArrayBS = DataDictionary.SafeGet<IEnumParameterArray<FilterBW>>("AcpInnerOffsetFilterBandwidthArrayBS");
			InnerOffsetFilterBwArrayMS = DataDictionary.SafeGet<IEnumParameterArray<FilterBW>>("AcpInnerOffsetFilterBandwidthArrayMS");

			InnerOffsetSideListArray = DataDictionary.SafeGet<IListParameterArray>("AcpInnerOffsetSideListArray");
			InnerOffsetSideArrayBS = DataDictionary.SafeGet<IEnumParameterArray<OffsetSideSelection>>("AcpInnerOffsetSideArrayBS");
			InnerOffsetSideArrayMS = DataDictionary.SafeGet<IEnumParameterArray<OffsetSideSelection>>("AcpInnerOffsetSideArrayMS");
			InnerOffsetAbsLimitBS = DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpInnerOffsetAbsoluteLimitArrayBS");
			InnerOffsetAbsLimitMS = DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpInnerOffsetAbsoluteLimitArrayMS");

			InnerOffsetMethodListArray = DataDictionary.SafeGet<IListParameterArray>("AcpInnerOffsetMethodListArray");
			InnerOffsetMethodBS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetMethodArrayBS");
			InnerOffsetMethodMS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetMethodArrayMS");

			InnerOffsetFilterAlphaListArray = DataDictionary.SafeGet<IListParameterArray>("AcpInnerOffsetFilterAlphaListArray");
			InnerOffsetFilterAlphaArrayBS = DataDictionary.SafeGet<IDoubleParameterArray>("AcpInnerOffsetFilterAlphaArrayBS");
			InnerOffsetFilterAlphaArrayMS = DataDictionary.SafeGet<IDoubleParameterArray>("AcpInnerOffsetFilterAlphaArrayMS");

			// Power reference type has a shared list array plus BS and MS arrays typed with
			// OffsetPowerRefType.
			InnerOffsetPowerRefTypeListArray = DataDictionary.SafeGet<IListParameterArray>("AcpInnerOffsetPowerRefTypeListArray");
			InnerOffsetPowerRefTypeArrayBS = DataDictionary.SafeGet<IEnumParameterArray<OffsetPowerRefType>>("AcpInnerOffsetPowerRefTypeArrayBS");
			InnerOffsetPowerRefTypeArrayMS = DataDictionary.SafeGet<IEnumParameterArray<OffsetPowerRefType>>("AcpInnerOffsetPowerRefTypeArrayMS");

			InnerOffsetFailConditionBS = DataDictionary.SafeGet<IEnumParameterArray<FailCondition>>("AcpInnerOffsetFailConditionArrayBS");
			InnerOffsetFailConditionMS = DataDictionary.SafeGet<IEnumParameterArray<FailCondition>>("AcpInnerOffsetFailConditionArrayMS");

			InnerCarRelativeLimitBS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpInnerOffsetCarrierRelativeLimitArrayBS");
			InnerCarRelativeLimitMS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpInnerOffsetCarrierRelativeLimitArrayMS");

			InnerOffsetPsdRelLimArrayBS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpInnerOffsetPsdRelativeLimitArrayBS");
			InnerOffsetPsdRelLimArrayMS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpInnerOffsetPsdRelativeLimitArrayMS");

			// Positive and negative inner limits are held in separate relative-amplitude arrays
			// for BS and MS.
			InnerPositiveOffsetLimitArrayBS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveInnerOffsetLimitArrayBS");
			InnerPositiveOffsetLimitArrayMS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveInnerOffsetLimitArrayMS");
			InnerNegativeOffsetLimitArrayBS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeInnerOffsetLimitArrayBS");
			InnerNegativeOffsetLimitArrayMS = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeInnerOffsetLimitArrayMS");
            InnerOffsetFreqDefineArray = DataDictionary.SafeGet<IEnumParameterArray<InnerOffsetFreqDefineType>>("AcpInnerOffsetFreqDefineArray");
            // The auto power-reference-type arrays are bound only when
            // SupportInnerOffsetAutoPowerRefType is true. Otherwise these two fields are not
            // assigned here, so code using them must test the same flag.
            if (SupportInnerOffsetAutoPowerRefType)
            {
                InnerOffsetAutoPowerRefTypeArrayBS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetAutoPowerRefTypeArrayBS");
                InnerOffsetAutoPowerRefTypeArrayMS = DataDictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetAutoPowerRefTypeArrayMS");
            }
        }

		/// <summary>
		/// Virtual so a derived measurement can supply a different marker handler. The base version
		/// passes DataDictionary and null.
		/// </summary>
		protected virtual void CreateMarkerDataHandler()
		{
			m_markerDataHandler = new AcprMarkerDataHandler(DataDictionary, null);
		}

		/// <summary>
		/// Registers a trigger parameter factory with the given manager, passing whether baseband
		/// IQ is supported from MeasConfig. It then creates the trigger event object over
		/// DataDictionary and EventsManager.
		/// </summary>
		protected virtual void CreateTriggerParams(StateFactoryManager manager)
		{
			manager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName, MeasConfig.SupportBBIQ), true);
			_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
		}

		/// <summary>
		/// Builds the helpers shared by the rest of the measurement, in order. It throws if
		/// _parentApp does not expose a data dictionary. The noise-bandwidth tables are read last,
		/// because they come from the platform database fetched just before.
		/// </summary>
		private void CreateCommonObjects()
		{
			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
			GetReferenceOfExtGains();

			m_DiagDataAcqParamGroup = new ParamGroupDiagAcq(ScpiName);
			// The group is connected to SCPI before its defaults are written.
			m_DiagDataAcqParamGroup.ConnectScpi(ScpiExtender);
			// Set the default Spectrum Source to Local
			m_DiagDataAcqParamGroup.PhysicsSourceLocationType = LocationType.Local;
			// Each default is written both through the group's property and through the underlying
			// parameter object's Value, so both views hold the same setting.
			m_DiagDataAcqParamGroup.PhysicsSourceLocation = "PSA1";
			m_DiagDataAcqParamGroup.SimulationType = SimulationType.DigitalIF;
			m_DiagDataAcqParamGroup.SignalInput = SignalInput.DigitalIF;
			((IDataObject)m_DiagDataAcqParamGroup.PhysicsSourceLocationTypeEnum).Value = LocationType.Local;
			m_DiagDataAcqParamGroup.LanSourceLocation.Value = "PSA1";
			((IDataObject)m_DiagDataAcqParamGroup.SimulationTypeEnum).Value = SimulationType.DigitalIF;
			((IDataObject)m_DiagDataAcqParamGroup.SignalInputEnum).Value = SignalInput.DigitalIF;
			// Setup default values using presets from radio std.
			if (MeasurementMode == MeasMode.BasicBTS
				|| MeasurementMode == MeasMode.WiMAXOFDMA
				|| MeasurementMode == MeasMode.TDDLTEADV
				|| MeasurementMode == MeasMode.FDDLTEADV
				|| MeasurementMode == MeasMode.NR5G)
			{
				m_RadioStandardSettings = new AcprRadioStandardDefaultSettings(this);
			}

			// Read/fetch handling is sized by NumOfScpiTraces and calls UpdateMeasReadFetchData
			// when it needs data.
			_measReadFetch = new MeasReadFetch(ScpiName, NumOfScpiTraces, false, UpdateMeasReadFetchData);
			ConstructResultSerializer();

			// post initialization, these objects should be available 
			if (_parentApp is IDataContainer dataContainer)
			{
				// The platform database lives in the parent application's dictionary, not in this
				// measurement's DataDictionary.
				IDataDictionary dict = dataContainer.DataDictionary;

				m_platformDatabase = dict.SafeGet<Hashtable>("PlatformDatabase");
			}
			else
			{
				// Reached when _parentApp does not implement IDataContainer. Construction stops
				// here, before the noise tables are read.
				throw new Exception("Could not cast m_parentApp into IDataContainer");
			}
			// m_platformDatabase is indexed with no null check, so a PlatformDatabase entry must
			// exist. The "as" casts yield null when a key is absent or holds something other than
			// a Hashtable.
			m_GaussianNoiseBandwidthTable = m_platformDatabase["RbwGaussianNoiseBwFactor"] as Hashtable;
			m_FlattopNoiseBandwidthTable = m_platformDatabase["RbwFlattopNoiseBwRatio"] as Hashtable;
		}
		/// <summary>
		/// Caches the external-gain parameters so they need not be looked up again. Each "as" cast
		/// leaves the field null when the key holds a parameter of another type.
		/// </summary>
		private void GetReferenceOfExtGains()
		{
			m_extGainPreamp = DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
			m_extGainMS = DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
			m_extGainBTS = DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
			m_extGainValueSelection = DataDictionary["ExternalGainValueSelection"] as IEnumParameter;
		}

		/// <summary>
		/// Gives each averaging parameter an alias in both the ACPR and MCPower command trees, so
		/// either command path reaches the same parameter object. It then binds the full-span and
		/// previous-span commands, configures marker X values, adjusts span limits and resets the
		/// result arrays.
		/// </summary>
		private void ConfigureObjects()
        {
            base.ScpiExtender.SetScpiAlias(this._averageMode, "[:SENSe]:ACPR:AVERage:TCONtrol", true, true);
            base.ScpiExtender.SetScpiAlias(this._averageMode, "[:SENSe]:MCPower:AVERage:TCONtrol", true, true);
            base.ScpiExtender.SetScpiAlias(this._averageState, "[:SENSe]:ACPR:AVERage[:STATe]", true, true);
            base.ScpiExtender.SetScpiAlias(this._averageState, "[:SENSe]:MCPower:AVERage[:STATe]", true, true);
            base.ScpiExtender.SetScpiAlias(this._averageNumber, "[:SENSe]:ACPR:AVERage:COUNt", true, true);
            base.ScpiExtender.SetScpiAlias(this._averageNumber, "[:SENSe]:MCPower:AVERage:COUNt", true, true);
            ConfigureObjectsForFullSpan();
            // The callback is set before the command is bound, so the SCPI previous-span command
            // reaches LastSpan through m_lastSpan.
            m_lastSpan.CallbackDelegate = new AcprMeasurement.SpanChangedDelegate(LastSpan);
            base.ScpiExtender.SetImmediateActionCommand(m_lastSpan, "[:SENSe]:ACPower:FREQuency:SPAN:PREVious");
            // When MarkerXValue is missing or is not a double array, the marker setup below is
            // skipped.
            IDoubleParameterArray doubleParameterArray = this.DataDictionary["MarkerXValue"] as IDoubleParameterArray;
            if (doubleParameterArray != null)
            {
                // A fixed 12 elements are set up, so the array must hold at least 12. Each element
                // gets a Hz format string and step and RPG providers built from Span; the RPG
                // provider also uses the "Sweep Points" parameter.
                for (int i = 0; i < 12; i++)
                {
                    ((IDataObject)doubleParameterArray[i]).FormatString = "{0:A5}Hz";
                    ((INumericParameter)doubleParameterArray[i]).StepProvider = new MarkerDepInfos.MarkerXStepProvider(Span);
                    ((INumericParameter)doubleParameterArray[i]).RpgProvider = new MarkerDepInfos.MarkerXRpgProvider(Span, base.DataDictionary.SafeGet("Sweep Points") as IIntParameter);
                }
            }
            // Span limits are adjusted after the span commands and marker providers are in place.
            AdjustSpanLimit();

            // Absolute and relative results share one size, 12 plus MAX_NUM_OF_CARRIERS. For
            // example, a carrier maximum of 4 would give 16 slots in each array.
            int num = 12 + MAX_NUM_OF_CARRIERS;
            m_absPowerResults = new double[num];
            m_relPowerResults = new double[num];
            for (int i = 0; i < num; i++)
            {
                // Every slot starts as InvalidValueDouble, so a slot that no sweep has written
                // still reads as invalid.
                m_absPowerResults[i] = InvalidValueDouble;
                m_relPowerResults[i] = InvalidValueDouble;
            }

            // The inner-offset result arrays exist only when SupportNonContiguous is true.
            // Otherwise these fields are not created here.
            if (SupportNonContiguous)
            {
                m_absPowerResultsForInner = new double[12];
                m_relPowerResultsForInner = new double[12];
                // Both arrays have 12 elements, so the size check in InitializeArrays passes.
                InitializeArrays(InvalidValueDouble, m_absPowerResultsForInner, m_relPowerResultsForInner);
            }
        }

        /// <summary>
        /// Sets every element of one to four lists to initialValue. With two to four lists, all
        /// counts must be equal, or InsufficientSizeException is thrown before any element is
        /// written. Zero lists or more than four throw ArgumentException. Empty lists of equal size
        /// return without change.
        /// </summary>
        protected void InitializeArrays<T>(T initialValue, params IList<T>[] arrays) // must all be the same size
        {
            if (arrays.Length == 1)
            {
                var list1 = arrays[0];
                for (int x = 0; x < list1.Count; x++)
                {
                    list1[x] = initialValue;
                }
            }
            else if (arrays.Length == 2)
            {
                var list1 = arrays[0];
                var list2 = arrays[1];

                // Sizes are compared before the loop, so a mismatch leaves both lists untouched.
                if (list1.Count != list2.Count)
                {
                    throw new MemoryManager.InsufficientSizeException("Array size doesn't match");
                }

                for (int x = 0; x < list1.Count; x++)
                {
                    // A chained assignment stores the same value in list1 and then list2 for each
                    // index.
                    list2[x] = list1[x] = initialValue;
                }
            }
            else if (arrays.Length == 3)
            {
                var list1 = arrays[0];
                var list2 = arrays[1];
                var list3 = arrays[2];

                // Comparing adjacent pairs is enough: if list1 matches list2 and list2 matches
                // list3, all three counts are equal.
                if ((list1.Count != list2.Count) || 
                  (list2.Count != list3.Count))
                {
                    throw new MemoryManager.InsufficientSizeException("Array size doesn't match");
                }

                for (int x = 0; x < list1.Count; x++)
                {
                    // All three lists get initialValue at the same index in one statement.
                    list3[x] = list2[x] = list1[x] = initialValue;
                }
            }
            else if (arrays.Length == 4)
            {
                var list1 = arrays[0];
                var list2 = arrays[1];
                var list3 = arrays[2];
                var list4 = arrays[3];

                // Three pairwise checks cover all four counts. For example, counts 12, 12, 12, 11
                // fail at the last check and throw.
                if ((list1.Count != list2.Count) ||
                  (list2.Count != list3.Count) ||
                  (list3.Count != list4.Count))
                {
                    throw new MemoryManager.InsufficientSizeException("Array size doesn't match");
                }

                for (int x = 0; x < list1.Count; x++)
                {
                    list4[x] = list3[x] = list2[x] = list1[x] = initialValue;
                }
            }
            else
            {
                // Also reached when the params array is empty, for example InitializeArrays(0.0)
                // with no lists.
                throw new System.ArgumentException("Unsupported number of input arrays.");
            }
        }

        /// <summary>
        /// Virtual so a derived measurement can bind the full-span command differently. The base
        /// version links the SCPI full-span command to m_fullSpan, whose callback is FullSpan.
        /// </summary>
        protected virtual void ConfigureObjectsForFullSpan()
        {
            m_fullSpan.CallbackDelegate = new AcprMeasurement.SpanChangedDelegate(FullSpan);
            base.ScpiExtender.SetImmediateActionCommand(m_fullSpan, "[:SENSe]:ACPower:FREQuency:SPAN:FULL");
        }

        /// <summary>
        /// Runs the base allocation first, then sizes this measurement's segments. The two
        /// zero-span segments and each of the TRACE_NUM trace segments get 20001 elements.
        /// </summary>
        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            base.OnAllocateArraySegments(sender, args);

            AllocSegment(m_zeroSpanTraceSegment, 20001);
            AllocSegment(m_zeroSpanSyncTraceSegment, 20001);
            for (int i = 0; i < TRACE_NUM; i++)
            {
                // A trace segment object is created only when its slot is empty, so a repeated
                // allocation event reuses the existing object and only calls AllocSegment on it
                // again.
                if (m_traceArraySegment[i] == null)
                {
                    m_traceArraySegment[i] = new ArraySegmentEx<float>();
                }
                AllocSegment(m_traceArraySegment[i], 20001);
            }
        }
    }
}
