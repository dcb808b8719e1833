/*
 * Registers every dependency info this measurement uses with its dependency resolver, then
 * connects related data objects and initializes the resolver. The order is front-end and input
 * state first, then averaging and carrier-level settings, then a per-trace loop and a
 * per-component-carrier loop, then abort-and-restart and view-switch infos. The two loops also
 * fill name lists that are handed to the abort-and-restart infos at the end. Nearly all infos are
 * built from the shared DataDictionary or from its nested per-carrier dictionaries. The resolver
 * and DataDictionary are the state every step shares, and Init runs only after all registrations
 * are done.
 */
#define REBOOT_MMS
#define RECALL_HW_STATE
#define LIGHTWEIGHT_CATALOG
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.Utils;
using BriroDor.Vsa.Measurement;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvEvmCommon;
using INumericParameter = Keysight.SA.Data.INumericParameter;
using static BriroDor.Measurements.LteAdvCommon.LteAdvControlResultsHelper;
using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal.InstrumentIO;
using BriroDor.Physics;
using BriroDor.GpsaTypes;
using Common.DR;

namespace BriroDor.Measurements.LteAdvEvm
{
    public abstract partial class LteAdvEvmMeasurement : VSA.VsaMeasurementBaseEx, ISAMMeasurement, BriroDor.Measurements.LteAdvEvmCommon.ILteAdvEvmCommon, ILteaMeasurementDisplay, ILteAdvUserMappingGetter, ILteAdvUserDataProviders, ILteAdvActionHandlers
    {
        /// <summary>
        /// Builds the whole dependency graph in one pass. Every registration must come before the
        /// final ConnectRelatedDataObjects and Init calls, so a new dependency info belongs above
        /// them.
        /// </summary>
        private void InitializeDependencyResolver()
        {
            // The resolver takes the data object's SyncRoot as its state lock before anything is
            // registered, so resolver updates and data object access use one lock.
            _dependencyResolver.StateLock = DataObject.SyncRoot;

            // initialize pureSuperior, controlResult and internalData deps of all IOParams
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, true, true, true);

