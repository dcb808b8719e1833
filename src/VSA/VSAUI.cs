/*
 * Keeps linked VSA settings consistent by reacting when a setting they depend on changes, and
 * pushes the result to the hardware where needed. Each class derives from VsaDepInfoBase and
 * watches one target parameter (ExternalObject), reading its inputs from the shared data
 * dictionary through SuperiorList or fixed keys. FirstChange handles a direct change of the target
 * itself; it validates the change, reverts it, or updates the settings it drives. Adjust runs when
 * a setting it depends on changes; it recomputes the target and often calls SetHardwareParameter
 * on the owning VsaMeasurementBase. The marker classes share helpers that keep delta markers,
 * their 1-based reference markers and the traces they sit on consistent.
 */
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Keysight.SA.Data;
using System.Collections;

namespace BriroDor.Measurements.VSA
{
    #region FastCaptMaxLen dependency
    /// <summary>
    /// This class handles the dependency on the Maximum Fast Capture Length when the Tuning Range is changed
    /// </summary>
    public class FastCapMaxLenDepInfo : VsaDepInfoBase
    {
        public FastCapMaxLenDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        { }

        /// <summary>
        /// Recomputes the fast capture maximum length whenever a dependency changes. The work is
        /// left to the measurement; a measurement of another type is ignored.
        /// </summary>
        override public void Adjust()
        {
            VsaMeasurementBase vsa = Measurement as VsaMeasurementBase;
            if (vsa != null)
            {
                vsa.SetFastCaptMaxLength();
            }
        }
    }
    #endregion

    #region PhaseNoiseOptHw dependency
    /// <summary>
    /// This class handles the dependency on the PhaseNoiseOptHw when the phase noise optimization changes
    /// </summary>
    public class PhaseNoiseOptHwDepInfo : VsaDepInfoBase
    {
        public PhaseNoiseOptHwDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
            : base(dict, targetKey, new[] { dependsOn })
        {
        }

        /// <summary>
        /// Set to true for the duration of Adjust while the enum is being written back.
        /// </summary>
        bool _inAdjust;

        /// <summary>
        /// Runs when the user changes the phase noise optimization enum. It copies the choice into
        /// the integer hardware parameter (SuperiorList[0]), then sends the enum key to the
        /// hardware.
        /// </summary>
        override public void FirstChange()
        {
            IIntParameter value = (IIntParameter)_data[SuperiorList[0]];
            IEnumParameter externalObject = (IEnumParameter)ExternalObject;
            switch ((PhNoiseOptHwParmType)externalObject.Value)
            {
                case PhNoiseOptHwParmType.WideOffset:
                    value.Value = (int)PhNoiseOptHw.WideOffset;
                    break;
                case PhNoiseOptHwParmType.FastTuning:
                    value.Value = (int)PhNoiseOptHw.FastTuning;
                    break;
                // Any enum value other than WideOffset or FastTuning, CloseIn included, maps to
                // CloseIn.
                default: //case PhNoiseOptHwParmType.CloseIn:
                    value.Value = (int)PhNoiseOptHw.CloseIn;
                    break;
            }

            VsaMeasurementBase vsa = Measurement as VsaMeasurementBase;
            if (vsa != null)
            {
                vsa.SetHardwareParameter(externalObject.Key, true);
            }
        }

        /// <summary>
        /// This is the reverse of FirstChange. When the integer hardware value changes, the
        /// user-facing enum is set to match. An integer that matches none of the three cases leaves
        /// the enum as it was, but the hardware call below still runs.
        /// </summary>
        override public void Adjust()
        {
            _inAdjust = true;
            IIntParameter value = (IIntParameter)_data[SuperiorList[0]];
            IEnumParameter externalObject = (IEnumParameter)ExternalObject;

            switch (value.Value)
            {
                case (int)PhNoiseOptHw.CloseIn:
                    externalObject.Value = PhNoiseOptHwParmType.CloseIn;
                    break;
                case (int)PhNoiseOptHw.WideOffset:
                    externalObject.Value = PhNoiseOptHwParmType.WideOffset;
                    break;
                case (int)PhNoiseOptHw.FastTuning:
                    externalObject.Value = PhNoiseOptHwParmType.FastTuning;
                    break;
            }
            _inAdjust = false;
            VsaMeasurementBase vsa = Measurement as VsaMeasurementBase;
            if (vsa != null)
            {
                vsa.SetHardwareParameter(externalObject.Key, true);
            }
        }

