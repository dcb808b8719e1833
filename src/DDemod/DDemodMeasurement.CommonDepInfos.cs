#define DDEMOD_TEST_FW_TST
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


using BriroDor.Data;
using BriroDor.Application;
using BriroDor.Graph;
using BriroDor.Instrument;
using BriroDor.Measurements;
using BriroDor.Utils;

using Common.DR;

using Keysight.SA.Application;
using Keysight.SA.Data;

using BriroDor;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.Common;
using BriroDor.PlatformDatabase;
using Agilent.SAPhysics;




#if (!WORKSHOP)

using Keysight.SA.Controls;
#endif

using Keysight.Ccl.Api.UI.Scpi;

#if (!WORKSHOP)
#endif //WORKSHOP
#endregion

#region Using directives for loading test fw register file
#if ((FWTESTBUILD) || DDEMOD_TEST_FW_TST)
using System.Linq;

using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using BriroDor.Measurements.VSA;
#endif
#endregion

namespace BriroDor.Measurements.DDemod
{
    #region DDEMOD MEASUREMENT
    public partial class DDemodMeasurement : MeasurementBase, IIQCaptureMeasurement, IDDemodMeasInfoProvider, IDDemodMarkerHandler
    {
        protected virtual void AddCommonDepInfos()
        {
            #region Add Measurement Specific Dependencies
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, false, true, true);
            FrequencyParameter dummyRange = new FrequencyParameter();
            dummyRange.Key = "dummySpan";
            dummyRange.SaveRecallType = SaveRecallType.None;
            DependencyResolver.Add(new CenterFreqIqMeasDepInfo(_centerFreq, _centerFreqStep, dummyRange));
            if (IoUtils.IsIfioAsRfio)
            {
                CenterFrequencyRestrictDepFactory.AddCfRelatedDependInfo(_dependencyResolver, DataDictionary);
            }
            DependencyResolver.Add(new CenterFreqStepDepInfo(DataDictionary));
            DependencyResolver.Add(new CFStepAutoDepInfo(DataDictionary));
            DependencyResolver.Add(new CurrentCFMinMaxDepInfo(DataDictionary));
            DependencyResolver.Add(new EXMCFMinMaxDepInfo(DataDictionary));
            DependencyResolver.Add(new InfoBandwidthDepInfo(DataDictionary, _infoBw));
            DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            DependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, DependencyResolver);
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this);
            if (IoUtils.AutoFeGainAvailable())
            {
                DependencyResolver.Add(new RangeDepInfoForFeGain(DataDictionary));
            }
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
            }
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver,
                                               DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"),
                                               DataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth"),
                                               DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                                               new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBandwidthDepInfo), typeof(InternalPreampOnOffDepInfo) },
                                               new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBandwidthDepInfo), typeof(ElecAttenOnDepInfo) }, null);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver,
                                               DataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth"));
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, _infoBw, new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBandwidthDepInfo) }));
            Type[] bandSwitchBypassDepTypes = new Type[] { 
                                                typeof(InternalPreampOnOffDepInfo), 
                                                typeof(InternalPreampBandDepInfo), 
                                                typeof(CenterFreqIqMeasDepInfo),
                                                typeof(InfoBandwidthDepInfo)};
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, bandSwitchBypassDepTypes));
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>("View"), "ScpiViewSwitchDepInfo"));
            Dictionary<Enum, string> viewNameTable = new Dictionary<Enum, string>();
            viewNameTable.Add(DDemodView.Normal, "Normal");
            viewNameTable.Add(DDemodView.DemodTrace, "Demod Traces");
            viewNameTable.Add(DDemodView.DemodError, "Demod Error");
            viewNameTable.Add(DDemodView.Decode, "Decode");
            viewNameTable.Add(DDemodView.NumericResults, "Result Summary");
            DependencyResolver.Add(new DDemodWpfViewSwitchDepInfo(_dataDictionary, new string[] { "ScpiViewSwitchDepInfo" }) { Measinfo = MeasurementInfo, ViewSwitchDataKey = "View", ViewNameTable = viewNameTable });
            
            DependencyResolver.Add(new WindowTraceDataDepInfo(DataDictionary));
            DependencyResolver.Add(new WindowTraceFormatDepInfo(DataDictionary));

            // The amplitude correction depends on the dependency resolver for this measurement, so we can't add
            //  the amplitude correction depinfos until after the dependency resolver exists
            AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, DependencyResolver);

            DependencyResolver.Add(new IfGainAutoManDepInfo(_ifGainAuto));
            DependencyResolver.Add(new IfGainStateDepInfo(_ifGain, _ifGainAuto, DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"),
               DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"), DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"),
               DataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth")));

            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Center Frequency", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "InfoBandwidth", false));

            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Average State", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Average Number", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Average Mode", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Phase Noise Opt", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "SymbolRate", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "MeasInterval", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "FilterAlpha", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "FilterBT", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BurstSearchState", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BurstSearchThreshold", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "MaxBurstLengthInSymbol", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "SyncSearchOffset", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "EqualizerState", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "EqualizerLength", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "EqualizerHoldState", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "EqualizerConvergence", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ClockAdjustInSymbol", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "GainImbQuadSkewCouple", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "IqRotation", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "IqNormalizeState", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "LowSNRFlag", false));            
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "FftWindowType", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "FskDeviationRefAuto", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "FskDeviationRef", false));

            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "DecodeState", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "SpreadCodeType", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "DataRateType", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "TxPowerAvgLimit", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "RmsEvmAvgLimit", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "FreqErrorTestUnit", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ClockErrorTestUnit", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "RmsFreqErrorAvgLimitInHz", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "RmsFreqErrorAvgLimitInPpm", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "RmsClockErrorAvgLimitInHz", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "RmsClockErrorAvgLimitInPpm", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "CpmIndexAuto", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "CpmIndex", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "R2R1Ratio", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "R3R1Ratio", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "UseClientCodeWords", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "SyncPattern", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AntiAliasingFilterState", false));

            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "IsCompensateIqOffset", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "IsCompensateDroop", false));

            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ResDemodCenterFreq", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "EvmNormalizationReference", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "SpectrumInversionType", false));
            DependencyResolver.Add(new ModulationFormatDepInfo(DataDictionary, CurrentMeasMode));
            SymbolRateDepInfo symbolDep = new SymbolRateDepInfo(DataDictionary);
            DependencyResolver.Add(symbolDep);
            MeasIntervalDepInfo measDepInfo = new MeasIntervalDepInfo(DataDictionary);
            DependencyResolver.Add(measDepInfo);
            PointsPerSymbolDepInfo ppsDepInfo = new PointsPerSymbolDepInfo(DataDictionary);
            DependencyResolver.Add(ppsDepInfo);
            DependencyResolver.Add(new DemodBandwidthDepInfo(DataDictionary));
            DependencyResolver.Add(new BurstSearchLengthDepInfo(DataDictionary));
            DependencyResolver.Add(new MinBurstLengthDepInfo(DataDictionary));
            DependencyResolver.Add(new MeasFilterTypeDepInfo(DataDictionary));
            DependencyResolver.Add(new RefFilterTypeDepInfo(DataDictionary));
            DependencyResolver.Add(new SyncSearchStateDepInfo(DataDictionary));
            DependencyResolver.Add(new MeasIntervalTimeDepInfo(DataDictionary));
            DependencyResolver.Add(new ConstlnNormalizeTypeDepInfo(DataDictionary));
            DependencyResolver.Add(new IfFilterBandwidthDepInfo(DataDictionary, _ifFilterBw));
            DependencyResolver.Add(new IfFilterStateDepInfo(DataDictionary, _ifFilterState));
            DependencyResolver.Add(new YRefValueDepInfo(DataDictionary));
            DependencyResolver.Add(new YPerDivDepInfo(DataDictionary));
            DependencyResolver.Add(new YRefPosDepInfo(DataDictionary));

            DependencyResolver.Add(new YScaleRefValueRfEnvDepInfo(DataDictionary, "YScaleRefIqRawEnvelope", "YScaleRefPosIqRawEnvelope", "YScaleAutoIqRawEnvelope"));
            DependencyResolver.Add(new YScaleDivRfEnvDepInfo(DataDictionary, "YScaleDivIqRawEnvelope", "YScaleAutoIqRawEnvelope"));
            DependencyResolver.Add(new YScaleRefPosRfEnvDepInfo(DataDictionary, "YScaleRefPosIqRawEnvelope"));

            DependencyResolver.Add(new YScaleRefValueSearchTimeDepInfo(DataDictionary, "YScaleRefIqSearchTimeEnvelope", "YScaleRefPosIqSearchTimeEnvelope", "YScaleAutoIqSearchTimeEnvelope"));
            DependencyResolver.Add(new YScaleDivSearchTimeDepInfo(DataDictionary, "YScaleDivIqSearchTimeEnvelope", "YScaleAutoIqSearchTimeEnvelope"));
            DependencyResolver.Add(new YScaleRefPosSearchTimeDepInfo(DataDictionary, "YScaleRefPosIqSearchTimeEnvelope"));

            DependencyResolver.Add(new YScaleRefValueTimeDepInfo(DataDictionary, "YScaleRefIqTimeEnvelope", "YScaleRefPosIqTimeEnvelope", "YScaleAutoIqTimeEnvelope"));
            DependencyResolver.Add(new YScaleDivTimeDepInfo(DataDictionary, "YScaleDivIqTimeEnvelope", "YScaleAutoIqTimeEnvelope"));
            DependencyResolver.Add(new YScaleRefPosTimeDepInfo(DataDictionary, "YScaleRefPosIqTimeEnvelope"));

            DependencyResolver.Add(new YScaleRefValueIqMeasConstlnDepInfo(DataDictionary, "YScaleRefIqMeasConstln", "YScaleRefPosIqMeasConstln", "YScaleAutoIqMeasConstln"));
            DependencyResolver.Add(new YScaleDivIqMeasConstlnDepInfo(DataDictionary, "YScaleDivIqMeasConstln", "YScaleAutoIqMeasConstln"));
            DependencyResolver.Add(new YScaleRefPosIqMeasConstlnDepInfo(DataDictionary, "YScaleRefPosIqMeasConstln"));

            DependencyResolver.Add(new YScaleRefValueIqRefConstlnDepInfo(DataDictionary, "YScaleRefIqRefConstln", "YScaleRefPosIqRefConstln", "YScaleAutoIqRefConstln"));
            DependencyResolver.Add(new YScaleDivIqRefConstlnDepInfo(DataDictionary, "YScaleDivIqRefConstln", "YScaleAutoIqRefConstln"));
            DependencyResolver.Add(new YScaleRefPosIqRefConstlnDepInfo(DataDictionary, "YScaleRefPosIqRefConstln"));

            DependencyResolver.Add(new YScaleRefValueIqMeasTimeDepInfo(DataDictionary, "YScaleRefIqMeasTime", "YScaleRefPosIqMeasTime", "YScaleAutoIqMeasTime"));
            DependencyResolver.Add(new YScaleDivIqMeasTimeDepInfo(DataDictionary, "YScaleDivIqMeasTime", "YScaleAutoIqMeasTime"));
            DependencyResolver.Add(new YScaleRefPosIqMeasTimeDepInfo(DataDictionary, "YScaleRefPosIqMeasTime"));

            DependencyResolver.Add(new YScaleRefValueIqRefTimeDepInfo(DataDictionary, "YScaleRefIqRefTime", "YScaleRefPosIqRefTime", "YScaleAutoIqRefTime"));
            DependencyResolver.Add(new YScaleDivIqRefTimeDepInfo(DataDictionary, "YScaleDivIqRefTime", "YScaleAutoIqRefTime"));
            DependencyResolver.Add(new YScaleRefPosIqRefTimeDepInfo(DataDictionary, "YScaleRefPosIqRefTime"));

            DependencyResolver.Add(new YScaleRefValueEyeDiagramDepInfo(DataDictionary, "YScaleRefEyeDiagram", "YScaleRefPosEyeDiagram", "YScaleAutoEyeDiagram"));
            DependencyResolver.Add(new YScaleDivEyeDiagramDepInfo(DataDictionary, "YScaleDivEyeDiagram", "YScaleAutoEyeDiagram"));
            DependencyResolver.Add(new YScaleRefPosEyeDiagramDepInfo(DataDictionary, "YScaleRefPosEyeDiagram"));

            DependencyResolver.Add(new YScaleRefValueMagErrDepInfo(DataDictionary, "YScaleRefMag", "YScaleRefPosMag", "YScaleAutoMag"));
            DependencyResolver.Add(new YScaleDivMagErrDepInfo(DataDictionary, "YScaleDivMag", "YScaleAutoMag"));
            DependencyResolver.Add(new YScaleRefPosMagErrDepInfo(DataDictionary, "YScaleRefPosMag"));

            DependencyResolver.Add(new YScaleRefValuePhaseErrDepInfo(DataDictionary, "YScaleRefPhase", "YScaleRefPosPhase", "YScaleAutoPhase"));
            DependencyResolver.Add(new YScaleDivPhaseErrDepInfo(DataDictionary, "YScaleDivPhase", "YScaleAutoPhase"));
            DependencyResolver.Add(new YScaleRefPosPhaseErrDepInfo(DataDictionary, "YScaleRefPosPhase"));

            DependencyResolver.Add(new YScaleRefValueEvmTimeDepInfo(DataDictionary, "YScaleRefEvm", "YScaleRefPosEvm", "YScaleAutoEvm"));
            DependencyResolver.Add(new YScaleDivEvmTimeDepInfo(DataDictionary, "YScaleDivEvm", "YScaleAutoEvm"));
            DependencyResolver.Add(new YScaleRefPosEvmTimeDepInfo(DataDictionary, "YScaleRefPosEvm"));

            DependencyResolver.Add(new YScaleRefValueRfSpecDepInfo(DataDictionary, "YScaleRefInstSpectrum", "YScaleRefPosInstSpectrum", "YScaleAutoInstSpectrum"));
            DependencyResolver.Add(new YScaleDivRfSpecDepInfo(DataDictionary, "YScaleDivInstSpectrum", "YScaleAutoInstSpectrum"));
            DependencyResolver.Add(new YScaleRefPosRfSpecDepInfo(DataDictionary, "YScaleRefPosInstSpectrum"));

            DependencyResolver.Add(new YScaleRefValueIqMeasSpecDepInfo(DataDictionary, "YScaleRefIqMeasSpectrum", "YScaleRefPosIqMeasSpectrum", "YScaleAutoIqMeasSpectrum"));
            DependencyResolver.Add(new YScaleDivIqMeasSpecDepInfo(DataDictionary, "YScaleDivIqMeasSpectrum", "YScaleAutoIqMeasSpectrum"));
            DependencyResolver.Add(new YScaleRefPosIqMeasSpecDepInfo(DataDictionary, "YScaleRefPosIqMeasSpectrum"));

            DependencyResolver.Add(new YScaleRefValueIqRefSpecDepInfo(DataDictionary, "YScaleRefIqRefSpectrum", "YScaleRefPosIqRefSpectrum", "YScaleAutoIqRefSpectrum"));
            DependencyResolver.Add(new YScaleDivIqRefSpecDepInfo(DataDictionary, "YScaleDivIqRefSpectrum", "YScaleAutoIqRefSpectrum"));
            DependencyResolver.Add(new YScaleRefPosIqRefSpecDepInfo(DataDictionary, "YScaleRefPosIqRefSpectrum"));

            DependencyResolver.Add(new YScaleRefValueEvmSpecDepInfo(DataDictionary, "YScaleRefEvmSpectrum", "YScaleRefPosEvmSpectrum", "YScaleAutoEvmSpectrum"));
            DependencyResolver.Add(new YScaleDivEvmSpecDepInfo(DataDictionary, "YScaleDivEvmSpectrum", "YScaleAutoEvmSpectrum"));
            DependencyResolver.Add(new YScaleRefPosEvmSpecDepInfo(DataDictionary, "YScaleRefPosEvmSpectrum"));

            DependencyResolver.Add(new YScaleRefValueAmptdVsFreqDepInfo(DataDictionary, "YScaleRefAmptdVsFreq", "YScaleRefPosAmptdVsFreq", "YScaleAutoAmptdVsFreq"));
            DependencyResolver.Add(new YScaleDivAmptdVsFreqDepInfo(DataDictionary, "YScaleDivAmptdVsFreq", "YScaleAutoAmptdVsFreq"));
            DependencyResolver.Add(new YScaleRefPosAmptdVsFreqDepInfo(DataDictionary, "YScaleRefPosAmptdVsFreq"));

            DependencyResolver.Add(new YScaleRefValuePhaseVsFreqDepInfo(DataDictionary, "YScaleRefPhaseVsFreq", "YScaleRefPosPhaseVsFreq", "YScaleAutoPhaseVsFreq"));
            DependencyResolver.Add(new YScaleDivPhaseVsFreqDepInfo(DataDictionary, "YScaleDivPhaseVsFreq", "YScaleAutoPhaseVsFreq"));
            DependencyResolver.Add(new YScaleRefPosPhaseVsFreqDepInfo(DataDictionary, "YScaleRefPosPhaseVsFreq"));

            DependencyResolver.Add(new YScaleRefValueGdVsFreqDepInfo(DataDictionary, "YScaleRefGroupDelayVsFreq", "YScaleRefPosGroupDelayVsFreq", "YScaleAutoGroupDelayVsFreq"));
            DependencyResolver.Add(new YScaleDivGdVsFreqDepInfo(DataDictionary, "YScaleDivGroupDelayVsFreq", "YScaleAutoGroupDelayVsFreq"));
            DependencyResolver.Add(new YScaleRefPosGdVsFreqDepInfo(DataDictionary, "YScaleRefPosGroupDelayVsFreq"));

            DependencyResolver.Add(new YScaleRefValueEqImpulseDepInfo(DataDictionary, "YScaleRefEqImpulse", "YScaleRefPosEqImpulse", "YScaleAutoEqImpulse"));
            DependencyResolver.Add(new YScaleDivEqImpulseDepInfo(DataDictionary, "YScaleDivEqImpulse", "YScaleAutoEqImpulse"));
            DependencyResolver.Add(new YScaleRefPosEqImpulseDepInfo(DataDictionary, "YScaleRefPosEqImpulse"));

            DependencyResolver.Add(new XRefValueDepInfo(DataDictionary));
            DependencyResolver.Add(new XWidthDepInfo(DataDictionary));
            DependencyResolver.Add(new XRefPosDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleAutoDepInfo(DataDictionary));

            DependencyResolver.Add(new RawMainTimeTraceLengthDepInfo(DataDictionary, "ResRfEnvelopeTraceLength"));
            DependencyResolver.Add(new RawMainTimeTraceOffsetDepInfo(DataDictionary, "ResRfEnvelopeTraceOffset"));

            DependencyResolver.Add(new XScaleAutoRfEnvDepInfo(DataDictionary, "XScaleAutoIqRawEnvelope", "XScaleRefIqRawEnvelope", "XScaleWidthIqRawEnvelope"));
            DependencyResolver.Add(new XScaleRefValueRfEnvDepInfo(DataDictionary, "XScaleRefIqRawEnvelope", "XScaleRefPosIqRawEnvelope", "XScaleAutoIqRawEnvelope", XScaleTimeUnit.Second));
            DependencyResolver.Add(new XScaleWidthRfEnvDepInfo(DataDictionary, "XScaleWidthIqRawEnvelope", "XScaleAutoIqRawEnvelope", XScaleTimeUnit.Second));
            DependencyResolver.Add(new XScaleRefPosRfEnvDepInfo(DataDictionary, "XScaleRefPosIqRawEnvelope"));

            DependencyResolver.Add(new SearchTimeTraceLengthDepInfo(DataDictionary, "ResSearchTimeTraceLength"));
            DependencyResolver.Add(new SearchTimeTraceOffsetDepInfo(DataDictionary, "ResSearchTimeTraceOffset"));

            DependencyResolver.Add(new XScaleAutoSearchTimeDepInfo(DataDictionary, "XScaleAutoIqSearchTimeEnvelope", "XScaleRefIqSearchTimeEnvelope", "XScaleWidthIqSearchTimeEnvelope"));
            DependencyResolver.Add(new XScaleRefValueSearchTimeDepInfo(DataDictionary, "XScaleRefIqSearchTimeEnvelope", "XScaleRefPosIqSearchTimeEnvelope", "XScaleAutoIqSearchTimeEnvelope", XScaleTimeUnit.Second));
            DependencyResolver.Add(new XScaleWidthSearchTimeDepInfo(DataDictionary, "XScaleWidthIqSearchTimeEnvelope", "XScaleAutoIqSearchTimeEnvelope", XScaleTimeUnit.Second));
            DependencyResolver.Add(new XScaleRefPosSearchTimeDepInfo(DataDictionary, "XScaleRefPosIqSearchTimeEnvelope"));

            DependencyResolver.Add(new TimeTraceLengthDepInfo(DataDictionary, "ResTimeTraceLength"));
            DependencyResolver.Add(new TimeTraceOffsetDepInfo(DataDictionary, "ResTimeTraceOffset"));

            DependencyResolver.Add(new XScaleAutoTimeDepInfo(DataDictionary, "XScaleAutoIqTimeEnvelope", "XScaleRefIqTimeEnvelope", "XScaleWidthIqTimeEnvelope"));
            DependencyResolver.Add(new XScaleRefValueTimeDepInfo(DataDictionary, "XScaleRefIqTimeEnvelope", "XScaleRefPosIqTimeEnvelope", "XScaleAutoIqTimeEnvelope", XScaleTimeUnit.Second));
            DependencyResolver.Add(new XScaleWidthTimeDepInfo(DataDictionary, "XScaleWidthIqTimeEnvelope", "XScaleAutoIqTimeEnvelope", XScaleTimeUnit.Second));
            DependencyResolver.Add(new XScaleRefPosTimeDepInfo(DataDictionary, "XScaleRefPosIqTimeEnvelope"));

            DependencyResolver.Add(new XScaleAutoIqMeasConstlnDepInfo(DataDictionary, "XScaleAutoIqMeasConstln", "XScaleRefIqMeasConstln", "XScaleWidthIqMeasConstln"));
            DependencyResolver.Add(new XScaleRefValueIqMeasConstlnDepInfo(DataDictionary, "XScaleRefIqMeasConstln", "XScaleRefPosIqMeasConstln", "XScaleAutoIqMeasConstln", XScaleTimeUnit.Symbol));
            DependencyResolver.Add(new XScaleWidthIqMeasConstlnDepInfo(DataDictionary, "XScaleWidthIqMeasConstln", "XScaleAutoIqMeasConstln", XScaleTimeUnit.Symbol));
            DependencyResolver.Add(new XScaleRefPosIqMeasConstlnDepInfo(DataDictionary, "XScaleRefPosIqMeasConstln"));

            DependencyResolver.Add(new XScaleAutoIqRefConstlnDepInfo(DataDictionary, "XScaleAutoIqRefConstln", "XScaleRefIqRefConstln", "XScaleWidthIqRefConstln"));
            DependencyResolver.Add(new XScaleRefValueIqRefConstlnDepInfo(DataDictionary, "XScaleRefIqRefConstln", "XScaleRefPosIqRefConstln", "XScaleAutoIqRefConstln", XScaleTimeUnit.Symbol));
            DependencyResolver.Add(new XScaleWidthIqRefConstlnDepInfo(DataDictionary, "XScaleWidthIqRefConstln", "XScaleAutoIqRefConstln", XScaleTimeUnit.Symbol));
            DependencyResolver.Add(new XScaleRefPosIqRefConstlnDepInfo(DataDictionary, "XScaleRefPosIqRefConstln"));

            DependencyResolver.Add(new XScaleUnitIqMeasTimeDepInfo(DataDictionary, "XScaleTimeUnitIqMeasTime", "XScaleRefIqMeasTime", "XScaleWidthIqMeasTime"));
            DependencyResolver.Add(new XScaleAutoIqMeasTimeDepInfo(DataDictionary, "XScaleAutoIqMeasTime", "XScaleRefIqMeasTime", "XScaleWidthIqMeasTime"));
            DependencyResolver.Add(new XScaleRefValueIqMeasTimeDepInfo(DataDictionary, "XScaleRefIqMeasTime", "XScaleRefPosIqMeasTime", "XScaleAutoIqMeasTime", "XScaleTimeUnitIqMeasTime"));
            DependencyResolver.Add(new XScaleWidthIqMeasTimeDepInfo(DataDictionary, "XScaleWidthIqMeasTime", "XScaleAutoIqMeasTime", "XScaleTimeUnitIqMeasTime"));
            DependencyResolver.Add(new XScaleRefPosIqMeasTimeDepInfo(DataDictionary, "XScaleRefPosIqMeasTime"));

            DependencyResolver.Add(new XScaleUnitIqRefTimeDepInfo(DataDictionary, "XScaleTimeUnitIqRefTime", "XScaleRefIqRefTime", "XScaleWidthIqRefTime"));
            DependencyResolver.Add(new XScaleAutoIqRefTimeDepInfo(DataDictionary, "XScaleAutoIqRefTime", "XScaleRefIqRefTime", "XScaleWidthIqRefTime"));
            DependencyResolver.Add(new XScaleRefValueIqRefTimeDepInfo(DataDictionary, "XScaleRefIqRefTime", "XScaleRefPosIqRefTime", "XScaleAutoIqRefTime", "XScaleTimeUnitIqRefTime"));
            DependencyResolver.Add(new XScaleWidthIqRefTimeDepInfo(DataDictionary, "XScaleWidthIqRefTime", "XScaleAutoIqRefTime", "XScaleTimeUnitIqRefTime"));
            DependencyResolver.Add(new XScaleRefPosIqRefTimeDepInfo(DataDictionary, "XScaleRefPosIqRefTime"));

            DependencyResolver.Add(new XScaleAutoIqMeasEyeDiagramDepInfo(DataDictionary, "XScaleAutoEyeDiagram", "XScaleRefEyeDiagram", "EyeTraceInterval"));
            DependencyResolver.Add(new XScaleRefValueIqMeasEyeDiagramDepInfo(DataDictionary, "XScaleRefEyeDiagram", "XScaleRefPosEyeDiagram", "XScaleAutoEyeDiagram", XScaleTimeUnit.Symbol));
            DependencyResolver.Add(new XScaleWidthIqMeasEyeDiagramDepInfo(DataDictionary, "EyeTraceInterval", "XScaleAutoEyeDiagram", XScaleTimeUnit.Symbol));
            DependencyResolver.Add(new XScaleRefPosIqMeasEyeDiagramDepInfo(DataDictionary, "XScaleRefPosEyeDiagram"));

            DependencyResolver.Add(new XScaleUnitMagErrDepInfo(DataDictionary, "XScaleTimeUnitMag", "XScaleRefMagErr", "XScaleWidthMagErr"));
            DependencyResolver.Add(new XScaleAutoMagErrDepInfo(DataDictionary, "XScaleAutoMagErr", "XScaleRefMagErr", "XScaleWidthMagErr"));
            DependencyResolver.Add(new XScaleRefValueMagErrDepInfo(DataDictionary, "XScaleRefMagErr", "XScaleRefPosMagErr", "XScaleAutoMagErr", "XScaleTimeUnitMag"));
            DependencyResolver.Add(new XScaleWidthMagErrDepInfo(DataDictionary, "XScaleWidthMagErr", "XScaleAutoMagErr", "XScaleTimeUnitMag"));
            DependencyResolver.Add(new XScaleRefPosMagErrDepInfo(DataDictionary, "XScaleRefPosMagErr"));

            DependencyResolver.Add(new XScaleUnitPhaseErrDepInfo(DataDictionary, "XScaleTimeUnitPhase", "XScaleRefPhaseErr", "XScaleWidthPhaseErr"));
            DependencyResolver.Add(new XScaleAutoPhaseErrDepInfo(DataDictionary, "XScaleAutoPhaseErr", "XScaleRefPhaseErr", "XScaleWidthPhaseErr"));
            DependencyResolver.Add(new XScaleRefValuePhaseErrDepInfo(DataDictionary, "XScaleRefPhaseErr", "XScaleRefPosPhaseErr", "XScaleAutoPhaseErr", "XScaleTimeUnitPhase"));
            DependencyResolver.Add(new XScaleWidthPhaseErrDepInfo(DataDictionary, "XScaleWidthPhaseErr", "XScaleAutoPhaseErr", "XScaleTimeUnitPhase"));
            DependencyResolver.Add(new XScaleRefPosPhaseErrDepInfo(DataDictionary, "XScaleRefPosPhaseErr"));

            DependencyResolver.Add(new XScaleUnitEvmTimeDepInfo(DataDictionary, "XScaleTimeUnitEvm", "XScaleRefEvm", "XScaleWidthEvm"));
            DependencyResolver.Add(new XScaleAutoEvmTimeDepInfo(DataDictionary, "XScaleAutoEvm", "XScaleRefEvm", "XScaleWidthEvm"));
            DependencyResolver.Add(new XScaleRefValueEvmTimeDepInfo(DataDictionary, "XScaleRefEvm", "XScaleRefPosEvm", "XScaleAutoEvm", "XScaleTimeUnitEvm"));
            DependencyResolver.Add(new XScaleWidthEvmTimeDepInfo(DataDictionary, "XScaleWidthEvm", "XScaleAutoEvm", "XScaleTimeUnitEvm"));
            DependencyResolver.Add(new XScaleRefPosEvmTimeDepInfo(DataDictionary, "XScaleRefPosEvm"));

            DependencyResolver.Add(new XScaleAutoRfSpecDepInfo(DataDictionary, "XScaleAutoInstSpectrum", "XScaleRefInstSpectrum", "XScaleWidthInstSpectrum", "Center Frequency", "InfoBandwidth"));
            DependencyResolver.Add(new XScaleRefValueRfSpecDepInfo(DataDictionary, "XScaleRefInstSpectrum", "XScaleRefPosInstSpectrum", "XScaleAutoInstSpectrum", "Center Frequency", "InfoBandwidth"));
            DependencyResolver.Add(new XScaleWidthRfSpecDepInfo(DataDictionary, "XScaleWidthInstSpectrum", "XScaleAutoInstSpectrum", "Center Frequency", "InfoBandwidth"));
            DependencyResolver.Add(new XScaleRefPosRfSpecDepInfo(DataDictionary, "XScaleRefPosInstSpectrum"));

            DependencyResolver.Add(new XScaleAutoIqMeasSpecDepInfo(DataDictionary, "XScaleAutoIqMeasSpectrum", "XScaleRefIqMeasSpectrum", "XScaleWidthIqMeasSpectrum", "ResDemodCenterFreq", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleRefValueIqMeasSpecDepInfo(DataDictionary, "XScaleRefIqMeasSpectrum", "XScaleRefPosIqMeasSpectrum", "XScaleAutoIqMeasSpectrum", "ResDemodCenterFreq", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleWidthIqMeasSpecDepInfo(DataDictionary, "XScaleWidthIqMeasSpectrum", "XScaleAutoIqMeasSpectrum", "ResDemodCenterFreq", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleRefPosIqMeasSpecDepInfo(DataDictionary, "XScaleRefPosIqMeasSpectrum"));

            DependencyResolver.Add(new XScaleAutoIqRefSpecDepInfo(DataDictionary, "XScaleAutoIqRefSpectrum", "XScaleRefIqRefSpectrum", "XScaleWidthIqRefSpectrum", "ResDemodCenterFreq", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleRefValueIqRefSpecDepInfo(DataDictionary, "XScaleRefIqRefSpectrum", "XScaleRefPosIqRefSpectrum", "XScaleAutoIqRefSpectrum", "ResDemodCenterFreq", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleWidthIqRefSpecDepInfo(DataDictionary, "XScaleWidthIqRefSpectrum", "XScaleAutoIqRefSpectrum", "ResDemodCenterFreq", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleRefPosIqRefSpecDepInfo(DataDictionary, "XScaleRefPosIqRefSpectrum"));

            DependencyResolver.Add(new XScaleAutoEvmSpecDepInfo(DataDictionary, "XScaleAutoEvmSpectrum", "XScaleRefEvmSpectrum", "XScaleWidthEvmSpectrum", "ResDemodCenterFreq", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleRefValueEvmSpecDepInfo(DataDictionary, "XScaleRefEvmSpectrum", "XScaleRefPosEvmSpectrum", "XScaleAutoEvmSpectrum", "ResDemodCenterFreq", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleWidthEvmSpecDepInfo(DataDictionary, "XScaleWidthEvmSpectrum", "XScaleAutoEvmSpectrum", "ResDemodCenterFreq", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleRefPosEvmSpecDepInfo(DataDictionary, "XScaleRefPosEvmSpectrum"));

            DependencyResolver.Add(new XScaleAutoAmptdVsFreqDepInfo(DataDictionary, "XScaleAutoAmptdVsFreq", "XScaleRefAmptdVsFreq", "XScaleWidthAmptdVsFreq", "Center Frequency", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleRefValueAmptdVsFreqDepInfo(DataDictionary, "XScaleRefAmptdVsFreq", "XScaleRefPosAmptdVsFreq", "XScaleAutoAmptdVsFreq", "Center Frequency", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleWidthAmptdVsFreqDepInfo(DataDictionary, "XScaleWidthAmptdVsFreq", "XScaleAutoAmptdVsFreq", "Center Frequency", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleRefPosAmptdVsFreqDepInfo(DataDictionary, "XScaleRefPosAmptdVsFreq"));

            DependencyResolver.Add(new XScaleAutoPhaseVsFreqDepInfo(DataDictionary, "XScaleAutoPhaseVsFreq", "XScaleRefPhaseVsFreq", "XScaleWidthPhaseVsFreq", "Center Frequency", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleRefValuePhaseVsFreqDepInfo(DataDictionary, "XScaleRefPhaseVsFreq", "XScaleRefPosPhaseVsFreq", "XScaleAutoPhaseVsFreq", "Center Frequency", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleWidthPhaseVsFreqDepInfo(DataDictionary, "XScaleWidthPhaseVsFreq", "XScaleAutoPhaseVsFreq", "Center Frequency", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleRefPosPhaseVsFreqDepInfo(DataDictionary, "XScaleRefPosPhaseVsFreq"));

            DependencyResolver.Add(new XScaleAutoGdVsFreqDepInfo(DataDictionary, "XScaleAutoGroupDelayVsFreq", "XScaleRefGroupDelayVsFreq", "XScaleWidthGroupDelayVsFreq", "Center Frequency", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleRefValueGdVsFreqDepInfo(DataDictionary, "XScaleRefGroupDelayVsFreq", "XScaleRefPosGroupDelayVsFreq", "XScaleAutoGroupDelayVsFreq", "Center Frequency", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleWidthGdVsFreqDepInfo(DataDictionary, "XScaleWidthGroupDelayVsFreq", "XScaleAutoGroupDelayVsFreq", "Center Frequency", "ResDemodBandwidth"));
            DependencyResolver.Add(new XScaleRefPosGdVsFreqDepInfo(DataDictionary, "XScaleRefPosGroupDelayVsFreq"));

            DependencyResolver.Add(new XScaleUnitEqImpulseDepInfo(DataDictionary, "XScaleTimeUnitEqImpulse", "XScaleRefEqImpulse", "XScaleWidthEqImpulse"));
            DependencyResolver.Add(new XScaleAutoEqImpulseDepInfo(DataDictionary, "XScaleAutoEqImpulse", "XScaleRefEqImpulse", "XScaleWidthEqImpulse"));
            DependencyResolver.Add(new XScaleRefValueEqImpulseDepInfo(DataDictionary, "XScaleRefEqImpulse", "XScaleRefPosEqImpulse", "XScaleAutoEqImpulse", "XScaleTimeUnitEqImpulse"));
            DependencyResolver.Add(new XScaleWidthEqImpulseDepInfo(DataDictionary, "XScaleWidthEqImpulse", "XScaleAutoEqImpulse", "XScaleTimeUnitEqImpulse"));
            DependencyResolver.Add(new XScaleRefPosEqImpulseDepInfo(DataDictionary, "XScaleRefPosEqImpulse"));

            DependencyResolver.Add(new TraceTimeUnitDepInfo(DataDictionary));

            // Microwave path setup.
            DependencyResolver.Add(new RefOscDepInfo(_dataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(_dataDictionary));
            DependencyResolver.Add(new SignalInputDepInfo(_dataDictionary));
            DependencyResolver.Add(new ExtGainPreampDepInfo(_dataDictionary));
            DependencyResolver.Add(new InputCouplingDepInfo(_dataDictionary));

            #endregion

            #region Abort and Restart
            List<string> keyList = new List<string>(new string[]{
                Names.RadioStandard, "Center Frequency", "InfoBandwidth", "Average State", "Average Number", 
                "Average Mode", "ModulationFormat","SymbolRate", "MeasInterval", "PointsPerSymbol", 
                "MeasFilterType","RefFilterType", "FilterAlpha", "FilterBT", "BurstSearchLength",
                "BurstSearchState", "MinBurstLengthInSymbol", "MaxBurstLengthInSymbol", "BurstSearchThreshold", 
                "SyncSearchState", "SyncSearchOffset", "EqualizerState", "EqualizerReset", "EqualizerLength", 
                "EqualizerHoldState","EqualizerConvergence", "ClockAdjustInSymbol", "GainImbQuadSkewCouple",
                "IqRotation", "IqNormalizeState", "LowSNRFlag", "FftWindowType","DecodeState", "DecodeCountType", 
                "DecodeTotalBitCount", "DecodeTotalPacketCount", "SpreadCodeType", "DataRateType", "UseClientCodeWords", 
                "SyncPattern", "ConstlnNormalizeType","EvmNormalizationReference","CpmIndexAuto", "CpmIndex", 
                "R2R1Ratio", "R3R1Ratio", "Phase Noise Opt", "FskDeviationRef", "FskDeviationRefAuto",
                "IsCompensateIqOffset", "IsCompensateDroop", "IfFilterState", "IfFilterBandwidth", "SpectrumInversionType",
                "Preselector Adjust", typeof(IfGainAutoManDepInfo).Name, typeof(IfGainStateDepInfo).Name, 
                typeof(InternalPreampOnOffDepInfo).Name, typeof(InternalPreampBandDepInfo).Name, typeof(RefOscDepInfo).Name, 
                typeof(ExtFreqRefDepInfo).Name, typeof(SignalInputDepInfo).Name, typeof(ExtGainPreampDepInfo).Name,
                typeof(InputCouplingDepInfo).Name,
                typeof(TriggerRestartDepInfo).Name, typeof(MicrowavePathControlDepInfo).Name});
            AdjustDependencyInfosForDerivedMeas(keyList);

            DependencyResolver.Add(new DDemodAbortAndRestartDepInfo(this, DataDictionary, keyList.ToArray()));
            
            #endregion
        }    
        
    }
    
    #endregion
}
