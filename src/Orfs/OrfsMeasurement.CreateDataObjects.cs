/*
 * Sets up the ORFS measurement's parameters and event wiring. CreateDataObjects feeds a chain of
 * state factories into one StateFactoryManager, picks the trigger sources from a platform flag,
 * then calls CreateInternalDataObjects to build the per-offset and exception parameter arrays
 * before adding the result, marker and diagnostic factories. InitializeEvents then connects
 * completion handlers, the diagnostic update and the reference-power and attenuator handlers. It
 * uses m_diagDataAcqEventHandlers, which CreateDataObjects assigns, so CreateDataObjects has to
 * run first. The two reference-power handlers restart the measurement only while their auto mode
 * is off, and the attenuator handler forces auto attenuation before it restarts.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.MAC;
using static BriroDor.MAC.Orfs;
using BriroDor.Measurements.Misc;
using Keysight.SA.Data;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.InstrumentIO;
using BriroDor.Dsp;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements.Orfs
{
    public partial class OrfsMeasurement : MeasurementBase
    {
        /// <summary>
        /// Order matters here: each factory is added before the lines that read or adjust what it
        /// created, and the manager is disposed only after the last factory has been added.
        /// </summary>
        private void CreateDataObjects()
        {
            // Initialize state factory manager
            StateFactoryManager sfm = new StateFactoryManager(DataDictionary, ScpiExtender);

            // Hook up CreateStateFactories related classes
            sfm.Add(new GsmModeParamFactory(this), true);
            // The attenuator and front-end gain factories come before the UseMechAttenAuto lookups
            // below, which read entries from DataDictionary.
            sfm.Add(new AttenParamFactory(DataDictionary), true);
            sfm.Add(new FeGainStateFactory(DataDictionary), true);
            // DefaultValue and Value are both set to false, so the current value and its default
            // agree from the start.
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

            sfm.Add(new PreselectorParamStateFactory(DataDictionary), true);
            // The as cast leaves m_preselAdjust null if the entry is not an IFrequencyParameter.
            m_preselAdjust = DataDictionary["Preselector Adjust"] as IFrequencyParameter;
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            //Microwave Path
            sfm.Add(new MicrowavePathStateFactory(DataDictionary), true);

            #region Trigger State creator
            // srcList and periodicTrigSyncSource are chosen together and both go to
            // TriggerParamFactory below.
            TriggerSource[] srcList;
            PeriodTrigSyncSource periodicTrigSyncSource;
            //should be true if Protocol Layer FAET is avaiable
            bool FAETAvailable = m_platformDatabase.SafeGet<bool>("Protocol FrameAligned Event Available", false, true);
            // With frame-aligned events, the only trigger source offered is the frame-aligned
            // slave, and periodic sync follows the same source.
            if(FAETAvailable)
            {
                srcList = new TriggerSource[] { TriggerSource.SlaveOfFrameAligned };
                periodicTrigSyncSource = PeriodTrigSyncSource.SlaveOfFA;
            }
            else
            {
                // Without frame-aligned events, two burst sources are offered (RF burst and RF
                // burst video), and periodic sync uses the burst.
                srcList = new TriggerSource[] { TriggerSource.RFBurst, TriggerSource.RFBurstVideo };
                periodicTrigSyncSource = PeriodTrigSyncSource.Burst;
            }
                sfm.Add(new TriggerParamFactory(DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ, 
                                                srcList, periodicTrigSyncSource, false, 
                                                true, false), true);

            // The trigger event handlers are created after the trigger factory has been added to
            // the manager.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            #endregion

            // These two IQ-related sources are switched off after the trigger factory is added, so
            // they are not supported for this measurement.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IFGainStepIQEX, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IQEXBurst, false);

            // The trigger-source SCPI is built only after the trigger parameters and the support
            // settings above are in place.
            GsmCommonUtilities.CreateTriggerSourceScpi(_measAliasNode, DataDictionary, ScpiExtender);

            // The display, setup and other-parameter factories share ScpiName and _measAliasNode
            // with the trigger SCPI built above.
            sfm.Add(new OrfsDisplayStateFactory(ScpiName, _measAliasNode, DataDictionary), true);
            sfm.Add(new OrfsMeasSetupParamStateFactory(ScpiName, _measAliasNode, DataDictionary), true);
            sfm.Add(new OrfsOtherParamStateFactory(ScpiName, _measAliasNode, DataDictionary), true);

            // The internal offset and exception arrays are built at this point, after the setup
            // factories and before the result and marker factories.
            CreateInternalDataObjects();
                        
            //Create this later since it need a reference to the result object
            sfm.Add(new OrfsResultStateFactory(), true);
            //Markers
            sfm.Add(new OrfsMarkerParamStateFactory(ScpiName, _measAliasNode, m_markerDataHandler, DataDictionary), true);

            // Diagnostic data acquisition

            sfm.Add(
              new DiagAcqParamFactory(DataDictionary, ScpiName, _measAliasNode),
              true);
            // InitializeEvents later subscribes DoAbortAndRestart to this object's
            // UpdateDiagAcqData event, so it must be assigned here first.
            m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
            sfm.Dispose();
        }

        /// <summary>
        /// The result is true only when the BBIQ license flag is set and the SupportedInputs entry
        /// exists, is a SupportedInputParameter and reports SupportsBBIQ. For example, a licensed
        /// unit whose entry has SupportsBBIQ false returns false.
        /// </summary>
        private bool IsIqInputSupported()
        {
            bool isIqInputSupported = IoUtils.BbiqIsLicensed; //assume BBIQ can be used first
            // A missing entry, or one of another type, makes the as cast yield null, which the
            // check below treats as unsupported.
            SupportedInputParameter supportedInput = DataDictionary["SupportedInputs"] as SupportedInputParameter;
            if (supportedInput == null || !supportedInput.SupportsBBIQ)
            {
                isIqInputSupported = false;
            }
            return isIqInputSupported;
        }

        /// <summary>
        /// These parameters are created directly with their own Key strings instead of through the
        /// state factories.
        /// </summary>
        private void CreateInternalDataObjects()
        {
            // Initialize offset params
            m_numModOffsets = new IntParameter();
            // Each scalar and array gets a Key string as soon as it is created.
            m_numModOffsets.Key = "NumModOffsets";

            m_numTransOffsets = new IntParameter();
            m_numTransOffsets.Key = "NumTransOffsets";

            m_offsetFreqFromRef = new FrequencyParameter();
            m_offsetFreqFromRef.Key = "OffsetFreqFromRef";


            // Every per-offset array below uses Size 41, so one index is in range for all of them,
            // including the loop that runs to 41.
            m_modOffsetFrequency = new FrequencyParameterArray();
            m_modOffsetFrequency.Key = "ModOffsetFrequency";
            m_modOffsetFrequency.Size = 41;

            m_modOffsetRbw = new FrequencyParameterArray();
            m_modOffsetRbw.Key = "ModOffsetRbw";
            m_modOffsetRbw.Size = 41;

            m_modCarrRbw = new FrequencyParameterArray();
            m_modCarrRbw.Key = "ModCarrRbw";
            m_modCarrRbw.Size = 41;

            m_modUpperCarrRbw = new FrequencyParameterArray();
            m_modUpperCarrRbw.Key = "ModUpperCarrRbw";
            m_modUpperCarrRbw.Size = 41;

            m_isCarrRbwDifferent = new BooleanParameterArray();
            m_isCarrRbwDifferent.Key = "IsCarrRbwDifferent";
            m_isCarrRbwDifferent.Size = 41;

            m_isModOffsetException = new BooleanParameterArray();
            m_isModOffsetException.Key = "IsModOffsetException";
            m_isModOffsetException.Size = 41;

            m_isModOffsetUpperException = new BooleanParameterArray();
            m_isModOffsetUpperException.Key = "IsModOffsetUpperException";
            m_isModOffsetUpperException.Size = 41;

            m_modOffsetExceptionMode = new IntParameterArray();
            m_modOffsetExceptionMode.Key = "ModOffsetExceptionMode";
            m_modOffsetExceptionMode.Size = 41;

            m_modOffsetUpperExceptionMode = new IntParameterArray();
            m_modOffsetUpperExceptionMode.Key = "ModOffsetUpperExceptionMode";
            m_modOffsetUpperExceptionMode.Size = 41;

            // The enum array starts with a null member table. Each of its 41 elements then gets
            // its own TargetOffset member table, default and value in the loop. The array is
            // marked DoNotSaveOrRecall.
            m_modOffsetRbwTarget = new EnumParameterArray<TargetOffset>((EnumMemberInfoHashtable)null, true);
            m_modOffsetRbwTarget.Size = 41;
            m_modOffsetRbwTarget.Key = "ModOffsetRbwTarget";
            m_modOffsetRbwTarget.SaveRecallType = DataSaveRecallType.DoNotSaveOrRecall;
            for (int i = 0; i < m_modOffsetRbwTarget.Size; i++)
            {
                m_modOffsetRbwTarget[i].Members = new EnumMemberInfoHashtable(typeof(TargetOffset), null);
                m_modOffsetRbwTarget[i].DefaultValue = TargetOffset.Maintain;
                m_modOffsetRbwTarget[i].Value = m_modOffsetRbwTarget[i].DefaultValue;
            }

            // The transition offset arrays also use Size 41, which matches the bound of the loop
            // that follows.
            m_transOffsetFrequency = new FrequencyParameterArray();
            m_transOffsetFrequency.Key = "TransOffsetFrequency";
            m_transOffsetFrequency.Size = 41;

            m_transOffsetRbw = new FrequencyParameterArray();
            m_transOffsetRbw.Key = "TransOffsetRbw";
            m_transOffsetRbw.Size = 41;

            // The loop bound is the literal 41, not an array Size, so it depends on the Size
            // assignments above staying at 41.
            for (int i = 0; i < 41; i++)
            {
                m_modOffsetFrequency[0].DefaultValue = 0.0;
                m_modOffsetFrequency[0].Value = m_modOffsetFrequency[0].DefaultValue;

                m_modOffsetRbw[0].DefaultValue = 0.0;
                m_modOffsetRbw[0].Value = m_modOffsetRbw[0].DefaultValue;

                // Each carrier RBW entry, lower and upper, defaults to 30e3. Its Value is set from
                // the new default.
                m_modCarrRbw[i].DefaultValue = 30e3;
                m_modCarrRbw[i].Value = m_modCarrRbw[i].DefaultValue;

                m_modUpperCarrRbw[i].DefaultValue = 30e3;
                m_modUpperCarrRbw[i].Value = m_modUpperCarrRbw[i].DefaultValue;

                m_isCarrRbwDifferent[i].DefaultValue = false;
                m_isCarrRbwDifferent[i].Value = m_isCarrRbwDifferent[i].DefaultValue;

                // This sets the enum defaults the same way the earlier loop does, giving Maintain.
                m_modOffsetRbwTarget[i].DefaultValue = TargetOffset.Maintain;
                m_modOffsetRbwTarget[i].Value = m_modOffsetRbwTarget[i].DefaultValue;

                m_isModOffsetException[i].DefaultValue = false;
                m_isModOffsetException[i].Value = m_isModOffsetException[i].DefaultValue;

                m_isModOffsetUpperException[i].DefaultValue = false;
                m_isModOffsetUpperException[i].Value = m_isModOffsetUpperException[i].DefaultValue;

                // Exception modes start at 0 and the exception flags at false, for every offset.
                m_modOffsetExceptionMode[i].DefaultValue = 0;
                m_modOffsetExceptionMode[i].Value = m_modOffsetExceptionMode[i].DefaultValue;

                m_modOffsetUpperExceptionMode[i].DefaultValue = 0;
                m_modOffsetUpperExceptionMode[i].Value = m_modOffsetUpperExceptionMode[i].DefaultValue;

                m_transOffsetFrequency[0].DefaultValue = 0.0;
                m_transOffsetFrequency[0].Value = m_transOffsetFrequency[0].DefaultValue;

                m_transOffsetRbw[0].DefaultValue = 0.0;
                m_transOffsetRbw[0].Value = m_transOffsetRbw[0].DefaultValue;
            }

            // Initialize exception params
            m_refCarrierFreqArray = new FrequencyParameterArray();
            // There are 16 reference-carrier entries, while every lower and upper exception array,
            // the adaptive copies included, holds 40.
            m_refCarrierFreqArray.Key = "RefCarrierFreqArray";
            m_refCarrierFreqArray.Size = 16;

            m_exceptionLowerFreqArray = new FrequencyParameterArray();
            m_exceptionLowerFreqArray.Key = "ExceptionLowerFreqArray";
            m_exceptionLowerFreqArray.Size = 40;

            m_exceptionUpperFreqArray = new FrequencyParameterArray();
            m_exceptionUpperFreqArray.Key = "ExceptionUpperFreqArray";
            m_exceptionUpperFreqArray.Size = 40;

            m_exceptionLowerFreqBandModeArray = new IntParameterArray();
            m_exceptionLowerFreqBandModeArray.Key = "ExceptionLowerFreqBandModeArray";
            m_exceptionLowerFreqBandModeArray.Size = 40;

            m_exceptionUpperFreqBandModeArray = new IntParameterArray();
            m_exceptionUpperFreqBandModeArray.Key = "ExceptionUpperFreqBandModeArray";
            m_exceptionUpperFreqBandModeArray.Size = 40;

            // The adaptive exception arrays are separate objects with their own keys and the same
            // 40-entry size as the plain ones.
            m_exceptionLowerFreqArrayForAdaptive = new FrequencyParameterArray();
            m_exceptionLowerFreqArrayForAdaptive.Key = "ExceptionLowerFreqArrayForAdaptive";
            m_exceptionLowerFreqArrayForAdaptive.Size = 40;

            m_exceptionUpperFreqArrayForAdaptive = new FrequencyParameterArray();
            m_exceptionUpperFreqArrayForAdaptive.Key = "ExceptionUpperFreqArrayForAdaptive";
            m_exceptionUpperFreqArrayForAdaptive.Size = 40;

            m_exceptionLowerFreqBandModeArrayForAdaptive = new IntParameterArray();
            m_exceptionLowerFreqBandModeArrayForAdaptive.Key = "ExceptionLowerFreqBandModeArrayForAdaptive";
            m_exceptionLowerFreqBandModeArrayForAdaptive.Size = 40;

            m_exceptionUpperFreqBandModeArrayForAdaptive = new IntParameterArray();
            m_exceptionUpperFreqBandModeArrayForAdaptive.Key = "ExceptionUpperFreqBandModeArrayForAdaptive";
            m_exceptionUpperFreqBandModeArrayForAdaptive.Size = 40;

            // Each zeroing loop runs to its own array's Size, so changing one Size does not
            // overrun the others.
            for (int i = 0; i < m_refCarrierFreqArray.Size; i++)
            {
                m_refCarrierFreqArray[i].DefaultValue = 0.0;
                m_refCarrierFreqArray[i].Value = m_refCarrierFreqArray[i].DefaultValue;
            }

            for (int i = 0; i < m_exceptionLowerFreqArray.Size; i++)
            {
                m_exceptionLowerFreqArray[i].DefaultValue = 0.0;
                m_exceptionLowerFreqArray[i].Value = m_exceptionLowerFreqArray[i].DefaultValue;
            }
            for (int i = 0; i < m_exceptionUpperFreqArray.Size; i++)
            {
                m_exceptionUpperFreqArray[i].DefaultValue = 0.0;
                m_exceptionUpperFreqArray[i].Value = m_exceptionUpperFreqArray[i].DefaultValue;
            }

            for (int i = 0; i < m_exceptionLowerFreqBandModeArray.Size; i++)
            {
                m_exceptionLowerFreqBandModeArray[i].DefaultValue = 0;
                m_exceptionLowerFreqBandModeArray[i].Value = m_exceptionLowerFreqBandModeArray[i].DefaultValue;
            }

            for (int i = 0; i < m_exceptionUpperFreqBandModeArray.Size; i++)
            {
                m_exceptionUpperFreqBandModeArray[i].DefaultValue = 0;
                m_exceptionUpperFreqBandModeArray[i].Value = m_exceptionUpperFreqBandModeArray[i].DefaultValue;
            }

            for (int i = 0; i < m_exceptionLowerFreqArrayForAdaptive.Size; i++)
            {
                m_exceptionLowerFreqArrayForAdaptive[i].DefaultValue = 0.0;
                m_exceptionLowerFreqArrayForAdaptive[i].Value = m_exceptionLowerFreqArrayForAdaptive[i].DefaultValue;
            }
            for (int i = 0; i < m_exceptionUpperFreqArrayForAdaptive.Size; i++)
            {
                m_exceptionUpperFreqArrayForAdaptive[i].DefaultValue = 0.0;
                m_exceptionUpperFreqArrayForAdaptive[i].Value = m_exceptionUpperFreqArrayForAdaptive[i].DefaultValue;
            }

            for (int i = 0; i < m_exceptionLowerFreqBandModeArrayForAdaptive.Size; i++)
            {
                m_exceptionLowerFreqBandModeArrayForAdaptive[i].DefaultValue = 0;
                m_exceptionLowerFreqBandModeArrayForAdaptive[i].Value = m_exceptionLowerFreqBandModeArrayForAdaptive[i].DefaultValue;
            }

            for (int i = 0; i < m_exceptionUpperFreqBandModeArrayForAdaptive.Size; i++)
            {
                m_exceptionUpperFreqBandModeArrayForAdaptive[i].DefaultValue = 0;
                m_exceptionUpperFreqBandModeArrayForAdaptive[i].Value = m_exceptionUpperFreqBandModeArrayForAdaptive[i].DefaultValue;
            }

            // The data-ready and update-needed flags are marked DoNotSaveOrRecall and start false,
            // with default and value set together.
            m_isDataReady = new BooleanParameter();
            m_isDataReady.Key = "ResultDataReady";
            m_isDataReady.SaveRecallType = DataSaveRecallType.DoNotSaveOrRecall;
            m_isDataReady.DefaultValue = false;
            m_isDataReady.Value = m_isDataReady.DefaultValue;

            m_partialUpdate = new BooleanParameter();
            m_partialUpdate.Key = "PartialUpdateNeeded";
            m_partialUpdate.SaveRecallType = DataSaveRecallType.DoNotSaveOrRecall;
            m_partialUpdate.DefaultValue = false;
            m_partialUpdate.Value = m_partialUpdate.DefaultValue;

            m_xRefUpdate = new BooleanParameter();
            m_xRefUpdate.Key = "XRefUpdateNeeded";
            m_xRefUpdate.SaveRecallType = DataSaveRecallType.DoNotSaveOrRecall;
            m_xRefUpdate.DefaultValue = false;
            m_xRefUpdate.Value = m_xRefUpdate.DefaultValue;

            m_yRefUpdate = new BooleanParameter();
            m_yRefUpdate.Key = "YRefUpdateNeeded";
            m_yRefUpdate.SaveRecallType = DataSaveRecallType.DoNotSaveOrRecall;
            m_yRefUpdate.DefaultValue = false;
            m_yRefUpdate.Value = m_yRefUpdate.DefaultValue;
        }

        /// <summary>
        /// The handler fields store the wrapped delegates that EventHandlerFactory.Create returns
        /// for the completion, partial-update and average-counter callbacks.
        /// </summary>
        private void InitializeEvents()
        {
            m_macCompletedEventHandler = EventHandlerFactory.Create(new EventHandler(OnMacCompleted), true);
            m_demodCompletedEventHandler = EventHandlerFactory.Create(new EventHandler(OnDemodCompleted), true);
            m_partialUpdateEventHandler = EventHandlerFactory.Create(new EventHandler(OnPartialUpdate), true);
            m_avgCounterUpdatedEventHandler = EventHandlerFactory.Create(new EventHandler(OnAvgCounterUpdated), true);
            m_onZeroSpanCompletedEventHandler = EventHandlerFactory.Create(new EventHandler(OnZeroSpanCarrierPowerMeasCompleted), true);
            // This needs m_diagDataAcqEventHandlers, which is assigned at the end of
            // CreateDataObjects.
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += DoAbortAndRestart;
            
            // Both reference-power handlers check their auto flag before restarting.
            m_modRefPower.ValueChanged += new EventHandler(ModRefPower_ValueChanged);
            m_transRefPower.ValueChanged += new EventHandler(TransRefPower_ValueChanged);
            // The attenuator range parameter is checked for null and hooked only if it was found.
            IEnumParameter optAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            if(optAttenMinClip != null)
            {
                optAttenMinClip.DataTouched += new EventHandler(optAttenMinClip_DataTouched);
            }

            // Center frequency and span are passed together to the frequency-change subscription.
            SubscribeToFrequencyChangeEvents(m_centerFreq, m_span);
        }

        /// <summary>
        /// A value change restarts the measurement only when m_modRefPowerAuto is false. For
        /// example, with auto off a new reference power calls AbortAndRestart(true), and with auto
        /// on the change is ignored here.
        /// </summary>
        private void ModRefPower_ValueChanged(object sender, EventArgs e)
        {
            if (!m_modRefPowerAuto.Value)
                AbortAndRestart(true);
        }

        /// <summary>
        /// This follows the same rule as the modulation handler, but for the transition reference
        /// power and m_transRefPowerAuto.
        /// </summary>
        private void TransRefPower_ValueChanged(object sender, EventArgs e)
        {
            if (!m_transRefPowerAuto.Value)
                AbortAndRestart(true);
        }        
               
        /// <summary>
        /// Any touch of the attenuator range parameter restarts the measurement, whatever its
        /// value.
        /// </summary>
        private void optAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            // The flag is set before AbortAndRestart, so the restarted run already sees auto
            // attenuation enforced.
            m_enforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }
    }
}
