/*
 * Prepares the ACP engine for a run and serves the values that setup and display read back, all
 * for the entry selected by the current device. Carrier setup builds one channel-parameter entry
 * per carrier, collects each carrier's integration-band edges, and stores a lower and an upper
 * base frequency. CalculateOffsetCenterFrequency later anchors the offset channels on those two
 * base frequencies. Power-reference setup turns the reference settings from the data dictionary
 * into engine settings. Acquisition copies the averaging settings into the engine and runs it, and
 * completion handlers copy the engine's sync and zero-span traces into trace values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.PlatformDatabase;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;


namespace BriroDor.Measurements.Acpr
{
    using ExpRepeat = Keysight.SA.Data.ExpRepeatParameter.ExpRepeat;
    using Aclr = BriroDor.MAC.Aclr;

    public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation,IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
    {
        #region Protected methods

        #region Setup Methods for PreExecuteState
        /// <summary>
        /// Runs only when the power-reference-type enum is in use. It hands the engine's collectors
        /// to the shared utility together with the converted reference type, the reference carrier,
        /// the data dictionary and the indices of carriers that have power present.
        /// </summary>
        protected virtual void SetupReferencCollectors(IEnumerable<AcpChannelParameters> acpChannelParametersArray)
        {
            if (UsePowerReferenceTypeEnum)
            {
                var referenceCollectorsRef = m_acprEngine.ReferenceCollectors;
                new CommonAcpMacUtil().SetupReferenceCollectors(referenceCollectorsRef, acpChannelParametersArray,
                                                            GetConvertedReferenceTypeSelection(), ReferenceCarrier.Value,
                                                            null, DataDictionary, PowerPresentCarrierIndices);
            }
        }

        /// <summary>
        /// The base implementation has no carrier info collection and returns null; overrides can
        /// supply one.
        /// </summary>
        public virtual Object GetCarrierInfoCollectionRef()
        {
            return null;
        }



        /// <summary>
        /// In legacy table mode the measurement itself fills the table. Otherwise it is passed as
        /// an outer-offset value provider, and offset entries are appended to the table. Either
        /// path may move the two boundaries, since they are passed by ref.
        /// </summary>
        protected virtual void SetupChannelParameters(ArrayList channelParametersTable, ref double lowerOffsetBoundary, ref double upperOffsetBoundary)
        {
            if (ChannelParametersTableInLegacyMode)
            {
                AcpOffsetChannelParameterSetter.SetupChannelParameters(this, channelParametersTable, ref lowerOffsetBoundary, ref upperOffsetBoundary);
            }
            else
            {  
                IAcpOuterOffsetSetupValueProvider channelSetupInput = this;
                AcpOffsetChannelParameterSetter.AddOffsetParametersToChannelParametersTable(channelSetupInput, channelParametersTable, ref lowerOffsetBoundary, ref upperOffsetBoundary);
            }
        }

        /// <summary>
        /// Both boundaries come from one total carrier width, so the upper and lower sides always
        /// use the same width; deviceSelection is not read here.
        /// </summary>
        protected virtual void OnSetupForCalcBoundaryFreq(
            RadioDevice deviceSelection,
            out double upperSideBoundaryFreq,
            out double lowerSideBoundaryFreq)
        {
            double totalCarrierWidth = 0;

            // Setup for setting channel-params
            totalCarrierWidth = CalcTotalCarrierWidth();
            upperSideBoundaryFreq = CalcUpperSideBoundaryFrequency(totalCarrierWidth);
            lowerSideBoundaryFreq = CalcLowerSideBoundaryFrequency(totalCarrierWidth);
        }

        /// <summary>
        /// Lays carriers side by side, starting at the lower boundary, each one spacing wide.
        /// Example: lower boundary 100 MHz, spacings 5 and 5 MHz, noise bandwidth 3.84 MHz. Carrier
        /// 0 is centred at 102.5 MHz with edges 100.58 and 104.42. Carrier 1 starts at 105 MHz and
        /// is centred at 107.5 MHz.
        /// </summary>
        protected virtual void OnSetupForCarrierParams(
            RadioDevice deviceSelection,
            double upperSideBoundaryFreq,
            double lowerSideBoundaryFreq,
            ArrayList carrierParamTable,
            List<double> carrierBoundaryFreqList)
        {
            for (int ii = 0; ii < m_numberOfCarriers[(int) deviceSelection].Value; ii++)
            {
                double tmpCarrierCenterFreq = lowerSideBoundaryFreq;
                // Adds the spacings of all earlier carriers to find where carrier ii starts, so
                // spacings may differ from carrier to carrier.
                for (int xx = 0; xx < ii; xx++)
                {
                    tmpCarrierCenterFreq += CarrierSpacing[xx].Value;
                }

                AcpChannelParameters acpChannelParameters = new AcpChannelParameters();
                acpChannelParameters.Name = "Carrier" + ii;
                acpChannelParameters.IsEnable = true;
                acpChannelParameters.IsCarrier = true;

                acpChannelParameters.CarrierIndex = ii;

                // The reference carrier setting counts from 1, so a value of 1 marks carrier index
                // 0 as the reference.
                acpChannelParameters.IsReference = ( m_referenceCarrierArray[(int)deviceSelection].Value == ( ii + 1) ) ? true : false;
                acpChannelParameters.ReferenceToIndex = m_referenceCarrierArray[(int)deviceSelection].Value;

                acpChannelParameters.IsCarrierPowerPresent = CarrierPwrPresent[ii].Value == YesNoType.Yes ? true : false;
                acpChannelParameters.IsLeftmostCarrier = false;
                acpChannelParameters.IsRightmostCarrier = false;
                // The centre sits half of this carrier's own spacing above its start.
                acpChannelParameters.CenterFrequency = tmpCarrierCenterFreq + CarrierSpacing[ii].Value / 2.0;

                acpChannelParameters.IntegBW = CarrierMeasurementNoiseBandwidth[ii].Value;

                // Info bandwidth mode is switched on with an info bandwidth of 0 for every
                // carrier.
                acpChannelParameters.InfoBwMode = true;
                acpChannelParameters.InfoBW = 0;

                // A video bandwidth is derived only for the RBW method; other methods leave it at
                // 0.
                if ( MeasurementMethod.Value == BriroDor.MAC.AclrEnum.MeasurementMethod.RBW )
                {
                    acpChannelParameters.VideoBW = CalcVbw_RbwMethod(acpChannelParameters.IntegBW);
                }
                else
                {
                    acpChannelParameters.VideoBW = 0;
                }
                // Only flattop maps to FLATTOP; every other filter type is sent as GAUSSIAN.
                BriroDor.Measurements.FilterType filterType = (BriroDor.Measurements.FilterType) m_filterType.Value;
                if ( filterType == FilterType.Flattop )
                {
                    acpChannelParameters.FilterType = BriroDor.MAC.AclrEnum.FilterType.FLATTOP;
                }
                else
                {
                    acpChannelParameters.FilterType = BriroDor.MAC.AclrEnum.FilterType.GAUSSIAN;
                }
                // The RRC state is true only when the carrier method is RRC; alpha is copied
                // whatever the method.
                acpChannelParameters.RrcFilterState = CarrierMethodSelection[ii].Value == CarrierMethod.RRC ? true : false;
                acpChannelParameters.RrcFilterAlpha = CarrierFilterAlpha[ii].Value;

                // Outside legacy mode, each carrier also gets its power-reference-type settings
                // for both offset sides.
                if (!ChannelParametersTableInLegacyMode)
                {
                    IAcpOuterOffsetSetupValueProvider outerOffsetBoundaryParameterProvider = this;
                    AcpOffsetChannelParameterSetter.SetupChannelForPowerReferenceType(outerOffsetBoundaryParameterProvider, acpChannelParameters, OffsetSideSelection.Both);
                }

                carrierParamTable.Add(acpChannelParameters);

                //Calc boundary freqs
                carrierBoundaryFreqList.Add(tmpCarrierCenterFreq + CarrierSpacing[ii].Value / 2.0 - CarrierMeasurementNoiseBandwidth[ii].Value / 2.0);
                // Two entries are added per carrier, lower edge then upper edge, so the list holds
                // twice the carrier count.
                carrierBoundaryFreqList.Add(tmpCarrierCenterFreq + CarrierSpacing[ii].Value / 2.0 + CarrierMeasurementNoiseBandwidth[ii].Value / 2.0);
            }
            // The upper base frequency is half the last carrier's spacing inside the upper
            // boundary. This needs at least one carrier, because the last index is the count minus
            // one.
            m_upperSideBaseFrequency = upperSideBoundaryFreq - CarrierSpacing[m_numberOfCarriers[(int)deviceSelection].Value - 1].Value / 2.0;
            // Half the first spacing above the lower boundary is the centre of carrier 0, which is
            // 102.5 MHz in the example above.
            m_lowerSideBaseFrequency = lowerSideBoundaryFreq + CarrierSpacing[0].Value / 2.0;
        }


        /// <summary>
        /// With the enum in use, the stored PowerReferenceType value is cast directly. Otherwise
        /// auto mode off gives Manual. Auto mode on gives MaxPwrCarrier when reference-carrier mode
        /// is set, and CarrierIndex when it is not.
        /// </summary>
        PowerRefTypeStateFactory.PowerRefType GetConvertedReferenceTypeSelection()
        {
            if (UsePowerReferenceTypeEnum)
            {
                var enumArray = DataDictionary.SafeGet<IEnumParameterArray>("PowerReferenceType");
                return (PowerRefTypeStateFactory.PowerRefType)enumArray[(int)DeviceSelectionValue].Value;
            }
            var referenceModeArray = DataDictionary.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray");
            if (!referenceModeArray[(int)DeviceSelectionValue].Value)
            {
                return PowerRefTypeStateFactory.PowerRefType.Manual;
            }
            return m_referenceCarrierModeArray[(int) DeviceSelectionValue].Value
                       ? PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier
                       : PowerRefTypeStateFactory.PowerRefType.CarrierIndex;
        }

        /// <summary>
        /// ReferenceAutoMode is copied from the boolean array on both paths.
        /// </summary>
        protected virtual void OnSetupForPowerRefType(RadioDevice deviceSelection) 
        {
            var powerRefModeArray = DataDictionary.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray");
            m_acprEngine.ReferenceAutoMode = powerRefModeArray[(int)deviceSelection].Value;
            if (UsePowerReferenceTypeEnum)
            {
                // ReferenceCarrier picks MAX_POWER or CARRIER from the reference-carrier mode,
                // Manual gives MANUAL, and TotalMulticarriers gives CARRIER. Any other value
                // leaves the engine's PowerRefType as it was.
                switch (GetConvertedReferenceTypeSelection())
                {
                    case PowerRefTypeStateFactory.PowerRefType.ReferenceCarrier:
                        m_acprEngine.PowerRefType = m_referenceCarrierModeArray[(int)deviceSelection].Value ?
                                                        AclrPowerRefTypeSelection.MAX_POWER : AclrPowerRefTypeSelection.CARRIER;
                        break;
                    case PowerRefTypeStateFactory.PowerRefType.Manual:
                        m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.MANUAL;
                        break;
                    case PowerRefTypeStateFactory.PowerRefType.TotalMulticarriers:
                        m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.CARRIER;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Without the enum the same two booleans decide: auto off gives MANUAL, then
                // reference-carrier mode chooses between MAX_POWER and CARRIER.
                if (!powerRefModeArray[(int) deviceSelection].Value)
                {
                    m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.MANUAL;
                }
                else
                {
                    if (m_referenceCarrierModeArray[(int) deviceSelection].Value)
                    {
                        m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.MAX_POWER;
                    }
                    else
                    {
                        m_acprEngine.PowerRefType = AclrPowerRefTypeSelection.CARRIER;
                    }
                }
            }

            // The manual power and PSD references are read for the selected device whatever
            // reference type was chosen.
            var powerRefArray = DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
            m_acprEngine.PowerReference = powerRefArray[(int)deviceSelection].Value;
            var psdRefArray = DataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
            // The PSD reference is passed unchanged for the dBm unit. For any other unit, 60 dB is
            // subtracted first, so -30 becomes -90.
            if ( m_psdUnit.Value == PowerSpectralDensityUnit.dBm ) 
            {
                m_acprEngine.PsdReference = psdRefArray[(int)deviceSelection].Value;
            } 
            else 
            {
                m_acprEngine.PsdReference = psdRefArray[(int)deviceSelection].Value - 60.0;
            }
        }

        #endregion

        #region "Check whether the Virtual Channel is Enable or Disable"

        /// <summary>
        /// Checks an outer offset against the outer side and state arrays.
        /// </summary>
        public virtual bool IsOffsetEnable(Offset offsetSelection, OffsetSideSelection offsetSide)
        {
            var sideParameterArray = OffsetSide;
            var stateParameterArray = OffsetFrequencyState;
            return IsOffsetEnable(offsetSelection, offsetSide, sideParameterArray, stateParameterArray);
        }

        /// <summary>
        /// Checks an inner offset using the inner offset arrays, with the same rules as the outer
        /// check.
        /// </summary>
        protected virtual bool IsInnerOffsetEnable(Offset offsetSelection, OffsetSideSelection offsetSide)
        {
            var sideParameterArray = InnerOffsetSideArray;
            var stateParameterArray = InnerOffsetFrequencyState;
            return IsOffsetEnable(offsetSelection, offsetSide, sideParameterArray, stateParameterArray);
        }

        /// <summary>
        /// A disabled offset returns false for either side before its side setting is read. A side
        /// setting of Both matches a Neg or Pos query. The query itself must be Neg or Pos: any
        /// other value, Both included, fails a debug assertion and throws ArgumentException.
        /// </summary>
        private static bool IsOffsetEnable(Offset offsetSelection, OffsetSideSelection offsetSide, IEnumParameterArray offsetSideParams, IBooleanParameterArray offsetStateParams)
        {
            if (!offsetStateParams[(int)offsetSelection].Value)
            {
                return false;
            }

            OffsetSideSelection offsetSideSelection = (OffsetSideSelection)offsetSideParams[(int)offsetSelection].Value;
            switch (offsetSide)
            {
                case OffsetSideSelection.Neg:
                    return ((offsetSideSelection == OffsetSideSelection.Both)
                        || (offsetSideSelection == OffsetSideSelection.Neg));
                case OffsetSideSelection.Pos:
                    return ((offsetSideSelection == OffsetSideSelection.Both)
                        || (offsetSideSelection == OffsetSideSelection.Pos));
                default:
                    AssertUtil.DebugAssert("AcprMeasurement.IsOffsetEnable", false
                        , "Invalid Argument", "offsetSide must be Neg or Pos. But actual value was : " + offsetSide);
                    throw new ArgumentException("Invalid Argument: offsetSide = " + offsetSide);
            }
        }
        #endregion
        #endregion
        #region Implementation of IMeasurementGraph
        /// <summary>
        /// Returns one block holding the indices of carriers with power present. With three
        /// carriers and the middle one off, the table is [[0, 2]].
        /// </summary>
        public virtual List<IList<int?>> BlockInformationTable
        {
            get
            {
                var carrierPower = new List<int?>();
                for ( int ii = 0; ii < m_numberOfCarriers[(int)DeviceSelectionValue].Value; ii++ ) 
                {
                    if ( IndexedCarrierPwrPresent(ii) )
                            carrierPower.Add((int?)ii);
                }

                var table = new List<IList<int?>>();
                table.Add(carrierPower);
                return table;
            }
        }
        #endregion

        /// <summary>
        /// Holds the same indices as the block table, unwrapped into a flat list, and feeds them to
        /// reference collector setup.
        /// </summary>
        public List<int?> PowerPresentCarrierIndices
        {
            get
            {
                var carrierPower = new List<int?>();
                for (int ii = 0; ii < m_numberOfCarriers[(int) DeviceSelectionValue].Value; ii++)
                {
                    if (IndexedCarrierPwrPresent(ii))
                        carrierPower.Add((int?) ii);
                }
                return carrierPower;
            }
        }
        /// <summary>
        /// Returns the parameter object stored at the current device's entry, not a copy of its
        /// value.
        /// </summary>
        public IDoubleParameter ManualPowerReference
        {
            get
            {
                var parameterArray = DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
                return parameterArray[(int)DeviceSelectionValue];
            }
        }
        public IDoubleParameter ManualPsdReference
        {
            get
            {
                var parameterArray = DataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
                return parameterArray[(int) DeviceSelectionValue];
            }
        }
        /// <summary>
        /// Returns the reference-carrier-mode parameter for the current device.
        /// </summary>
        public IBooleanParameter ReferenceCarrierMode
        {
            get
            {
                return m_referenceCarrierModeArray[(int)DeviceSelectionValue];
            }
        }

        /// <summary>
        /// Delegates to the same conversion used during power-reference setup, so both always
        /// agree.
        /// </summary>
        public virtual PowerRefTypeStateFactory.PowerRefType ReferenceTypeSelection
        {
            get { return GetConvertedReferenceTypeSelection(); }
        }


        #region IAcprSpanCalculation implementation

        /// <summary>
        ///   Returns center frequency of offset channel.
        /// </summary>
        public virtual double CalculateOffsetCenterFrequency(Offset offsetSelection, OffsetSideSelection offsetSide)
        {
            // Reads the base frequencies stored by OnSetupForCarrierParams. Negative offsets are
            // anchored on the first carrier and its spacing, positive offsets on the last carrier
            // and its spacing.
            int numberOfCarriers = m_numberOfCarriers[(int)DeviceSelectionValue].Value;
            var lowerSideCarrierInfo = new AcpCarrierInfo
            {
                CenterFrequency = m_lowerSideBaseFrequency,
                Spacing = CarrierSpacing[0].Value,
            };
            var upperSideCarrierInfo = new AcpCarrierInfo
            {
                CenterFrequency = m_upperSideBaseFrequency,
                Spacing = CarrierSpacing[numberOfCarriers - 1].Value,
            };

            // The calculator's inputs are overwritten on every call, just before the calculation
            // that uses them.
            OffsetFrequencyCalculator.OffsetFreqDefine = OffsetFreqDefine;
            OffsetFrequencyCalculator.OffsetIntegBwArray = OffsetIntegrationBandWidth;
            OffsetFrequencyCalculator.OffsetFreqArray = OffsetFrequency;
            OffsetFrequencyCalculator.CarrierInfoForNegative = lowerSideCarrierInfo;
            OffsetFrequencyCalculator.CarrierInfoForPositive = upperSideCarrierInfo;
            return OffsetFrequencyCalculator.CalculateOffsetCenterFrequency(offsetSelection, offsetSide);
        }

        #endregion 

        #region For unit test

        /// <summary>
        /// Normal gives a factor of 1, average/sample 10, and any other detector 0.1. With
        /// average/sample, an integration bandwidth of 3.84 MHz gives 38.4 MHz, which is above 3
        /// MHz, so the result becomes 50 MHz. With Normal it stays 3.84 MHz.
        /// </summary>
        public double CalcVbw_RbwMethod(double integBw)
        {
            double detectorCoef = 1;
            if (m_detectorMode.Value == (int)Detector.Normal)
            {
                detectorCoef = 1.0;
            }
            else if (m_detectorMode.Value == (int)Detector.AverageSample)
            {
                detectorCoef = 10.0;
            }
            else
            {
                detectorCoef = 0.1;
            }

            double vbw = integBw * detectorCoef;

            // The 50 MHz override applies only for the factor of 10; a factor of 0.1 or 1 keeps
            // the product.
            if ( vbw > 3e6 && detectorCoef >= 10 ) 
            {
                vbw = 50e6;
            }

            return vbw;
        }
        #endregion
        #region Overridden Methods
        protected override void OnAcquisition()
        {
            Trace.WriteLineIf(MeasurementBase._debug.TraceInfo, "Entering OnAcquisition", "Acp Measurement");

            // The engine receives the average counter plus one.
            m_acprEngine.AverageCounter = _averageCounter.Value + 1;
            m_acprEngine.AverageNumber = _averageNumber.Value;

            // Exponential averaging maps to LOG and repeat to LINEAR. Any other mode leaves the
            // engine's averaging mode unchanged.
            if( _averageMode.Value == ExpRepeat.Expon )
            {
                m_acprEngine.AverageMode = Aclr.AverageModeSelection.LOG;
            }

            if ( _averageMode.Value == ExpRepeat.Repeat ) 
            {
                m_acprEngine.AverageMode = Aclr.AverageModeSelection.LINEAR;
            }

            m_acprEngine.Execute();

            Trace.WriteLineIf(MeasurementBase._debug.TraceInfo, "Exiting OnAcquisition", "Acp Measurement");
        }

        private void OnPreExecuteCompleted(object sender, EventArgs e)
        {
            // Using float for KeysightListValue is for memory to be saved for transfer and so on.
            m_zeroSpanSyncTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_acprEngine.SyncTrace, m_zeroSpanSyncTraceSegment);
            // The unseen trace is enabled only when the engine produced a non-empty sync trace.
            if (m_acprEngine.SyncTrace == null || m_acprEngine.SyncTrace.Length == 0)
            {
                ZeroSpanTrace.EnableUnseenTrace = false;
            }
            else
            {
                ZeroSpanTrace.EnableUnseenTrace = true;
            }
        }
        private void OnZeroSpanCompleted(Object source, EventArgs args)
        {
            // The engine's data amount is cast to int and used both as data amount and as valid
            // point count, before the trace itself is copied.
            ZeroSpanTrace.DataAmount = (int) m_acprEngine.DataAmount;
            ZeroSpanTrace.NumberOfValidPoints = (int)m_acprEngine.DataAmount;
            // Using float for KeysightListValue is for memory to be saved for transfer and so on.
            m_zeroSpanTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_acprEngine.ZeroSpanTrace, m_zeroSpanTraceSegment);
            // The sweep time is set after the copied trace has been stored.
            ZeroSpanTrace.SweepTime = m_acprEngine.ZeroSpanSweepTime;
        }

        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            Trace.WriteLineIf(MeasurementBase._debug.TraceInfo, "OnAbort", "Acp Measurement");

            // Passes the abort to the engine whatever the last state was.
            m_acprEngine.Abort();
        }

        #endregion
    }
}
