using System;
using System.Collections;
using System.Collections.Generic;
using Common.DR;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Measurements;
using BriroDor.Utils;
using Keysight.SA.Data;
using Xsa.Measurement.Core;
using BriroDor.InstInterfaces;
using BriroDor.LteAdv;
using LteAdvChpRbwDepInfo = BriroDor.Measurements.LteAdv.LteAdvChpRbwDepInfo;
using BriroDor.Measurements.LteAdvCommon;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Channel Power.
    /// </summary>
    public class LteAdvChp : McChp
    {
        /// <summary>Constructor</summary>
        public LteAdvChp(IApplication parent, IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        {
        }

        /// <summary>
        /// Adding state factories for this measurement class.
        /// </summary>
        /// <param name="factoryManager"></param>
        protected override void CreateStateFactories(StateFactoryManager factoryManager)
        {
            // The base factories must exist first, since the shared carrier page copies the data
            // directory that the base has built up.
            base.CreateStateFactories(factoryManager);

            // Shared Carrier settings page
            factoryManager.Add(new LteAdvSharedCarrierParamsStateFactory(this, supportBBIQ: false, supportExtMixing: false), true);

            // Master copy.
            //
            // This is required because of the anticipated use of the
            // LteAdvSharedCarrierParamsStateFactory class. When the state
            // factory is created, it will manufacture objects that are
            // not included in the measurements data directory, but rather
            // reside in a root data directory that is copied from the
            // measurement's data directory. This object copying includes
            // -all- parameter objects in the directory, including the
            // center-frequency. Although the center frequency will be
            // synchronized with the LteAdvMasterCenterFreq anytime its
            // value is changed on the state-factory-copy of the
            // LteAdvRFBWCenterFrequency object, this masteer-copy must
            // also be synchronized -to- LteAdvRFBWCenterFrequency anytime
            // it is changed elsewhere (such as in the depinfo that syncs
            // its value with 'Center Frequency').
            DataDictionary.Add("LteAdvRFBWCenterFrequency", DataDictionary[CommonNameStrings.CenterFrequency]);

            // We must also prevent multiple updates to this object as it
            // can cause issues when the factoryManager copies the main
            // data directory over to the read-only version for the state
            // factory. This can result in the CompNDepInfo being
            // activated twice in a 'Measure' call, which can result in
            // a display of 1 CC if the last (subsequent) trigger is for 2 CCs.
            //
            // To prevent this, we modify the ParameterObjectType so that
            // it doesn't save/recall CenterFrequency and thus the depini
            // is not part of the measurement's dependency graph.
            //
            ((ISetting)DataDictionary.SafeGet<IFrequencyParameter>(CommonNameStrings.CenterFrequency)).SaveRecallType = SaveRecallType.NoSave;
        }

        override protected void AddPreselectorDepInfo()
        {
            // The band-zero check is downstream-ordered against the pure center frequency and CHP
            // span depinfos, so it reacts after either of them changes.
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, this.CenterFrequency, this.Span,
                                                        typeof(PureSuperiorCenterFrequencyDepInfo), typeof(LteAdvChpSpanDepInfo)));
        }

        override protected void AddMicrowaePathControlDepInfos()
        {
            // These depinfos must run after the low band switch bypass decision, because preamp
            // and path choice depend on which path the center frequency selects.
            Type[] downstreamDeps = { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(PureSuperiorCenterFrequencyDepInfo), typeof(LteAdvChpSpanDepInfo) };

            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
                                                new LowBandSwitchBypassDepInfo(DataDictionary, CenterFrequency, downstreamDeps));
        }

        override protected void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(_dependencyResolver, this.DataDictionary, true, true, true, true);
        }

        override protected void ModifyAbortAndRestartInstigators(List<string> abortAndRestartInstigators)
        {
            base.ModifyAbortAndRestartInstigators(abortAndRestartInstigators);

            LteAdvUtils.AddModeSetupParamRestartInstigators(abortAndRestartInstigators);
            // A change in the CHP span restarts the measurement, because span feeds the array sent
            // to the measurement engine.
            abortAndRestartInstigators.Add(typeof(LteAdvChpSpanDepInfo).Name);

            //Must track changes to DepInfos for individual CC integ BW changes
            for (int i = 0; i < 5; i++)
            {
                string ccString = i.ToString();
                // Names here must match the names given to ChpIntegBwDepInfo for each carrier, the
                // class name followed by the carrier index 0 to 4.
                abortAndRestartInstigators.Add($@"{typeof(ChpIntegBwDepInfo).Name}{ccString}");
            }
            // Must track changes to RadioDevice to verify RadioDevice doesn't
            // have volatiles that should restart.
            abortAndRestartInstigators.Add(typeof(RadioDeviceDepInfo).Name);
        }

        override protected void AddDependencyInfo()
        {
            base.AddDependencyInfo();

            // LTEMC interface path requirements
            DependencyResolver.Add(new McViewSwitchNselDepInfo(DataDictionary));
            DependencyResolver.Add(new McViewSwitchDepInfo(DataDictionary));

            // 3GPP-defined things: calculations of RefFreq, CenterFreq and ComponentCarrierFreqOffsets
            DependencyResolver.Add(new ComponentCarrierFreqOffsetDepInfo(DataDictionary));
            DependencyResolver.Add(new CarrierRefFrequencyDepInfo(DataDictionary));
            DependencyResolver.Add(new NumberOfComponentCarriersDepInfo(DataDictionary));

            // CHP tracks its IntegBW with CommonProperties->AggMinStuff.  This requires a different
            // DepInfo than found in LteAdvCommon.
            // Loop thru each CC's measparam set.
            for (int ccIdx = 0; ccIdx < 5; ccIdx++)
            {
                var ccString = ccIdx.ToString();
                // The cast yields null if the entry is not a DataDictionary, and that null is
                // passed straight into ChpIntegBwDepInfo.
                DataDictionary ccMeasParams = _dataDictionary[LteAdvNameStrings.LteAdvPowerMeasParamSet[ccIdx]] as DataDictionary;
                // One integration bandwidth depinfo per carrier, with the carrier index as the
                // name suffix that the restart instigator list relies on.
                DependencyResolver.Add(new ChpIntegBwDepInfo(ccMeasParams, DataDictionary, ccString));

            }

            // Restart and cleanup DepInfos
            LteAdvUtils.AddModeSetupParamRestartDepInfos(DataDictionary, DependencyResolver);
            DependencyResolver.Add(new LteAdvChpCarrierResultDepInfo(DataDictionary));
 
            DependencyResolver.Add(new LteAdvChpCurrentRefFreqMinMaxDepInfo(DataDictionary));
            DependencyResolver.Add(new LteAdvTotalIntegBwDepInfo(DataDictionary));
            DependencyResolver.Add(new LteAdvChpSpanAutoDepInfo(DataDictionary));

            // Any span depinfo the base class added under the same name is removed first, so only
            // this LTE-Advanced version stays in the graph.
            LteAdvChpSpanDepInfo spanDepInfo = new LteAdvChpSpanDepInfo(DataDictionary, this);
            DependencyResolver.Remove(spanDepInfo.Name); 
            DependencyResolver.Add(spanDepInfo);

            // Here we fake out the array dep-info.  Normally in LTE, we'd include the normal object and set it up for
            // LTE, but that object uses the same resolution BW as a stand-alone to 4G.  Here, we JUST need to insert
            // a depinfo that does NOT do a RBW<->NSEL resolution.....(cause it don't work).
            DependencyResolver.Remove(typeof(RbwDepInfo).Name);
            // This stands in for RbwDepInfo, so the multi-carrier arrays get built without
            // coupling RBW to NSEL.
            DependencyResolver.Add(new MultiCarrierArrayDepInfo(DataDictionary));

            // RBW follows span through the CHP-specific rule rather than the stock RbwDepInfo
            // removed above.
            DependencyResolver.Add(new LteAdvChpRbwDepInfo(m_ResBW, this.Span, m_ResBWAutoMan));
            DependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(CenterFrequency));
            // The plain CenterFreqDepInfo is removed so that only the pure superior version added
            // above drives the center frequency.
            DependencyResolver.Remove(typeof(CenterFreqDepInfo).Name);

            // Need to provide a scpiView-only version of the gateViewSwitch
            DependencyResolver.Remove(typeof(WpfGateViewOnlySwitchDepInfo).Name);
            // The name given here is the key that the WPF gate view switch below lists as an
            // upstream depinfo, so the two strings must match.
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>(EnumParameterNameStrings.McView), "ScpiViewSwitchDepInfo"));

            Dictionary<Enum, string> measView = new Dictionary<Enum, string>();
            measView.Add(McView.PowerResults, "Normal");
            measView.Add(McView.CarrierInfo, "Carrier Info");
            // Only PowerResults and CarrierInfo have view names; the gate view is named separately
            // as "Gate".
            DependencyResolver.Add(new WpfGateViewSwitchDepInfo(DataDictionary, new String[]{ "ScpiViewSwitchDepInfo" , typeof(GateViewDepInfo).Name } )
                                   { Measinfo = this.MeasurementInfo, 
                                     GateViewName = "Gate", 
                                     ViewSwitchDataKey = EnumParameterNameStrings.McView, 
                                     ViewNameTable = measView
                                   });
            
        }



        /// <summary>
        /// Our MC Chp must provide arrays to the FW.
        /// OBWs do this in their UpdateStateForMac, but do it here
        /// in a more appropriate spot---at all restarts that they
        /// would reset the values needed by the FW/Mac.
        /// </summary>
        override protected void SetCarrierInfo()
        {
            // All fields go to the engine again at every restart, so it never measures with
            // carrier data left from a previous setup.
            MacMeas.MultiCarrierMeasEnabled = true;
            MacMeas.CenterFrequency = CenterFrequency.Value;
            MacMeas.Span = Span.Value;
            MacMeas.NumberOfCarriers = LteAdvEntireCarrierInfo.NumberOfCarriers;
            // Two result formats per carrier, matching the power and power density arrays read
            // back in UpdateResults.
            MacMeas.NumberOfFormats = 2;

            // Fill an array with all the CCs.  Functions tally the total number of CCs
            // disgregarding the user's chosen "MeasureOn" selections.
            IList<BriroDor.MAC.ChannelPower.InfoPerCarrier> infoPerCarrierCollection = new List<BriroDor.MAC.ChannelPower.InfoPerCarrier>(LteAdvEntireCarrierInfo.NumberOfCarriers);
            // Every carrier is sent, including those with MeasureOn false; MeasureOn travels in
            // each entry so the engine can skip them.
            for (int i = 0; i < LteAdvEntireCarrierInfo.NumberOfCarriers; i++)
            {

                // Upstream process will be controlling the composition markers, so this defative marker setting is not important.
                BriroDor.MAC.ChannelPower.InfoPerCarrier infoCc = new BriroDor.MAC.ChannelPower.InfoPerCarrier( LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].MeasureOn,
                                                                                                                    LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].CarrierFrequency,
                                                                                                                    LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].ChpIntegBw, 1, false,
                                                                                                                    LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].ChpIntegBw, 
                                                                                                                    0.22,1, i);
                // The list order equals the carrier index, which is also passed as the last
                // constructor argument.
                infoPerCarrierCollection.Add(infoCc);
            }
            MacMeas.InfoPerCarrierCollection = infoPerCarrierCollection;
        }


        override protected void UpdateResults()
        {
            base.UpdateResults();
            {
                /////////////////
                // Per-carrier power in dBm
                /////////////////
                var chpPerCarrier = MacMeas.Variables[Constants.ChpPerCarrier].Value as List<float>;
                // This is only a debug assert; in a release build a null list throws on ToArray
                // below.
                AssertUtil.DebugAssert("", chpPerCarrier != null, "NULL Cc Powers from mac");
                
                var resultArray = DataDictionary.SafeGet<SAListParameterArray<float>>(FetchResultNameStrings.Results);
                // One value per carrier, in the same order as the carriers were sent in
                // SetCarrierInfo.
                resultArray[(int)ResultArrayIndex.CarrierPowerIndex].Value = new SAListValue<float>(chpPerCarrier.ToArray());
            }

            {
                /////////////////
                // Per-carrier power density in dBm/Hz
                /////////////////
                var psdPerCarrier = MacMeas.Variables[Constants.PsdPerCarrier].Value as List<float>;
                AssertUtil.DebugAssert("", psdPerCarrier != null, "NULL Psd from mac");

                var resultArray = DataDictionary.SafeGet<SAListParameterArray<float>>(FetchResultNameStrings.Results);
                // Power density shares the results array with power, in its own slot.
                resultArray[(int)ResultArrayIndex.PsdIndex].Value = new SAListValue<float>(psdPerCarrier.ToArray());
            }
        }

        override public void RecallingState(Hashtable data)
        {
            base.RecallingState(data);
            var chpMeasParams  = this.DataDictionary.SafeGet<DataDictionary>(LteAdvNameStrings.LteAdvPowerMeasParamSet[0]);

            // For a saved state that has an integration bandwidth but no per-carrier parameter
            // set, that single value is moved onto the first carrier.
            if (data.Contains(LteAdvNameStrings.LteAdvPowerMeasParamSet[0]) == false && data.Contains(CommonNameStrings.IntegBw))
            {
                // The stored object is unboxed as double, so a value of any other type throws
                // here.
                chpMeasParams.SafeGet<IFrequencyParameter>(FrequencyParameterNameStrings.ChpIntegrationBw).Value = (double)data[CommonNameStrings.IntegBw];
            }
        }

        #region Restrict DepInfo and PresetValue
        protected override void AddRadioDeviceRestrictDepInfos()
        {
            base.AddRadioDeviceRestrictDepInfos();

            // This limits the radio device to FDD and TDD link types.
            RadioDeviceRestrictDepFactory.AddDeps(this, _dependencyResolver,
                                                  EnumParameterNameStrings.DemodLTELinkType,
                                                  LteLinkType.FDD, LteLinkType.TDD);
        }

        protected override void SetRadioDevicePresetValue()
        {
            base.SetRadioDevicePresetValue();

            RadioDeviceRestrictDepFactory.SetPresetValue(this,
                                        EnumParameterNameStrings.DemodLTELinkType,
                                        LteLinkType.FDD, LteLinkType.TDD);
        }

        protected override void SetRadioStdDependentPresetValues(Hashtable radioStdHash)
        {
            base.SetRadioStdDependentPresetValues(radioStdHash);
            // CHP span is set back to auto whenever the radio standard presets are applied.
            _dataDictionary.SafeGet<IBooleanParameter>(FrequencyParameterNameStrings.ChpSpanAutoMan).Value = true;
        }
        #endregion Restrict DepInfo and PresetValue
    }
}