        /// <summary>
        /// Is true only when the platform database exists and its LOMapping entry is a
        /// SingleLoopTriStateLoMapping. A missing database or any other mapping type gives false.
        /// </summary>
        bool IsMediumLoopBwAvailable
        {
            get
            {
                Hashtable ht = _data.SafeGet<Hashtable>("PlatformDatabase");
                if ((ht != null) && (ht["LOMapping"] is SingleLoopTriStateLoMapping))
                {
                    return true;
                }
                return false;
            }
        }
    }

    #endregion

    #region ExtFreqRefLockBwHwParm dependency
    /// <summary>
    /// This class handles the dependency on the ExtFreqRefLockBwHwParm when the ExtFreqRefLockBwHzMode changes
    /// </summary>
    public class ExtFreqRefLockBwHwParmDepInfo : VsaDepInfoBase
    {
        public ExtFreqRefLockBwHwParmDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
            : base(dict, targetKey, new[] { dependsOn })
        { }

        /// <summary>
        /// Hands the work to the measurement, which brings the reference lock bandwidth back in
        /// line after ExtFreqRefLockBwHzMode changes.
        /// </summary>
        override public void Adjust()
        {
            VsaMeasurementBase vsa = Measurement as VsaMeasurementBase;
            if (vsa != null)
            {
                vsa.SyncFreqRefLockBw();
            }
        }
    }
    #endregion

    #region InstrUserCorrectionsHw dependency
    /// <summary>
    /// This class handles the dependency on the InstrUserCorrectionsHw when the InstrumentUserCorrections changes
    /// </summary>
    public class InstrUserCorrectionsHwDepInfo : VsaDepInfoBase
    {
        public InstrUserCorrectionsHwDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        { }

        /// <summary>
        /// Maps the boolean InstrumentUserCorrections setting onto the On/Off hardware enum and
        /// sends it. If the superior is not a boolean parameter, nothing is written or sent.
        /// </summary>
        override public void Adjust()
        {
            IBooleanParameter value = _data[SuperiorList[0]] as IBooleanParameter;
            IEnumParameter externalObject = ExternalObject as IEnumParameter;

            if (value != null)
            {
                externalObject.Value = (value.Value) ? InstrUserCorrectionsHwParmType.On : InstrUserCorrectionsHwParmType.Off;


                VsaMeasurementBase vsa = Measurement as VsaMeasurementBase;
                if (vsa != null)
                {
                    vsa.SetHardwareParameter(externalObject.Key, true);
                }
            }
        }
    }
    #endregion

