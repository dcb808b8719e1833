/*
 * Builds the dependency rules for the WiMAX OFDMA modulation analysis measurement and hands them
 * to its dependency resolver. Parameters are fetched from DataDictionary by string key and wrapped
 * in DepInfo objects, one or more per setting. Factory helpers add whole groups for trigger,
 * attenuation, front-end gain, microwave path and baseband IQ range. Aggregate entries that name
 * other DepInfos by Type are added near the end. The method shares three pieces of state:
 * DataDictionary, the resolver (reached both as the _dependencyResolver field and the
 * DependencyResolver property) and the _dataSerializers collection. DependencyResolver.Init runs
 * only after every entry has been added.
 */
using System;
using System.IO;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;

using Common.DR;

using BriroDor.Measurements.Common;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    // ***** Init Methods *********************************************
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
    {
        /// <summary>
        /// Initialize the dependency Resolver
        /// and a couple of remaining parameters from baseclass.
        /// </summary>
        private void InitDependencyResolver()
        {
            #region Init remaining parameters
            // Runs first, before any other entry is added. It writes through the
            // _dependencyResolver field; the attenuation and front-end gain factories below also
            // take the field, while the microwave-path and baseband range helpers take the
            // DependencyResolver property. The four boolean flags are passed as they stand, and
            // their meaning is decided inside TriggerDepFactory.
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, true, true);
            #endregion Init remaining parameters

            #region New DependencyResolver implementation
            #region DepInfos
             
            //Add the RecallEventDepInfo
            DependencyResolver.Add(new RecallEventDepInfo(DataDictionary));

            // Get all the params that are necessary for the DepInfos
            IEnumParameter bwRatioEnum = DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaBwRatioEnum");
            // Each lookup is by string key and asks for a typed parameter interface. A key spelled
            // differently from the one the dictionary was built with is not caught at compile
            // time, so keys must be copied exactly.
            IListParameter bwRatioFraction = DataDictionary.SafeGet<IListParameter>("WimaxOfdmaBwRatioFraction");
            IEnumParameter gsIntervalEnum = DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaGuardIntervalEnum");
            IListParameter gsIntervalFraction = DataDictionary.SafeGet<IListParameter>("WimaxOfdmaGuardIntervalFraction");
            // Frame duration is read twice, once as an enum and once as a time value. The enum
            // instance feeds two DepInfos and the time instance feeds a third, all added further
            // down.
            IEnumParameter frameDuration = DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaFrameDurationEnum");
            ITimeParameter frameDurationDouble = DataDictionary.SafeGet<ITimeParameter>("WimaxOfdmaFrameDuration");
            IIntParameter fftSize = DataDictionary.SafeGet<IIntParameter>("WimaxOfdmaFFTSize");
            IFrequencyParameter infoBw = DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw");
            // The two preset-profile enums are wrapped later in DepInfos that receive only the
            // parameter, without the dictionary.
            IEnumParameter presetProfile802162005 = DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaPredefY05");

            IEnumParameter presetProfileWiBro = DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaPredefWiBro");

            // This lookup uses the indexer and an explicit cast instead of SafeGet. A stored
            // object of another type throws InvalidCastException here, and a null entry fails when
            // .Value is read on the next use.
            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)DataDictionary["Radio Device"];
            IEnumParameter radioStd = DataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaRadioStd");
            IDoubleParameter downlinkRatio = DataDictionary.SafeGet<IDoubleParameter>("WimaxOfdmaDownlinkRatio");
            IFrequencyParameter span = DataDictionary.SafeGet<IFrequencyParameter>("Span");

            IEnumParameter dispViewType = DataDictionary.SafeGet<IEnumParameter>("DispViewType");
            IIntParameter dispViewTypeNum = DataDictionary.SafeGet<IIntParameter>("DispViewTypeNum");
            IEnumParameter dispInactiveSubchan = DataDictionary.SafeGet<IEnumParameter>("DispInactiveSubchan");
            IIntParameter zoneOffset = DataDictionary.SafeGet<IIntParameter>("SetupZoneOffset");
            IIntParameter zoneInterval = DataDictionary.SafeGet<IIntParameter>("SetupZoneInterval");
            IBooleanParameter zoneOffsetAuto = DataDictionary.SafeGet<IBooleanParameter>("SetupZoneOffsetAuto");
            IBooleanParameter zoneIntervalAuto = DataDictionary.SafeGet<IBooleanParameter>("SetupZoneIntervalAuto");
            IEnumParameter burstAnalysisMethod = DataDictionary.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
            IListParameter subchannelGroupBitMask = DataDictionary.SafeGet<IListParameter>("SetupSubChanGroupBitMask");
            IEnumParameter burstMapSelect = DataDictionary.SafeGet<IEnumParameter>("SetupBurstMapSelect");

            IListParameter dlManualMapInternalSerialized = DataDictionary.SafeGet<IListParameter>("DemodOfdmaMap_Serialized");
            // The value is computed once, when the rules are built. It is a bool, so each limit
            // DepInfo below keeps its own copy of it. A later change of the radio device does not
            // alter that copy inside those objects.
            bool isUplink = radioDevice.Value.Equals(RadioDevice.MS);

            // Each mask family (absolute and differential, upper and lower) uses three arrays:
            // stop-auto, start and stop. That makes twelve arrays in total, fetched in the same
            // pattern.
            IListParameterArray absoluteUpperStopAuto = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskStopAuto");
            IListParameterArray absoluteUpperStart = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskStart");
            IListParameterArray absoluteUpperStop = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskStop");
            IListParameterArray absoluteLowerStopAuto = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskStopAuto");
            IListParameterArray absoluteLowerStart = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskStart");
            IListParameterArray absoluteLowerStop = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskStop");

            IListParameterArray differentialUpperStopAuto = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskStopAuto");
            IListParameterArray differentialUpperStart = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskStart");
            IListParameterArray differentialUpperStop = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskStop");
            IListParameterArray differentialLowerStopAuto = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskStopAuto");
            IListParameterArray differentialLowerStart = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskStart");
            IListParameterArray differentialLowerStop = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskStop");


            // Most of the single-setting DepInfos below take the parameter they watch together
            // with the whole DataDictionary, so they can read or write other parameters by key.
            DependencyResolver.Add(new DepInfoCaptureInterval(DataDictionary));
            DependencyResolver.Add(new DepInfoDownlinkRatio(downlinkRatio, DataDictionary));
            DependencyResolver.Add(new DepInfoBwRatioEnum(bwRatioEnum, DataDictionary));
            DependencyResolver.Add(new DepInfoBwRatioFraction(bwRatioFraction, DataDictionary));
            DependencyResolver.Add(new DepInfoGuardTimeEnum(gsIntervalEnum, DataDictionary));
            DependencyResolver.Add(new DepInfoGuardIntervalFraction(gsIntervalFraction, DataDictionary));
            // Both DepInfoFrameDurationEnum and DepInfoFrameDurationEnumByDouble receive the same
            // frameDuration instance. Only DepInfoFrameDurationDouble is listed in the
            // abort-and-restart set further down.
            DependencyResolver.Add(new DepInfoFrameDurationEnum(frameDuration, DataDictionary));
            DependencyResolver.Add(new DepInfoFrameDurationEnumByDouble(frameDuration, DataDictionary));
            DependencyResolver.Add(new DepInfoFrameDurationDouble(frameDurationDouble, DataDictionary));
            DependencyResolver.Add(new DepInfoFftSize(fftSize, DataDictionary));
            DependencyResolver.Add(new DepInfoInfoBw(infoBw, DataDictionary));
            // These two preset DepInfos get only their own enum parameter and no dictionary.
            DependencyResolver.Add(new DepInfoPresetProfile80216e2005(presetProfile802162005));

            DependencyResolver.Add(new DepInfoPresetProfileWiBro(presetProfileWiBro));

            // DepInfoRadioDeviceChange is referenced by Type three more times below: in the
            // abort-and-restart list, in DepInfoZoneUpdated and in DepInfoEnableMapUpdated.
            DependencyResolver.Add(new DepInfoRadioDeviceChange(radioDevice));
            DependencyResolver.Add(new DepInfoRadioStandardChange(radioStd));
            DependencyResolver.Add(new DepInfoSpan(span, DataDictionary));
            // Zone interval and zone offset each get three entries: one for the value, one AutoMan
            // entry that also takes the dictionary, and one AutoOff entry. The AutoMan and AutoOff
            // entries for a setting share the same boolean parameter.
            DependencyResolver.Add(new DepInfoZoneInterval(zoneInterval));
            DependencyResolver.Add(new DepInfoZoneIntervalAutoMan(zoneIntervalAuto, DataDictionary));
            DependencyResolver.Add(new DepInfoZoneIntervalAutoOff(zoneIntervalAuto));
            DependencyResolver.Add(new DepInfoZoneOffset(zoneOffset));
            DependencyResolver.Add(new DepInfoZoneOffsetAutoMan(zoneOffsetAuto, DataDictionary));
            DependencyResolver.Add(new DepInfoZoneOffsetAutoOff(zoneOffsetAuto));
            DependencyResolver.Add(new DepInfoBurstAnalysisMethod(burstAnalysisMethod));
            // This entry is built from the dictionary alone and is added right after the
            // burst-analysis-method entry.
            DependencyResolver.Add(new DepInfoZoneOffsetAutoByBurstAnalysis(DataDictionary));

            // All five of these Types are named again in the DepInfoRestartProcess list at the end
            // of the method.
            DependencyResolver.Add(new DepInfoEqTraining(DataDictionary));
            DependencyResolver.Add(new DepInfoPilotTrkAmp(DataDictionary));
            DependencyResolver.Add(new DepInfoPilotTrkPhase(DataDictionary));
            DependencyResolver.Add(new DepInfoPilotTrkTiming(DataDictionary));
            DependencyResolver.Add(new DepInfoPilotInRceResult(DataDictionary));

            // One FFT-size entry each for the absolute and the differential limit families, both
            // built from the dictionary alone.
            DependencyResolver.Add(new AbsLimitDepInfosFftSize(DataDictionary));
            DependencyResolver.Add(new DiffLimitDepInfosFftSize(DataDictionary));

            // A start entry takes only its start array. The stop and stop-auto entries take the
            // stop-auto, start and stop arrays together with the isUplink snapshot. The same shape
            // repeats for the lower mask and for the differential family below.
            DependencyResolver.Add(new AbsUpperLimitStartDepInfo(absoluteUpperStart));
            DependencyResolver.Add(new AbsUpperLimitStopDepInfo(isUplink, absoluteUpperStopAuto, absoluteUpperStart, absoluteUpperStop));
            DependencyResolver.Add(new AbsUpperLimitStopAutoDepInfo(isUplink, absoluteUpperStopAuto, absoluteUpperStart, absoluteUpperStop));
            DependencyResolver.Add(new AbsLowerLimitStartDepInfo(absoluteLowerStart));
            DependencyResolver.Add(new AbsLowerLimitStopDepInfo(isUplink, absoluteLowerStopAuto, absoluteLowerStart, absoluteLowerStop));
            DependencyResolver.Add(new AbsLowerLimitStopAutoDepInfo(isUplink, absoluteLowerStopAuto, absoluteLowerStart, absoluteLowerStop));

            // The differential limits mirror the absolute block above, entry for entry, using the
            // differential arrays.
            DependencyResolver.Add(new DiffUpperLimitStartDepInfo(differentialUpperStart));
            DependencyResolver.Add(new DiffUpperLimitStopDepInfo(isUplink, differentialUpperStopAuto, differentialUpperStart, differentialUpperStop));
            DependencyResolver.Add(new DiffUpperLimitStopAutoDepInfo(isUplink, differentialUpperStopAuto, differentialUpperStart, differentialUpperStop));
            DependencyResolver.Add(new DiffLowerLimitStartDepInfo(differentialLowerStart));
            DependencyResolver.Add(new DiffLowerLimitStopDepInfo(isUplink, differentialLowerStopAuto, differentialLowerStart, differentialLowerStop));
            DependencyResolver.Add(new DiffLowerLimitStopAutoDepInfo(isUplink, differentialLowerStopAuto, differentialLowerStart, differentialLowerStop));

            // IsBand0-Hack
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, infoBw, typeof(CenterFreqIqMeasDepInfo)));
            // Takes the m_CenterFreq field together with infoBw. Its Type is handed to
            // IsBandZeroDepInfo just above, to the attenuation factory, to
            // LowBandSwitchBypassDepInfo and to the abort-and-restart list.
            DependencyResolver.Add(new CenterFreqIqMeasDepInfo(m_CenterFreq, infoBw));

            // Attenuation DepInfos
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            // Both preamp Types are named in the attenuation factory's first Type list, in the
            // microwave-path required list and in the abort-and-restart list.
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            // The two Type arrays differ only in their third element. The first names
            // InternalPreampOnOffDepInfo and the second names ElecAttenOnDepInfo; both also name
            // the center-frequency and info-bandwidth entries.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, _dependencyResolver, infoBw,
                new System.Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(DepInfoInfoBw), typeof(InternalPreampOnOffDepInfo) },
                new System.Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(DepInfoInfoBw), typeof(ElecAttenOnDepInfo) });
            // The pre-adjust entries get infoBw. The abort-and-restart entries get this
            // measurement and a true flag.
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, _dependencyResolver, infoBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this, true);

            // When IoUtils.FeGainAvailable() returns false, no front-end gain entries are
            // registered, and the resolver runs without them.
            if (Utils.IoUtils.FeGainAvailable())
            {
                // The gain DepInfo and its abort-and-restart companion are added as a pair, both
                // through the _dependencyResolver field.
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, _dependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, _dependencyResolver, this);
            }

            // Microwave Path DepInfos
            Type[] requiredDepInfos = new[] {typeof(InternalPreampOnOffDepInfo), 
                                             typeof(InternalPreampBandDepInfo), 
                                             typeof(CenterFreqIqMeasDepInfo)};


            // add mic/ up converter depInfos for applicable MACs
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, requiredDepInfos));

            // The zone number is fetched here instead of with the earlier lookups. It is used only
            // to build DepInfoZoneNumber, whose Type is later passed to DepInfoZoneUpdated.
            IIntParameter zoneNum = this.DataDictionary.SafeGet<IIntParameter>("SetupZoneNumber");
            DependencyResolver.Add(new DepInfoZoneNumber(zoneNum));
            // The map and burst entries below are built from the dictionary or from this
            // measurement. Entries that take this receive an object that also implements
            // IOfdmaMapChanger.
            DependencyResolver.Add(new DepInfoExportedMapType(DataDictionary));
            DependencyResolver.Add(new DepInfoSubchannelGroupBitMask(subchannelGroupBitMask, DataDictionary));
            DependencyResolver.Add(new DepInfoSubchannelGroupBitMaskMui(DataDictionary));
            DependencyResolver.Add(new DepInfoBurstMapSelect(DataDictionary));
            DependencyResolver.Add(new DepInfoDataBurstSelect(DataDictionary));
            // These three entries take the measurement itself instead of a parameter.
            DependencyResolver.Add(new DepInfoMapActive(this));
            DependencyResolver.Add(new DepInfoFireAutoDetection(this));
            DependencyResolver.Add(new DepInfoOfdmaMapImported(this));
            DependencyResolver.Add(new DepInfoDlManualMapDefaultVsFftSize(DataDictionary));
            DependencyResolver.Add(new DepInfoNumberOfBursts(DataDictionary));
            DependencyResolver.Add(new DepInfoSelectedBurstNumber(DataDictionary));
            DependencyResolver.Add(new DepInfoPanelDataBurstSelectIndex(DataDictionary));
            DependencyResolver.Add(new DepInfoPanelDataBurstSelectState(DataDictionary));
            // Single-burst handling comes in base-station and mobile-station pairs. The
            // ParamChanged entries read the dictionary, while the Updated entries take the
            // measurement.
            DependencyResolver.Add(new DepInfoSingleBParamChangedBs(DataDictionary));
            DependencyResolver.Add(new DepInfoSingleBParamChangedMs(DataDictionary));
            DependencyResolver.Add(new DepInfoSingleBurstUpdatedBs(this));
            DependencyResolver.Add(new DepInfoSingleBurstUpdatedMs(this));

            DependencyResolver.Add(new DepInfoULPermbase(DataDictionary));
            // The preamble index is fetched on its own, just before its DepInfo is built.
            IIntParameter preamble = this.DataDictionary.SafeGet<IIntParameter>("SetupPreambleIndex");
            DependencyResolver.Add(new DepInfoPreambleIndex(preamble));
 
            // The uniform-zone entries follow the same Bs/Ms pattern as single bursts: Updated
            // takes the measurement and Changed takes the dictionary.
            DependencyResolver.Add(new DepInfoUniformZoneUpdatedBs(this));
            DependencyResolver.Add(new DepInfoUniformZoneUpdatedMs(this));
            DependencyResolver.Add(new DepInfoUniformZoneChangedBs(DataDictionary));
            DependencyResolver.Add(new DepInfoUniformZoneChangedMs(DataDictionary));

            // Absolute spectral flatness uses separate MUI and SCPI entries for each setting:
            // eight for the lower mask (start, state, stop-auto, stop) and nine for the offset
            // mask (the offset itself plus side, start subcarrier, state, stop subcarrier). The
            // upper mask below repeats the lower block's eight.
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessLowerStartMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessLowerStartSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessLowerStateMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessLowerStateSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessLowerStopAutoMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessLowerStopAutoSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessLowerStopMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessLowerStopSCPI(DataDictionary));

            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessOffset(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessOffsetSideMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessOffsetSideSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessOffsetStartSubcarrierMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessOffsetStartSubcarrierSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessOffsetStateMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessOffsetStateSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessOffsetStopSubcarrierMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessOffsetStopSubcarrierSCPI(DataDictionary));

            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessUpperStartMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessUpperStartSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessUpperStateMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessUpperStateSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessUpperStopAutoMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessUpperStopAutoSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessUpperStopMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoAbsSpectralFlatnessUpperStopSCPI(DataDictionary));

            // The differential spectral flatness entries repeat the absolute layout exactly,
            // lower, offset and upper, with the same MUI/SCPI pairing.
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessLowerStartMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessLowerStartSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessLowerStateMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessLowerStateSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessLowerStopAutoMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessLowerStopAutoSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessLowerStopMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessLowerStopSCPI(DataDictionary));

            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessOffset(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessOffsetSideMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessOffsetSideSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessOffsetStartSubcarrierMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessOffsetStartSubcarrierSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessOffsetStateMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessOffsetStateSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessOffsetStopSubcarrierMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessOffsetStopSubcarrierSCPI(DataDictionary));

            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessUpperStartMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessUpperStartSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessUpperStateMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessUpperStateSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessUpperStopAutoMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessUpperStopAutoSCPI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessUpperStopMUI(DataDictionary));
            DependencyResolver.Add(new DepInfoDiffSpectralFlatnessUpperStopSCPI(DataDictionary));

            // The power-versus-time X-axis entries take both the parameter objects and their key
            // strings. Each string must match the key used in the SafeGet beside it, or the entry
            // would refer to a different name than the object it holds.
            DependencyResolver.Add(new XAutoScalingDepInfo(DataDictionary.SafeGet<IBooleanParameter>("XAutoScalingPowerVsTime")
                                                                , "XAutoScalingPowerVsTime"
                                                                , "XScaleDivPowerVsTime", "XRefValuePowerVsTime"));
            // Scale per division depends on the auto-scaling flag and on SetupActualMeasRange.
            DependencyResolver.Add(new XScaleDivDepInfo(DataDictionary.SafeGet<IDoubleParameter>("XScaleDivPowerVsTime")
                                                        , DataDictionary.SafeGet<IBooleanParameter>("XAutoScalingPowerVsTime")
                                                        , DataDictionary.SafeGet<IDoubleParameter>("SetupActualMeasRange")
                                                        , "XScaleDivPowerVsTime", "XAutoScalingPowerVsTime"
                                                        , "SetupActualMeasRange"));
            // The reference value depends on the reference position, the auto-scaling flag and the
            // measured range.
            DependencyResolver.Add(new XScaleRefDepInfo(DataDictionary.SafeGet<IDoubleParameter>("XRefValuePowerVsTime")
                                                        , DataDictionary.SafeGet<IEnumParameter>("XRefPositionPowerVsTime")
                                                        , DataDictionary.SafeGet<IBooleanParameter>("XAutoScalingPowerVsTime")
                                                        , DataDictionary.SafeGet<IDoubleParameter>("SetupActualMeasRange")
                                                        , "XRefValuePowerVsTime", "XRefPositionPowerVsTime"
                                                        , "XAutoScalingPowerVsTime"
                                                        , "SetupActualMeasRange" ));
            DependencyResolver.Add(new XScaleRefPosDepInfo(DataDictionary.SafeGet<IEnumParameter>("XRefPositionPowerVsTime")
                                                        , "XRefPositionPowerVsTime"));
            // SetupActualMeasRange gets its own entry as well, besides being an input to the two
            // scaling entries above.
            DependencyResolver.Add(new MeasIntervalDepInfo(DataDictionary.SafeGet<IDoubleParameter>("SetupActualMeasRange")
                                                        , "SetupActualMeasRange" ));
            // Min/max takes five parameters but only four key strings, the minimum, scale per
            // division, reference value and reference position. XMaximumPowerVsTime is passed as
            // an object only.
            DependencyResolver.Add(new XMinMaxValueDepInfo(DataDictionary.SafeGet<IDoubleParameter>("XMinimumPowerVsTime")
                                                        , DataDictionary.SafeGet<IDoubleParameter>("XMaximumPowerVsTime")
                                                        , DataDictionary.SafeGet<IDoubleParameter>("XScaleDivPowerVsTime")
                                                        , DataDictionary.SafeGet<IDoubleParameter>("XRefValuePowerVsTime")
                                                        , DataDictionary.SafeGet<IEnumParameter>("XRefPositionPowerVsTime")
                                                        , "XMinimumPowerVsTime", "XScaleDivPowerVsTime", "XRefValuePowerVsTime", "XRefPositionPowerVsTime"));


            // The display view type, view-type number and inactive-subchannel setting are wrapped
            // here. DepInfoInactiveSubchInEvm is later listed for restart of processing.
            DependencyResolver.Add(new DepInfoViewType(dispViewType, DataDictionary));
            DependencyResolver.Add(new DepInfoViewTypeNum(dispViewTypeNum, DataDictionary));
            DependencyResolver.Add(new DepInfoInactiveSubchInEvm(dispInactiveSubchan));

            // Add other special DepInfos
            DependencyResolver.Add(new DepInfoPhysicsSamplingInterval(DataDictionary));
            // DepInfoSoftwareDecimation and DepInfoPhNoiseOptWimax are in the abort-and-restart
            // list. Smoothing, smoothing alpha and spectral inversion are in the
            // processing-restart list.
            DependencyResolver.Add(new DepInfoSoftwareDecimation(DataDictionary));
            DependencyResolver.Add(new DepInfoSpectralFlatnessSmoothing(DataDictionary));
            DependencyResolver.Add(new DepInfoSpectralFlatnessSmoothingAlpha(DataDictionary));
            DependencyResolver.Add(new DepInfoSpectralInversion(DataDictionary));
            DependencyResolver.Add(new DepInfoPhNoiseOptWimax(DataDictionary));

            // Both entries are named in the processing-restart list at the end.
            DependencyResolver.Add(new DepInfoIqMismatchCompensation(DataDictionary));
            DependencyResolver.Add(new DepInfoMultiCarrierFilter(DataDictionary));

            // Its Type is the last one in the DepInfoRestartProcess list.
            this.DependencyResolver.Add(new DepInfoMapUpdateCompleted(this));

            // create rangeScalerdepInfos
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this);
            // These three entries are added after the baseband IQ range factory call, which
            // receives the DependencyResolver property and this measurement.
            DependencyResolver.Add(new BbiqQSameAsIDepInfo(DataDictionary));
            DependencyResolver.Add(new BbiqIRangeDepInfo(DataDictionary));
            DependencyResolver.Add(new BbiqQRangeDepInfo(DataDictionary));

            // The signal input port entry is built from the dictionary alone. It comes just before
            // the aggregate abort-and-restart entry, which lists fifteen Types with a trailing
            // note naming the setting behind each.
            DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));

            // Add Flags that indicate the necessity to abort and restart the measurement
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this,
                new Type[]{ typeof(CenterFreqIqMeasDepInfo)                      //Radio.CenterFreq
                         , typeof(DepInfoCaptureInterval)                        //Radio.ReferenceLevel
                         , typeof(DepInfoBwRatioFraction)                        //BwRatioEnum
                         , typeof(DepInfoFftSize)                                //FftSize
                         , typeof(DepInfoRadioDeviceChange)                      //Radio Device
                         , typeof(DepInfoRadioStandardChange)                    //Radio standard
                         , typeof(DepInfoGuardIntervalFraction)                  //GuardIntervalFraction
                         , typeof(DepInfoSoftwareDecimation)                     //DecimationEnum
                         , typeof(DepInfoFrameDurationDouble)                    //FrameDuration
                         , typeof(TriggerRestartDepInfo)                         //Trigger parameters
                         , typeof(DepInfoPhNoiseOptWimax)                        //Phase noise optimization
                         , typeof(DepInfoInfoBw)                                 //Info bandwidth
                         , typeof(InternalPreampOnOffDepInfo)                     //Internal Preamp On or Off
                         , typeof(InternalPreampBandDepInfo)                      //Internal Preamp Band
                         , typeof(MicrowavePathControlDepInfo)                   // Microwave Path State
                                    }));

            // Like the abort-and-restart entry above, this aggregate receives Types instead of
            // instances: downlink ratio, zone number and radio device change.
            DependencyResolver.Add(new DepInfoZoneUpdated(this, 
                                                typeof(DepInfoDownlinkRatio), 
                                                typeof(DepInfoZoneNumber), 
                                                typeof(DepInfoRadioDeviceChange)));

            // The map-updated aggregate is keyed on FFT size, burst analysis method, burst map
            // selection and subchannel group bit mask.
            DependencyResolver.Add(new DepInfoMapUpdated(this,
                                                typeof(DepInfoFftSize),
                                                typeof(DepInfoBurstAnalysisMethod),
                                                typeof(DepInfoBurstMapSelect),
                                                typeof(DepInfoSubchannelGroupBitMask)));

            DependencyResolver.Add(new DepInfoMapUpdating(this));
            // DepInfoEnableMapUpdated watches only the radio device change Type.
            DependencyResolver.Add(new DepInfoEnableMapUpdated(this, typeof(DepInfoRadioDeviceChange)));

            WiMaxOfdmaOmfSerializer demodOfdmaMapSerializer;
            // An existing DemodOfdmaMap serializer is reused so that repeated initialisation keeps
            // a single instance in _dataSerializers.
            if (_dataSerializers.Contains(DataContainerType.DemodOfdmaMap))
            {
                // The as cast yields null when the stored serializer is not a
                // WiMaxOfdmaOmfSerializer, and that null would then reach DepInfoMapSerialized.
                demodOfdmaMapSerializer = _dataSerializers[DataContainerType.DemodOfdmaMap] as WiMaxOfdmaOmfSerializer;
            }
            else
            {
                // The new serializer is built from the parent application's DataDictionary, not
                // from this measurement's.
                demodOfdmaMapSerializer = new WiMaxOfdmaOmfSerializer(_parentApp.DataDictionary);
                // Storing it here lets the Contains branch find it on the next call.
                _dataSerializers.Add(DataContainerType.DemodOfdmaMap, demodOfdmaMapSerializer);
            }
            // Links the serialized map list parameter, the serializer and the measurement in one
            // entry.
            DependencyResolver.Add(new DepInfoMapSerialized(dlManualMapInternalSerialized, demodOfdmaMapSerializer, this));

            // This list covers settings that restart processing only. None of its fourteen Types
            // appears in the abort-and-restart list above.
            DependencyResolver.Add(new DepInfoRestartProcess(this,
                                                typeof(DepInfoInactiveSubchInEvm),
                                                typeof(DepInfoEqTraining),
                                                typeof(DepInfoPilotTrkAmp),
                                                typeof(DepInfoPilotTrkPhase),
                                                typeof(DepInfoPilotTrkTiming),
                                                typeof(DepInfoPilotInRceResult),
                                                typeof(DepInfoSpan),
                                                typeof(DepInfoSpectralFlatnessSmoothing),
                                                typeof(DepInfoSpectralFlatnessSmoothingAlpha),
                                                typeof(DepInfoSpectralInversion),
                                                typeof(DepInfoSelectedBurstNumber),
                                                typeof(DepInfoIqMismatchCompensation),
                                                typeof(DepInfoMultiCarrierFilter),
                                                typeof(DepInfoMapUpdateCompleted)));

            #endregion DepInfos

            #endregion New DependencyResolver implementation

            // Called once, after every Add in this method, so the resolver starts with the
            // complete set of entries.
            DependencyResolver.Init();
        }
    }
}