            #region FE State
            // The RF bandwidth and its center frequency are fetched once and then passed as span
            // and center frequency to the span, center, attenuation, pre-adjust, band-zero and
            // low-band bypass infos.
            var lteAdvRFBw = _dataDictionary.SafeGet<IFrequencyParameter>("LteAdvRFBW");
            // The same center-frequency parameter object is passed to every info below that takes
            // a center frequency.
            var lteAdvRFBwCenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("LteAdvRFBWCenterFrequency");
            // The span and center infos are registered first because the type lists passed just
            // below name these two types.
            _dependencyResolver.Add(new PureSuperiorSpanDepInfo(lteAdvRFBw));
            // PureSuperiorCenterFrequencyDepInfo also appears in the type lists of the
            // attenuation, band-zero and low-band bypass infos.
            _dependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(lteAdvRFBwCenterFrequency));
            // The two Type arrays name the dependency infos the attenuation infos are tied to. The
            // first adds InternalPreampOnOffDepInfo and the second adds ElecAttenOnDepInfo.
            // InternalPreampOnOffDepInfo is registered only further down in this method, and
            // ElecAttenOnDepInfo is not registered directly here at all.
            AttenParamFactory.AddAttenDepInfos(
                DataDictionary,
                DependencyResolver,
                lteAdvRFBwCenterFrequency,
                lteAdvRFBw,
                DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                new Type[] {
                    typeof(PureSuperiorCenterFrequencyDepInfo),
                    typeof(PureSuperiorSpanDepInfo),
                    typeof(InternalPreampOnOffDepInfo)
                },
                new Type[] {
                    typeof(PureSuperiorCenterFrequencyDepInfo),
                    typeof(PureSuperiorSpanDepInfo),
                    typeof(ElecAttenOnDepInfo)
                },
                null);
            // Pre-adjust auto-attenuation infos get the same center frequency and span as the main
            // attenuation infos.
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, lteAdvRFBwCenterFrequency, lteAdvRFBw);
            // Passing this gives the attenuation abort-and-restart infos access to this
            // measurement.
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            // FE gain infos are registered only when IoUtils.FeGainAvailable() returns true.
            // Without that capability, nothing is added here for FE gain.
            if (IoUtils.FeGainAvailable())
            {
                // The gain info is added before its abort-and-restart companion.
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
                // Like the attenuation case, this receives the measurement itself.
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
            }

            // internal Preamp
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            // Preamp band is registered next to preamp on/off. Both type names are also in the
            // abort-and-restart name list built further down.
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

            // Band-zero detection uses the same frequency and span parameters and the same two
            // superior info types as the attenuation setup.
            _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, lteAdvRFBwCenterFrequency, lteAdvRFBw, new Type[] { typeof(PureSuperiorCenterFrequencyDepInfo), typeof(PureSuperiorSpanDepInfo) }));

            // The low-band switch bypass info is built inline and passed into the MAC-specific
            // helper. Its type list ties it to both preamp infos and to the center frequency info.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, 
                new LowBandSwitchBypassDepInfo(DataDictionary, lteAdvRFBwCenterFrequency, new Type[] {
                    typeof(InternalPreampOnOffDepInfo),
                    typeof(InternalPreampBandDepInfo),
                    typeof(PureSuperiorCenterFrequencyDepInfo),
                }));

            #region External Gain variables
            // The base station and mobile external-gain infos are registered as a pair because the
            // next abort-and-restart info names both types.
            _dependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));
            // ExtGainMsDepInfo's type name is also in the general abort-and-restart name list
            // below.
            _dependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));
            // The type array names exactly the two external-gain infos just added.
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true, new Type[] { 
                typeof(ExtGainBtsDepInfo), 
                typeof(ExtGainMsDepInfo) 
            }));
            #endregion External Gain variables
            #endregion FE State
            // Oscillator settings
            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            // Reference oscillator and external frequency reference are registered together, as
            // their own group.
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            // Input port
            DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));

            // BB IQ
            DependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
            // BBIQ range infos are added by a factory after the BBIQ signal input info.
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, _dependencyResolver);
            // The BBIQ abort-and-restart infos get the measurement instance, as the attenuation
            // and FE gain factories do.
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this);

            /////////////// Averaging
            _dependencyResolver.Add(new FastAverageAutoDepInfo(DataDictionary));
            // Fast-average count is registered alongside its auto switch.
            _dependencyResolver.Add(new FastAverageCountDepInfo(DataDictionary));

            // Auto range
            _dependencyResolver.Add(new AutoRangeForCCDepInfo(DataDictionary));

            // LERA Data Analysis state param. The values of the correlated Dep info are not
            // DSOs, but control results that measurement code reads out.
            _dependencyResolver.Add(new AverageNumberDepInfo(DataDictionary));
            // The three average infos are listed by type name in the general abort-and-restart
            // list. Renaming one of these classes changes the name that list passes on.
            _dependencyResolver.Add(new AverageStateDepInfo(DataDictionary));
            // Average type follows average state, the same as the name list order.
            _dependencyResolver.Add(new AverageTypeDepInfo(DataDictionary));
            // MirrorSpectrumArrayDepInfo belongs to the same data-analysis group.
            _dependencyResolver.Add(new MirrorSpectrumArrayDepInfo(DataDictionary));

            // TDD/FDD select
            _dependencyResolver.Add(new LinkTypeDepInfo(DataDictionary));

            // Carrier Ref Frequency
            _dependencyResolver.Add(new CarrierRefFrequencyDepInfo(DataDictionary));

            // MultiCarrier
            _dependencyResolver.Add(new MultiCarrierArrayDepInfo(DataDictionary));

            // component carrier
            _dependencyResolver.Add(new NumberOfComponentCarriersDepInfo(DataDictionary));

            // EMTC analysis
            _dependencyResolver.Add(new EMTCAnalysisDepInfo(DataDictionary));

            // Mode
            _dependencyResolver.Add(new ModeOfOperationsDepInfo(DataDictionary));

            // Selected Component Carrier
            _dependencyResolver.Add(new SelectedComponentCarrierDepInfo(DataDictionary, "LteAdvEvmSelectedComponentCarrier"));

            // Copy To Comp Carrier
            _dependencyResolver.Add(new CopyToCCDepInfo(this, DataDictionary, "EvmCopyToComponentCarrier"));

            // CC For All Traces
            _dependencyResolver.Add(new CcForAllTracesDepInfo(DataDictionary, "CcForAllTraces"));

            // Measurement Bandwidth
            _dependencyResolver.Add(new DemodLteBWDepInfo(DataDictionary));

            // CC Freq offset to configured freq
            _dependencyResolver.Add(new ComponentCarrierFreqOffsetArrayDepInfo(DataDictionary));

            // ResultSelection for traces
            _dependencyResolver.Add(new DlResultSelectionArrayDepInfo(DataDictionary, "LteAdvEvmDlResultSelectionArray"));
            // Downlink and uplink result-selection arrays are bound to parameter keys specific to
            // this measurement, passed as strings.
            _dependencyResolver.Add(new UlResultSelectionArrayDepInfo(DataDictionary, "LteAdvEvmUlResultSelectionArray"));

            // SAMM Enable general
            _dependencyResolver.Add(new SammGeneralCategoryEnableDepInfo(DataDictionary, "LteAdvEvmSammGeneralCategoryEnable"));
            // The general SAMM measurement enable gets _resultHelper besides the data dictionary
            // and its key.
            _dependencyResolver.Add(new SammGeneralMeasEnableDepInfo(DataDictionary, _resultHelper, "LteAdvEvmSammGeneralMeasEnable"));

            // Import CC setup from other modes
            _dependencyResolver.Add(new ImportCcSetupParamsDepInfo(DataDictionary));

            // CarrierRefFreq is registered by parameter name with a false flag. The same string is
            // appended to the abort-and-restart name list after the carrier loop.
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "CarrierRefFreq", false));

            // TddConfig Relative Setting
            _dependencyResolver.Add(new TddConfigRelativeToComponentCarrierDepInfo(DataDictionary));


            #region added for backward compatibility from S/W that are not capable of atten & gain auto model
            // These three legacy range infos are registered only when automatic FE gain is
            // unavailable and attenuation is available. If either condition fails, none of them is
            // added.
            if (!IoUtils.AutoFeGainAvailable() && IoUtils.AttenIsAvailable)
            {
                // Pre-adjust attenuation is the first of the three legacy infos.
                _dependencyResolver.Add(new PreAdjustAttenDepInfo(DataDictionary));
                // The legacy range info gets the _autoRangeLegacyLte field along with the data
                // dictionary.
                _dependencyResolver.Add(new RangeInDbmDepInfo(DataDictionary, _autoRangeLegacyLte));
                // The touched flag is registered right after the range info it accompanies.
                _dependencyResolver.Add(new RangeInDbmTouchedDepInfo(DataDictionary));
            }
            #endregion

            // SAMM mode preset
            _dependencyResolver.Add(new PresetToStandardCevmDepInfo(this));


            // Acquisition Mode Dependency
            _dependencyResolver.Add(new AcquisitionModeDepInfo(DataDictionary));

            // Aggregated BW Mode and value
            _dependencyResolver.Add(new LteAdvEvmAggregatedBWModeDepInfo(DataDictionary));
            // Aggregated bandwidth mode and value are registered together.
            _dependencyResolver.Add(new LteAdvEvmAggregatedBWDepInfo(DataDictionary));

            // SAMM NB-IoT mode preset
            DependencyResolver.Add(new NBIoTSammGeneralMeasEnableDepInfo(DataDictionary, _resultHelper, "NBIoTSammGeneralMeasEnable"));
            // IsWpfPresentation() is evaluated once here, so the bandwidth array info gets the
            // presentation flag as it stands at setup.
            DependencyResolver.Add(new ModeDemodLteBwArrayDepInfo(DataDictionary, _resultHelper, this, IsWpfPresentation()));


            // Instigator for EMTC analysis on HOLD
            _dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("DemodEMTCAnalysis")));

            // Names of dependency infos whose changes feed GeneralAbortAndRestartDepInfo.
            // Type.Name keeps the entries equal to the class names. The carrier loop appends five
            // dictionary names, and two more follow after it: 12 seeds + 5 + 2 = 19 names.
            var autoRangeForCCDepInfoNameList = new List<string> {
                        typeof(InternalPreampOnOffDepInfo).Name,
                        typeof(InternalPreampBandDepInfo).Name,
                        typeof(TriggerRestartDepInfo).Name,
                        typeof(MicrowavePathControlDepInfo).Name,
                        typeof(ExtGainBtsDepInfo).Name,
                        typeof(ExtGainMsDepInfo).Name,
                        typeof(AutoRangeForCCDepInfo).Name,
                        typeof(AverageNumberDepInfo).Name,
                        typeof(AverageStateDepInfo).Name,
                        typeof(AverageTypeDepInfo).Name,
                        typeof(MultiCarrierArrayDepInfo).Name,
                        typeof(AcquisitionModeDepInfo).Name
            };

            // Collects the trace-name info names for EvmTraceNameAbortRestartDepInfo.
            var traceNameDepInfoList = new List<string>(new string[] { });
            // scpiParam and viewNameMap are assigned near the end, in the SCPI view section.
            IEnumParameter scpiParam;
            Dictionary<Enum, string> viewNameMap;
            // Trace indices run from 1 to MAX_NUM_TRACE_COUNT inclusive, so each trace gets five
            // infos. With a count of 4, the list ends up as TraceNameDepInfo1 through
            // TraceNameDepInfo4.
            for (int i = 1; i <= MAX_NUM_TRACE_COUNT; ++i)
            {
                // String form of the one-based trace index, used to build the name kept for each
                // trace.
                var index = i.ToString();
                // The integer index, not the string, is what the per-trace infos receive.
                DependencyResolver.Add(new TraceSelectCCDepInfo(DataDictionary, i));

                // The trace-select name info gets both the downlink and the uplink trace name
                // maps, so one info covers both link directions.
                DependencyResolver.Add(new TraceSelectNameDepInfo(DataDictionary, i, _traceNameMapForDownlink, _traceNameMapForUplink));
                // TraceNameDepInfo gets the integer index. The matching name string is built
                // separately two lines down.
                DependencyResolver.Add(new TraceNameDepInfo(DataDictionary, i));
                // Downlink and uplink result infos are registered for every trace regardless of
                // link type.
                DependencyResolver.Add(new DownlinkResultDepInfo(DataDictionary, i));
                // UplinkResultDepInfo takes the same arguments as its downlink counterpart.
                DependencyResolver.Add(new UplinkResultDepInfo(DataDictionary, i));
                // Only this string reaches the trace-name abort-and-restart info, so the prefix
                // and index form here decide what that info is given.
                traceNameDepInfoList.Add("TraceNameDepInfo" + index);
            }

            // Exactly five component carriers, indexed 0 to 4. LteAdvEvmNameStrings.LteAdvParamSet
            // must hold at least five entries, or indexing it throws.
            for (int i = 0; i < 5; ++i)
            {
                // Here the suffix is zero-based, unlike the trace loop, so the names built here
                // run from …0 to …4, for example CevmModeBWDepInfo0.
                var index = i.ToString();
                // The name both picks the carrier's nested dictionary and becomes the registered
                // name for the dictionary info.
                var dataDicName = LteAdvEvmNameStrings.LteAdvParamSet[i];
                var ccDataDic = DataDictionary.SafeGet<IDataDictionary>(dataDicName);
                // Each carrier dictionary gets a dictionary-level info under its own name. That
                // name is then added to the general abort-and-restart list.
                _dependencyResolver.Add(new PureSuperiorDictionaryDepInfo(ccDataDic, dataDicName, null));

                // Adding the dictionary name ties a change in that carrier's settings to the
                // general abort-and-restart info.
                autoRangeForCCDepInfoNameList.Add(dataDicName);

                // Instigation infos watch one parameter of the carrier dictionary and carry a
                // per-carrier name.
                DependencyResolver.Add(new InstigationDepInfo(ccDataDic.SafeGet<IParameter>("DemodLTEBW"), "CevmModeBWDepInfo" + index));
                // Only the first carrier gets EvmSpanDepInfo and the CevmSpanDepInfo overload that
                // also takes the top-level dictionary and a true flag. The other carriers use the
                // two-argument overload.
                if (i == 0)
                {
                    // The EVM span info gets both the top-level and the carrier dictionary.
                    DependencyResolver.Add(new EvmSpanDepInfo(DataDictionary, ccDataDic, index));
                    DependencyResolver.Add(new CevmSpanDepInfo(DataDictionary, ccDataDic, index, true));
                }
                else
                {
                    // Carriers 1 to 4 get the CevmSpanDepInfo overload without the top-level
                    // dictionary.
                    DependencyResolver.Add(new CevmSpanDepInfo(ccDataDic, index));
                }
                // The resolution length parameter is watched through an instigation info named
                // with the carrier index.
                DependencyResolver.Add(new InstigationDepInfo(ccDataDic.SafeGet<IParameter>("DemodLTEResLen"), "ResLenInSlotsDepInfo" + index));
                // The offset and interval infos in symbols and in slots are each registered per
                // carrier.
                DependencyResolver.Add(new MeasOffsetInSymbolsDepInfo(ccDataDic, index));
                DependencyResolver.Add(new MeasOffsetInSlotsDepInfo(ccDataDic, index));
                DependencyResolver.Add(new MeasIntInSymbolsDepInfo(ccDataDic, index));
                DependencyResolver.Add(new MeasIntInSlotsDepInfo(ccDataDic, index));
                // The analysis start boundary info is registered per carrier like the offset and
                // interval infos above it.
                DependencyResolver.Add(new AnalysisStartBoundaryDepInfo(ccDataDic, index));
                // The PRACH info has its own class; the PUSCH, PUCCH and SRS flags below reuse
                // UlAutoExtraPrachActiveDepInfo.
                DependencyResolver.Add(new UlAutoPrachActiveDepInfo(ccDataDic, index));
                // The extra PRACH class is reused three times, each with a different parameter key
                // and info name.
                DependencyResolver.Add(new UlAutoExtraPrachActiveDepInfo(ccDataDic, "DemodLTE_Auto_UL_U1_PUSCH_Active", "UlAutoPuschActiveDepInfo" + index));
                DependencyResolver.Add(new UlAutoExtraPrachActiveDepInfo(ccDataDic, "DemodLTE_Auto_UL_U1_PUCCH_Active", "UlAutoPucchActiveDepInfo" + index));
                DependencyResolver.Add(new UlAutoExtraPrachActiveDepInfo(ccDataDic, "DemodLTE_Auto_UL_U1_SRS_Active", "UlAutoSRSActiveDepInfo" + index));
                // Per-user PRACH active array has its own class, as in the auto case above.
                DependencyResolver.Add(new UlUserPrachActiveArrayDepInfo(ccDataDic, index));
                // Unlike the auto case, the name prefix and index are passed separately here
                // rather than concatenated.
                DependencyResolver.Add(new UlUserExtraPrachActiveArrayDepInfo(ccDataDic, "DemodLTE_UL_U_PUSCH_Active_Array", "UlUserPuschActiveArrayDepInfo", index));
                DependencyResolver.Add(new UlUserExtraPrachActiveArrayDepInfo(ccDataDic, "DemodLTE_UL_U_PUCCH_Active_Array", "UlUserPucchActiveArrayDepInfo", index));
                DependencyResolver.Add(new UlUserExtraPrachActiveArrayDepInfo(ccDataDic, "DemodLTE_UL_U_SRS_Active_Array", "UlUserSRSActiveArrayDepInfo", index));
                // Uplink sync type and the PUSCH include arrays are registered per carrier.
                DependencyResolver.Add(new UlSyncTypeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new PuschIncludeArrayDepInfo(ccDataDic, index));
                DependencyResolver.Add(new PuschDmrsIncludeArrayDepInfo(ccDataDic, index));

                // Pattern: a value info is registered under a name, then an AutoSwitchDepInfo
                // lists that exact name. The two strings must match character for character,
                // including the spelling used here.
                _dependencyResolver.Add(new LteAdvDataObjectDepInfo(ccDataDic.SafeGet<INumericParameter>("DemodLTEEqTrainingMovingAvgLength"), "EqTrainingMovingAvgLengthdDepInfo" + index));
                // The boolean moving-average switch names the length info built just above.
                _dependencyResolver.Add(new AutoSwitchDepInfo(ccDataDic.SafeGet<IBooleanParameter>("DemodLTEEqTrainingMovingAvg"), new string[] { "EqTrainingMovingAvgLengthdDepInfo" + index }, "EqTrainingMovingAvgDepInfo" + index));

                // Cyclic prefix mode is registered as a value info first, so the auto info below
                // can name it.
                _dependencyResolver.Add(new LteAdvDataObjectDepInfo(ccDataDic.SafeGet<IEnumParameter>("DemodLTECpLengthMode"), "CpLengthModeDepInfo" + index));
                // The CP auto info gets both the enum mode parameter and the local auto boolean,
                // plus the name of the mode info.
                _dependencyResolver.Add(new CpLengthModeAutoDepInfo(ccDataDic.SafeGet<IEnumParameter>("DemodLTECpLengthMode"), ccDataDic.SafeGet<IBooleanParameter>("CpLengthModeAutoLocal"), "CpLengthModeAutoDepInfo" + index, new string[] { "CpLengthModeDepInfo" + index }));
                // Antenna port follows the same value-then-switch pattern as the equalizer
                // training length above.
                _dependencyResolver.Add(new LteAdvDataObjectDepInfo(ccDataDic.SafeGet<IEnumParameter>("DemodLTEAntennaPort"), "AntennaPortDepInfo" + index));
                // The antenna auto boolean drives the antenna-port info named just above.
                _dependencyResolver.Add(new AutoSwitchDepInfo(ccDataDic.SafeGet<IBooleanParameter>("LTEAntennaAutoLocal"), new string[] { "AntennaPortDepInfo" + index }, "AntennaPortAutoDepInfo" + index));

                // Five information-size values are registered before their five auto switches,
                // which refer to them by name.
                _dependencyResolver.Add(new LteAdvDataObjectDepInfo(ccDataDic.SafeGet<IIntParameter>("DemodLTEPuschHarqAckInfoSize"), "PuschHarqAckInfoSizeDepInfo" + index));
                _dependencyResolver.Add(new LteAdvDataObjectDepInfo(ccDataDic.SafeGet<IIntParameter>("DemodLTEPuschRiInfoSize"), "PuschRiInfoSizeDepInfo" + index));
                _dependencyResolver.Add(new LteAdvDataObjectDepInfo(ccDataDic.SafeGet<IIntParameter>("DemodLTEPuschCqiPmiInfoSize"), "PuschCqiPmiInfoSizeDepInfo" + index));
                _dependencyResolver.Add(new LteAdvDataObjectDepInfo(ccDataDic.SafeGet<IIntParameter>("DemodLTEPucchHarqAckInfoSize"), "PucchHarqAckInfoSizeDepInfo" + index));
                _dependencyResolver.Add(new LteAdvDataObjectDepInfo(ccDataDic.SafeGet<IIntParameter>("DemodLTEPucchCqiPmiInfoSize"), "PucchCqiPmiInfoSizeDepInfo" + index));

                // Each auto switch lists exactly one value info, pairing the sizes above in the
                // same order.
                _dependencyResolver.Add(new AutoSwitchDepInfo(ccDataDic.SafeGet<IBooleanParameter>("DemodLTEPuschHarqAckInfoSizeAuto"), new string[] { "PuschHarqAckInfoSizeDepInfo" + index }, "PuschHarqAckInfoSizeAutoDepInfo" + index));
                _dependencyResolver.Add(new AutoSwitchDepInfo(ccDataDic.SafeGet<IBooleanParameter>("DemodLTEPuschRiInfoSizeAuto"), new string[] { "PuschRiInfoSizeDepInfo" + index }, "PuschRiInfoSizeAutoDepInfo" + index));
                _dependencyResolver.Add(new AutoSwitchDepInfo(ccDataDic.SafeGet<IBooleanParameter>("DemodLTEPuschCqiPmiInfoSizeAuto"), new string[] { "PuschCqiPmiInfoSizeDepInfo" + index }, "PuschCqiPmiInfoSizeAutoDepInfo" + index));
                _dependencyResolver.Add(new AutoSwitchDepInfo(ccDataDic.SafeGet<IBooleanParameter>("DemodLTEPucchHarqAckInfoSizeAuto"), new string[] { "PucchHarqAckInfoSizeDepInfo" + index }, "PucchHarqAckInfoSizeAutoDepInfo" + index));
                _dependencyResolver.Add(new AutoSwitchDepInfo(ccDataDic.SafeGet<IBooleanParameter>("DemodLTEPucchCqiPmiInfoSizeAuto"), new string[] { "PucchCqiPmiInfoSizeDepInfo" + index }, "PucchCqiPmiInfoSizeAutoDepInfo" + index));

                // The transmission-mode bitmask, general include, modes 1 through 9 and the
                // general transmission-mode include are each registered per carrier.
                DependencyResolver.Add(new TransmissionModeIncludeBitMaskDepInfo(ccDataDic, index));
                DependencyResolver.Add(new GeneralTMIncludeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new TransmissionMode1IncludeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new TransmissionMode2IncludeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new TransmissionMode3IncludeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new TransmissionMode4IncludeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new TransmissionMode5IncludeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new TransmissionMode6IncludeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new TransmissionMode7IncludeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new TransmissionMode8IncludeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new TransmissionMode9IncludeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new GeneralTransmissionModeIncludeDepInfo(ccDataDic, index));
                // The multi-carrier filter receives the measurement, both dictionaries and the
                // integer carrier index rather than the string.
                DependencyResolver.Add(new MultiCarrierFilterDepInfo(this, ccDataDic, DataDictionary, i));
                // The non-allocated info needs the top-level dictionary as well as the carrier
                // dictionary.
                DependencyResolver.Add(new CarrierNonAllocatedDepInfo(ccDataDic, DataDictionary, index));
                DependencyResolver.Add(new HOMEnabledDepInfo(ccDataDic, index));
                DependencyResolver.Add(new DLAutoUserCountDepInfo(ccDataDic, index));

                #region MIMO
                // The MIMO antenna count and equalizer training infos are registered per carrier.
                _dependencyResolver.Add(new NumTxAntennaDepInfo(ccDataDic, index));
                _dependencyResolver.Add(new EqTrainingDepInfo(ccDataDic, index));
                #endregion MIMO

                // The cell ID is a value info. Cell ID mode and downlink sync type are watched
                // through instigation infos.
                _dependencyResolver.Add(new LteAdvDataObjectDepInfo(ccDataDic.SafeGet<INumericParameter>("DemodLTECellId"), "CellIdDepInfo" + index));
                DependencyResolver.Add(new InstigationDepInfo(ccDataDic.SafeGet<IParameter>("CellIdModeLocal"), "CellIdModeDepInfo" + index));
                DependencyResolver.Add(new InstigationDepInfo(ccDataDic.SafeGet<IParameter>("DLSyncType"), "DLSyncTypeDepInfo" + index));
                // NewCellIdModeDepInfo takes the integer index, not the string suffix.
                _dependencyResolver.Add(new NewCellIdModeDepInfo(ccDataDic, i));
                DependencyResolver.Add(new DlPilotPRSTypeDepInfo(ccDataDic, index));


                #region NB-IoT
                // The NB-IoT infos follow, all keyed per carrier with the same zero-based suffix.
                DependencyResolver.Add(new NAnalysisStartBoundaryDepInfo(ccDataDic, index));
                DependencyResolver.Add(new InstigationDepInfo(ccDataDic.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_RUTones_Type"), "NAutoUlRUTonesTypeDepInfo" + index));
                DependencyResolver.Add(new InstigationDepInfo(ccDataDic.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_SubCar_Spacing"), "NAutoUlSubCarrierSpacingDepInfo" + index));
                DependencyResolver.Add(new NAutoPuschSubCarOffsetDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NAutoPuschSubCarIndFieldDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NUlRUTonesTypeArrayDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NUlSubCarSpacingArrayDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NPuschSubCarOffsetArrayDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NPuschSubCarIndFieldArrayDepInfo(ccDataDic, index));
                DependencyResolver.Add(new InstigationDepInfo(ccDataDic.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_Pusch_BaseSeq_State"), "NAutoPuschBaseSeqStateDepInfo" + index));
                DependencyResolver.Add(new InstigationDepInfo(ccDataDic.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_CellID"), "NAutoUlCellIdDepInfo" + index));
                DependencyResolver.Add(new NAutoPuschBaseSeqIndexDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NUlUserCellIdArrayDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NPuschBaseSeqStateArrayDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NPuschBaseSeqIndexArrayDepInfo(ccDataDic, index));
                DependencyResolver.Add(new InstigationDepInfo(ccDataDic.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_Pusch_Format"), "NAutoPuschFormatDepInfo" + index));
                DependencyResolver.Add(new NAutoPuschT1ModTypeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NPuschFormatArrayDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NPuschT1ModTypeArrayDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NAutoPuschT1RUCountDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NPuschT1RUCountArrayDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NChanTypePerSubframeArrayDepInfo(ccDataDic, index));
                // The reference carrier and RB offset infos also take the top-level dictionary,
                // because they span carriers.
                DependencyResolver.Add(new NReferenceCCDepInfo(DataDictionary, ccDataDic, index));
                DependencyResolver.Add(new NRBOffsetInCCDepInfo(DataDictionary, ccDataDic, index));
                DependencyResolver.Add(new NCarrierFreqOffsetAutoCalcDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NPrachActiveDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NAutoPuschActiveDepInfoDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NPuschActiveArrayDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NUlSyncTypeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NPrachNumSubcarriersDepInfo(ccDataDic, index));
                DependencyResolver.Add(new NPrachSubcarrierOffsetDepInfo(ccDataDic, index));

                // The MPDCCH include and PBCH repetition infos are registered ahead of the MPDCCH
                // parameter arrays.
                DependencyResolver.Add(new MpdcchIncludeDepInfo(ccDataDic, index));
                DependencyResolver.Add(new PbchRepetitionActiveDepInfo(ccDataDic, index));
                #region Parameter Arrays
                // Each array info name is kept in a local because it is used twice: once to
                // register the array instigator and once in the selected-setting lists below.
                var mpdcchSet0RbIdxChangedIndex = "MpdcchSet0RbIdxArrayDepInfo" + index;
                DependencyResolver.Add(new PureInstigatorParamaterArrayDepInfo(ccDataDic, "MpdcchSet0RbIdx", mpdcchSet0RbIdxChangedIndex));
                var mpdcchSet1RbIdxChangedIndex = "MpdcchSet1RbIdxArrayDepInfo" + index;
                DependencyResolver.Add(new PureInstigatorParamaterArrayDepInfo(ccDataDic, "MpdcchSet1RbIdx", mpdcchSet1RbIdxChangedIndex));
                var mpdcchSet0RbNumChangedIndex = "MpdcchSet0RbNumArrayDepInfo" + index;
                DependencyResolver.Add(new PureInstigatorParamaterArrayDepInfo(ccDataDic, "MpdcchSet0PrbNum", mpdcchSet0RbNumChangedIndex));
                var mpdcchSet1RbNumChangedIndex = "MpdcchSet1RbNumArrayDepInfo" + index;
                DependencyResolver.Add(new PureInstigatorParamaterArrayDepInfo(ccDataDic, "MpdcchSet1PrbNum", mpdcchSet1RbNumChangedIndex));
                var selectedMpdcchIndexDataChangedIndex = "SelectedMpdcchIndex" + index;
                // The selected MPDCCH index is looked up as the concrete IntParameter type rather
                // than through an interface.
                DependencyResolver.Add(new InstigationDepInfo(ccDataDic.SafeGet<IntParameter>("SelectedMpdcchIndex"), selectedMpdcchIndexDataChangedIndex));
                #endregion Parameter Arrays

                #region Selected Settings
                // Each selected-setting info gets a target key, a source array key, its own name
                // and two watched names: the source array's info and the selected index. A change
                // to either name is then tied to it.
                DependencyResolver.Add(new SelectedMpdcchSettingDepInfo(ccDataDic, "SelectedMpdcchSet0RbAllocIndex", "MpdcchSet0RbIdx", "SelectedMpdcchSet0RbAllocDepInfo" + index, new string[] { mpdcchSet0RbIdxChangedIndex, selectedMpdcchIndexDataChangedIndex }));
                DependencyResolver.Add(new SelectedMpdcchSettingDepInfo(ccDataDic, "SelectedMpdcchSet1RbAllocIndex", "MpdcchSet1RbIdx", "SelectedMpdcchSet1RbAllocDepInfo" + index, new string[] { mpdcchSet1RbIdxChangedIndex, selectedMpdcchIndexDataChangedIndex }));
                DependencyResolver.Add(new SelectedMpdcchSettingDepInfo(ccDataDic, "SelectedMpdcchSet0RbPairsNum", "MpdcchSet0PrbNum", "SelectedMpdcchSet0RbNumDepInfo" + index, new string[] { mpdcchSet0RbNumChangedIndex, selectedMpdcchIndexDataChangedIndex }));
                DependencyResolver.Add(new SelectedMpdcchSettingDepInfo(ccDataDic, "SelectedMpdcchSet1RbPairsNum", "MpdcchSet1PrbNum", "SelectedMpdcchSet1RbNumDepInfo" + index, new string[] { mpdcchSet1RbNumChangedIndex, selectedMpdcchIndexDataChangedIndex }));
                #endregion Selected Settings

                #endregion NB-IoT
            }
            // Appended after the loop so the abort list also covers the carrier reference
            // frequency and EMTC analysis.
            autoRangeForCCDepInfoNameList.Add("CarrierRefFreq");
            // The EMTC entry uses the class name, like the seeded entries.
            autoRangeForCCDepInfoNameList.Add(typeof(EMTCAnalysisDepInfo).Name);
            // ToArray takes a copy, so anything added to the list after this line would not reach
            // this info.
            _dependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, autoRangeForCCDepInfoNameList.ToArray()));

            // Gets every trace-name string collected in the trace loop.
            _dependencyResolver.Add(new EvmTraceNameAbortRestartDepInfo(this, traceNameDepInfoList.ToArray()));


            // CEVM SCPI command view switch
            _dependencyResolver.Add(new CevmAbortRestartDepInfo(this, _dataDictionary));

            // Amplitude correction
            AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, _dependencyResolver);

            // SCPI view
            scpiParam = DataDictionary["DemodLTEPresetView"] as IEnumParameter;
            // The string ScpiViewSwitchDepInfo is the name that WpfSimpleViewSwitchDepInfo lists
            // below, so both must stay equal.
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>("DemodLTEPresetView"), "ScpiViewSwitchDepInfo"));
            // The table maps each ViewPresets value to its display name. Dictionary.Add throws on
            // a duplicate key, so each preset may appear only once.
            viewNameMap = new Dictionary<Enum, string>();
            viewNameMap.Add(ViewPresets.Basic, "Basic");
            viewNameMap.Add(ViewPresets.Summary, "Meas Summary");
            viewNameMap.Add(ViewPresets.RBSlot, "RB Slot Meas");
            viewNameMap.Add(ViewPresets.Subcarrier, "Subcarrier Meas");
            viewNameMap.Add(ViewPresets.MIMO, "MIMO Summary");
            viewNameMap.Add(ViewPresets.CrossCarriers, "Cross Carriers Summary");
            viewNameMap.Add(ViewPresets.DerotatedIQ, "Derotated IQ (NB-IoT)");
            viewNameMap.Add(ViewPresets.MIMOInfo, "MIMO Info");
            // The view-switch info lists the SCPI view info by name and gets its settings through
            // the object initializer.
            _dependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(DataDictionary, new String[] { "ScpiViewSwitchDepInfo" })
            {
                // The view switch reads the preset view from the DemodLTEPresetView key and looks
                // display names up in the table above.
                Measinfo = this.MeasurementInfo,
                ViewSwitchDataKey = "DemodLTEPresetView",
                ViewNameTable = viewNameMap,
            });

            // Runs after every Add so all registered infos exist before related data objects are
            // connected.
            ConnectRelatedDataObjects();
            // Init is the last step, called only once the whole set of infos is registered and
            // connected.
            _dependencyResolver.Init();
        }
    }
}
