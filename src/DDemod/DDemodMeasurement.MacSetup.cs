/*
 * Copies the user settings of a digital demodulation measurement into a MAC DigitalDemod object
 * and runs that object. SetupMacParameters sets the hardware path first. It then turns enum
 * choices into the engine's format and filter name strings plus a bits-per-symbol count, and fills
 * in sync, equalizer, trigger and data-source settings. It calls DoCodeWordBitsMapping,
 * GetAcquisitionTime and GetDataSourceTypeValue as helpers. OnAcquisition calls Execute on the
 * same _macMeas object, so the engine runs with whatever values the last setup pass wrote. OnReady
 * zeroes the averaged transmit power when a repeat-average sequence starts.
 */
using System;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.BackusDsp;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.MAC;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Graph.DrawEngine;
using BriroDor.Vsa.HardwareExtensions;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Measurements.Misc;
using BriroDor.MAC.CaptureBufferEnums;
using BriroDor.MAC.PhysicsEnums;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.DDemod
{
    using DigitalDemod = BriroDor.MAC.DigitalDemod;
    /// <summary>
    /// Digital Demod measurement
    /// </summary>
    public partial class DDemodMeasurement : MeasurementBase, IIQCaptureMeasurement, IDDemodMeasInfoProvider, IDDemodMarkerHandler
    {
        /// <summary>
        /// Read client's inputs and pass them to the MAC object
        /// </summary>
        protected virtual void SetupMacParameters()
        {
            // The source location, location type and simulation type come from the diagnostic
            // acquisition events object. InputOutputUtility then copies output settings from the
            // data dictionary into the same MAC object.
            _macMeas.DataSourceLocation = _diagAcqParamsEvents.PhysicsSourceLocation;
            _macMeas.DataSourceLocationType = _diagAcqParamsEvents.PhysicsSourceLocationType;
            _macMeas.DataSourceSimulationType = _diagAcqParamsEvents.SimulationType;
            InputOutputUtility.SetOutputValues(_dataDictionary, _macMeas);

            #region Input Parameters

            // Ambre settings
            if (_internalPreampOnOff.Value)
            {
                // With the preamp enabled, the Wide200 band selects SaPreampMode3_2 and every
                // other band selects SaPreampMode3_4. With the preamp off, the else branch sends
                // SaPreampMode0.
                _macMeas.PreAmpMode = ((PreampBand)_internalPreampBand.Value).Equals(PreampBand.Wide200) ? PreAmpMode.SaPreampMode3_2 : PreAmpMode.SaPreampMode3_4;
            }
            else
            {
                _macMeas.PreAmpMode = PreAmpMode.SaPreampMode0;
            }
            // The electrical attenuation, its bypass flag and the mechanical attenuation are
            // passed through unchanged.
            _macMeas.ElecAttenuation = _electricalAtten.Value;
            _macMeas.ElecAttBypass = _elecAttBypass.Value;
            _macMeas.MechAttenuation = _mechanicalAtten.Value;
            
            // The center frequency is looked up by name. The `as` cast passes null instead of
            // throwing when the entry has some other parameter type.
            AssignOperationUtility.SetupCenterFrequency(_macMeas, DataDictionary["Center Frequency"] as IFrequencyParameter);   

            _macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(base.DataDictionary);
            _macMeas.IFBW = _infoBw.Value;
            // The filter shape is fixed at Kaiser low pass whatever the user chose. The
            // acquisition length is given as a time from GetAcquisitionTime, and the point count
            // is written as zero.
            _macMeas.FilterShape = RBWType.KaiserLowPass;
            _macMeas.AcquisitionPoints = 0;
            _macMeas.AcquisitionTime = GetAcquisitionTime();

            // Frequency states
            _macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
            // The low-band switch bypass, the mechanical attenuator bypass and the preselector
            // flag are all derived from DataDictionary by MicrowavePathStateUtility.
            _macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
            _macMeas.MechanicalAttenuationBypass = MicrowavePathStateUtility.SetupMechAttenBypass(DataDictionary);
            _macMeas.PreSelectorOffset = _preselAdjust.Value;

            // The LO mapping table comes from the platform database under the "LOMapping" key. It
            // turns the phase-noise option into the LO mode used a few lines below.
            ILoMapping loMapping = _platformDatabase["LOMapping"] as ILoMapping;
            AssertUtil.DebugAssert("LO Map", loMapping != null);

            var intPnoParam = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            // The phase-noise option value is mapped for a heterodyne acquisition with a zero
            // argument, a NaN argument and the Dbc100 table. The result is then converted into the
            // MAC enum type.
            _macMeas.LOMode = MacEnumConverter.ToMacEnum(loMapping.Mapping(intPnoParam.Value, AcquisitionTech.Heterodyne, 0, double.NaN, PNOMappingTable.Dbc100Table));
            // Spectral inversion is true only when the Invert spectrum type is selected; every
            // other type sends false.
            _macMeas.IsSpectralInversionOn = (SpectrumType)_spectrumInversionType.Value == SpectrumType.Invert; ;
            // The IF filter bandwidth is narrowed to float for the engine.
            _macMeas.IfFilterBandwidth = (float)_ifFilterBw.Value;  ;
            _macMeas.IsIfFilterOn = _ifFilterState.Value;            
            _macMeas.IsAntiAliasingFilterOn = _antiAlisingFilterState.Value; ;

            // Measurement setup parameters

            string modulationFormat = string.Empty;
            // Both starting values are overwritten on every path of the switch, default included,
            // so neither the empty string nor 4 ever reaches the engine.
            int codeWordLength = 4;
            // Maps the format to the engine's family name and to codeWordLength, the bits per
            // symbol, which is log2 of the constellation size. For example, Qam64 gives "NQAM"
            // with 6 bits, since 2^6 = 64. Several formats share one family name (NQAM, APSK,
            // NVSB, NFSK, ASK, NDVB), and only codeWordLength tells them apart. Unlisted enum
            // values fall into the default label shared with Bpsk and become "BPSK" with 1 bit.
            switch ((ModulationFormat)_modulationFormat.Value)
            {
                case ModulationFormat.DifferentialBpsk:
                    modulationFormat = "DBPSK";
                    codeWordLength = 1;
                    break;
                case ModulationFormat.Bpsk:
                default:
                    modulationFormat = "BPSK";
                    codeWordLength = 1;
                    break;
                case ModulationFormat.Qpsk:
                    modulationFormat = "QPSK";
                    codeWordLength = 2;
                    break;
                case ModulationFormat.DifferentialQpsk:
                    modulationFormat = "DQPSK";
                    codeWordLength = 2;
                    break;
                case ModulationFormat.Pi4DifferentialQpsk:
                    modulationFormat = "PI_OVER4_DQPSK";
                    codeWordLength = 2;
                    break;
                case ModulationFormat.OffsetQpsk:
                    modulationFormat = "OQPSK";
                    codeWordLength = 2;
                    break;
                case ModulationFormat.ShapedOffsetQpsk:
                    modulationFormat = "SOQPSK";
                    codeWordLength = 2;
                    break;
                case ModulationFormat.Psk8:
                    modulationFormat = "EIGHT_PSK";
                    codeWordLength = 3;
                    break;
                case ModulationFormat.DifferentialPsk8:
                    modulationFormat = "D8PSK";
                    codeWordLength = 3;
                    break;
                case ModulationFormat.Pi8DifferentialPsk8:
                    modulationFormat = "PI_OVER8_D8PSK";
                    codeWordLength = 3;
                    break;
                case ModulationFormat.Msk:
                    modulationFormat = "MSK1";
                    codeWordLength = 1;
                    break;
                case ModulationFormat.Msk2:
                    modulationFormat = "MSK2";
                    codeWordLength = 1;
                    break;
                case ModulationFormat.CpmFM:
                    // CPM uses "HCPM" only when the CPM index is Apco25Phase2 and "CPM" for every
                    // other index. Both use 2 bits per symbol.
                    modulationFormat = ((CpmIndex)_cpmIndex.Value).Equals(CpmIndex.Apco25Phase2) ? "HCPM" : "CPM";
                    codeWordLength = 2;
                    break;
                case ModulationFormat.Qam16:
                    modulationFormat = "SIXTEEN_QAM";
                    codeWordLength = 4;
                    break;
                case ModulationFormat.Qam32:
                    modulationFormat = "NQAM";
                    codeWordLength = 5;
                    break;
                case ModulationFormat.Qam64:
                    modulationFormat = "NQAM";
                    codeWordLength = 6;
                    break;
                case ModulationFormat.Qam128:
                    modulationFormat = "NQAM";
                    codeWordLength = 7;
                    break;
                case ModulationFormat.Qam256:
                    modulationFormat = "NQAM";
                    codeWordLength = 8;
                    break;
                case ModulationFormat.Qam512:
                    modulationFormat = "NQAM";
                    codeWordLength = 9;
                    break;
                case ModulationFormat.Qam1024:
                    modulationFormat = "NQAM";
                    codeWordLength = 10;
                    break;
                case ModulationFormat.Qam2048:
                    modulationFormat = "NQAM";
                    codeWordLength = 11;
                    break;
                case ModulationFormat.Qam4096:
                    modulationFormat = "NQAM";
                    codeWordLength = 12;
                    break;
                case ModulationFormat.Apsk16:
                    modulationFormat = "APSK";
                    codeWordLength = 4;
                    break;
                case ModulationFormat.Apsk32:
                    modulationFormat = "APSK";
                    codeWordLength = 5;
                    break;
                case ModulationFormat.Vsb8:
                    modulationFormat = "NVSB";
                    codeWordLength = 3;
                    break;
                case ModulationFormat.Vsb16:
                    modulationFormat = "NVSB";
                    codeWordLength = 4;
                    break;
                case ModulationFormat.Fsk2:
                    modulationFormat = "NFSK";
                    codeWordLength = 1;
                    break;
                case ModulationFormat.Fsk4:
                    modulationFormat = "NFSK";
                    codeWordLength = 2;
                    break;
                case ModulationFormat.Fsk8:
                    modulationFormat = "NFSK";
                    codeWordLength = 3;
                    break;
                case ModulationFormat.Fsk16:
                    modulationFormat = "NFSK";
                    codeWordLength = 4;
                    break;
                case ModulationFormat.Ask2:
                    modulationFormat = "ASK";
                    codeWordLength = 1;
                    break;
                case ModulationFormat.Ask4:
                    modulationFormat = "ASK";
                    codeWordLength = 2;
                    break;
                case ModulationFormat.Edge:
                    modulationFormat = "PSKEDGE";
                    codeWordLength = 3;
                    break;
                case ModulationFormat.DvbQam16:
                    modulationFormat = "NDVB";
                    codeWordLength = 4;
                    break;
                case ModulationFormat.DvbQam32:
                    modulationFormat = "NDVB";
                    codeWordLength = 5;
                    break;
                case ModulationFormat.DvbQam64:
                    modulationFormat = "NDVB";
                    codeWordLength = 6;
                    break;
                case ModulationFormat.DvbQam128:
                    modulationFormat = "NDVB";
                    codeWordLength = 7;
                    break;
                case ModulationFormat.DvbQam256:
                    modulationFormat = "NDVB";
                    codeWordLength = 8;
                    break;
            }

            // The local modulationFormat string is used again further down to decide whether the
            // CPM and ASK settings are written.
            _macMeas.FlexModulationFormat = modulationFormat;
            _macMeas.CodeWordLength = codeWordLength;

            _macMeas.SymbolRate = (float)_symbolRate.Value;
            // The measurement interval in symbols sets the result length. GetAcquisitionTime also
            // divides it by the symbol rate when no search is enabled.
            _macMeas.ResultLengthInSymbol = _measInterval.Value;
            _macMeas.SamplesPerSymbol = _pointsPerSymbol.Value;
            _macMeas.StandardSetup = "NONSTANDARD";

            // SyncMode packs the two search flags into one code: burst and sync gives 2, burst
            // only gives 1, sync only gives 3, and neither gives 0.
            if (_burstSearchState.Value)
            {
                _macMeas.SyncMode = (_syncSearchState.Value) ? 2 : 1;
            }
            else
            {
                _macMeas.SyncMode = (_syncSearchState.Value) ? 3 : 0;
            }
            // The burst threshold and the minimum and maximum burst lengths are sent whatever
            // SyncMode is chosen.
            _macMeas.BurstSearchThreshold = (float)_burstSearchThreshold.Value;
            _macMeas.MinBurstLengthSymbols = _minBurstLengthInSymbol.Value;
            _macMeas.MaxBurstLengthSymbols = _maxBurstLengthInSymbol.Value;

            _macMeas.CoupleSPStoGainImbQuadSkew = _gainImbQuadSkewCoupling.Value;
            // Unlisted measurement filter values fall into the default label, which sends "NONE".
            string measFilterType = "NONE";
            switch ((MeasFilterType)_measFilterType.Value)
            {
                case MeasFilterType.None:
                default:
                    measFilterType = "NONE";
                    break;
                case MeasFilterType.Rectangular:
                    measFilterType = "RECT";
                    break;
                case MeasFilterType.RootRaisedCosine:
                    measFilterType = "ROOT_RAISED_COSINE";
                    break;
                case MeasFilterType.Gaussian:
                    measFilterType = "GAUSSIAN";
                    break;
                case MeasFilterType.UserDefined:
                    measFilterType = "USER_DEFINED";
                    break;
                case MeasFilterType.LowPass:
                    measFilterType = "LOW_PASS";
                    break;
                case MeasFilterType.IS95BasePhaseCompensating:
                    measFilterType = "IS_95_BASE_EQ";
                    break;
                case MeasFilterType.Edge:
                    measFilterType = "EDGE";
                    break;
            }
            _macMeas.MeasFilterType = measFilterType;
            // User-defined measurement filter coefficients are sent whatever measurement filter
            // type is selected. Reference filter coefficients below are written only for two
            // cases.
            _macMeas.UserDefinedMeasFilterV = DDemodMeasUtils.GetClientMeasFilterCoef(DataDictionary);

            // This starting value is overwritten on every path. Unlisted reference filter values
            // reach the default label shared with Rectangular, which sends "RECT" and not
            // "RAISED_COSINE".
            string refFilterType = "RAISED_COSINE";
            switch ((RefFilterType)_refFilterType.Value)
            {
                case RefFilterType.Rectangular:
                default:
                    refFilterType = "RECT";
                    break;
                case RefFilterType.RaisedCosine:
                    refFilterType = "RAISED_COSINE";
                    break;
                case RefFilterType.RootRaisedCosine:
                    refFilterType = "ROOT_RAISED_COSINE";
                    break;
                case RefFilterType.Gaussian:
                    refFilterType = "GAUSSIAN";
                    break;
                case RefFilterType.UserDefined:
                    refFilterType = "USER_DEFINED";
                    // The client's coefficients are written only for the UserDefined case. With
                    // other types, UserDefinedRefFilterV keeps whatever the MAC object already
                    // held.
                    _macMeas.UserDefinedRefFilterV = DDemodMeasUtils.GetClientRefFilterCoef(DataDictionary);
                    break;
                case RefFilterType.IS95Baseband:
                    refFilterType = "IS_95_BASE";
                    break;
                case RefFilterType.Edge:
                    refFilterType = "EDGE";
                    break;
                case RefFilterType.HalfSine:
                    refFilterType = "HALF_SINE";
                    break;
                case RefFilterType.RectangularOneSymbolDuration:
                    refFilterType = "1REC";
                    break;
                case RefFilterType.RaisedCosineThreeSymbolDuration:
                    refFilterType = "3RC";
                    break;
                case RefFilterType.ShapedOffsetQpskTGIrig10604:
                    refFilterType = "SOQPSKTG_IRIG106_04";
                    break;
                case RefFilterType.RaisedCosineFourSymbolDuration:
                    refFilterType = "4SRC";
                    break;
                case RefFilterType.ApcoPhase2RaisedCosine:
                    refFilterType = "USER_DEFINED";
                    // The APCO phase 2 raised cosine is sent to the engine as "USER_DEFINED", with
                    // a fixed coefficient set from DDemodMeasUtils in place of client
                    // coefficients.
                    _macMeas.UserDefinedRefFilterV = DDemodMeasUtils.Apco25HdqpskRcFilterCoefs;
                    break;
            }
            _macMeas.RefFilterType = refFilterType;

            // The single Alpha field carries the Gaussian BT product when either filter is
            // Gaussian. Otherwise it carries the roll-off alpha, so only one of the two user
            // values reaches the engine.
            if (DDemodMeasUtils.IsGaussianMeasFilter((MeasFilterType)_measFilterType.Value) ||
                DDemodMeasUtils.IsGaussianRefFilter((RefFilterType)_refFilterType.Value))
            {
                _macMeas.Alpha = (float)_filterBt.Value;
            }
            else
            {
                _macMeas.Alpha = (float)_filterAlpha.Value;
            }
            _macMeas.ClockAdjustInSymbol = _clockAdjustInSymbol.Value;
            // The user value is in degrees and is converted to radians by dividing by 180 and
            // multiplying by π.
            _macMeas.IqRotationInRadians = _iqRotationInDegree.Value / 180 * Math.PI;
            // EVM is normalized to the RMS reference power only when ReferenceRms is selected; any
            // other choice sends false.
            _macMeas.IsEvmRefPowerAsRMS = (NormalizationReference)_evmNormalizationRef.Value == NormalizationReference.ReferenceRms;

            _macMeas.LowSNREnhancementFlag = _lowSnrEnhancement.Value;
            // The spectrum calculation is always requested, whatever the other settings.
            _macMeas.DoSpectrumCalculation = true;

            string fftWindowType = "HANNING";
            // Unlisted window types fall into the default label and send "HANNING", the same as
            // the starting value.
            switch ((FftWindowType)_fftWindowType.Value)
            {
                case FftWindowType.Uniform:
                    fftWindowType = "UNIFORM";
                    break;
                case FftWindowType.Gaussian:
                    fftWindowType = "GAUSSIAN";
                    break;
                case FftWindowType.FlatTop:
                    fftWindowType = "FLATTOP";
                    break;
                default:
                    fftWindowType = "HANNING";
                    break;
            }
            _macMeas.ErrorVectorSpectrumWindowType = fftWindowType;
            _macMeas.CompensateDroop = _compensateDroop.Value;
            _macMeas.CompensateIqOffset = _compensateIqOffset.Value;

            // This second switch on the same format sets the APSK ring geometry only. For every
            // other format the CustomApsk fields keep their earlier values.
            switch ((ModulationFormat)_modulationFormat.Value)
            {
                case ModulationFormat.Apsk16:
                   _macMeas.CustomApskNumRings = 2;
                   // Apsk16 uses two rings. The inner magnitude is fixed at 1 and the outer
                   // magnitude is the user ratio R2/R1. The rings start at phases π/4 and π/12 and
                   // hold 4 and 12 states, which add up to 16, matching the 4 bits set above.
                   _macMeas.CustomApskRelRingMagnitudesV = DDemodMeasUtils.GenerateApskRelMagArray(2, new float[]{ 1f, (float)_r2r1RatioApsk.Value});
                   _macMeas.CustomApskInitialPhasePerRingV = DDemodMeasUtils.GenerateApskInitPhasePerRingArray(2, new float[]{(float)(Math.PI/4), (float)(Math.PI/12)});
                   _macMeas.CustomApskNumStatesPerRingV = DDemodMeasUtils.GenerateApskRelMagArray(2, new float[] { 4, 12});                    
                   break;
                case ModulationFormat.Apsk32:
                    _macMeas.CustomApskNumRings = 3;
                    // Apsk32 adds a third ring scaled by R3/R1, with start phase π/8 and 16
                    // states. The rings hold 4 + 12 + 16 = 32 states, matching the 5 bits set
                    // earlier.
                    _macMeas.CustomApskRelRingMagnitudesV = DDemodMeasUtils.GenerateApskRelMagArray(3, new float[] { 1f, (float)_r2r1RatioApsk.Value, (float)_r3r1RatioApsk.Value});
                    _macMeas.CustomApskInitialPhasePerRingV = DDemodMeasUtils.GenerateApskInitPhasePerRingArray(3, new float[] { (float)(Math.PI / 4), (float)(Math.PI / 12), (float)(Math.PI / 8) });
                    _macMeas.CustomApskNumStatesPerRingV = DDemodMeasUtils.GenerateApskRelMagArray(3, new float[] { 4, 12, 16 });                    
                    break;
            }

            // The CPM fields are written only when the format string is "CPM" or "HCPM". The CPM
            // index is sent as an int alongside the auto-detect flag, and FM vector output is
            // turned on.
            if(modulationFormat == "HCPM" || modulationFormat == "CPM")
            {
                _macMeas.AutoDetectCpmHIndices = _cpmIndexAuto.Value;
                _macMeas.CpmHIndices = (int)_cpmIndex.Value;
                _macMeas.IsOutputFMVectors = true;
            }

            // The ASK encoding and reference modulation depth are written only for the ASK family.
            // Unlisted encodings fall into the default label and send "NONE".
            if (modulationFormat == "ASK")
            {
                switch ((AskEncodeType)_askEncodeType.Value)
                {
                    case AskEncodeType.None:
                    default:
                        _macMeas.ASKEncoding = "NONE";
                        break;
                    case AskEncodeType.Manchester:
                        _macMeas.ASKEncoding = "MANCHESTER";
                        break;
                    case AskEncodeType.Fm0:
                        _macMeas.ASKEncoding = "FM0";
                        break;
                    case AskEncodeType.Pie:
                        _macMeas.ASKEncoding = "PIE";
                        break;
                    case AskEncodeType.Miller2:
                        _macMeas.ASKEncoding = "MILLER2";
                        break;
                    case AskEncodeType.Miller4:
                        _macMeas.ASKEncoding = "MILLER4";
                        break;
                    case AskEncodeType.Miller8:
                        _macMeas.ASKEncoding = "MILLER8";
                        break;
                }
                _macMeas.RefAskModulationDepth = (float)_askModDepthRef.Value;
            }
            
            // FSK reference deviation is configured by the helper on every call, without a format
            // check at this point.
            DDemodMeasUtils.ConfigFskReferenceDeviation(_macMeas, DataDictionary);


            _macMeas.SyncSearchSymbolOffset = _syncSearchOffset.Value;
            // ZigBee mode takes its sync word bits from the client sync pattern helper. All other
            // modes use GetSyncPatternWordBits.
            _macMeas.SyncWordBitV = CurrentMeasMode == MeasMode.ZigBee ? DDemodMeasUtils.GetClientSyncPatternWordBits(DataDictionary) : DDemodMeasUtils.GetSyncPatternWordBits(DataDictionary);


            // This call has to come after the format switch, because codeWordLength from that
            // switch sets how many bits each constellation state gets.
            DoCodeWordBitsMapping(_macMeas, codeWordLength);

            // The equalizer state, length in symbols, adaptation constant, hold and reset flags
            // are passed through directly.
            _macMeas.EqualizerOnOff = _eqFilterState.Value;
            _macMeas.EqualizerLengthInSymbol = _eqFilterLength.Value;
            _macMeas.EqualizerAdaptationConstant = (float)_eqFilterConvergence.Value;
            _macMeas.EqualizerHoldOnOff = _eqFilterHoldState.Value;
            _macMeas.EqualizerReset = _eqFilterReset.Value;

            // Extra decode parameters are written only in ZigBee mode.
            if (CurrentMeasMode == MeasMode.ZigBee) DDemodMeasUtils.ConfigMacDecodeParameters(_macMeas, DataDictionary);
            // External gain is sent as negative attenuation. For example, an external gain of 10
            // is written as ExternalAtten -10.
            _macMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(_dataDictionary, false);

            // Trigger settings use the held peak power. The setup assistant runs only after every
            // parameter above has been written.
            TriggerUtils.SetMacParameters(_macMeas, DataDictionary, _peakPowerHolder.Value);
            _setupAssistant.Run();
            _macMeas.DataSource = GetDataSourceTypeValue((DataSourceSoapp)_dataSource.Value);

            // For the Memory source, the capture buffer and IQ data table are attached only when
            // the parent application implements IIQCaptureApplication and the validity flag exists
            // and is true. Otherwise CaptureBuffer is left as it was.
            if ((DataSourceSoapp)_dataSource.Value == DataSourceSoapp.Memory)
            {
                IIQCaptureApplication IIQMeasCap = ParentApplication as IIQCaptureApplication;
                if (IIQMeasCap != null && _isCaptureBufferValid != null && _isCaptureBufferValid.Value)
                {
                    _macMeas.CaptureBuffer = IIQMeasCap.CaptureBuffer;
                    _macMeas.SaveCaptureResults(IIQMeasCap.IQDataTable);
                }
            }
            #endregion


            // IF gain on sends 10 and off sends 0.
            _macMeas.IFGain = _ifGain.Value ? 10 : 0;

            // Both BBIQ range parameters are read by name and cast directly to BbiqGainRange, so
            // their enum values must line up with that type.
            var iRangeParam = DataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
            var qRangeParam = DataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");
            _macMeas.BbiqIRange = (BbiqGainRange)iRangeParam.Value;
            _macMeas.BbiqQRange = (BbiqGainRange)qRangeParam.Value;

        }

        /// <summary>
        /// Do Code Word Bit Mapping and pass to the engine
        /// </summary>
        /// <param name="macMeas">The MAC measurement.</param>
        protected virtual void DoCodeWordBitsMapping(DigitalDemod macMeas, int codeWordLength)
        {
            // The client code-word flag and the bit order are passed straight to the engine.
            macMeas.IsUseClientCodeWords = _useClientCodeWords.Value;
            macMeas.IsLeastSignificantBitFirst = _isLeastSignificantBitFirst.Value;
            
            // The same LSB-first value that sets the engine flag also orders the bits the helper
            // builds from _stateDefs for the given format and codeWordLength.
            macMeas.StateCodeWordBitV = DDemodMeasUtils.GetStateBits((ModulationFormat)_modulationFormat.Value, codeWordLength, _stateDefs, _isLeastSignificantBitFirst.Value);
        }

        /// <summary>
        /// Get acquisition time. Auto setting procedure for IQAcqTime.
        /// </summary>
        /// <returns>Acquisition time(double)</returns>
        private double GetAcquisitionTime()
        {
            double freqRatio = 1;
            double acqTime = 0.0;
            // When either search is enabled, the acquisition time is the burst search length.
            // Otherwise it is the interval divided by the symbol rate. For example, 1000 symbols
            // at 1e6 symbols/s give 1e-3 s.
            if (_burstSearchState.Value || _syncSearchState.Value)
            {
                freqRatio = 1.0;
                acqTime = _burstSearchLength.Value * freqRatio;
            }
            else
            {
                acqTime = (_measInterval.Value) * (1 / _symbolRate.Value);
                acqTime *= freqRatio;
            }
            return acqTime;
        }


        private MAC.CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
        {
            // Only Acquisition maps to an acquisition source. Every other UI value, Memory
            // included, maps to Playback.
            if (dataSourceUi == DataSourceSoapp.Acquisition)
            {
                return DataSourceType.Acquisition;
            }
            else
            {
                return DataSourceType.Playback;
            }
        }

        /// <summary>
        /// handle the OnReady event
        /// </summary>
        protected override void OnReady()
        {
            // Averaged results are cleared only when averaging is on, the mode is RepeatAverage
            // and the counter is still zero, which is the point before the first average of a
            // sequence.
            if (_averageState.Value &&
                _averageMode.Value == Keysight.SA.Data.ExpRepeatParameter.ExpRepeat.RepeatAverage &&
                _averageCounter.Value == 0)
            {
                // clear averaged results
                ClearAveragedResults();
            }
        }

        /// <summary>
        /// clear results       
        /// </summary>
        private void ClearAveragedResults()
        {
            // The transmit power in watts is the only result this method resets.
            _resTxPowerInWatt.Value = 0;
        }

        /// <summary>
        /// handle the OnAcquisition event
        /// </summary>
        protected override void OnAcquisition()
        {
            // Execute uses whatever SetupMacParameters last wrote into _macMeas, because this
            // handler does not call the setup itself.
            _macMeas.Execute();
        }
    }

}