    #region VsaIFPathMode dependency
    /// <summary>
    /// This class handles the dependency on the VsaIFPathMode when the IFPathModeAuto state is changed to manual
    /// </summary>
    public class VsaIFPathModeDepInfo : VsaDepInfoBase
    {
        public VsaIFPathModeDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        {
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Validates a manual IF path choice against the installed hardware listed in the platform
        /// database. A path whose option is absent is rolled back to its previous value and an
        /// error is posted. For example, B255M needs WBDIFAvailable and a 255 MHz WBDIF. B85M,
        /// B125M and B140M need WBDIF that is not the 255 MHz kind. An accepted choice switches
        /// IFPathModeAuto off.
        /// </summary>
        override public void FirstChange()
        {
            Hashtable platformDatabase = (Hashtable)_data["PlatformDatabase"];

            VsaIFPathMode value = (VsaIFPathMode)((IEnumParameter)ExternalObject).Value;

            if ((value == VsaIFPathMode.B25M && !(bool)platformDatabase["DIFB25MAvailable"])
                || (value == VsaIFPathMode.B40M && !(bool)platformDatabase["DIFB40MAvailable"])
                || ((value == VsaIFPathMode.B85M || value == VsaIFPathMode.B125M || value == VsaIFPathMode.B140M)
                    && (!(bool)platformDatabase["WBDIFAvailable"] || IFPathStateHelpers.IsWBDIF255MHz(_data)))
                || (value == VsaIFPathMode.B160M && !(bool)platformDatabase["WBDIF_ExtendedAvailable"])
                || (value == VsaIFPathMode.B255M && (!(bool)platformDatabase["WBDIFAvailable"] || !IFPathStateHelpers.IsWBDIF255MHz(_data))))
            {
                _externalObj.Value = _externalObj.PreviousValue;
                IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
                return;
            }

            // This is the unextended IF path the platform reports. Choosing a different wide path
            // is allowed only in the cases that the checks below do not reject.
            VsaIFPathMode priorUnextendedValue = IFPathStateFactory.GetUnextendedIFPath(platformDatabase);
            if (value != priorUnextendedValue)
            {
                // B85M is rejected whenever it differs from the unextended path, as is B125M when
                // the unextended path is B140M. Both are reported as a setting conflict, not as
                // missing hardware.
                if ((value == VsaIFPathMode.B85M)
                || (value == VsaIFPathMode.B125M && priorUnextendedValue == VsaIFPathMode.B140M))
                {
                    //trying to go from 140MHz to 85MHz or 140MHz to 125MHz
                    _externalObj.Value = _externalObj.PreviousValue;
                    IFPathStateHelpers.PostErrorMsg_SettingConflict_UseWiderBandwidthSelection();
                    return;
                }
                // Going to B125M from an unextended B85M, or to B140M when the platform is not
                // B140M, is reported as a missing option.
                if ((value == VsaIFPathMode.B125M && priorUnextendedValue == VsaIFPathMode.B85M)
                || (value == VsaIFPathMode.B140M))
                {
                    //trying to go from 85MHz to 140MHz or 125MHz HW not available
                    _externalObj.Value = _externalObj.PreviousValue;
                    IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
                    return;
                }
            }
            // A successful manual pick turns automatic path selection off, so Adjust will not
            // overwrite it.
            IBooleanParameter ifPathModeAuto = _data["IFPathModeAuto"] as IBooleanParameter;
            if (ifPathModeAuto != null)
                ifPathModeAuto.Value = false;
        }

        /// <summary>
        /// In auto mode, this picks the narrowest path whose width reaches the current digital
        /// sample rate. Each threshold is exclusive, so a rate exactly on a boundary keeps the
        /// narrower path. For example, 40 MHz gives B40M and 100 MHz gives B125M. Manual mode, or a
        /// missing parameter, leaves the path unchanged.
        /// </summary>
        override public void Adjust()
        {
            IBooleanParameter ifPathModeAuto = _data["IFPathModeAuto"] as IBooleanParameter;
            IDoubleParameter actualDigitalDataSampleRate = _data[NameStringIFPath.IFBwCurrent] as IDoubleParameter;

            if (ifPathModeAuto != null && ifPathModeAuto.Value && actualDigitalDataSampleRate != null)
            {
                double val = actualDigitalDataSampleRate.Value; //Hz
                // A rate above 160 MHz takes the widest path, and the chain below is then skipped,
                // so it ends with B255M.
                if (val > 160000000) ExternalObject.Value = VsaIFPathMode.B255M;
                else if (val > 140000000) //140MHz
                    ExternalObject.Value = VsaIFPathMode.B160M; //160MHz
                else if (val > 125000000) //125MHz
                    ExternalObject.Value = VsaIFPathMode.B140M; //140MHz
                else if (val > 85000000) //85MHz
                    ExternalObject.Value = VsaIFPathMode.B125M; //125MHz
                else if (val > 40000000) //40MHz
                    ExternalObject.Value = VsaIFPathMode.B85M; //85MHz
                else if (val > 25000000) //25MHz
                    ExternalObject.Value = VsaIFPathMode.B40M; //40MHz
                else if (val > 10000000) //10MHz
                    ExternalObject.Value = VsaIFPathMode.B25M; //25MHz
                else
                    ExternalObject.Value = VsaIFPathMode.B10M; //10MHz
            }
        }
    }
    #endregion

    #region VsaIFType dependency
    /// <summary>
    /// This class handles the dependency on the VsaIFType when the VsaIFPathMode is changed to manual
    /// </summary>
    public class VsaIFTypeDepInfo : VsaDepInfoBase
    {
        public VsaIFTypeDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        { }

