/*
 * Handles the LTE-Advanced EVM measurement's response to MAC events, its resource setup and
 * teardown, automatic attenuation and power ranging, and the wiring of trace, marker and view
 * events. The progress and trace-update handlers share the per-carrier _ccAverageIndex counters,
 * which throttle refreshes in fast-averaging mode. PrepareResources and ReleaseResources bracket a
 * run. They save and then restore the range-auto shadow, and they enable and then disable the MAC.
 * The connect methods record Y-autoscale subscriptions in _actionsInit and _actionInitDemod, so
 * the release methods unsubscribe only what was subscribed. Auto attenuation configures
 * _autoAttenuator under the data lock, runs it unlocked, and records one result per carrier
 * processed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.Measurements;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.LteAdv;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.VSA;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using MiscEnums = BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.LteAdvEvm
{
    public abstract partial class LteAdvEvmMeasurement : VsaMeasurementBaseEx,
                                                ISAMMeasurement,
                                                ILteAdvEvmCommon,
                                                ILteaMeasurementDisplay,
                                                ILteAdvUserMappingGetter,
                                                ILteAdvUserDataProviders,
                                                ILteAdvActionHandlers
    {
      #region Mac events

      /// <summary>
      /// Publishes MAC progress only while averaging is on and no recomputation is running. This
      /// handler only reads the per-carrier counter; DoUpdateTraceOnChanged is what increments it.
      /// </summary>
      private void OnMacProgressChanged(object sender, EventArgs e) {
         if (!_averageEnabled.Value) {
            return;
         }

         if (_inRecomputation) {
            return; // do nothing, we don't need to compute traces as we're re-demoding a signal
         }

         // Throttling applies only before completion. At 100 percent the final progress is always
         // published, even if the counter is not a multiple of the fast count.
         if (_macMeas.ProgressPercentage != 100 && _averageFast.Value) {
            var args = (LteAdvEvmMac.ProgressChangedEventArgs)e;
            // The cast assumes the event args are the MAC's own ProgressChanged type. The assert
            // only checks the carrier index in debug builds.
            AssertUtil.DebugAssert("LteAdvEvmMeasurement", args.CCIndex >= 0 && args.CCIndex < 5, "Invalid component carrier index!");
            if ((_ccAverageIndex[args.CCIndex] % _averageFastCount.Value) != 0) {
               return; // for the first iterations we update only every averageFastCount new MAC updates
            }
         }
         _progressPercentage.Value = _macMeas.ProgressPercentage;
         ProgressChanged = true;
      }

      /// <summary>
      /// Refreshes the trace for one component carrier. The whole body runs under
      /// DataObject.SyncRoot, so counter checks, trace updates and display validation do not
      /// interleave with ResetCcAverageIndex or other locked work.
      /// </summary>
      private void DoUpdateTraceOnChanged(int ccIndex)
      {
         lock(DataObject.SyncRoot)
         { 
            if (!_averageEnabled.Value)
            {
               return; // On avg off mode, crash may occur
            }

            if (_inRecomputation)
            {
               return; // data race crash on MAC thread accessing trace buffers
            }

            if (_averageFast.Value)
            {
               // The counter is incremented before the modulo test. With a fast count of 4,
               // updates 1 to 3 return early and update 4 refreshes the trace. The counter keeps
               // growing, so every fourth update refreshes after that.
               int newValue = System.Threading.Interlocked.Increment(ref _ccAverageIndex[ccIndex]);
               if ((newValue % _averageFastCount.Value) != 0)
               {
                  return; // for the first iterations we update only every averageFastCount new MAC updates
               }
            }

            // Each carrier maps to one bit: carrier 0 gives 1, carrier 2 gives 4. UpdateTrace
            // receives this bit mask of the carriers to refresh.
            var refreshFlag = (1 << ccIndex);

            UpdateTrace(refreshFlag);
            // Called with -1 after the trace update, inside the same lock.
            ValidateDisplay(-1);
         }
      }

      /// <summary>
      /// Sets every carrier counter back to zero under the same lock that DoUpdateTraceOnChanged
      /// uses, so the fast-average throttling starts over from the first update.
      /// </summary>
      private void ResetCcAverageIndex()
      {
         lock(DataObject.SyncRoot)
         {
            for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
            {
               _ccAverageIndex[i] = 0;
            }
         }
      }

      /// <summary>
      /// Recomputation is allowed only after a run completed with averaging off. With averaging on
      /// the flag is cleared. The Complete control event is signalled in both cases.
      /// </summary>
      private void OnMacCompleted(object sender, EventArgs e)
      {
         if (_averageEnabled.Value)
         {
            _canRecomputation = false;
         }
         else
         {
            _canRecomputation = true;
         }
         SignalMeasControlEv(MeasControlEv.Complete);
      }

      #endregion Mac events

      /// <summary>
      /// Maps a numeric fetch index to a stored list result. Unknown indexes and 6 to 9 give a
      /// single zero value instead of failing.
      /// </summary>
      private ListValue UpdateMeasReadFetchData(int index)
      {
         switch (index)
         {
            case 1:
              return DataDictionary.SafeGet<IListParameter>("ScalarResults").Value;
            case 2:
              return DataDictionary.SafeGet<IListParameter>("FrameSummaryScalareResults").Value;
            case 3:
              return DataDictionary.SafeGet<IListParameter>("ErrorStatus").Value;
            case 4:
               return DataDictionary.SafeGet<IListParameter>("ScalarCrossCCResults").Value;
            case 5:
               return DataDictionary.SafeGet<IListParameter>("ScalarIQOffsetResults").Value;
            case 6:
            case 7:
            case 8:
            case 9:
               // zero result
              return new ListValue(0d);
            case 10:
            case 11:
            case 12:
            case 13:
               // Indexes 10 to 13 become numbered result keys by subtracting 9. Index 10 reads
               // "ScalarResults1" and index 13 reads "ScalarResults4".
               int physGlobalOffset = 9;
               return DataDictionary.SafeGet<IListParameter>("ScalarResults" + (index - physGlobalOffset)).Value;
            default:
               return new ListValue(0d);
         }
      }

      #region Setup Related

      /// <summary>
      /// The base is prepared first. The helpers are prepared and the MAC is enabled next, then
      /// trigger events are set up. The range-auto shadow is saved so ReleaseResources can restore
      /// it.
      /// </summary>
      public override void PrepareResources()
      {
         base.PrepareResources();

         _macSetupHelper.PrepareResources();
         _resultHelper.PrepareResources();
         _macMeas.Enabled = true;

         _triggerParamEvents.PrepareResources();

         BBIQRangeParamFactory.SaveRangeAutoShadow(DataDictionary);

         // Does nothing outside a WPF presentation.
         PrepareWpfResources();
      }

      /// <summary>
      /// Marks every trace's draw engine and the demod draw engine as Disconnected. The connect
      /// methods are left to set up the actual connections later.
      /// </summary>
      public void PrepareWpfResources()
      {
         if (!MeasurementBase.IsWpfPresentation())
         {
            return;
         }

         for (int tr = 0; tr < MAX_NUM_TRACE_COUNT; tr++)
         {
            // VSA methods must not be used on main measurement thread.
            DrawEngineStates[tr] = DrawEngineStatus.Disconnected;
         }

         DrawEngineStateDemod = DrawEngineStatus.Disconnected;
      }

      /// <summary>
      /// Mirrors PrepareResources in reverse. The range-auto setting is restored from the shadow
      /// first, and the base is released last.
      /// </summary>
      public override void ReleaseResources()
      {
         BBIQRangeParamFactory.RestoreRangeAutoFromShadow(DataDictionary);

         _macSetupHelper.ReleaseResources();
         _resultHelper.ReleaseResources();
         _macMeas.Enabled = false;

         base.ReleaseResources();
      }


      /// <summary>
      /// Releases the measurement front panel WPF resources
      /// </summary>
      public void ReleaseWpfResources()
      {
         if (!MeasurementBase.IsWpfPresentation())
         {
            return;
         }

         // The demod traces are torn down before the main traces and markers.
         ReleaseDemodWpfResources();

         if (Traces != null)
         {
            // Only slots flagged in _actionsInit were subscribed by ConnectDrawEngineCtlEvents.
            // Clearing each flag lets a later connect subscribe that slot again without a double
            // subscription.
            VsaImmediateAction[] immAct = DataDictionary.SafeGet<VsaImmediateAction[]>(NameStringTrace.YAutoScale);

            // unregister VsaImmediateAction events
            for (int i = 0; i < Traces.Length; i++)
            {
               if (_actionsInit[i])
               {
                  immAct[i].OnAction -= Traces[i].YScaleAuto;
                  _actionsInit[i] = false;
               }
            }

            // Traces are disconnected as a group before each one exits and has its draw engine
            // control reset.
            Traces.Disconnect();

            for (int i = 0; i < Traces.Length; i++)
            {
               Traces[i].Exit(true);
               Traces[i].ResetDrawEngineCtl();
            }
         }

         if (Markers != null)
         {
            Markers.DisconnectEvents();

            // Marker trace events are disconnected for every trace slot, not only for slots that
            // have an active trace.
            for (int i = 0; i < MAX_NUM_TRACE_COUNT; i++)
            {
               ((LteMarkerViewListWpf)Markers).DisconnectTraceEventsWpf(i);
            }
         }

         for (int i = 0; i < MAX_NUM_TRACE_COUNT; i++)
         {
            // VSA methods must not be used on main measurement thread.
            DrawEngineStates[i] = DrawEngineStatus.Disconnected;
         }
      }

      /// <summary>
      /// Releases the measurement front panel WPF resources
      /// </summary>
      public void ReleaseDemodWpfResources()
      {
         if (!MeasurementBase.IsWpfPresentation())
         {
            return;
         }

         if (TracesDemod != null)
         {
            // The _actionInitDemod guard makes the unsubscribe happen once per connect. Without
            // it, a repeated release would try to remove handlers that were already removed.
            if (_actionInitDemod)
            {
               VsaImmediateAction[] immAct = DataDictionary.SafeGet<VsaImmediateAction[]>(DIALOG_TRACE_DEMOD_PREFIX + NameStringTrace.YAutoScale);

               // unregister VsaImmediateAction events
               for (int i = 0; i < TracesDemod.Length; i++)
               {
                  immAct[i].OnAction -= TracesDemod[i].YScaleAuto;
               }

               _actionInitDemod = false;
            }

            TracesDemod.Disconnect();

            for (int i = 0; i < TracesDemod.Length; i++)
            {
               TracesDemod[i].Exit(true);
               TracesDemod[i].ResetDrawEngineCtl();
            }
         }

         // VSA methods must not be used on main measurement thread.
         DrawEngineStateDemod = DrawEngineStatus.Disconnected;
      }

      #endregion Setup Related

      #region IDisposable Support

      /// <summary>
      /// Event handlers are detached before the MAC is disposed, so no callbacks reach this object
      /// during teardown. Both fields are nulled whether or not disposing is true, and the base is
      /// disposed last.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if(disposing)
         {
            if (_macMeas != null)
            {
               _macMeas.Completed -= OnMacCompleted;
               _macMeas.ProgressChanged -= OnMacProgressChanged;
               _macMeas.Dispose();
            }

            if (_commonIQAcq != null)
            {
               _commonIQAcq.Dispose();
            }
         }

         _macMeas = null;
         _commonIQAcq = null;

         base.Dispose(disposing);
      }


      #endregion

      #region Common
      /// <summary>
      /// Copies the configuration of the carrier selected in the EVM settings to the carrier or
      /// carriers chosen as the copy target.
      /// </summary>
      public void OnCopyToCc()
      {
         CopyCCToHelper.CopyCarrierConfig(this,
            (LteAdvComponentCarrier)DataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier").Value,
             (LteAdvExtendedCarrier)DataDictionary.SafeGet<IEnumParameter>("EvmCopyToComponentCarrier").Value);
      }

      public String SelectedCCKey => "LteAdvEvmSelectedComponentCarrier";

      /// <summary>
      /// Creates a view-state string parameter, adds it to the dictionary under keyStr, and
      /// registers it with scpiExtender as both a command and a query on the same node. Adding a
      /// key that already exists depends on the dictionary's Add behavior.
      /// </summary>
      public static void AddFormatParamNameToDic(BriroDor.InstInterfaces.IDataDictionary dic, ScpiExtender scpiExtender, string keyStr, string defStr, string dispNameStr, string scpiNode)
      {
         IStringParameter formatParamName = new StringParameter
         {
            Key = keyStr,
            SaveRecallType = SaveRecallFlags.ViewState,
            DefaultValue = defStr,
            DisplayName = dispNameStr
         };
         dic.Add(keyStr, formatParamName);

         //scpiExtender can be null in GUI session
         if (scpiExtender != null)
         {
            scpiExtender.SetScpiCommand(formatParamName, scpiNode);
            scpiExtender.SetScpiQuery(formatParamName, scpiNode);
         }
      }

      /// <summary>
      /// Decides from the platform database and the attenuator settings whether auto attenuation is
      /// needed, then runs it unless the input is the external source.
      /// </summary>
      private void AutoAtten()
      {
         IBooleanParameter isEattenAvail = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
         IBooleanParameter isEattenOn = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
         IBooleanParameter enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
         IEnumParameter preAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");

         var pdb = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
         var rangeInDbm = DataDictionary.SafeGetValue<double>("RangeInDbm");
         var isRangeInDbmTouched = DataDictionary.SafeGetValue<bool>("IsRangeInDbmTouched");

         IBooleanParameter isAutoRanging = DataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped");
         IBooleanParameter isPreamplifierOn = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");

         var requireAttenuation = AttenParamFactory.AutoAttenRequired(pdb, isEattenAvail.Value, isEattenOn.Value, enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAtten.Value, isPreamplifierOn.Value, isAutoRanging.Value);

         //let the external source override auto-atten run
         if (requireAttenuation && IoUtils.InputPortValue != SignalInput.ExternalSource)
         {
            DoAutoAttenuation(preAdjustAtten, enforceAutoAtten);

            // Clearing the enforce flag after a run makes an enforced auto attenuation a one-shot
            // request.
            enforceAutoAtten.Value = false;
         }

      }

      /// <summary>
      /// Resolves a display name for the currently selected component carrier, passed as its
      /// integer index.
      /// </summary>
      private string GetRightName(string oldName)
      {
         int selCC = (int)DataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier").Value;
         return DisplayNames.GetRightName(oldName, selCC);
      }

      /// <summary>
      /// With an empty trace suffix the key is "T_" plus the value, for example "T_Evm". With "2"
      /// it becomes "Trace2.Evm".
      /// </summary>
      private string KeyTrc(string value, string sTrc)
      {
         if (sTrc.Length == 0)
         {
            return "T_" + value;
         }
         return "Trace" + sTrc + "." + value;
      }

      /// <summary>
      /// Matches KeyTrc except that an empty suffix gives the "TS_" prefix.
      /// </summary>
      private string KeySpecTrc(string value, string sTrc)
      {
         if (sTrc.Length == 0)
         {
            return "TS_" + value;
         }
         return "Trace" + sTrc + "." + value;
      }

      /// <summary>
      /// Returns at once if no auto attenuator exists. Otherwise it runs the attenuator once per
      /// carrier considered and appends an (electrical, mechanical, peak power) tuple for each to
      /// _autoRangeValues.
      /// </summary>
      private void DoAutoAttenuation(IEnumParameter preAdjustAtten, IBooleanParameter enforceAutoAtten)
      {
         if (_autoAttenuator == null)
         {
            return;
         }

         IRelativeAmplitudeParameter a = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");

         var refFreq = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
         var ccOffsetFreqArray = _dataDictionary.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
         var rangeCC = (LteAdvExtendedCarrier)_dataDictionary.SafeGet<IEnumParameter>("Auto Range For CC").Value;
         var ccCount = DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers").Value;
         var acqMode = (LteAdvAcquisitionMode)DataDictionary.SafeGetValue<LteAdvAcquisitionMode>("LteAdvAcquisitionMode");
         var physGlobalCarrierIterations = ccCount;
         if (acqMode == LteAdvAcquisitionMode.Global)
         {
            // for global use only primary CC settings as all CCs have the same
            physGlobalCarrierIterations = 1;
         }

         double centerFreq = 0;
         double infoBw = 0;
         double minimumIfBw = 10e+6;
         double autoAttenBw = 25e+6;

         // In Sequenced mode each carrier is ranged at its own offset frequency and bandwidth, and
         // carriers other than the chosen one are skipped unless All is chosen. Any other mode
         // uses the reference frequency and the aggregated bandwidth.
         for (int idx = 0; idx < physGlobalCarrierIterations; idx++)
         {
            // The bandwidth is reset on every pass so a value set for one carrier does not carry
            // over to the next.
            autoAttenBw = 25e+6;
            if (acqMode == LteAdvAcquisitionMode.Sequenced)
            {
               if (rangeCC != LteAdvExtendedCarrier.All && idx != (int)rangeCC)
               {
                  continue;
               }
               BriroDor.InstInterfaces.IDataDictionary ccParams = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[idx]);
               // acquisition physical center frequency
               centerFreq = refFreq + ((IParameter<double>)ccOffsetFreqArray[idx]).Value;
               infoBw = ccParams.SafeGetValue<double>("InfoBw");
            }
            else
            {
               centerFreq = refFreq;
               infoBw = _dataDictionary.SafeGetValue<double>("LteAdvEvmAggregatedBW");
            }

            // Info bandwidths up to 10 MHz are raised to 10 MHz, and those of 25 MHz or more are
            // used as given. Anything in between uses 25 MHz. For example, 5 MHz gives 10 MHz, 20
            // MHz gives 25 MHz, and 40 MHz gives 40 MHz.
            if (infoBw <= minimumIfBw) autoAttenBw = minimumIfBw;
            if (infoBw >= 25e+6) autoAttenBw = infoBw;
            lock (DataObject.SyncRoot)
            {
               IBooleanParameter isEattenAvail = _dataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
               IBooleanParameter isEattenOn = _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
               IBooleanParameter enforceAutoAttenParam = _dataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
               IEnumParameter preAdjustAttenParam = _dataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
               // The attenuation combination is read again under the lock, so it reflects the
               // current parameter values rather than the arguments passed in.
               var attenType = AttenParamFactory.GetAttenCombinationType(isEattenAvail.Value, isEattenOn.Value, enforceAutoAttenParam.Value, (PreAdjustAttenMethod)preAdjustAttenParam.Value);
               _autoAttenuator.CentFreq = centerFreq;
               _autoAttenuator.MAttenInitValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
               _autoAttenuator.PeakToMeanRatio = a.Value;
               //Subtract to result because the AmplitudeAdjustment parameter will add to result
               _autoAttenuator.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(DataDictionary, true);
               _autoAttenuator.IfGainHigh = false;
               _autoAttenuator.AcqDataType = AcquisitionDataType.IQPairs;
               _autoAttenuator.PowerSearchMode = PowerSearchModeType.modePEAK;
               _autoAttenuator.IfBw = autoAttenBw;
               _autoAttenuator.InfoBw = autoAttenBw;
               _autoAttenuator.IFPathSelectionScheme = (MiscEnums.IFPathSelectionScheme)DDUtil.ExtractEnumVal(_dataDictionary, "IfPathSelectionScheme");
               _autoAttenuator.IfTypeAuto = MiscEnums.IFAutomationType.Automatic;
               _autoAttenuator.IqAcqTime = 0.01; // 10ms for say 40 ms lte frame, this is measured estimate.

               _autoAttenuator.RangeType = AttenRangeType.ADCClip;

               _autoAttenuator.AttenCombination = attenType;
               _autoAttenuator.IsDitherOn = false;

               _autoAttenuator.IsPartialCalc = false;
               _autoAttenuator.PeakToMeanMode = PeakToMeanType.Measured; // hardcoded to Measured
            }
            // Operate runs outside the lock. Only the setup above and the write-back below hold
            // DataObject.SyncRoot.
            AutoAttenuator.AttenAndMaxPowerValueResult result = _autoAttenuator.Operate();
            double eattenValue = -999;
            double mattenValue = -999;
            double peakPowerValue = -999;

            // The attenuation results are stored only when pre-adjust is not Off or auto
            // attenuation is enforced. Otherwise the tuple keeps -999 for both attenuation
            // entries.
            lock (DataObject.SyncRoot)
               if ((PreAdjustAttenMethod)preAdjustAtten.Value != (PreAdjustAttenMethod.Off) || enforceAutoAtten.Value)
               {
                  DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue").Value = result.EAttenValue;
                  DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue").Value = result.MAttenValue;
                  eattenValue = result.EAttenValue;
                  mattenValue = result.MAttenValue;
               }

            // The detected peak power is always stored and recorded, whether or not the
            // attenuation values were kept.
            var peakPowerParam = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
            peakPowerParam.Value = result.PeakPower;
            peakPowerValue = result.PeakPower;
            _autoRangeValues.Add(new Tuple<double, double, double>(eattenValue, mattenValue, peakPowerValue));
         }
      }

      public LteDuplexMode DuplexMode
      {
         get
         {
            return IsTdd ? LteDuplexMode.TDD : LteDuplexMode.FDD;
         }
      }
      /// <summary>
      /// An empty filename is replaced by a fixed default path before the MAC writes the file.
      /// </summary>
      public void StoreBebopAdhXml(string filename)
      {
         if (filename == string.Empty)
         {
            filename = @"C:\temp\ltea-evm.xml";
         }

         _macMeas.StoreBebopAdhXml(filename);
      }

      /// <summary>
      /// Runs power ranging only when the platform database, the enforce flag, the pre-adjust
      /// method and _isAutoRangingEnabled call for it, then clears the enforce flag so it applies
      /// once.
      /// </summary>
      private void AutoPowerRanging()
      {
         var pdb = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

         IEnumParameter preAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
         IBooleanParameter enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

         bool requireExtwaveRanging = AttenParamFactory.AutoPowerRangingRequired(pdb, enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAtten.Value, _isAutoRangingEnabled);
         if (requireExtwaveRanging)
         {
            DoPowerRanging();
            enforceAutoAtten.Value = false;
         }
      }

      /// <summary>
      /// Ranges power at the carrier chosen for the TDD configuration. Its center frequency is the
      /// reference frequency plus that carrier's offset. The result is written to the RF input
      /// power range parameter.
      /// </summary>
      private void DoPowerRanging()
      {
         BriroDor.Measurements.MeasurementOperation.AutoPowerRanging.AutoRangeResults result;

         lock (DataObject.SyncRoot)
         {
            var refFreq = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
            var ccOffsetFreqArray = _dataDictionary.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
            var currCC = (LteAdvComponentCarrier)_dataDictionary.SafeGet<IEnumParameter>("TddConfigRelativeToComponentCarrier").Value;

            BriroDor.InstInterfaces.IDataDictionary paramSet = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)currCC]);
            // acquisition physical center frequency
            double centerFreq = refFreq + ((IParameter<double>)ccOffsetFreqArray[(int)currCC]).Value;
            var infoBw = paramSet.SafeGetValue<double>("InfoBw");

            double autoRangeBw = 25e+6;
            // Carriers up to 7 MHz range with a 10 MHz bandwidth, and wider ones with 25 MHz.
            if (infoBw <= 7e+6) autoRangeBw = 1e+7;

            var mode = IsTdd ? MeasMode.LteAdvFixRefTDD : MeasMode.LteAdvFixRefFDD;

            // The measurement mode follows the duplex setting. Setup happens under the lock, and
            // Operate runs after the lock is released.
            _autoPowerRangingMop.GeneralSetup(mode, centerFreq, false, autoRangeBw);
            _autoPowerRangingMop.PeakPower = DataDictionary.SafeGetValue<double>("RangeInDbm");
            _autoPowerRangingMop.PowerRangingMode = PowerRangingMode.PeakPower;
         }

         result = _autoPowerRangingMop.Operate();
         IDoubleParameter peakPowerParam = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
         peakPowerParam.Value = result.PeakPower;
      }
      #endregion Common

      /// <summary>
      /// Always recalls the carrier setup file starting at CC0, using the current number of
      /// component carriers.
      /// </summary>
      public override void RecallVsaState(string fileName)
      {
         LteAdvExtendedCarrier currCC = (LteAdvExtendedCarrier)LteAdvExtendedCarrier.CC0;
         int ccCount = _dataDictionary.SafeGet<IIntParameter>("NumComponentCarriers").Value;

         FormatParameterSetSerializer.SetConfiguration();
         FormatParameterSetSerializer.RecallComponentCarriersSetupFile(ccCount, (int)currCC, fileName, false);
      }

      /// <summary>
      /// After the base dependencies, adds a restriction tying the DemodLTELinkType parameter to
      /// the two uplink link types.
      /// </summary>
      protected override void AddRadioDeviceRestrictDepInfos()
      {
         base.AddRadioDeviceRestrictDepInfos();

         RadioDeviceRestrictDepFactory.AddDeps(this, _dependencyResolver,
                    "DemodLTELinkType",
                    LteLinkType.Uplink_SC_FDMA,
                    LteLinkType.Uplink_OFDMA);
      }

      /// <summary>
      /// An index of -1 reconnects markers for every trace slot but subscribes no Y-autoscale
      /// action, because that step needs index 0 or more. Short-circuit evaluation keeps -1 from
      /// indexing _actionsInit. A slot that is already subscribed is skipped entirely.
      /// </summary>
      public void ConnectDrawEngineCtlEvents(int index)
      {

         if (index == -1 || !_actionsInit[index])
         {
            if (Traces != null && index >= 0)
            {
               VsaImmediateAction[] immAct = DataDictionary.SafeGet<VsaImmediateAction[]>(NameStringTrace.YAutoScale);

               immAct[index].OnAction += Traces[index].YScaleAuto;
               _actionsInit[index] = true;
            }

            if (Markers != null)
            {
               Markers.ConnectEvents();
               //inform all of trace order change so that they now read traces from new trace object
               for (int i = 0; i < MAX_NUM_TRACE_COUNT; i++)
               {
                  if (index == -1 || index == i)
                  {
                     ((LteMarkerViewListWpf)Markers).ConnectTraceEventsWpf(i);

                     // markers must also be notified that they have new data, and that their tables need reevaluating.
                     Markers[i].UpdateMarker(false);
                  }
               }
            }
         }
      }

      public void ConnectDemodDrawEngineCtlEvents()
      {

         // Runs only once until ReleaseDemodWpfResources clears _actionInitDemod. The flag is set
         // even when TracesDemod is null, so a later call will not subscribe then.
         if (!_actionInitDemod)
         {
            if (TracesDemod != null)
            {
               // Tell traces to register VsaMeasurement Y Autoscale events
               VsaImmediateAction[] immAct = DataDictionary.SafeGet<VsaImmediateAction[]>(DIALOG_TRACE_DEMOD_PREFIX + NameStringTrace.YAutoScale);

               // register VsaImmediateAction events
               for (int i = 0; i < TracesDemod.Length; i++)
               {
                  immAct[i].OnAction += TracesDemod[i].YScaleAuto;
               }
            }

            _actionInitDemod = true;

            // VSA methods must not be used on main measurement thread.
            DrawEngineStateDemod = DrawEngineStatus.ConnectionPending;

            var ccSelectionKey = DataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The carrier-selection handler is run by hand when the selection is not CC0, so the
            // newly connected demod view shows the selected carrier.
            if ((LteAdvComponentCarrier)ccSelectionKey.Value != LteAdvComponentCarrier.CC0)
            {
               selCCIndex_ValueChanged(ccSelectionKey, null);
            }
         }
      }

      /// <summary>
      /// Attaches or detaches the view-preset and all-traces carrier handlers. The view preset
      /// parameter is also marked as view state on every call.
      /// </summary>
      private void AttachDeattachViewTraceCCEvents(bool connect = true)
      {
         IEnumParameter vip = DataDictionary["DemodLTEPresetView"] as IEnumParameter;
         vip.SaveRecallType = SaveRecallFlags.ViewState;
         if (connect)
         {
            vip.DataTouched += OnViewPresetChanged;
            vip.ValueChanged += OnViewPresetChanged;
            vip.Value = vip.Value; // trip the event, as events are not attached when this event is triggered during recall
         }
         else
         {
            vip.DataTouched -= OnViewPresetChanged;
            vip.ValueChanged -= OnViewPresetChanged;
         }

         IEnumParameter selectCC = DataDictionary["CcForAllTraces"] as IEnumParameter;
         if (connect)
         {
            selectCC.DataTouched += OnCcForAllTracesChanged;
            selectCC.ValueChanged += OnCcForAllTracesChanged;
            selectCC.Value = selectCC.Value; // trip the event, as events are not attached when this event is triggered during recall
         }
         else
         {
            selectCC.DataTouched -= OnCcForAllTracesChanged;
            selectCC.ValueChanged -= OnCcForAllTracesChanged;
         }
      }

      /// <summary>
      /// Setting the value raises the same events that OnViewPresetChanged handles, when attached.
      /// </summary>
      public void ForcePresetView(ViewPresets vp)
      {
         IEnumParameter vip = DataDictionary["DemodLTEPresetView"] as IEnumParameter;
         vip.Value = vp;
      }

      /// <summary>
      /// Ignores changes while recalling unless a preset is in progress. The second check catches
      /// GUI sessions where the application, rather than this measurement, is recalling.
      /// </summary>
      private void OnViewPresetChanged(object sender, EventArgs e)
      {
         var averageEnabled = DataDictionary.SafeGet<IBooleanParameter>("LteAdvEvmAvgEnable");
         if ((IsRecalling == true) && (_inPreset == false))
         {
            return;
         }
         // for GUI based sessions also check app.IsStat.Recalling. Else when TS sends a pv command and if it is interrupted by delegate from demod the layout will not change
         if ((ParentApplication.IsStateRecalling == true) && (_inPreset == false))
         {
            return;
         }

         // The bool passed to PresetView records whether this handler took the dictionary lock
         // around the call.
         if (ContinuousMode.Value || averageEnabled.Value)
         {
            // in cont event is already locked externally, or don't have to be protected while averaging
            PresetView((ViewPresets)((IEnumParameter)sender).Value, false);
         }
         else
         {
            // in sing we can have pvt, don't lock as it can cause deadlocks between remote and mtas threads
            lock (((ICollection)DataDictionary).SyncRoot)
            {
               PresetView((ViewPresets)((IEnumParameter)sender).Value, true);
            }
         }
      }

      /// <summary>
      /// Unlike the view-preset handler, any recall suppresses this change, even during a preset.
      /// The lock rules for continuous, averaging and single modes are the same.
      /// </summary>
      private void OnCcForAllTracesChanged(object sender, EventArgs e)
      {
         var averageEnabled = DataDictionary.SafeGet<IBooleanParameter>("LteAdvEvmAvgEnable");
         if (IsRecalling == true)
         {
            return;
         }

         if (ContinuousMode.Value || averageEnabled.Value)
         {
            // in cont event is already locked externally, or don't have to be protected while averaging
            ChangeCcForAllTraces((LteAdvComponentCarrier)((IEnumParameter)sender).Value, false);
         }
         else
         {
            // in sing we can have pvt, don't lock as it can cause deadlocks between remote and mtas threads
            lock (((ICollection)DataDictionary).SyncRoot)
            {
               ChangeCcForAllTraces((LteAdvComponentCarrier)((IEnumParameter)sender).Value, true);
            }
         }
      }

   }
}
