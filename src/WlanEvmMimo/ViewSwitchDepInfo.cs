using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.WlanEvm;
using YRefPosition = BriroDor.Measurements.WlanEvm.YRefPosition;
using BriroDor.Types;
using Common.DR;
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanEvmMimo
{
    /// <summary>
    /// Maps the view selector enum to a page number for display purposes.
    /// If view setting active changes, make sure settings for the marker remain valid.
    /// </summary>
    public class ViewEnumDepInfo : DataObjDepInfo
    {
        IIntParameter m_viewSwitchNum;
        IEnumParameter m_viewSwitch;
        IEnumParameterArray m_markerTraceArray;

        // no supers, respond to changes of the view enum
        public ViewEnumDepInfo(IEnumParameter viewSwitch, IIntParameter viewSwitchNum, IDataDictionary data)
            : base(viewSwitch, data)
        {
            m_viewSwitchNum = viewSwitchNum;
            m_viewSwitch = viewSwitch;
            m_markerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
        }

        /// <summary>
        /// Make the corresponding profile number track the View enum, and
        /// if the enum changes between marker type, make sure the profile tracks with both of them
        /// </summary>
        public override void FirstChange()
        {
            // Values below IQPMimo would give a page number of zero or less, so the view is raised
            // to IQPMimo before the page number is derived.
            if ((ViewSelect)m_viewSwitch.Value < ViewSelect.IQPMimo)
                m_viewSwitch.Value = ViewSelect.IQPMimo;
            // Page numbers are 1-based from IQPMimo: IQPMimo gives 1, and the view two places
            // after it gives 3.
            m_viewSwitchNum.Value = (int)(ViewSelect)m_viewSwitch.Value - (int)ViewSelect.IQPMimo + 1;

            // The view's previous value decides whether this is a switch between view groups, so
            // this must run while PreviousValue still holds the value from before this change.
            if ((ViewSelect)m_viewSwitch.PreviousValue != ViewSelect.EIMimo && (ViewSelect)m_viewSwitch.Value == ViewSelect.EIMimo
                || (ViewSelect)m_viewSwitch.PreviousValue == ViewSelect.EIMimo && (ViewSelect)m_viewSwitch.Value != ViewSelect.EIMimo
                || (ViewSelect)m_viewSwitch.PreviousValue != ViewSelect.SEMMimo && (ViewSelect)m_viewSwitch.Value == ViewSelect.SEMMimo
                || (ViewSelect)m_viewSwitch.PreviousValue == ViewSelect.SEMMimo && (ViewSelect)m_viewSwitch.Value != ViewSelect.SEMMimo
                || (ViewSelect)m_viewSwitch.PreviousValue != ViewSelect.RELSem && (ViewSelect)m_viewSwitch.Value == ViewSelect.RELSem
                || (ViewSelect)m_viewSwitch.PreviousValue == ViewSelect.RELSem && (ViewSelect)m_viewSwitch.Value != ViewSelect.RELSem
                || (ViewSelect)m_viewSwitch.PreviousValue != ViewSelect.SFMimo && (ViewSelect)m_viewSwitch.Value == ViewSelect.SFMimo
                || (ViewSelect)m_viewSwitch.PreviousValue == ViewSelect.SFMimo && (ViewSelect)m_viewSwitch.Value != ViewSelect.SFMimo
                || (ViewSelect)m_viewSwitch.PreviousValue != ViewSelect.FUPMimo && (ViewSelect)m_viewSwitch.Value == ViewSelect.FUPMimo
                || (ViewSelect)m_viewSwitch.PreviousValue == ViewSelect.FUPMimo && (ViewSelect)m_viewSwitch.Value != ViewSelect.FUPMimo
                || (ViewSelect)m_viewSwitch.PreviousValue != ViewSelect.FLWMimo && (ViewSelect)m_viewSwitch.Value == ViewSelect.FLWMimo
                || (ViewSelect)m_viewSwitch.PreviousValue == ViewSelect.FLWMimo && (ViewSelect)m_viewSwitch.Value != ViewSelect.FLWMimo)
            {
                // Any switch into or out of the EI, SEM, REL SEM, SF, FUP or FLW views resets the
                // marker trace of all 12 entries; moves between other views leave the marker
                // traces as they are.
                for (int i = 0; i < 12; i++)
                {
                    // Trace4 is written first so that the write of Trace1 always differs from the
                    // current value, even when an entry already holds Trace1.
                    m_markerTraceArray[i].Value = MarkerTrace.Trace4;
                    m_markerTraceArray[i].Value = MarkerTrace.Trace1;
                }

            }
        }

    }
    //Maps the view profile number to the view enum
    public class ViewNumDepInfo : DataObjDepInfo
    {
        IIntParameter m_viewSwitchNum;
        IEnumParameter m_viewSwitch;

        //No supers, responds to the view profile number.
        public ViewNumDepInfo(IIntParameter viewSwitchNum, IEnumParameter viewSwitch, IDataDictionary data)
            : base(viewSwitchNum, data)
        {
            m_viewSwitchNum = viewSwitchNum;
            m_viewSwitch = viewSwitch;
        }

        // Make the view enum track the corresponding profile number
        public override void FirstChange()
        {
            // This is the inverse of the ViewEnumDepInfo mapping, so page 1 selects IQPMimo and
            // page 3 selects the view two places after it. No range check is done here, so the
            // page number must stay within the views that exist.
            m_viewSwitch.Value = (ViewSelect)(m_viewSwitchNum.Value + (int)ViewSelect.IQPMimo - 1);
        }
    }

    /// <summary>
    /// This has no behaviour of its own. It exists so the abort and restart dependency can list the
    /// wait loop count as a superior.
    /// </summary>
    public class MimoWaitLoopCountDepInfo : DataObjDepInfo
    {
        public MimoWaitLoopCountDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(Measurements.WlanEvm.NameStrings.MimoWaitLoopCount), data)
        {
        }
    }


    /// <summary>
    /// THe trigger timeout specifies how long to wait for the trigger before going onto
    /// a timeout response.
    /// </summary>
    public class MimoTriggerTimeoutDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This has no behaviour of its own. Its type is listed as a superior of
        /// WlanMimoEvmAbortRestartDepInfo, so a timeout change restarts the measurement.
        /// </summary>
        public MimoTriggerTimeoutDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>(Measurements.WlanEvm.NameStrings.MimoTriggerTimeOut), data)
        {
        }
    }

    /// <summary>
    /// This is for debugging and is  whether we will force NOT retrying a capture based on the capture status
    /// </summary>
    public class MimoSavePhyReqDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _savePhy;

        public MimoSavePhyReqDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(Measurements.WlanEvm.NameStrings.MimoSavePhyReq), data)
        {
            _savePhy = data.SafeGet<IBooleanParameter>(Measurements.WlanEvm.NameStrings.MimoSavePhyReq);
        }

        public override void FirstChange()
        {
            base.FirstChange();

        }
    }

    /// <summary>
    ///If set, this will signal the hardware to abort the next capture instead of acquiring samples 
    /// </summary>
    public class MimoDoHWAbortDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _doHwAbort;

        private WlanEvmMimo _evmMimoMeas;

        public MimoDoHWAbortDepInfo(IDataDictionary data, IMeasurement meas)
            : base(data.SafeGet<IBooleanParameter>(Measurements.WlanEvm.NameStrings.DoHWAbort), data)
        {
            _doHwAbort = data.SafeGet<IBooleanParameter>(Measurements.WlanEvm.NameStrings.DoHWAbort);
            // The cast requires the owning measurement to be a WlanEvmMimo; any other measurement
            // fails here at construction time.
            _evmMimoMeas = (WlanEvmMimo)meas;
        }

        /// <summary>
        /// Passes the abort request on to the MAC.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // This writes a static field, so the abort request applies to every acquisition that
            // handler makes, not only to this measurement instance. It is read from the parameter
            // on each change.
            BriroDor.MAC.RemoteRfAndBbIQAcqHandler._doHWAbort = _doHwAbort.Value;
        }
    }

    /// <summary>
    /// This is for debugging.  Whether we will call MeasureWlanMimo when we are looking at the saved data.
    /// </summary>
    public class MimoSaveRawDataDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _saveRawData;

        public MimoSaveRawDataDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(Measurements.WlanEvm.NameStrings.MimoSaveRawData), data)
        {
            _saveRawData = data.SafeGet<IBooleanParameter>(Measurements.WlanEvm.NameStrings.MimoSaveRawData);
        }

        /// <summary>
        /// This is for debugging, whether we will call MeasureWlanMimo when we are looking at the saved data.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // This is a static flag on the MAC; the last value set by any instance applies to all
            // of them.
            BriroDor.MAC.WlanEvmMimoMac._saveRawData = _saveRawData.Value;
        }
    }

    /// <summary>
    /// This is for debugging.  Whether we will save the data or not.
    /// </summary>
    public class MimoSaveVsaDataDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _saveVsaData;

        public MimoSaveVsaDataDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(Measurements.WlanEvm.NameStrings.MimoSaveVsaData), data)
        {
            _saveVsaData = data.SafeGet<IBooleanParameter>(Measurements.WlanEvm.NameStrings.MimoSaveVsaData);
        }

        /// <summary>
        /// This is for debugging, whether we will save the data or not.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // This is a static flag on the MAC, copied over on every change of the parameter.
            BriroDor.MAC.WlanEvmMimoMac._saveVsaData = _saveVsaData.Value;
        }
    }

    /// <summary>
    /// This is for debugging.  Data type of Data will be saved to "vsadebug.iqd" or "vsadebug.s2pa", default = IQ 
    /// </summary>
    public class MimoSaveVsaDataTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _saveVsaDataType;

        public MimoSaveVsaDataTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(Measurements.WlanEvm.NameStrings.MimoSaveVsaDataType), data)
        {
            _saveVsaDataType = data.SafeGet<IEnumParameter>(Measurements.WlanEvm.NameStrings.MimoSaveVsaDataType);
        }

        /// <summary>
        /// This is for debugging.  Data type of Data will be saved to "vsadebug.iqd" or "vsadebug.s2pa", default = IQ 
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // The enum is passed on as its integer value, so the MAC side relies on the order of
            // the enum members.
            BriroDor.MAC.WlanEvmMimoMac._saveVsaDataType = (int)_saveVsaDataType.Value;
        }
    }

    /// <summary>
    /// This is for debugging.  Whether we will save the PHY raw data sent to MAC or not,
    /// </summary>
    public class MimoSavePhyRawDataDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _savePhyRawData;

        public MimoSavePhyRawDataDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(Measurements.WlanEvm.NameStrings.MimoSavePhyRawData), data)
        {
            _savePhyRawData = data.SafeGet<IBooleanParameter>(Measurements.WlanEvm.NameStrings.MimoSavePhyRawData);
        }

        /// <summary>
        /// This is for debugging.  Whether we will save the PHY raw data sent to MAC or not,
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // This is a static flag on the acquisition buffer; every remote capture sees the
            // latest value.
            BriroDor.MAC.RemoteRfIQAcqBuffer._saveRemoteRawData = _savePhyRawData.Value;
        }
    }


    /// <summary>
    /// Matrix type was set by the user
    /// </summary>
    public class Ofdm11AcMatrixTypeDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// This is listed as a superior of WlanMimoEvmAbortRestartDepInfo, so a change of matrix
        /// type restarts the measurement.
        /// </summary>
        public Ofdm11AcMatrixTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(Measurements.WlanEvm.NameStrings.MimoMatrixType), data)
        {
        }
    }

    /// <summary>
    /// This is for whether the SEM is done by PHY or FFT SEM measurment.
    /// </summary>
    public class FftSemEnableStateDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// This is a restart trigger via WlanMimoEvmAbortRestartDepInfo.
        /// </summary>
        public FftSemEnableStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(Measurements.WlanEvm.NameStrings.EnableFftSem), data)
        {
        }
    }

    /// <summary>
    /// This is for FFT SEM acquisition time.
    /// </summary>
    public class FftSemCaptureTimeDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// This is a restart trigger via WlanMimoEvmAbortRestartDepInfo.
        /// </summary>
        public FftSemCaptureTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>(Measurements.WlanEvm.NameStrings.FftSemAcqTime), data)
        {
        }
    }

    /// <summary>
    /// This is for FFT SEM acquisition trigger offset.
    /// </summary>
    public class FftSemTrigDelayDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// This is a restart trigger via WlanMimoEvmAbortRestartDepInfo.
        /// </summary>
        public FftSemTrigDelayDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>(Measurements.WlanEvm.NameStrings.FftSemTrigDelay), data)
        {
        }
    }

    /// <summary>
    /// Aborts and restart the measurement if certain topmost user settings are changed.  
    /// </summary>
    public class WlanMimoEvmAbortRestartDepInfo : DependencyInfo
    {
        IMeasurement m_theMeas;
        IDataDictionary m_data;
        /// <summary>
        /// A change in any of these settings, which include the radio standard, MIMO type, matrix
        /// type, trigger, FFT SEM and burst detection settings, aborts and restarts the
        /// measurement. Adding a type here adds it to the restart triggers.
        /// </summary>
        private static Type[] superiors = new Type[]
        {
            typeof (WlanMimoRadioStdDepInfo),
            typeof (WlanMimoTypeDepInfo),
            typeof (Ofdm11AcMatrixTypeDepInfo),
            typeof (MimoTriggerTimeoutDepInfo),
            typeof (MimoWaitLoopCountDepInfo),
            typeof (MimoEVMTriggerSourceDepInfo),
            typeof (FftSemEnableStateDepInfo),
            typeof (FftSemCaptureTimeDepInfo),
            typeof (FftSemTrigDelayDepInfo),
            typeof (WlanMimoEvmMBurstDetectDepInfo),
            typeof (WlanMimoFFTSemMBurstDetectDepInfo),
            typeof (WlanMimoEvmMBurstFilterShortDepInfo)
        };

        public WlanMimoEvmAbortRestartDepInfo(BriroDor.Application.IMeasurement meas, IDataDictionary dd)
            : base(superiors)
        {
            m_theMeas = meas;
            m_data = dd;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // FirstChange runs Adjust directly, so a restart happens on the first change too, not
            // only when a superior adjusts.
            Adjust();
        }

        public override void Adjust()
        {
            base.Adjust();

            // The marker is flagged dirty before the restart so the restarted measurement finds
            // the flag already set.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.Value = true;
            m_theMeas.AbortAndRestart();
        }
    }

    /// <summary>
    /// Mimo EVM trace view y axis limit dependency to radio standard change
    /// for extra high accuracy EVM        
    /// </summary>
    public class YScaleRefFlatnessArrayDepInfo : ParameterArrayDepInfo
    {
        IEnumParameter m_radioStd;
        IIntParameter m_selectedWindow;
        IRelativeAmplitudeParameterArray m_YScaleRefFlatnessArray;
        IBooleanParameterArray m_YScaleAutoFlatnessArray;

        IRelativeAmplitudeParameterArray m_YScaleRefFlatnessSeg2Array;
        IBooleanParameterArray m_YScaleAutoFlatnessSeg2Array;
        /// <summary>
        /// Depends on the radio standard and on the selected window, because both decide which slot
        /// gets the default value and what that value is.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(WlanMimoRadioStdDepInfo), typeof(MimoCurrentSelectedWindowDepInfo) };

        public YScaleRefFlatnessArrayDepInfo(IDataDictionary data) : base(data.SafeGet<IRelativeAmplitudeParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]), sups)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_selectedWindow = data.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedWindow");

            m_YScaleRefFlatnessArray = data.SafeGet<RelativeAmplitudeParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
            m_YScaleAutoFlatnessArray = data.SafeGet<BooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);

            m_YScaleRefFlatnessSeg2Array = data.SafeGet<RelativeAmplitudeParameterArray>("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
            m_YScaleAutoFlatnessSeg2Array = data.SafeGet<BooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
        }

        public override void FirstChange()
        {
            base.FirstChange();

            int origCompleteIdx = m_selectedWindow.Value;
            int modeSetupIndex = origCompleteIdx - 1;
            // Windows 1 and 2 map to slots 0 and 1. For an 80+80 standard, windows 3 and up map
            // back onto the same slots as segment 1 (window 3 gives 0, window 4 gives 1), so both
            // segments share one slot index and differ only in which array is used.
            if (origCompleteIdx > 2 && Utilities.IsTwo80(m_radioStd))
            {
                modeSetupIndex = origCompleteIdx - 3; // segment1 of 80+80
            }

            // An explicit change of the reference level turns off auto scaling for the selected
            // window, so Adjust will not overwrite the user's value. Only the first-segment auto
            // flag is cleared, even for 80+80.
            m_YScaleAutoFlatnessArray[modeSetupIndex].Value = false;
        }

        public override void Adjust()
        {

            base.Adjust();

            // Same window-to-slot mapping as in FirstChange; the two must stay in step or Adjust
            // will update a different slot from the one whose auto flag was cleared.
            int origCompleteIdx = m_selectedWindow.Value;
            int modeSetupIndex = origCompleteIdx - 1;
            if (origCompleteIdx > 2 && Utilities.IsTwo80(m_radioStd))
            {
                modeSetupIndex = origCompleteIdx - 3; // segment1 of 80+80
            }

            // For 80+80, only the segment 2 arrays are updated; the first-segment reference level
            // is left as it is.
            if ((Utilities.IsTwo80(m_radioStd)))
            {
                if (m_YScaleAutoFlatnessSeg2Array[modeSetupIndex].Value)
                {
                    m_YScaleRefFlatnessSeg2Array[modeSetupIndex].Value = 6.0;
                }
            }
            else
            {
                if (m_YScaleAutoFlatnessArray[modeSetupIndex].Value)
                {
                    // 11ac, 11ax and 11ah get a 6.0 reference level; other standards get 4.0. The
                    // value is written only while auto scaling is on for that slot.
                    if (Utilities.Is11ac(m_radioStd) || Utilities.Is11ax(m_radioStd) || Utilities.Is11ah(m_radioStd))
                    {
                        m_YScaleRefFlatnessArray[modeSetupIndex].Value = 6.0;
                    }
                    else
                    {
                        m_YScaleRefFlatnessArray[modeSetupIndex].Value = 4.0;

                    }
                }
            }


        }
    }


    /// <summary>
    /// EVM trace view y axis limit dependency to radio standard change
    /// for extra high accuracy EVM        
    /// </summary>
    public class YScaleDivFlatnessDepInfo : ParameterArrayDepInfo
    {
        IEnumParameter m_radioStd;
        IRelativeAmplitudeParameterArray m_YScaleDivFlatnessArray;
        IBooleanParameterArray m_YScaleAutoFlatnessArray;

        IRelativeAmplitudeParameterArray m_YScaleDivFlatnessSeg2Array;
        IBooleanParameterArray m_YScaleAutoFlatnessSeg2Array;

        IIntParameter m_selectedWindow;
        /// <summary>
        /// Listing YScaleRefFlatnessArrayDepInfo as a superior makes the scale per division settle
        /// after the reference level for the same change.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(YScaleRefFlatnessArrayDepInfo), typeof(WlanModeSetupRadioStdDepInfo), typeof(MimoCurrentSelectedWindowDepInfo) };

        public YScaleDivFlatnessDepInfo(IDataDictionary data) : base(data.SafeGet<IRelativeAmplitudeParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]), sups)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_selectedWindow = data.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedWindow");

            m_YScaleDivFlatnessArray = data.SafeGet<RelativeAmplitudeParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
            m_YScaleAutoFlatnessArray = data.SafeGet<BooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);

            m_YScaleDivFlatnessSeg2Array = data.SafeGet<RelativeAmplitudeParameterArray>("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
            m_YScaleAutoFlatnessSeg2Array = data.SafeGet<BooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
        }

        public override void FirstChange()
        {
            base.FirstChange();

            int origCompleteIdx = m_selectedWindow.Value;
            int modeSetupIndex = origCompleteIdx - 1;
            if (origCompleteIdx > 2 && Utilities.IsTwo80(m_radioStd))
            {
                modeSetupIndex = origCompleteIdx - 3; // segment1 of 80+80
            }

            // The user setting the scale per division turns off auto scaling for the selected
            // window's first-segment slot.
            m_YScaleAutoFlatnessArray[modeSetupIndex].Value = false;
        }

        public override void Adjust()
        {

            base.Adjust();

            int origCompleteIdx = m_selectedWindow.Value;
            int modeSetupIndex = origCompleteIdx - 1;
            if (origCompleteIdx > 2 && Utilities.IsTwo80(m_radioStd))
            {
                modeSetupIndex = origCompleteIdx - 3; // segment1 of 80+80
            }

            // For 80+80, only the segment 2 scale is set, to 1.5 per division.
            if ((Utilities.IsTwo80(m_radioStd)))
            {
                if (m_YScaleAutoFlatnessSeg2Array[modeSetupIndex].Value)
                {
                    m_YScaleDivFlatnessSeg2Array[modeSetupIndex].Value = 1.5;
                }
            }
            else
            {
                if (m_YScaleAutoFlatnessArray[modeSetupIndex].Value)
                {

                    // 11ac, 11ax and 11ah use 1.5 per division and other standards use 1. Together
                    // with the reference levels this gives 6.0 and 4.0 at the top of the trace.
                    if (Utilities.Is11ac(m_radioStd) || Utilities.Is11ax(m_radioStd) || Utilities.Is11ah(m_radioStd))
                    {
                        m_YScaleDivFlatnessArray[modeSetupIndex].Value = 1.5;
                    }
                    else
                    {
                        m_YScaleDivFlatnessArray[modeSetupIndex].Value =1;

                    }
                }
            }


        }


    }

    /// <summary>
    /// EVM trace view y axis limit dependency to radio standard change
    /// for extra high accuracy EVM        
    /// </summary>
    public class YScaleRefPosFlatnessDepInfo : ParameterArrayDepInfo
    {
        IEnumParameter m_radioStd;
        IIntParameter m_selectedWindow;
        BooleanParameterArray m_YScaleAutoFlatnessArray;
        EnumParameterArray m_YScaleRefPosFlatnessArray;

        BooleanParameterArray m_YScaleAutoFlatnessSeg2Array;
        EnumParameterArray m_YScaleRefPosFlatnessSeg2Array;

        /// <summary>
        /// This runs after the auto scale flag has settled, so it sees the auto state that Adjust
        /// tests.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(YScaleAutoFlatnessArrayDepInfo), typeof(WlanModeSetupRadioStdDepInfo), typeof(MimoCurrentSelectedWindowDepInfo) };

        public YScaleRefPosFlatnessDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]), sups)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_selectedWindow = data.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedWindow");

            m_YScaleRefPosFlatnessArray = data.SafeGet<EnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
            m_YScaleAutoFlatnessArray = data.SafeGet<BooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);

            m_YScaleRefPosFlatnessSeg2Array = data.SafeGet<EnumParameterArray>("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
            m_YScaleAutoFlatnessSeg2Array = data.SafeGet<BooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
        }

        public override void FirstChange()
        {
            base.FirstChange();

            int origCompleteIdx = m_selectedWindow.Value;
            int modeSetupIndex = origCompleteIdx - 1;
            if (origCompleteIdx > 2 && Utilities.IsTwo80(m_radioStd))
            {
                modeSetupIndex = origCompleteIdx - 3; // segment1 of 80+80
            }

            // The user setting the reference position turns off auto scaling for the selected
            // window's first-segment slot.
            m_YScaleAutoFlatnessArray[modeSetupIndex].Value = false;
        }

        public override void Adjust()
        {

            base.Adjust();

            int origCompleteIdx = m_selectedWindow.Value;
            int modeSetupIndex = origCompleteIdx - 1;
            if (origCompleteIdx > 2 && Utilities.IsTwo80(m_radioStd))
            {
                modeSetupIndex = origCompleteIdx - 3; // segment1 of 80+80
            }

            if ((Utilities.IsTwo80(m_radioStd)))
            {
                if (m_YScaleAutoFlatnessSeg2Array[modeSetupIndex].Value)
                {
                    //with spec flatness, set at the top y position
                    m_YScaleRefPosFlatnessSeg2Array[modeSetupIndex].Value = YRefPosition.Top;
                }
            }
            else
            {
                if (m_YScaleAutoFlatnessArray[modeSetupIndex].Value)
                {

                    m_YScaleRefPosFlatnessArray[modeSetupIndex].Value = YRefPosition.Top;
                }
            }


        }

    }
}