        /// <summary>
        /// Derives the hardware IF type from the IF path mode. In auto mode, or when either
        /// parameter is missing, the type is Auto. In manual mode, B10M maps to DIF10MHz, B25M to
        /// Narrow, B40M to Medium and B160M to WideExtend. Every other path maps to Wide.
        /// </summary>
        override public void Adjust()
        {
            IEnumParameter value = _data[NameStringIFPath.VsaIFPathMode] as IEnumParameter;
            IBooleanParameter ifPathModeAuto = _data["IFPathModeAuto"] as IBooleanParameter;
            IEnumParameter externalObject = ExternalObject as IEnumParameter;
            VsaIFType desiredValue = VsaIFType.Auto;

            if (value != null && ifPathModeAuto != null)
                if (!(ifPathModeAuto.Value))
                {
                    switch ((VsaIFPathMode)value.Value)
                    {
                        case VsaIFPathMode.B10M:
                            desiredValue = VsaIFType.DIF10MHz; break;
                        case VsaIFPathMode.B25M:
                            desiredValue = VsaIFType.Narrow; break;
                        case VsaIFPathMode.B40M:
                            desiredValue = VsaIFType.Medium; break;
                        case VsaIFPathMode.B160M:
                            desiredValue = VsaIFType.WideExtend; break;
                        case VsaIFPathMode.B85M:
                        case VsaIFPathMode.B125M:
                        case VsaIFPathMode.B140M:
                        case VsaIFPathMode.B255M:
                        default:
                            desiredValue = VsaIFType.Wide; break;
                    }
                }
            VsaMeasurementBase vsa = Measurement as VsaMeasurementBase;

            if (vsa == null)  // security and general paranoia check
                return;

            // tell hardware if our value has changed - or if we are starting and value isn't
            // what hardware wants
            if ((VsaIFType)externalObject.Value != desiredValue || (!vsa.IsFirstStart && (vsa.IsRecalling || vsa.IsPresetting)))
            {
                externalObject.Value = desiredValue;
                vsa.SetHardwareParameter(externalObject.Key, true);
            }
        }
    }
    #endregion

    #region MaxSpan dependency

    /// <summary>
    /// This class handles the dependency on the MaxSpan when the FrequencyCenter or 
    /// FrequencySpanLimit changes
    /// </summary>
    public class MaxSpanDepInfo : VsaDepInfoBase
    {
        public MaxSpanDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        { }


        /// <summary>
        /// Passes true to the measurement's span routine, which recomputes the maximum span and its
        /// defaults after the center frequency or span limit changes.
        /// </summary>
        public override void Adjust()
        {
            VsaMeasurementBase m = Measurement as VsaMeasurementBase;

            if (
                m == null)  // security and general paranoia check
                return;
            m.AdjustSpanMaxAndDefaults(true);
        }
    }

    #endregion

    #region Input

    /// <summary>
    /// This class handles the dependency on the Input Coupling when the BBIQ Input Type changes
    /// </summary>
    internal class InputCouplingDepInfo : VsaDepInfoBase
    {
        public InputCouplingDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
            : base(dict, targetKey, new[] { dependsOn })
        { }

        /// <summary>
        /// Unlike the single-key constructor, this overload syncs the coupling immediately, so the
        /// target is correct before any dependency fires.
        /// </summary>
        public InputCouplingDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        {
            DoAdjust();
        }

        public override void Adjust()
        {
            DoAdjust();
        }

        /// <summary>
        /// Only an input coupling of Ac gives AC. Every other value, including unknown ones, gives
        /// DC.
        /// </summary>
        private void DoAdjust()
        {
            IEnumParameter inputType = _data[SuperiorList[0].ToString()] as IEnumParameter;
            IEnumParameter coupleType = _externalObj as IEnumParameter;

            coupleType.Value = (BriroDor.Types.InputCoupling)inputType.Value == BriroDor.Types.InputCoupling.Ac ?
                CoupleType.AC : CoupleType.DC;
        }
    }

    /// <summary>
    /// This class handles the dependency on the Input Reference Impedance
    /// when the Ref Impedance Auto state changes
    /// </summary>
    internal class InputRefImpedanceDepInfo : VsaDepInfoBase
    {
        public InputRefImpedanceDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        { }

        // there is a set of post-processing that is required when a number of keys
        // are changed. Rather than sort a set of dependent items, we manually
        // process all items here
        public override void Adjust()
        {
            // This relies on the dependency order: [0] is the RF input impedance enum, [1] the
            // user reference impedance and [2] the signal path.
            IEnumParameter input = _data[SuperiorList[0]] as IEnumParameter;
            IDoubleParameter userRI = _data[SuperiorList[1]] as IDoubleParameter;
            IDoubleParameter externalImpedance = ExternalObject as IDoubleParameter;

            double newRefImpedance = 50.0; // whatever the value, the user setting isn't visible
                                       // so the best impedance we can choose is 50

            IEnumParameter signalPath = _data[SuperiorList[2]] as IEnumParameter;

            switch ((SignalInput)signalPath.Value)
            {
                case SignalInput.RF:
                    // Ri50 gives 50 and any other RF impedance choice gives 75.
                    newRefImpedance = ((InputImpedance)input.Value == InputImpedance.Ri50) ? 50.0 : 75.0;
                    break;
                case SignalInput.User:
                    newRefImpedance = userRI.Value;
                    break;
            }
            externalImpedance.Value = newRefImpedance;
        }
    }

