/*
 * Holds per-component-carrier state for an LTE-Advanced EVM measurement: parameter caches,
 * validity flags, non-BEBOP hashtables and calculation engines, one of each per carrier index 0 to
 * 4. The constructor creates all of these and hands the engines to the MAC as its engine pool.
 * Subclasses supply engine configuration and parameter updates through the abstract members. Trace
 * selection runs in stages: UpdateTraceGroup sorts the view configurations into per-carrier name
 * lists and a cross-carrier list, ClearTraceState turns off every trace flag on one engine, and
 * UpdateTraceState turns flags back on from that carrier's list. ReleaseResources empties the
 * caches and resets the flags but keeps the engines.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.GpsaTypes;
using BriroDor.Measurements.VSA;
using BriroDor.Measurements.Lte;
using BriroDor.MAC;

using MsrLte = Agilent.TMFramework.Lte;
using MsrLteAdv = BriroDor.MAC.LteAdv;
using MsrCore = BriroDor.MAC.Msr;
using Keysight.SA.Application;

#endregion

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// Helper class for setting up measurement component carriers.
    /// </summary>
    internal abstract class CarrierSetupHelperBase
    {
        protected readonly IDataDictionary _data;
        protected readonly LteAdvEvmMeasurement _meas;
        protected readonly LteAdvEvmMac _mac;
        /// <summary>
        /// Fixed configuration used to pick reference data from the MAC's BEBOP reference table
        /// when the engines are first built; it does not depend on the constructor's
        /// bopConfiguration argument.
        /// </summary>
        private const MsrBopConfiguration BEBOP_CONFIG = MsrBopConfiguration.NBIoT;

        /// <summary>
        /// View-to-carrier mappings read on every UpdateTraceGroup call; the array is held by
        /// reference, so changes its owner makes to the elements are seen on the next call.
        /// </summary>
        protected ViewCCConfig[] _viewCCCfgs;
        protected bool _isTDD;
        /// <summary>
        /// Implemented by subclasses to return the acquisition settings and calculation engine for
        /// the carrier at carrierIndex.
        /// </summary>
        public abstract void GetCompCarrierConfigAggregatedBW(int carrierIndex, out MsrCore.IQAcqConfigWithAtten outAcqConfig, out MsrLteAdv.BebopCalcEngineLteAdv outCalcEngine);

        /// <summary>
        /// To store BEBOP inputs
        /// </summary>
        public MsrCore.BebopParameterDataWrapper[] BebopParamCache
        {
            // Indexed by carrier number 0 to 4; the constructor fills every slot, and
            // ReleaseResources clears entries in place rather than replacing them.
            get;
            private set;
        }

        /// <summary>
        /// a flag indicating the validity of outputs in bebopParameterCache;
        /// when update needed, this flag is set to 'false'.
        /// </summary>
        public bool[] CacheValidFlags
        {
            // A false entry marks the matching cache slot as needing an update; all five start
            // false and ReleaseResources sets them false again.
            get;
            private set;
        }

        /// <summary>
        /// To store NON-BEBOP inputs from Hashtable
        /// </summary>
        public Hashtable[] NonBebopParamCache
        {
            // One Hashtable per carrier, created empty in the constructor and emptied again by
            // ReleaseResources.
            get;
            private set;
        }

        /// <summary>
        /// Per-carrier switch read by UpdateCopyAutoToManualVectorsCached; all entries start false
        /// and ReleaseResources resets them to false.
        /// </summary>
        public bool[] IsCopyAutoToManualVectorsCachedV { get; private set; }

        /// <summary>
        /// Array of BEBOP calculation engines
        /// </summary>
        public MsrLteAdv.BebopCalcEngineLteAdv[] BebopCalcEngines
        {
            // Indexed by carrier number. The runtime array is BebopCalcEngineNBIoT[], so by array
            // covariance any element stored into it must be that type or a subtype, or the store
            // throws ArrayTypeMismatchException.
            get;
            private set;
        }


        /// <summary>
        /// Five name lists, one per carrier index, filled by UpdateTraceGroup and read by
        /// UpdateTraceState; the count must match the five engines because the same index selects
        /// both.
        /// </summary>
        protected List<String>[] _traceGroups = new List<string>[] { new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>() };
        /// <summary>
        /// Trace names of views assigned to the cross-carrier slot rather than to a single carrier.
        /// </summary>
        protected List<String> _crossCCTraces = new List<String>();

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="data">common storage of measurement data</param>
        /// <param name="meas">handle to the measurement object</param>
        /// <param name="mac">handle to the MAC object</param>
        protected CarrierSetupHelperBase(IDataDictionary data, LteAdvEvmMeasurement meas, LteAdvEvmMac mac, ViewCCConfig[] viewCCCfgs ,MsrBopConfiguration? bopConfiguration = null)
        {
            _data = data;
            _meas = meas;
            _mac = mac;
            _viewCCCfgs = viewCCCfgs;

            // First pass: each slot gets the reference data stored under the fixed BEBOP_CONFIG
            // key of the MAC table.
            BebopParamCache = new MsrCore.BebopParameterDataWrapper[5];

            NonBebopParamCache = new Hashtable[5];
            CacheValidFlags = new bool[5];
            IsCopyAutoToManualVectorsCachedV = new bool[5];

            BebopCalcEngines = new MAC.BebopCalcEngineNBIoT[5];

            for (int i = 0; i < 5; i++)
            {
                BebopParamCache[i] = new MsrCore.BebopParameterDataWrapper() { ReferenceData = _mac.BebopReferenceTable[BEBOP_CONFIG] };
                NonBebopParamCache[i] = new Hashtable();
                CacheValidFlags[i] = false;

                // Each engine gets the MAC's array manager observer and its carrier index as
                // CalcEngineID, so engine i serves carrier i.
                BebopCalcEngines[i] = new MAC.BebopCalcEngineNBIoT(_mac.ArrayManagerObserver)
                {
                    CalcEngineID = i
                };
            }

            // The MAC receives this same array, so engines reached through the MAC and through
            // BebopCalcEngines are the same objects.
            _mac.BebopCalcEnginePool = BebopCalcEngines;

            // The cache and validity flags are rebuilt as new arrays; from here on each slot's
            // reference data comes from the optional bopConfiguration argument.
            BebopParamCache = new MsrCore.BebopParameterDataWrapper[5];
            CacheValidFlags = new bool[5];

            // Stays null when no configuration is passed, so every cache slot then carries null
            // ReferenceData.
            Hashtable id = null;

            if (bopConfiguration.HasValue)
            {
                id = mac.BebopReferenceTable[bopConfiguration.Value];
            }

            // Set an initial configuration for each bebop calc engine. This depends on whether we are in NBIoT or LTE
            for (int i = 0; i < 5; i++)
            {
                BebopParamCache[i] = new MsrCore.BebopParameterDataWrapper() { ReferenceData = id };
                CacheValidFlags[i] = false;
            }
        }

        public abstract Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration);

        protected abstract void MoveUserEnabledV(int ccID, BriroDor.MAC.Msr.BebopParameterDataWrapper wrapper);

        /// <summary>
        /// Subclasses apply a recomputation request to the engines' LTE-Advanced parameters.
        /// </summary>
        public abstract void UpdateCalcEngineLteAdvParameters(RecomputationRequest rr);

        /// <summary>
        /// Prepare the measurement-specific resources
        /// </summary>
        public void PrepareResources()
        {

        }

        /// <summary>
        /// Free the measurement-specific resources
        /// </summary>
        public void ReleaseResources()
        {
            // clear all cached data
            for (int iCC = 0; iCC < 5; iCC++)
            {
                // Entries are cleared in place, so the arrays and wrappers built in the
                // constructor stay usable afterwards; the engines and their trace flags are not
                // reset here.
                BebopParamCache[iCC].Clear();
                CacheValidFlags[iCC] = false;
                NonBebopParamCache[iCC].Clear();
                IsCopyAutoToManualVectorsCachedV[iCC] = false;
            }
        }

        /// <summary>
        /// Turns off every trace and table flag on one carrier's engine. UpdateTraceState only ever
        /// sets flags to true, so this reset must come first or traces from an earlier selection
        /// stay active. ccID must be 0 to 4.
        /// </summary>
        public virtual void ClearTraceState(int ccID)
        {
            var engine = BebopCalcEngines[ccID];

            engine.IsIqMeasTraceActive = false;
            engine.IsIqMeasTimeTraceActive = false;
            engine.IsDerotatedIqMeasTraceActive = false;
            engine.IsDerotatedIqMeasTimeTraceActive = false;
            engine.IsFrameSummaryTraceActive = false;
            engine.IsAllocationTraceActive = false;
            engine.IsIqRefTraceActive = false;
            engine.IsIqRefTimeTraceActive = false;
            engine.IsDerotatedIqRefTraceActive = false;
            engine.IsDerotatedIqRefTimeTraceActive = false;
            engine.IsErrorVectorSpectrumTraceActive = false;
            engine.IsErrorVectorTimeTraceActive = false;
            engine.IsRmsErrorVectorSpectrumTraceActive = false;
            engine.IsRmsErrorVectorTimeTraceActive = false;
            engine.IsMimoInfoTableActive = false;
            engine.IsMimoEqChFreqRespActive = false;
            engine.IsMimoEqChFreqRespDiffActive = false;
            engine.IsMimoEqImplsRespActive = false;
            engine.IsMimoCTEActive = false;
            engine.IsEqChanFreqRespActive = false;
            engine.IsEqChanFreqRespInstActive = false;
            engine.IsEqChanFreqRespDiffActive = false;
            engine.IsEqChanFreqRespDiffInstActive = false;
            engine.IsEqImpulseResponseActive = false;
            engine.IsPerSlotEqChanFreqRespActive = false;
            engine.IsCTEActive = false;
            engine.IsFreqErrPerSlotActive = false;
            engine.IsIQOffsetPerSlotActive = false;
            engine.IsInBandEmissionActive = false;
            engine.IsDLRbErrorMagSpectrum1Active = false;
            engine.IsULRbErrorMagSpectrum1Active = false;
            engine.IsDLRbErrorMagTime1Active = false;
            engine.IsULRbErrorMagTime1Active = false;
            engine.IsDLRbErrorPowerSpectrum1Active = false;
            engine.IsULRbErrorPowerSpectrum1Active = false;
            engine.IsDLRbErrorPowerTime1Active = false;
            engine.IsULRbErrorPowerTime1Active = false;
            engine.IsDecodedSymbolTableActive = false;
            engine.IsSymbolTableActive = false;
            engine.IsUERSWeightsActive = false;
            engine.IsPreDemodTimeActive = false;
            engine.IsPreDemodSpectrumActive = false;
            engine.IsPreDemodSpectrumInstActive = false;
            engine.IsDlDecodeInfoTableActive = false;
            engine.IsUlDecodeInfoTableActive = false;
            engine.IsIqFreqRefTraceActive = false;
            engine.IsIqFreqMeasTraceActive = false;
            engine.IsCAInbandEmissionActive = false;
        }

        /// <summary>
        /// Turns on engine flags for each trace name in the carrier's group. Names are compared
        /// with DisplayNames.GetRightName of a base name and the carrier index, so the group holds
        /// carrier-specific names. An empty group leaves every flag untouched.
        /// </summary>
        public virtual void UpdateTraceState(int ccID)
        {
            var engine = BebopCalcEngines[ccID];

            foreach (string n in _traceGroups[ccID])
            {
                // Any name at all, matched or not, enables these three flags, so a non-empty group
                // always has them set.
                engine.IsIqMeasTraceActive = true;
                engine.IsDerotatedIqMeasTraceActive = true;
                engine.IsAllocationTraceActive = true;

                // These two checks sit outside the else-if chain below, so a name is still tested
                // against the chain after them.
                if (n.Equals(DisplayNames.GetRightName("Layer IQ Ref1", ccID)) || n.Equals(DisplayNames.GetRightName("Demod IQ Ref1", ccID)))
                    engine.IsIqRefTraceActive = true;
                if (n.Equals(DisplayNames.GetRightName("Demod Derotated IQ Ref1", ccID)))
                    engine.IsDerotatedIqRefTraceActive = true;

                // From here at most one flag is set per name, and the first matching branch wins.
                // In this chain, RB error and power traces whose names start with Layer set the DL
                // flags and those starting with Demod set the UL flags, matching the Layer/Demod
                // split by link type in UpdateTraceGroup.
                if (n.Equals(DisplayNames.GetRightName("Layer IQ Meas Time1", ccID)) || n.Equals(DisplayNames.GetRightName("Demod IQ Meas Time1", ccID)))
                    engine.IsIqMeasTimeTraceActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod Derotated IQ Meas Time1", ccID)))
                    engine.IsDerotatedIqMeasTimeTraceActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer IQ Ref Time1", ccID)) || n.Equals(DisplayNames.GetRightName("Demod IQ Ref Time1", ccID)))
                    engine.IsIqRefTimeTraceActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod Derotated IQ Ref Time1", ccID)))
                    engine.IsDerotatedIqRefTimeTraceActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer IQ Freq Meas1", ccID)) || n.Equals(DisplayNames.GetRightName("Demod IQ Freq Meas1", ccID)))
                    engine.IsIqFreqMeasTraceActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer IQ Freq Ref1", ccID)) || n.Equals(DisplayNames.GetRightName("Demod IQ Freq Ref1", ccID)))
                    engine.IsIqFreqRefTraceActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod Frame Summary1", ccID)))
                    engine.IsFrameSummaryTraceActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer Error Vector Spectrum1", ccID)) || n.Equals(DisplayNames.GetRightName("Demod Error Vector Spectrum1", ccID)))
                    engine.IsErrorVectorSpectrumTraceActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer Error Vector Time1", ccID)) || n.Equals(DisplayNames.GetRightName("Demod Error Vector Time1", ccID)))
                    engine.IsErrorVectorTimeTraceActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer RMS Error Vector Spectrum1", ccID)) || n.Equals(DisplayNames.GetRightName("Demod RMS Error Vector Spectrum1", ccID)))
                    engine.IsRmsErrorVectorSpectrumTraceActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer RMS Error Vector Time1", ccID)) || n.Equals(DisplayNames.GetRightName("Demod RMS Error Vector Time1", ccID)))
                    engine.IsRmsErrorVectorTimeTraceActive = true;
                else if (n.Equals(DisplayNames.GetRightName("MIMO Info Table1", ccID)))
                    engine.IsMimoInfoTableActive = true;
                else if (n.Equals(DisplayNames.GetRightName("MIMO Eq Chan Freq Resp1", ccID)))
                    engine.IsMimoEqChFreqRespActive = true;
                else if (n.Equals(DisplayNames.GetRightName("MIMO Eq Chan Freq Resp Diff1", ccID)))
                    engine.IsMimoEqChFreqRespDiffActive = true;
                else if (n.Equals(DisplayNames.GetRightName("MIMO Eq Impulse Response1", ccID)))
                    engine.IsMimoEqImplsRespActive = true;
                else if (n.Equals(DisplayNames.GetRightName("MIMO Common Tracking Error1", ccID)))
                    engine.IsMimoCTEActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod DL Decode Info1", ccID)))
                    engine.IsDlDecodeInfoTableActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod UL Decode Info1", ccID)))
                    engine.IsUlDecodeInfoTableActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod Eq Chan Freq Resp1", ccID)))
                    engine.IsEqChanFreqRespActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod Inst Eq Chan Freq Resp1", ccID)))
                    engine.IsEqChanFreqRespInstActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod Eq Chan Freq Resp Diff1", ccID)))
                    engine.IsEqChanFreqRespDiffActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod Inst Eq Chan Freq Resp Diff1", ccID)))
                    engine.IsEqChanFreqRespDiffInstActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod Eq Impulse Response1", ccID)))
                    engine.IsEqImpulseResponseActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod Per Slot Eq Chan Freq Resp1", ccID)))
                    engine.IsPerSlotEqChanFreqRespActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod Common Tracking Error1", ccID)))
                    engine.IsCTEActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod Freq Err Per Slot1", ccID)))
                    engine.IsFreqErrPerSlotActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod IQ Offset Per Slot1", ccID)))
                    engine.IsIQOffsetPerSlotActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod In-band Emissions1", ccID)))
                    engine.IsInBandEmissionActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer RB Error Mag Spectrum1", ccID)))
                    engine.IsDLRbErrorMagSpectrum1Active = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod RB Error Mag Spectrum1", ccID)))
                    engine.IsULRbErrorMagSpectrum1Active = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer RB Error Mag Time1", ccID)))
                    engine.IsDLRbErrorMagTime1Active = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod RB Error Mag Time1", ccID)))
                    engine.IsULRbErrorMagTime1Active = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer RB Power Spectrum1", ccID)))
                    engine.IsDLRbErrorPowerSpectrum1Active = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod RB Power Spectrum1", ccID)))
                    engine.IsULRbErrorPowerSpectrum1Active = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer RB Power Time1", ccID)))
                    engine.IsDLRbErrorPowerTime1Active = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod RB Power Time1", ccID)))
                    engine.IsULRbErrorPowerTime1Active = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer Symbol Table1", ccID)) || n.Equals(DisplayNames.GetRightName("Demod Symbol Table1", ccID)))
                    engine.IsSymbolTableActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Demod Decoded Symbol Table1", ccID)) || n.Equals(DisplayNames.GetRightName("Demod CW0 Decoded Symbol Table1", ccID)))
                    engine.IsDecodedSymbolTableActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Layer UE-specific RS Weights1", ccID)))
                    engine.IsUERSWeightsActive = true;
                else if (n.Equals(DisplayNames.GetRightName("Raw Main Time1", ccID)) ||
                    n.Equals(DisplayNames.GetRightName("Time1", ccID)) ||
                    n.Equals(DisplayNames.GetRightName("Search Time1", ccID)) ||
                    n.Equals(DisplayNames.GetRightName("Inst Spectrum1", ccID)) ||
                    n.Equals(DisplayNames.GetRightName("Spectrum1", ccID)))
                {
                    // Any of the five pre-demod names enables the pre-demod time flag; the two
                    // spectrum names also enable their own spectrum flag. Example: "Inst
                    // Spectrum1" sets both IsPreDemodTimeActive and IsPreDemodSpectrumInstActive.
                    engine.IsPreDemodTimeActive = true;
                    if (n.Equals(DisplayNames.GetRightName("Inst Spectrum1", ccID)))
                        engine.IsPreDemodSpectrumInstActive = true;
                    else if (n.Equals(DisplayNames.GetRightName("Spectrum1", ccID)))
                        engine.IsPreDemodSpectrumActive = true;
                }
            }

            // Cross-carrier names are matched as literal text without GetRightName, and the same
            // list is checked whatever ccID is.
            foreach (string n in _crossCCTraces)
            {
                if (n.Equals("Cross-CC In-band Emissions1"))
                {
                    // The cross-carrier in-band emission flag is set only on an engine whose
                    // IsAllocated is false.
                    if (!engine.IsAllocated)
                    {
                        engine.IsCAInbandEmissionActive = true;
                    }
                }
            }
        }

        /// <summary>
        /// Copies a true cache flag onto the carrier's engine; a false flag leaves the engine's
        /// setting as it is, so this method never clears it.
        /// </summary>
        public virtual void UpdateCopyAutoToManualVectorsCached(int ccID)
        {
            if (IsCopyAutoToManualVectorsCachedV[ccID])
            {
                BebopCalcEngines[ccID].IsCopyAutoToManualVectorsCached = true;
            }
        }

        /// <summary>
        /// Rebuilds the per-carrier and cross-carrier name lists from the view configurations,
        /// then, unless the demod draw engine is disconnected, adds the traces the marker table
        /// needs for the selected carrier.
        /// </summary>
        public virtual void UpdateTraceGroup()
        {
            // clear list first
            foreach (List<string> l in _traceGroups)
            {
                // Earlier contents are dropped so that views no longer configured stop enabling
                // traces.
                l.Clear();
            }
            _crossCCTraces.Clear();

            foreach (ViewCCConfig v in _viewCCCfgs)
            {
                if (v.CCIndex == ViewCCConfig.ViewCCIndex.CrossCC)
                {
                    // Cross-carrier names are added without a duplicate check.
                    _crossCCTraces.Add(v.CCTraceName);
                }
                else if (v.CCIndex != ViewCCConfig.ViewCCIndex.None)
                {
                    // Views with no carrier are skipped; the others go to the list at CCNumber,
                    // which must be 0 to 4, and duplicate names are not added.
                    if (!_traceGroups[v.CCNumber].Contains(v.CCTraceName))
                        _traceGroups[v.CCNumber].Add(v.CCTraceName);
                }
            }

            if (_meas.DrawEngineStateDemod != DrawEngineStatus.Disconnected)
            {
                // Add IQ and Allocation traces which are needed for the marker table
                string layerIqMeasTraceName = "";
                string detectedAllocationsTimeTraceName = "";

                // Link type and selected carrier are read from the measurement's data dictionary;
                // the carrier enum value is used directly as the list index.
                LteLinkType currentLinkType = (LteLinkType)_meas.DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value;
                int currentCCIndex = (int)_meas.DataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier").Value;

                if (currentLinkType == LteLinkType.DL)
                {
                    // The carrier number replaces CC0 in the template name; with carrier 2 on a DL
                    // link this gives "Layer CC2 IQ Meas1" and "Layer CC2 Detected Allocations
                    // Time1". Any link type other than DL uses the Demod names.
                    layerIqMeasTraceName = "Layer CC0 IQ Meas1".Replace("CC0", String.Format("CC{0}", currentCCIndex));
                    detectedAllocationsTimeTraceName = "Layer CC0 Detected Allocations Time1".Replace("CC0", String.Format("CC{0}", currentCCIndex));
                }
                else
                {
                    layerIqMeasTraceName = "Demod CC0 IQ Meas1".Replace("CC0", String.Format("CC{0}", currentCCIndex));
                    detectedAllocationsTimeTraceName = "Demod CC0 Detected Allocations Time1".Replace("CC0", String.Format("CC{0}", currentCCIndex));
                }
                // Added only if absent. Because UpdateTraceState enables the measured IQ,
                // derotated IQ and allocation flags for any name in a group, these entries keep
                // those flags on for the selected carrier even when no view shows it.
                if (!_traceGroups[currentCCIndex].Contains(layerIqMeasTraceName))
                {
                    _traceGroups[currentCCIndex].Add(layerIqMeasTraceName);
                }

                if (!_traceGroups[currentCCIndex].Contains(detectedAllocationsTimeTraceName))
                {
                    _traceGroups[currentCCIndex].Add(detectedAllocationsTimeTraceName);
                }
            }
        }
    }
}
