using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Agilent.Physics;
using BriroDor.Infrastructure;
using BriroDor.MAC;
using Agilent.SAPhysics;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Measurements.Common;
using Keysight.SA.Data;
using BriroDor.Common;
using Keysight.SA;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements.Misc;
using System.Web;
using BriroDor.Application;
using AclrEnum = BriroDor.MAC.AclrEnum;

#if RELFLAG_DEBUG && DEBUG
#endif

namespace BriroDor.Measurements.Acpr
{
	public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
	{

		#region Protected Methods

		protected override void OnProcessResults()
		{
			Trace.WriteLineIf(_debug.TraceInfo, "Entering OnProcessResults", "Acp Measurement");

			// IN2974
			InputOverloadMessageUtil.PreviewInputOverload(m_acprEngine.StatusBits, _statusBitsManager,
			                                              m_messageService);

			// IN3286 Warn the user that an automatic noise correction was attempted and noise data was missing.
			((IStatusBitsManager) _statusBitsManager).SetStatusBits(m_acprEngine.StatusBits);

			// If error statuses are detected, pass to the MessageService class to be displayed.
			if (m_acprEngine.ErrorStatus.Contains("MissingNoiseData"))
			{
				m_messageService.PostErrorMsg(ScpiStatusNumber.DataCorruptOrStale, "");
			}

			lock (DisplaySyncRoot)
			{
				RadioDevice rfStd = DeviceSelectionValue;
				var numberOfChannels = CalcNumberOfChannels();  // does not include reference
				CreateOuterResultIndexMap(numberOfChannels);    // forward results offset from lower side (++)

				// IN4018
				SetIndicesForTotalMulticarriers();

				double psdOffsetInDb = 0.0;
				if (m_psdUnit.Value == PowerSpectralDensityUnit.MHz)
				{
					// dBm/MHz = dBm/Hz + 60
					psdOffsetInDb = 60.0;
				}

				var updates =
					DataDictionary.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray");

				if (m_acprEngine.ReferenceCollectors != null &&
				    m_acprEngine.ReferenceCollectors.ContainsKey(ReferenceCollectType.Normal))
				{
					IReferenceCollector normalRefCollector = m_acprEngine.ReferenceCollectors[ReferenceCollectType.Normal];
					m_referencePower = normalRefCollector.PowerInDBm;
					m_referenceCarrierPsd = normalRefCollector.PsdInDBmPerHz;
				}
				else
				{
					m_referencePower = m_acprEngine.ReferenceCarrierPower;
					m_referenceCarrierPsd = m_acprEngine.ReferenceCarrierPSD;
				}
				m_totalCarrierPower = m_acprEngine.TotalCarrierPower;
				m_totalCarrierPsd = m_acprEngine.TotalCarrierPSD;

				// Note: "Reference mode" -> Keep updates disabled for reference parameters from
				// measurement while reference mode is enabled (current mode is not 'Off').
				// We don't need to test for 'off' here because NaN means it was not part of the last measurement.
				if (updates[(int) rfStd].Value)
				{
					double pwr = m_acprEngine.ReferenceCarrierPower;
					if (!double.IsNaN(pwr))
					{
						var referenceArray= DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
						PowerReferenceDepInfo.PreventResolve = true;
						referenceArray[(int) rfStd].Value = pwr;
						PowerReferenceDepInfo.PreventResolve = false;
					}
					double psd = m_acprEngine.ReferenceCarrierPSD + psdOffsetInDb;
					if (!double.IsNaN(psd))
					{
						var psdReferenceArray= DataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
						PsdReferenceDepInfo.PreventResolve = true;
						psdReferenceArray[(int) rfStd].Value = psd;
						PsdReferenceDepInfo.PreventResolve = false;
					}
				}

				var numberOfColumns = 12 + numberOfChannels;
				m_absPowerResults = new double[numberOfColumns];
				m_relPowerResults =  new double[numberOfColumns];
				m_absPsdResults =  new double[numberOfColumns];
				m_relPsdResults =  new double[numberOfColumns];
				m_referencePowersInDbm =  new double[numberOfColumns];
				m_referencePsdsInDbmPerHz =new double[numberOfColumns];
				m_referencePsdsInDbmPerMHz=new double[numberOfColumns];

				for (var i = 0; i < numberOfColumns; i++)
				{
					m_absPowerResults[i] = InvalidValueDouble;
					m_relPowerResults[i] = InvalidValueDouble;
					m_absPsdResults[i] = InvalidValueDouble;
					m_relPsdResults[i] = InvalidValueDouble;
					m_referencePowersInDbm[i] = InvalidValueDouble;
					m_referencePsdsInDbmPerHz[i] = InvalidValueDouble;
					m_referencePsdsInDbmPerMHz[i] = InvalidValueDouble;
				}
				ReferenceCarrierIndicesResults = InitializeMatrixResult(ReferenceCarrierIndicesResults,
				                                                        numberOfColumns);

                if (SupportNonContiguous)
                {
	                m_absPowerResultsForInner = new double[12];
	                m_relPowerResultsForInner = new double[12];
	                m_absPsdResultsForInner = new double[12];
	                m_relPsdResultsForInner = new double[12];

	                m_referencePowersInDbmForInner = new double[12];
	                m_referencePsdsInDbmPerHzForInner = new double[12];
	                m_referencePsdsInDbmPerMHzForInner = new double[12];

	                InitializeArrays(InvalidValueDouble, m_absPowerResultsForInner, m_relPowerResultsForInner,
		                m_absPsdResultsForInner, m_relPsdResultsForInner);
	                InitializeArrays(InvalidValueDouble, m_referencePowersInDbmForInner,
		                m_referencePsdsInDbmPerHzForInner, m_referencePsdsInDbmPerMHzForInner);
	                ReferenceCarrierIndicesResultsForInner = InitializeMatrixResult(
		                ReferenceCarrierIndicesResultsForInner, numberOfColumns);
                }


				var resultsTable = m_acprEngine.ChannelResultsTable;
				ProcessCarrierResults(resultsTable, numberOfChannels);

				GetOffsetResults(numberOfChannels, resultsTable);

				SpecialChPwrCalc();

				OnProcessResultsConvertPsdUnit();

				if (m_flagRestarted)
				{
					// New sweep: AutoScaling on
					IParameter autoScaling = DataDictionary.SafeGet("AcpAutoScaling") as IParameter;
					if (autoScaling is IBooleanParameter && ((IBooleanParameter) autoScaling).Value)
					{
						// scaling has to be carried out with waiting the first data.
						// because the scaling depends on the first data.
						AdjustScale();
							(autoScaling as IBooleanParameter).Value = true;
					}
				}

				_isFirstAutoScaling = false;
				m_flagRestarted = false;

				if (TriggerUtils.IsRfBurstRel(DataDictionary))
				{
					// adjust relative power parameter for gated trigger
					// peak search before auto range trial
					double peakWatts = m_acprEngine.SpectrumTrace[0];
					for (int i = 1; i < m_acprEngine.SpectrumTrace.Length; i++)
					{
						if (peakWatts < m_acprEngine.SpectrumTrace[i])
							peakWatts = m_acprEngine.SpectrumTrace[i];
					}
					m_peakPowerHolder.Value = peakWatts;

					TriggerUtils.AdjustRfBurstRel(m_acprEngine, DataDictionary, peakWatts);
				}

				GetResult();

				double ovrvAvragedCarrierPower = 0.0;
				double ovrvAvragedCarrierPsd = 0.0;
				OnProcessResultsCalcUpperAndLowerSideBaseFreq(numberOfChannels, m_carrierSpacingArrayCopy,
				                                              out ovrvAvragedCarrierPower, out ovrvAvragedCarrierPsd);
				InitializeAcpResultsHolder();
				CopyAvgAbsResultsToAcpResultsHolder();

				OnProcessResultsSetCarrierResults(numberOfChannels);

				var offsetCount = GetActiveOffsetCount();
				var offsetResults = new OffsetResultsHolder[offsetCount];
				const int offsetResultIndexMap = 0;
				bool stepOffsetTestPassed = true;
				bool currentPsdUnitBwIsMHz = m_psdUnit.Value == PowerSpectralDensityUnit.MHz;
				var offsetResultIndex = 0;

				#region Process if Outer 1 is in parse list

				if (m_offsetFrequencyStateArrayCopy[(int) Offset.A])
				{
					var offset = Offset.A;
					offsetResults[offsetResultIndex] = new OffsetResultsHolder();
					offsetResults[offsetResultIndex].OffsetFrequency = m_offsetFrequencyArrayCopy[(int) offset];
					offsetResults[offsetResultIndex].IntegBw = m_offsetIntegrationBandwidthArrayCopy[(int) offset]; // always the min-rbw integ method for now
					offsetResults[offsetResultIndex].LowerDBc =
						m_averagedRelResults[(int) OuterOffsetResultIndex.Lower1 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerDBm =
						m_averagedAbsResults[(int) OuterOffsetResultIndex.Lower1 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRelPsdInDB =
						m_relPsdResults[(int) OuterOffsetResultIndex.Lower1 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerAbsPsd =
						m_absPsdResults[(int) OuterOffsetResultIndex.Lower1 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPowerDBm =
						m_referencePowersInDbm[(int) OuterOffsetResultIndex.Lower1 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPsdDBmPerHz =
						m_referencePsdsInDbmPerHz[(int) OuterOffsetResultIndex.Lower1 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPsdDBmPerMHz =
						m_referencePsdsInDbmPerMHz[(int) OuterOffsetResultIndex.Lower1 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].UpperDBc =
						m_averagedRelResults[(int) OuterOffsetResultIndex.Upper1 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperDBm =
						m_averagedAbsResults[(int) OuterOffsetResultIndex.Upper1 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRelPsdInDB =
						m_relPsdResults[(int) OuterOffsetResultIndex.Upper1 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperAbsPsd =
						m_absPsdResults[(int) OuterOffsetResultIndex.Upper1 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPowerDBm =
						m_referencePowersInDbm[(int) OuterOffsetResultIndex.Upper1 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPsdDBmPerHz =
						m_referencePsdsInDbmPerHz[(int) OuterOffsetResultIndex.Upper1 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPsdDBmPerMHz =
						m_referencePsdsInDbmPerMHz[(int) OuterOffsetResultIndex.Upper1 + numberOfChannels];
					offsetResults[offsetResultIndex].Offset = offset;
					offsetResults[offsetResultIndex].OffsetGroup = OffsetGroup.Outer;
					offsetResults[offsetResultIndex].PowerRefType = OffsetPowerRefType.Carrier;
					offsetResults[offsetResultIndex].LowerReferenceCarrierIndices =
						ReferenceCarrierIndicesResults[(int) OuterOffsetResultIndex.Lower1 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].UpperReferenceCarrierIndices =
						ReferenceCarrierIndicesResults[(int) OuterOffsetResultIndex.Upper1 + numberOfChannels];
					if (MeasurementMethod.Value != AclrEnum.MeasurementMethod.ResourceEfficient)
					{
						if (m_offsetMethodArrayCopy[(int) offset] == true)
							offsetResults[offsetResultIndex].Filter = "ON";
						else
							offsetResults[offsetResultIndex].Filter = "OFF";
					}
					else
					{
						offsetResults[offsetResultIndex].Filter = "---";
					}
					bool lowerTestPassed = DoLimitTestOuter(offset, offsetResults[offsetResultIndex],
				                                             UpperLowerSelection.Lower);
					if (lowerTestPassed == false)
						stepOffsetTestPassed = false;
					bool upperTestPassed = DoLimitTestOuter(offset, offsetResults[offsetResultIndex],
				                                        UpperLowerSelection.Upper);
					if (upperTestPassed == false)
						stepOffsetTestPassed = false;
					offsetResults[offsetResultIndex].LowerTestPass = lowerTestPassed;
					offsetResults[offsetResultIndex].UpperTestPass = upperTestPassed;

					offsetResults[offsetResultIndex].CurrentPsdUnitBwIsMHz = currentPsdUnitBwIsMHz;

					offsetResultIndex++;
				}

				#endregion

				#region Process if Outer 2 is in parse list

				if (m_offsetFrequencyStateArrayCopy[(int) Offset.B])
				{
					var offset = Offset.B;
					var _offset = (int) offset;
					offsetResults[offsetResultIndex] = new OffsetResultsHolder();
					offsetResults[offsetResultIndex].OffsetFrequency = m_offsetFrequencyArrayCopy[_offset];
					offsetResults[offsetResultIndex].IntegBw = m_offsetIntegrationBandwidthArrayCopy[_offset]; // always the min-rbw integ method for now
					offsetResults[offsetResultIndex].LowerDBc =
						m_averagedRelResults[(int) OuterOffsetResultIndex.Lower2 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerDBm =
						m_averagedAbsResults[(int) OuterOffsetResultIndex.Lower2 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRelPsdInDB =
						m_relPsdResults[(int) OuterOffsetResultIndex.Lower2 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerAbsPsd =
						m_absPsdResults[(int) OuterOffsetResultIndex.Lower2 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPowerDBm =
						m_referencePowersInDbm[(int) OuterOffsetResultIndex.Lower2 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPsdDBmPerHz =
						m_referencePsdsInDbmPerHz[(int) OuterOffsetResultIndex.Lower2 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPsdDBmPerMHz =
						m_referencePsdsInDbmPerMHz[(int) OuterOffsetResultIndex.Lower2 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].UpperDBc =
						m_averagedRelResults[(int) OuterOffsetResultIndex.Upper2 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperDBm =
						m_averagedAbsResults[(int) OuterOffsetResultIndex.Upper2 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRelPsdInDB =
						m_relPsdResults[(int) OuterOffsetResultIndex.Upper2 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperAbsPsd =
						m_absPsdResults[(int) OuterOffsetResultIndex.Upper2 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPowerDBm =
						m_referencePowersInDbm[(int) OuterOffsetResultIndex.Upper2 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPsdDBmPerHz =
						m_referencePsdsInDbmPerHz[(int) OuterOffsetResultIndex.Upper2 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPsdDBmPerMHz =
						m_referencePsdsInDbmPerMHz[(int) OuterOffsetResultIndex.Upper2 + numberOfChannels];
					offsetResults[offsetResultIndex].Offset = (Offset) _offset;
					offsetResults[offsetResultIndex].OffsetGroup = OffsetGroup.Outer;
					offsetResults[offsetResultIndex].PowerRefType = OffsetPowerRefType.Carrier;
					offsetResults[offsetResultIndex].LowerReferenceCarrierIndices =
						ReferenceCarrierIndicesResults[(int) OuterOffsetResultIndex.Lower2 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].UpperReferenceCarrierIndices =
						ReferenceCarrierIndicesResults[(int) OuterOffsetResultIndex.Upper2 + numberOfChannels];
					if (MeasurementMethod.Value != AclrEnum.MeasurementMethod.ResourceEfficient)
					{
						if (m_offsetMethodArrayCopy[(int) offset] == true)
							offsetResults[offsetResultIndex].Filter = "ON";
						else
							offsetResults[offsetResultIndex].Filter = "OFF";
					}
					else
					{
						offsetResults[offsetResultIndex].Filter = "---";
					}
					bool lowerTestPassed = DoLimitTestOuter(offset, offsetResults[offsetResultIndex],
			                                            UpperLowerSelection.Lower);
					if (lowerTestPassed == false)
						stepOffsetTestPassed = false;
					bool upperTestPassed = DoLimitTestOuter(offset, offsetResults[offsetResultIndex],
			                                        UpperLowerSelection.Upper);
					if (upperTestPassed == false)
						stepOffsetTestPassed = false;
					offsetResults[offsetResultIndex].LowerTestPass = lowerTestPassed;
					offsetResults[offsetResultIndex].UpperTestPass = upperTestPassed;

					offsetResults[offsetResultIndex].CurrentPsdUnitBwIsMHz = currentPsdUnitBwIsMHz;

					offsetResultIndex++;
				}

				#endregion

				#region Process if Outer 3 is in parse list

				if (m_offsetFrequencyStateArrayCopy[(int) Offset.C])
				{
					var offset = Offset.C;
					var _offset = (int) offset;
					offsetResults[offsetResultIndex] = new OffsetResultsHolder();
					offsetResults[offsetResultIndex].OffsetFrequency = m_offsetFrequencyArrayCopy[(int) offset];
					offsetResults[offsetResultIndex].IntegBw = m_offsetIntegrationBandwidthArrayCopy[_offset]; // always the min-rbw integ method for now
					offsetResults[offsetResultIndex].LowerDBc =
						m_averagedRelResults[(int) OuterOffsetResultIndex.Lower3 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerDBm =
						m_averagedAbsResults[(int) OuterOffsetResultIndex.Lower3 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRelPsdInDB =
						m_relPsdResults[(int) OuterOffsetResultIndex.Lower3 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerAbsPsd =
						m_absPsdResults[(int) OuterOffsetResultIndex.Lower3 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPowerDBm =
						m_referencePowersInDbm[(int) OuterOffsetResultIndex.Lower3 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPsdDBmPerHz =
						m_referencePsdsInDbmPerHz[(int) OuterOffsetResultIndex.Lower3 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPsdDBmPerMHz =
						m_referencePsdsInDbmPerMHz[(int) OuterOffsetResultIndex.Lower3 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].UpperDBc =
						m_averagedRelResults[(int) OuterOffsetResultIndex.Upper3 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperDBm =
						m_averagedAbsResults[(int) OuterOffsetResultIndex.Upper3 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRelPsdInDB =
						m_relPsdResults[(int) OuterOffsetResultIndex.Upper3 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperAbsPsd =
						m_absPsdResults[(int) OuterOffsetResultIndex.Upper3 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPowerDBm =
						m_referencePowersInDbm[(int) OuterOffsetResultIndex.Upper3 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPsdDBmPerHz =
						m_referencePsdsInDbmPerHz[(int) OuterOffsetResultIndex.Upper3 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPsdDBmPerMHz =
						m_referencePsdsInDbmPerMHz[(int) OuterOffsetResultIndex.Upper3 + numberOfChannels];
					offsetResults[offsetResultIndex].Offset = (Offset) _offset;
					offsetResults[offsetResultIndex].OffsetGroup = OffsetGroup.Outer;
					offsetResults[offsetResultIndex].PowerRefType = OffsetPowerRefType.Carrier;
					offsetResults[offsetResultIndex].LowerReferenceCarrierIndices =
						ReferenceCarrierIndicesResults[(int) OuterOffsetResultIndex.Lower3 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].UpperReferenceCarrierIndices =
						ReferenceCarrierIndicesResults[(int) OuterOffsetResultIndex.Upper3 + numberOfChannels];
					if (MeasurementMethod.Value != AclrEnum.MeasurementMethod.ResourceEfficient)
					{
						if (m_offsetMethodArrayCopy[(int) offset] == true)
							offsetResults[offsetResultIndex].Filter = "ON";
						else
							offsetResults[offsetResultIndex].Filter = "OFF";
					}
					else
					{
						offsetResults[offsetResultIndex].Filter = "---";
					}
					bool lowerTestPassed = DoLimitTestOuter(offset, offsetResults[offsetResultIndex],
				                                             UpperLowerSelection.Lower);
					if (lowerTestPassed == false)
						stepOffsetTestPassed = false;
					bool upperTestPassed = DoLimitTestOuter(offset, offsetResults[offsetResultIndex],
				                                        UpperLowerSelection.Upper);
					if (upperTestPassed == false)
						stepOffsetTestPassed = false;
					offsetResults[offsetResultIndex].LowerTestPass = lowerTestPassed;
					offsetResults[offsetResultIndex].UpperTestPass = upperTestPassed;

					offsetResults[offsetResultIndex].CurrentPsdUnitBwIsMHz = currentPsdUnitBwIsMHz;

					offsetResultIndex++;
				}

				#endregion

				#region Process if Outer 4 is in parse list

				if (m_offsetFrequencyStateArrayCopy[(int) Offset.D])
				{
					var offset = Offset.D;
					var _offset = (int) offset;
					offsetResults[offsetResultIndex] = new OffsetResultsHolder();
					offsetResults[offsetResultIndex].OffsetFrequency = m_offsetFrequencyArrayCopy[_offset];
					offsetResults[offsetResultIndex].IntegBw = m_offsetIntegrationBandwidthArrayCopy[_offset]; // always the min-rbw integ method for now
					offsetResults[offsetResultIndex].LowerDBc =
						m_averagedRelResults[(int) OuterOffsetResultIndex.Lower4 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerDBm =
						m_averagedAbsResults[(int) OuterOffsetResultIndex.Lower4 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRelPsdInDB =
						m_relPsdResults[(int) OuterOffsetResultIndex.Lower4 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerAbsPsd =
						m_absPsdResults[(int) OuterOffsetResultIndex.Lower4 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPowerDBm =
						m_referencePowersInDbm[(int) OuterOffsetResultIndex.Lower4 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPsdDBmPerHz =
						m_referencePsdsInDbmPerHz[(int) OuterOffsetResultIndex.Lower4 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPsdDBmPerMHz =
						m_referencePsdsInDbmPerMHz[(int) OuterOffsetResultIndex.Lower4 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].UpperDBc =
						m_averagedRelResults[(int) OuterOffsetResultIndex.Upper4 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperDBm =
						m_averagedAbsResults[(int) OuterOffsetResultIndex.Upper4 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRelPsdInDB =
						m_relPsdResults[(int) OuterOffsetResultIndex.Upper4 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperAbsPsd =
						m_absPsdResults[(int) OuterOffsetResultIndex.Upper4 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPowerDBm =
						m_referencePowersInDbm[(int) OuterOffsetResultIndex.Upper4 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPsdDBmPerHz =
						m_referencePsdsInDbmPerHz[(int) OuterOffsetResultIndex.Upper4 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPsdDBmPerMHz =
						m_referencePsdsInDbmPerMHz[(int) OuterOffsetResultIndex.Upper4 + numberOfChannels];
					offsetResults[offsetResultIndex].Offset = (Offset) _offset;
					offsetResults[offsetResultIndex].OffsetGroup = OffsetGroup.Outer;
					offsetResults[offsetResultIndex].PowerRefType = OffsetPowerRefType.Carrier;
					offsetResults[offsetResultIndex].LowerReferenceCarrierIndices =
						ReferenceCarrierIndicesResults[(int) OuterOffsetResultIndex.Lower4 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].UpperReferenceCarrierIndices =
						ReferenceCarrierIndicesResults[(int) OuterOffsetResultIndex.Upper4 + numberOfChannels];
					if (MeasurementMethod.Value != AclrEnum.MeasurementMethod.ResourceEfficient)
					{
						if (m_offsetMethodArrayCopy[(int) offset] == true)
							offsetResults[offsetResultIndex].Filter = "ON";
						else
							offsetResults[offsetResultIndex].Filter = "OFF";
					}
					else
					{
						offsetResults[offsetResultIndex].Filter = "---";
					}
					bool lowerTestPassed = DoLimitTestOuter(offset, offsetResults[offsetResultIndex],
				                                             UpperLowerSelection.Lower);
					if (lowerTestPassed == false)
						stepOffsetTestPassed = false;
					bool upperTestPassed = DoLimitTestOuter(offset, offsetResults[offsetResultIndex],
				                                        UpperLowerSelection.Upper);
					if (upperTestPassed == false)
						stepOffsetTestPassed = false;
					offsetResults[offsetResultIndex].LowerTestPass = lowerTestPassed;
					offsetResults[offsetResultIndex].UpperTestPass = upperTestPassed;

					offsetResults[offsetResultIndex].CurrentPsdUnitBwIsMHz = currentPsdUnitBwIsMHz;

					offsetResultIndex++;
				}

				#endregion

				#region Process if Outer 5 is in parse list

				if (m_offsetFrequencyStateArrayCopy[(int) Offset.E])
				{
					var offset = Offset.E;
					var _offset = (int) offset;
					offsetResults[offsetResultIndex] = new OffsetResultsHolder();
					offsetResults[offsetResultIndex].OffsetFrequency = m_offsetFrequencyArrayCopy[_offset];
					offsetResults[offsetResultIndex].IntegBw = m_offsetIntegrationBandwidthArrayCopy[_offset]; // always the min-rbw integ method for now
					offsetResults[offsetResultIndex].LowerDBc =
						m_averagedRelResults[(int) OuterOffsetResultIndex.Lower5 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerDBm =
						m_averagedAbsResults[(int) OuterOffsetResultIndex.Lower5 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRelPsdInDB =
						m_relPsdResults[(int) OuterOffsetResultIndex.Lower5 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerAbsPsd =
						m_absPsdResults[(int) OuterOffsetResultIndex.Lower5 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPowerDBm =
						m_referencePowersInDbm[(int) OuterOffsetResultIndex.Lower5 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPsdDBmPerHz =
						m_referencePsdsInDbmPerHz[(int) OuterOffsetResultIndex.Lower5 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPsdDBmPerMHz =
						m_referencePsdsInDbmPerMHz[(int) OuterOffsetResultIndex.Lower5 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].UpperDBc =
						m_averagedRelResults[(int) OuterOffsetResultIndex.Upper5 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperDBm =
						m_averagedAbsResults[(int) OuterOffsetResultIndex.Upper5 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRelPsdInDB =
						m_relPsdResults[(int) OuterOffsetResultIndex.Upper5 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperAbsPsd =
						m_absPsdResults[(int) OuterOffsetResultIndex.Upper5 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPowerDBm =
						m_referencePowersInDbm[(int) OuterOffsetResultIndex.Upper5 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPsdDBmPerHz =
						m_referencePsdsInDbmPerHz[(int) OuterOffsetResultIndex.Upper5 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPsdDBmPerMHz =
						m_referencePsdsInDbmPerMHz[(int) OuterOffsetResultIndex.Upper5 + numberOfChannels];
					offsetResults[offsetResultIndex].Offset = (Offset) _offset;
					offsetResults[offsetResultIndex].OffsetGroup = OffsetGroup.Outer;
					offsetResults[offsetResultIndex].PowerRefType = OffsetPowerRefType.Carrier;
					offsetResults[offsetResultIndex].LowerReferenceCarrierIndices =
						ReferenceCarrierIndicesResults[(int) OuterOffsetResultIndex.Lower5 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].UpperReferenceCarrierIndices =
						ReferenceCarrierIndicesResults[(int) OuterOffsetResultIndex.Upper5 + numberOfChannels];
					if (MeasurementMethod.Value != AclrEnum.MeasurementMethod.ResourceEfficient)
					{
						if (m_offsetMethodArrayCopy[(int) offset] == true)
							offsetResults[offsetResultIndex].Filter = "ON";
						else
							offsetResults[offsetResultIndex].Filter = "OFF";
					}
					else
					{
						offsetResults[offsetResultIndex].Filter = "---";
					}
					bool lowerTestPassed = DoLimitTestOuter(offset, offsetResults[offsetResultIndex],
				                                             UpperLowerSelection.Lower);
					if (lowerTestPassed == false)
						stepOffsetTestPassed = false;
					bool upperTestPassed = DoLimitTestOuter(offset, offsetResults[offsetResultIndex],
				                                        UpperLowerSelection.Upper);
					if (upperTestPassed == false)
						stepOffsetTestPassed = false;
					offsetResults[offsetResultIndex].LowerTestPass = lowerTestPassed;
					offsetResults[offsetResultIndex].UpperTestPass = upperTestPassed;

					offsetResults[offsetResultIndex].CurrentPsdUnitBwIsMHz = currentPsdUnitBwIsMHz;

					offsetResultIndex++;
				}

				#endregion

				#region Process if Outer 6 is in parse list

				if (m_offsetFrequencyStateArrayCopy[(int) Offset.F])
				{
					var offset = Offset.F;
					var _offset = (int) offset;
					offsetResults[offsetResultIndex] = new OffsetResultsHolder();
					offsetResults[offsetResultIndex].OffsetFrequency = m_offsetFrequencyArrayCopy[_offset];
					offsetResults[offsetResultIndex].IntegBw = m_offsetIntegrationBandwidthArrayCopy[5];
					offsetResults[offsetResultIndex].LowerDBc =
						m_averagedRelResults[(int) OuterOffsetResultIndex.Lower6 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerDBm =
						m_averagedAbsResults[(int) OuterOffsetResultIndex.Lower6 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRelPsdInDB =
						m_relPsdResults[(int) OuterOffsetResultIndex.Lower6 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerAbsPsd =
						m_absPsdResults[(int) OuterOffsetResultIndex.Lower6 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPowerDBm =
						m_referencePowersInDbm[(int) OuterOffsetResultIndex.Lower6 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPsdDBmPerHz =
						m_referencePsdsInDbmPerHz[(int) OuterOffsetResultIndex.Lower6 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].LowerRefPsdDBmPerMHz =
						m_referencePsdsInDbmPerMHz[(int) OuterOffsetResultIndex.Lower6 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].UpperDBc =
						m_averagedRelResults[(int) OuterOffsetResultIndex.Upper6 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperDBm =
						m_averagedAbsResults[(int) OuterOffsetResultIndex.Upper6 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRelPsdInDB =
						m_relPsdResults[(int) OuterOffsetResultIndex.Upper6 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperAbsPsd =
						m_absPsdResults[(int) OuterOffsetResultIndex.Upper6 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPowerDBm =
						m_referencePowersInDbm[(int) OuterOffsetResultIndex.Upper6 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPsdDBmPerHz =
						m_referencePsdsInDbmPerHz[(int) OuterOffsetResultIndex.Upper6 + numberOfChannels];
					offsetResults[offsetResultIndex].UpperRefPsdDBmPerMHz =
						m_referencePsdsInDbmPerMHz[(int) OuterOffsetResultIndex.Upper6 + numberOfChannels];
					offsetResults[offsetResultIndex].Offset = (Offset) _offset;
					offsetResults[offsetResultIndex].OffsetGroup = OffsetGroup.Outer;
					offsetResults[offsetResultIndex].PowerRefType = OffsetPowerRefType.Carrier;
					offsetResults[offsetResultIndex].LowerReferenceCarrierIndices =
						ReferenceCarrierIndicesResults[(int) OuterOffsetResultIndex.Lower6 + offsetResultIndexMap];
					offsetResults[offsetResultIndex].UpperReferenceCarrierIndices =
						ReferenceCarrierIndicesResults[(int) OuterOffsetResultIndex.Upper6 + numberOfChannels];
					if (MeasurementMethod.Value != AclrEnum.MeasurementMethod.ResourceEfficient)
					{
						if (m_offsetMethodArrayCopy[(int) offset] == true)
							offsetResults[offsetResultIndex].Filter = "ON";
						else
							offsetResults[offsetResultIndex].Filter = "OFF";
					}
					else
					{
						offsetResults[offsetResultIndex].Filter = "---";
					}
					bool lowerTestPassed = DoLimitTestOuter(offset, offsetResults[offsetResultIndex],
				                                             UpperLowerSelection.Lower);
					if (lowerTestPassed == false)
						stepOffsetTestPassed = false;
					bool upperTestPassed = DoLimitTestOuter(offset, offsetResults[offsetResultIndex],
				                                        UpperLowerSelection.Upper);
					if (upperTestPassed == false)
						stepOffsetTestPassed = false;
					offsetResults[offsetResultIndex].LowerTestPass = lowerTestPassed;
					offsetResults[offsetResultIndex].UpperTestPass = upperTestPassed;

					offsetResults[offsetResultIndex].CurrentPsdUnitBwIsMHz = currentPsdUnitBwIsMHz;

					offsetResultIndex++;
				}

				#endregion

				m_acpResultsHolder.OffsetResults = offsetResults;

				var innerOffsetResults = this.GetInnerOffsetResultsArray();
				if (AreInnerOffsetsAvailable())
				{
					var isResourceEfficient = MeasurementMethod.Value == AclrEnum.MeasurementMethod.ResourceEfficient; 
					offsetResultIndex = 0;

					foreach (Offset offset in Enum.GetValues(typeof(Offset)))
					{
						int offsetIndex = (int) offset;
						if (m_offsetFrequencyStateArrayCopyForInner[offsetIndex])
						{
							int lowerIndex = (int) OffsetInnerResultIndexPairMap[offset].Lower;
							int upperIndex = (int) OffsetInnerResultIndexPairMap[offset].Upper;

							innerOffsetResults[offsetResultIndex] = new OffsetResultsHolder()
							{
								OffsetFrequency = m_offsetFrequencyArrayCopyForInner[offsetIndex],
								IntegBw = m_offsetIntegrationBandwidthArrayCopyForInner[offsetIndex], // always the min-rbw integ method for now
								LowerDBc = m_averagedRelResultsForInner[lowerIndex],
								LowerDBm = m_averagedAbsResultsForInner[lowerIndex],
								LowerRelPsdInDB = m_relPsdResultsForInner[lowerIndex],
								LowerAbsPsd = m_absPsdResultsForInner[lowerIndex],
								LowerRefPowerDBm = m_referencePowersInDbmForInner[lowerIndex],
								LowerRefPsdDBmPerHz = m_referencePsdsInDbmPerHzForInner[lowerIndex],
								LowerRefPsdDBmPerMHz = m_referencePsdsInDbmPerMHzForInner[lowerIndex],
								UpperDBc = m_averagedRelResultsForInner[upperIndex],
								UpperDBm = m_averagedAbsResultsForInner[upperIndex],
								UpperRelPsdInDB = m_relPsdResultsForInner[upperIndex],
								UpperAbsPsd = m_absPsdResultsForInner[upperIndex],
								UpperRefPowerDBm = m_referencePowersInDbmForInner[upperIndex],
								UpperRefPsdDBmPerHz = m_referencePsdsInDbmPerHzForInner[upperIndex],
								UpperRefPsdDBmPerMHz = m_referencePsdsInDbmPerMHzForInner[upperIndex],
								Offset = offset,
								OffsetGroup = OffsetGroup.Inner,
								PowerRefType = IsInnerOffsetRefCumulative(offsetIndex) ? OffsetPowerRefType.Total : OffsetPowerRefType.Carrier,
								LowerReferenceCarrierIndices = ReferenceCarrierIndicesResultsForInner[lowerIndex],
								UpperReferenceCarrierIndices = ReferenceCarrierIndicesResultsForInner[upperIndex],
								CurrentPsdUnitBwIsMHz = currentPsdUnitBwIsMHz,
							};

							if (!isResourceEfficient)
							{
								innerOffsetResults[offsetResultIndex].Filter = m_offsetMethodArrayCopyForInner[offsetIndex] ? "ON" : "OFF";
							}
							else
							{
								innerOffsetResults[offsetResultIndex].Filter = "---"; 
							}

							bool isLowerLimitTestPassed = DoLimitTestInner(offset, innerOffsetResults[offsetResultIndex], UpperLowerSelection.Lower);
							if (!isLowerLimitTestPassed)
							{
								stepOffsetTestPassed = false;
							}

							bool isUpperLimitTestPassed = DoLimitTestInner(offset, innerOffsetResults[offsetResultIndex], UpperLowerSelection.Upper);
							if (!isUpperLimitTestPassed)
							{
								stepOffsetTestPassed = false;
							}

							innerOffsetResults[offsetResultIndex].LowerTestPass = isLowerLimitTestPassed;
							innerOffsetResults[offsetResultIndex].UpperTestPass = isUpperLimitTestPassed;

							offsetResultIndex++;
						}
					}
				}

				OnProcessResultsSetBarData(numberOfChannels);

				SpecialOffsetCalc();
				var calculateCLimitsFail = DataDictionary["Calculate Climits Fail"] as IBooleanParameter; //#IN17199
				if (calculateCLimitsFail != null)
				{
					calculateCLimitsFail.Value = !stepOffsetTestPassed; //IN17207
				}

				// Set ReferenceCarrierIndex-related results here, as they are not part
				// of the results pipeline that starts with Process Carrier Results.
				OnProcessResultsSelectReferenceCarrier(rfStd, numberOfChannels);

				m_limitTestResult.Value = stepOffsetTestPassed;
				m_acpResultsHolder.IsDataReady = true;
				m_acpResultsHolder.IsEntireDataReady = true;
				m_isScpiResultReady = true;

				_dirtyMarker.Value = false;
			}

			Trace.WriteLineIf(_debug.TraceInfo, "Exiting OnProcessResults", "Acp Measurement");
		}

		// Used by traces based and numeric results
		private void SetIndicesForTotalMulticarriers()
		{
			var referenceType = GetConvertedReferenceTypeSelection();

			// IN4018 - Use all carriers
			if (referenceType == PowerRefTypeStateFactory.PowerRefType.TotalMulticarriers)
			{
				foreach (AcpChannelResults channelResult in m_acprEngine.ChannelResultsTable)
				{
					channelResult.ReferenceBlockIndices = new List<int>();
					channelResult.ReferenceCarrierIndices = new List<int?>();
				}
			}
		}

		/// <summary>
		/// Exit process result.
		/// Scope is extended because of marker and detectors.
		/// </summary>
		protected override void ExitProcessResults()
		{
			lock (DataObject.SyncRoot) //Object in Node
			{
				base.ExitProcessResults();

				// IN2556: Update trace and marker result after spectrum trace and result are updated.
				MarkerDataHandler.DoContinuousPeakSearchAll();
			}
		}

		private IOffsetResultsHolder[] GetInnerOffsetResultsArray()
		{
			// Allocate the array only if it hasnt been allocated yet and if
			// size wasnt changed

			var numberOfInnerOffsetsAvailable = GetActiveInnerOffsetCount();

			if (m_acpResultsHolder.InnerOffsetResults == null ||
			    m_acpResultsHolder.InnerOffsetResults.Length != numberOfInnerOffsetsAvailable)
			{
				m_acpResultsHolder.InnerOffsetResults = new OffsetResultsHolder[numberOfInnerOffsetsAvailable];
			}

			return m_acpResultsHolder.InnerOffsetResults;

		}

		private void OnProcessResultsSetBarData(int numberOfChannels)
		{
			var tempHashtable = new Hashtable();
			GetBarDataCollection(numberOfChannels, tempHashtable);
			BarDataResult.NumberOfBars = CalcNumberOfChannelsAndOffsets(numberOfChannels);
			BarDataResult.BarDataCollection = tempHashtable;
		}

		#endregion
	}
}