    /// <summary>
    /// This class handles the dependency on the Input Impedance 
    /// when Input Type changes
    /// </summary>
    internal class InputImpedanceDepInfo : VsaDepInfoBase
    {
        public InputImpedanceDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        { }

        /// <summary>
        /// Superiors are ordered [0] BBIQ input impedance type and [1] signal path. Differential
        /// input gives 1000000.0; single-ended or unrecognised input gives 50.0.
        /// </summary>
        public override void Adjust()
        {
            IEnumParameter inputType = _data[SuperiorList[0]] as IEnumParameter;
            IEnumParameter signalPath = _data[SuperiorList[1]] as IEnumParameter;

            // if signal path is RF, then impedance doesn't matter
            if ((SignalInput)signalPath.Value == SignalInput.RF)
            {
                ExternalObject.Value = 50.0;
                return;
            }

            BbiqInputImpedance inputImpedance = (BbiqInputImpedance)inputType.Value;

            switch (inputImpedance)
            {
                case BbiqInputImpedance.Single:
                default:
                    ExternalObject.Value = 50.0;
                    break;
                case BbiqInputImpedance.Diff:
                    ExternalObject.Value = 1000000.0;
                    break;
            }
        }
    }

    /// <summary>
    /// This class handles the dependency on the BBIQ Connector Type 
    /// when Input Type changes
    /// </summary>
    internal class InputConnectDepInfo : VsaDepInfoBase
    {
        public InputConnectDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        { }

        /// <summary>
        /// Superiors are ordered [0] BBIQ input config and [1] signal path. Only a differential
        /// config gives a Balanced connector; Single and unknown values give Unbalanced.
        /// </summary>
        public override void Adjust()
        {
            IEnumParameter inputType = _data[SuperiorList[0]] as IEnumParameter;
            IEnumParameter signalPath = _data[SuperiorList[1]] as IEnumParameter;

            // if signal path is RF, then the connector type doesn't matter
            if ((SignalInput)signalPath.Value == SignalInput.RF)
            {
                ExternalObject.Value = ConnectorType.Unbalanced;
                return;
            }

            BbiqInputConfig inputImpedance = (BbiqInputConfig)inputType.Value;

            switch (inputImpedance)
            {
                case BbiqInputConfig.Single:
                default:
                    ExternalObject.Value = ConnectorType.Unbalanced;
                    break;
                case BbiqInputConfig.Diff:
                    ExternalObject.Value = ConnectorType.Balanced;
                    break;
            }
        }
    }

    #endregion

    #region Marker

    /// <summary>
    /// Shared marker logic. Marker settings are parameter arrays indexed by marker, and MarkerRef
    /// holds the 1-based number of the reference marker, so index = MarkerRef - 1. A delta marker
    /// keeps its reference on its own trace. A reference in Fixed mode is turned Off once no delta
    /// marker uses it.
    /// </summary>
    internal abstract class MarkerDepInfoBase : VsaDepInfoBase
    {
        public MarkerDepInfoBase(IDataDictionary dict, string targetKey)
            : base(dict, targetKey)
        { }

        public MarkerDepInfoBase(IDataDictionary dict, string targetKey, string[] dependsOn) : base(dict, targetKey, dependsOn)
        { }

        /// <summary>
        /// Copies position values from one marker to another so that a newly placed reference
        /// starts where the delta marker is. Keys that are not parameter arrays are skipped.
        /// </summary>
        private void CopyMarkerSettings(int srcIdx, int destIdx)
        {
            string[] keys = { NameStringMarker.MarkerX, NameStringMarker.MarkerY, NameStringMarker.MarkerYImag, NameStringMarker.MarkerZ };
            foreach (string k in keys)
            {
                IParameterArray paramArray = _data[k] as IParameterArray;
                if (paramArray != null)
                    paramArray[destIdx].Value = paramArray[srcIdx].Value;
            }
        }

        /// <summary>
        /// Returns the element for marker iMkr from the array stored under key. The key must hold
        /// an IParameterArray, and iMkr must be within the array's range.
        /// </summary>
        protected IParameter MkrKey(string key, int iMkr)
        {
            IParameterArray paramArray = _data[key] as IParameterArray;
            return paramArray[iMkr];
        }

        /// <summary>
        /// Turns a delta marker back to Normal and then releases its old reference, which goes Off
        /// only if it was Fixed and no other delta marker still uses it. The mode is changed before
        /// TurnOffRef runs, so this marker no longer counts as a user of that reference.
        /// </summary>
        protected void MoveDeltaMarker(int mkrIdx, IEnumParameter mkrMode)
        {
            int oldRef = ((IIntParameter)MkrKey(NameStringMarker.MarkerRef, mkrIdx)).Value - 1;
            IEnumParameter refMode = MkrKey(NameStringMarker.MarkerMode, oldRef) as IEnumParameter;

            mkrMode.Value = MarkerMode.Normal;
            TurnOffRef(refMode);
        }

        protected int NumMarkers { get { return (int)_data[NameStringMarker.NumMarkers]; } }

        /// <summary>
        /// Sets to Normal every other delta marker that references mkrIdx but sits on a trace other
        /// than trcIdx. It is called after mkrIdx is moved to trace trcIdx, since those deltas can
        /// no longer measure against it. For example, if marker 1 moves to trace 2, a delta on
        /// trace 1 with MarkerRef 1 becomes Normal.
        /// </summary>
        protected void TurnOffDeltas(int mkrIdx, int trcIdx)
        {
            for (int mkr = 0; mkr < NumMarkers; mkr++)
                if (mkr != mkrIdx)
                {
                    IEnumParameter mkrMode = MkrKey(NameStringMarker.MarkerMode, mkr) as IEnumParameter;
                    MarkerMode mode = (MarkerMode)mkrMode.Value;
                    if (mode != MarkerMode.Delta) continue;
                    IIntParameter trcNum = MkrKey(NameStringMarker.MarkerTraceNum, mkr) as IIntParameter;
                    if (trcNum.Value != trcIdx)
                    {
                        IIntParameter mkrRef = MkrKey(NameStringMarker.MarkerRef, mkr) as IIntParameter;
                        if (mkrRef.Value == mkrIdx + 1)     // my reference I must turn off
                            mkrMode.Value = MarkerMode.Normal;
                    }
                }
        }

        /// <summary>
        /// Only a Fixed reference is turned off, so a marker the user set to Normal or Delta is
        /// left alone. It stays Fixed while any delta marker on the reference's trace names it as
        /// reference (MarkerRef == refIdx + 1).
        /// </summary>
        protected void TurnOffRef(IEnumParameter refMode)
        {
            if ((MarkerMode)refMode.Value != MarkerMode.Fixed)
                return;

            int refIdx = MeasUtil.KeyTrace(refMode.Key);
            IIntParameter refTrcNum = MkrKey(NameStringMarker.MarkerTraceNum, refIdx) as IIntParameter;

            for (int mkr = 0; mkr < NumMarkers; mkr++)
                if (mkr != refIdx)
                {
                    IEnumParameter mkrMode = MkrKey(NameStringMarker.MarkerMode, mkr) as IEnumParameter;
                    MarkerMode mode = (MarkerMode)mkrMode.Value;
                    if (mode != MarkerMode.Delta) continue;
                    IIntParameter trcNum = MkrKey(NameStringMarker.MarkerTraceNum, mkr) as IIntParameter;
                    if (trcNum.Value == refTrcNum.Value)
                    {
                        IIntParameter mkrRef = MkrKey(NameStringMarker.MarkerRef, mkr) as IIntParameter;
                        if (mkrRef.Value == refIdx + 1)
                            return;		// another marker is depending on me
                    }
                }
            refMode.Value = MarkerMode.Off;
        }

        /// <summary>
        /// Brings a delta marker's reference into use. An Off reference becomes Fixed. A reference
        /// on another trace is moved to this marker's trace, and if it was itself a delta, it is
        /// made Normal and its own reference released. Deltas on other traces that pointed at the
        /// moved reference are then reset. Position is copied only if something changed, so an
        /// already placed reference keeps its spot.
        /// </summary>
        protected void TurnOnRef(int mkrIdx)
        {
            int trcIdx = ((IIntParameter)MkrKey(NameStringMarker.MarkerTraceNum, mkrIdx)).Value;
            int refIdx = ((IIntParameter)MkrKey(NameStringMarker.MarkerRef, mkrIdx)).Value - 1;
            IEnumParameter refMode = MkrKey(NameStringMarker.MarkerMode, refIdx) as IEnumParameter;
            IIntParameter refTrcNum = MkrKey(NameStringMarker.MarkerTraceNum, refIdx) as IIntParameter;
            bool changedRef = false;
            if ((MarkerMode)refMode.Value == MarkerMode.Off)
            {
                changedRef = true;
                refMode.Value = MarkerMode.Fixed;
            }
            if (refTrcNum.Value != trcIdx)
            {
                changedRef = true;
                refTrcNum.Value = trcIdx;
                if ((MarkerMode)refMode.Value == MarkerMode.Delta)
                    MoveDeltaMarker(refIdx, refMode);
            }
            TurnOffDeltas(refIdx, trcIdx);
            if (changedRef)
                CopyMarkerSettings(mkrIdx, refIdx);
        }
    }

    /// <summary>
    /// This class handles the dependency on the mode of a marker when its delta state 
    /// is changed
    /// </summary>
    internal class DeltaMarkerDepInfo : MarkerDepInfoBase
    {
        public DeltaMarkerDepInfo(IDataDictionary dict, string targetKey)
            : base(dict, targetKey)
        { }



        /// <summary>
        /// Handles a change of this marker's mode. Entering Delta turns its reference on. Leaving
        /// Delta releases the reference. Switching to Off from another mode makes Normal any delta
        /// marker whose reference is this one. After that, the reference's state is set to follow
        /// this marker: false when the mode is Off, true otherwise.
        /// </summary>
        override public void FirstChange()
        {
            IEnumParameter mode = ExternalObject as IEnumParameter;
            int mkrIdx = MeasUtil.KeyTrace(mode.Key);
            int trcIdx = ((IIntParameter)MkrKey(NameStringMarker.MarkerTraceNum, mkrIdx)).Value;
            int refIdx = ((IIntParameter)MkrKey(NameStringMarker.MarkerRef, mkrIdx)).Value - 1;
            IEnumParameter refMode = MkrKey(NameStringMarker.MarkerMode, refIdx) as IEnumParameter;
            IIntParameter refTrcNum = MkrKey(NameStringMarker.MarkerTraceNum, refIdx) as IIntParameter;
            IBooleanParameter refState = MkrKey(NameStringMarker.MarkerState, refIdx) as IBooleanParameter;
            if ((MarkerMode)mode.Value == MarkerMode.Delta)
                TurnOnRef(mkrIdx);
            else if ((MarkerMode)mode.PreviousValue == MarkerMode.Delta)
                TurnOffRef(refMode);
            else if ((MarkerMode)mode.Value == MarkerMode.Off)
            {
                // After this increment, mkrIdx holds the 1-based number compared against RefValue
                // below.
                mkrIdx++;   // reference marker numbers are 1 greater than their index
                foreach (var mkr in Measurement.Markers)
                {
                    if (mkr.RefValue == mkrIdx)
                        if (mkr.ModeValue == MarkerMode.Delta)
                            mkr.ModeValue = MarkerMode.Normal;
                }
            }
            // reference marker follows state of delta marker
            if ((MarkerMode)mode.Value == MarkerMode.Off)  // delta carries Off state, ref sets state=false)
            {
                if (refState.Value)
                    refState.Value = false;
            }
            else  // if delta isn't Off, ref state must follow
            {
                if (!refState.Value)
                    refState.Value = true;
            }
        }
    }

    /// <summary>
    /// This class handles the dependency on the trace number when it is changed
    /// </summary>
    internal class MarkerTraceDepInfo : MarkerDepInfoBase
    {
        public MarkerTraceDepInfo(IDataDictionary dict, string targetKey)
            : base(dict, targetKey)
        { }

        /// <summary>
        /// When a marker moves to another trace, a delta marker is made Normal because its
        /// reference stays on the old trace. Any deltas elsewhere that referenced this marker are
        /// also reset.
        /// </summary>
        override public void FirstChange()
        {
            IIntParameter trcNum = ExternalObject as IIntParameter;
            int mkrIdx = MeasUtil.KeyTrace(trcNum.Key);
            IEnumParameter mode = MkrKey(NameStringMarker.MarkerMode, mkrIdx) as IEnumParameter;
            MarkerMode mkrMode = (MarkerMode)mode.Value;
            if (mkrMode == MarkerMode.Delta)
                MoveDeltaMarker(mkrIdx, mode);
            TurnOffDeltas(mkrIdx, trcNum.Value);
        }
    }

    /// <summary>
    /// This class handles the dependency on the reference marker index number when it changes
    /// </summary>
    internal class MarkerRefDepInfo : MarkerDepInfoBase
    {
        public MarkerRefDepInfo(IDataDictionary dict, string targetKey)
            : base(dict, targetKey)
        { }

        /// <summary>
        /// Choosing a new reference makes the marker a delta, releases the previous reference
        /// (taken from PreviousValue, 1-based) and turns on the new one. The order matters: the old
        /// reference is released before the new one is set up.
        /// </summary>
        override public void FirstChange()
        {
            IIntParameter markerRef = ExternalObject as IIntParameter;

            int mkrIdx = MeasUtil.KeyTrace(markerRef.Key);
            IEnumParameter mode = MkrKey(NameStringMarker.MarkerMode, mkrIdx) as IEnumParameter;
            MarkerMode mkrMode = (MarkerMode)mode.Value;
            IIntParameter trcNum = MkrKey(NameStringMarker.MarkerTraceNum, mkrIdx) as IIntParameter;
            int refIdx = markerRef.PreviousValue - 1; // ref index is index + 1
            IEnumParameter prevRefMode = MkrKey(NameStringMarker.MarkerMode, refIdx) as IEnumParameter;

            if (mkrMode != MarkerMode.Delta)
                mode.Value = MarkerMode.Delta;

            TurnOffRef(prevRefMode);
            TurnOnRef(mkrIdx);
        }
    }

    /// <summary>
    /// Keeps at most one counted marker per trace. Turning count on for one marker clears it on
    /// another marker of the same trace.
    /// </summary>
    internal class MarkerCountDepInfo : MarkerDepInfoBase
    {
        public MarkerCountDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        { }

        override public void Adjust()
        {
            CheckForOtherCountedMarkers();
        }

        override public void FirstChange()
        {
            CheckForOtherCountedMarkers();
        }

        /// <summary>
        /// Only the first other counted marker found on the same trace is cleared, so the rule
        /// holds as long as it held before this change. Turning count off does nothing.
        /// </summary>
        private void CheckForOtherCountedMarkers()
        {
            IBooleanParameter count = ExternalObject as IBooleanParameter;

            if (count.Value)  // we were turned on
            {
                int mkrIdx = MeasUtil.KeyTrace(count.Key);
                int trcIdx = ((IIntParameter)MkrKey(NameStringMarker.MarkerTraceNum, mkrIdx)).Value;
                int numMarkers = (int)_data[NameStringMarker.NumMarkers];
                for (int i = 0; i < numMarkers; i++)
                {
                    if (i == mkrIdx) continue;
                    IBooleanParameter countOther = MkrKey(NameStringMarker.MarkerCount, i) as IBooleanParameter;
                    if (countOther.Value)
                    {
                        IIntParameter trcNumOther = MkrKey(NameStringMarker.MarkerTraceNum, i) as IIntParameter;
                        if (trcNumOther.Value == trcIdx)
                        {
                            countOther.Value = false;
                            return;		// there can be only one
                        }
                    }
                }
            }
        }
    }

    internal class MarkerStateDepInfo : MarkerDepInfoBase
    {
        public MarkerStateDepInfo(IDataDictionary dict, string targetKey)
            : base(dict, targetKey)
        { }

        /// <summary>
        /// Keeps mode and state in step. Turning state on revives an Off marker as Normal and
        /// leaves any other mode alone. Turning state off forces mode Off. This matches how
        /// DeltaMarkerDepInfo ties an Off mode to a false state.
        /// </summary>
        override public void FirstChange()
        {
            IBooleanParameter mkrState = ExternalObject as IBooleanParameter;
            int mkrIdx = MeasUtil.KeyTrace(mkrState.Key);
            IEnumParameter mode = MkrKey(NameStringMarker.MarkerMode, mkrIdx) as IEnumParameter;
            MarkerMode mkrMode = (MarkerMode)mode.Value;

            if (mkrState.Value)
            {
                if (mkrMode == MarkerMode.Off)
                    mode.Value = MarkerMode.Normal;
            }
            else
            {
                if (mkrMode != MarkerMode.Off)
                    mode.Value = MarkerMode.Off;
            }
        }
    }
    #endregion
}
