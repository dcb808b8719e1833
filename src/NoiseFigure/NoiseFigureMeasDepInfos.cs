/*
 * Ties noise-figure measurement parameters together through dependency-info classes. Each class
 * takes one watched data object from the shared data dictionary and passes it to a DataObjDepInfo
 * or NFDataObjDepInfo base, along with a list of superiors given either as dependency-info types
 * or as parameter names. The FirstChange overrides push a user edit outward: they keep the minimum
 * and maximum calibration attenuation ordered, clear auto flags, record a user-defined preamp
 * path, or copy a meter-view value into the parameter for the current trace type. The Adjust
 * overrides work the other way, recomputing a watched value, its limits or its enabled state from
 * the parameters it reads. Two meter-view classes hook the application's preset events so that
 * their Adjust leaves the watched value alone while a preset runs.
 */
using System;
using System.Linq;
using System.Diagnostics;

using Common.DR;

using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Link MinAtten to MaxAtten
    /// </summary>
    internal class MinAttenuationDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Mechanical attenuator step, read as an integer and used as the grid onto which
        /// FirstChange snaps the mechanical attenuation.
        /// </summary>
        IIntParameter m_AttenStepSize;
        /// <summary>
        /// Mechanical attenuation. FirstChange rewrites it to the nearest multiple of the step
        /// whenever it is off that grid.
        /// </summary>
        IDoubleParameter m_Attenuation;

        /// <summary>
        /// Constructor
        /// </summary>
        public MinAttenuationDepInfo(IDataDictionary dd)
            : base(dd[NameStrings.MinUserCalAttenuation], dd, sups)
        {
            // The watched object is the minimum user-calibration attenuation, and the base
            // receives an empty superiors array. These two lookups are extra parameters this class
            // reads and writes.
            m_AttenStepSize = dd.SafeGet<IIntParameter>("Mechanical Atten Step Size");
            m_Attenuation = dd.SafeGet<IDoubleParameter>("Mechanical Atten");
        }

        /// <summary>
        /// First change
        /// </summary>
        public override void FirstChange()
        {
            // Adjust Max when Min was changed
            IDoubleParameter intParam = _data.SafeGet<IDoubleParameter>(NameStrings.MaxUserCalAttenuation);

            // The maximum is fetched before the base call. The final comparison reads the watched
            // minimum afterwards, so it sees the minimum as it stands once the base has run.
            base.FirstChange();

            // get value of attenuation
            double attenuation    = m_Attenuation.Value;
            
            // get value of attenuation step size
            int attenuation_step  = m_AttenStepSize.Value;
            
            // calculate the quotient
            double quotient   = Math.Floor(attenuation / attenuation_step);
            
            // calculate the reminder  
            double reminder   = attenuation % attenuation_step;
            
            // if reminder is 0, no need round off
            if (reminder != 0)
            {
                // Half the step is computed in floating point, so an odd step keeps its exact
                // midpoint. Example: step 5 gives 2.5, so a remainder of 2 rounds down.
                double divisor   = attenuation_step / 2.0;// find the value which used to compare the reminder, that is was-used to identify whether it's need to round-off the quotient
                
                // the reminder will determine whether to round-off the quotient
                if (reminder >= divisor)
                {
                    // Rounds to the nearest step, with ties going up. Example: attenuation 17 with
                    // step 5 gives quotient 3 and remainder 2, which is below 2.5, so 15 is
                    // written. Attenuation 18 gives remainder 3 and becomes 20.
                    m_Attenuation.Value = attenuation_step * (quotient + 1);  // round-off quotient
                }
                else
                {
                    // Reached only when the remainder is nonzero and below half a step, so it
                    // always moves the value down to the grid point below it. A value already on
                    // the grid is never rewritten.
                    m_Attenuation.Value = attenuation_step * quotient; // do nothing 
                }
            }

            // Keeps the minimum from exceeding the maximum by raising the maximum to it. Example:
            // setting the minimum to 20 while the maximum is 10 lifts the maximum to 20. A minimum
            // at or below the maximum leaves it unchanged.
            if ((double)((IDataObject)_externalObj).Value > intParam.Value)
            {
                intParam.Value = (double)((IDataObject)_externalObj).Value;
            }

        }

        /// <summary>
        /// Static empty superiors list, read by the constructor's base call. No dependency info is
        /// named ahead of this one.
        /// </summary>
        static System.Type[] sups = new System.Type[] { };
    }

    /// <summary>
    /// Link MaxAtten to MinAtten
    /// </summary>
    internal class MaxAttenuationDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Same step-size parameter as in the minimum class, used for the same rounding.
        /// </summary>
        IIntParameter m_AttenStepSize;
        IDoubleParameter m_Attenuation;

        /// <summary>
        /// Constructor
        /// </summary>
        public MaxAttenuationDepInfo(IDataDictionary dd)
            : base(dd[NameStrings.MaxUserCalAttenuation], dd, sups)
        {
            // Mirror of the minimum class, but watching the maximum user-calibration attenuation.
            // It rounds the same mechanical attenuation parameter.
            m_AttenStepSize = dd.SafeGet<IIntParameter>("Mechanical Atten Step Size");
            m_Attenuation = dd.SafeGet<IDoubleParameter>("Mechanical Atten");
        }

        /// <summary>
        /// First change
        /// </summary>
        public override void FirstChange()
        {
            // Adjust min when max was changed
            IDoubleParameter intParam = _data.SafeGet<IDoubleParameter>(NameStrings.MinUserCalAttenuation);

            // The minimum is looked up before the base call, and the watched maximum is read
            // afterwards for the ordering check.
            base.FirstChange();

            // get value of attenuation
            double attenuation    = m_Attenuation.Value;
            
            // get value of attenuation step size
            int attenuation_step  = m_AttenStepSize.Value;
            
            // calculate the quotient
            double quotient   = Math.Floor(attenuation / attenuation_step);
            
            // calculate the reminder  
            double reminder   = attenuation % attenuation_step;
            
            // if reminder is 0, no need round off
            if (reminder != 0)
            {
                double divisor   = attenuation_step / 2.0;// find the value which used to compare the reminder, that is was-used to identify whether it's need to round-off the quotient
                
                // the reminder will determine whether to round-off the quotient
                if (reminder >= divisor)
                {
                    // Same nearest-step rounding as the minimum class. With step 10, an
                    // attenuation of 35 has remainder 5, which equals half the step, so it rounds
                    // up to 40.
                    m_Attenuation.Value = attenuation_step * (quotient + 1);  // round-off quotient
                }
                else
                {
                    // Rounds down to the grid point below. Example: step 10 and attenuation 33
                    // give remainder 3, so 30 is written.
                    m_Attenuation.Value = attenuation_step * quotient; // do nothing 
                }
            }

            // Keeps the pair ordered from the other side: lowering the maximum below the minimum
            // pulls the minimum down to it. Example: a maximum of 5 with a minimum of 12 sets the
            // minimum to 5.
            if ((double)((IDataObject)_externalObj).Value < intParam.Value)
            {
                intParam.Value = (double)((IDataObject)_externalObj).Value;
            }

        }

        /// <summary>
        /// Static empty superiors list for this class.
        /// </summary>
        static System.Type[] sups = new System.Type[] { };
    }

    /// <summary>
    /// Link internal preampsetting to preamp options
    /// </summary>
    internal class InternalPreampDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Whether an external USB preamp is attached. In auto mode the internal preamp is switched
        /// on exactly when this is false.
        /// </summary>
        IBooleanParameter m_UsbPreampConnected;
        /// <summary>
        /// Auto flag for the internal preamp. FirstChange clears it on a manual edit, and Adjust
        /// applies the USB rule only while it is both set and enabled.
        /// </summary>
        IBooleanParameter m_InternalPreampAuto;

        /// <summary>
        /// Signal-path configuration. It is fetched only when the dictionary holds it; otherwise it
        /// stays null and every use is guarded by the flag below.
        /// </summary>
        private IEnumParameter _signalPathConfig;
        /// <summary>
        /// Set once in the constructor. Both optional fields are read only when this is true.
        /// </summary>
        private bool _supportSignalPathConfig;
        /// <summary>
        /// Internal-preamp state chosen by the user. FirstChange stores it and Adjust's UserDefined
        /// case restores it.
        /// </summary>
        private IBooleanParameter _userDefinedIntPa;

        /// <summary>
        /// Constructor
        /// </summary>
        public InternalPreampDepInfo(IDataDictionary dd, string[] sups)
            : base(dd.SafeGet<IBooleanParameter>("Internal Preamp"), dd, sups, "Internal Preamp")
        {
            // Unlike the attenuation classes, this class gets its superiors from the caller as
            // names. The first two lookups are always made.
            m_UsbPreampConnected = dd.SafeGet<IBooleanParameter>("External Usb Preamp Connected");
            m_InternalPreampAuto = dd.SafeGet<IBooleanParameter>("Internal Preamp Auto");

            // Presence of the signal-path configuration decides whether the two optional
            // parameters exist at all for this instance.
            _supportSignalPathConfig = _data.Contains(NameStrings.SignalPathConfig);
            if (_supportSignalPathConfig)
            {
                _signalPathConfig = _data.SafeGet<IEnumParameter>(NameStrings.SignalPathConfig);
                _userDefinedIntPa = _data.SafeGet<IBooleanParameter>(NameStrings.UserDefinedIntPA);
            }
        }

        /// <summary>
        /// First change
        /// </summary>
        public override void FirstChange()
        {
            // The base FirstChange runs before any flags are touched.
            base.FirstChange();

            // change manually
            if (m_InternalPreampAuto.Value)
            {
                // A manual preamp edit switches auto off, so Adjust stops overriding the user's
                // choice from the USB preamp state.
                m_InternalPreampAuto.Value = false;
            }

            // When the signal path is in use (any value but Disable), the manual edit is turned
            // into a UserDefined path, and the new preamp state is saved for Adjust to reproduce.
            if (_supportSignalPathConfig && (NoiseFigureEnums.NfigSignalPath)_signalPathConfig.Value != NoiseFigureEnums.NfigSignalPath.Disable)
            {
                Debug.Assert(_externalObj is IBooleanParameter);
                // The cast through object turns the base's watched object into the boolean
                // interface. The assert above checks the type only in debug builds.
                IBooleanParameter internalObj = (IBooleanParameter)(object)(_externalObj);
                _signalPathConfig.Value = NoiseFigureEnums.NfigSignalPath.UserDefined;
                _userDefinedIntPa.Value = internalObj.Value;
            }
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            IBooleanParameter internalObj = (IBooleanParameter)(object)(_externalObj);

            // With no preamp present, both the preamp and its auto control are disabled, and the
            // preamp value is left as it is.
            if (!NoiseFigureFunctions.IsPreampExist(_data))
            {
                internalObj.Enabled = false;
                m_InternalPreampAuto.Enabled = false;
            }
            else if (!_supportSignalPathConfig)
            {
                // Without signal-path support, auto mode sets the preamp to the inverse of the USB
                // preamp: on when no USB preamp is connected, off when one is.
                if (m_InternalPreampAuto.Value && m_InternalPreampAuto.Enabled)
                {
                    internalObj.Value = !m_UsbPreampConnected.Value;
                }
            }
            else
            {
                // The 'as' conversion yields a nullable enum. A value that does not convert
                // becomes null and falls to the default branch, which applies the same auto rule
                // as the branch above.
                switch (_signalPathConfig.Value as NoiseFigureEnums.NfigSignalPath?)
                {
                    // Disable leaves the preamp value untouched.
                    case NoiseFigureEnums.NfigSignalPath.Disable:
                        break;
                    // Paths that include the internal preamp force it on.
                    case NoiseFigureEnums.NfigSignalPath.Both:
                    case NoiseFigureEnums.NfigSignalPath.IntPaOnly:
                        internalObj.Value = true;
                        break;
                    // Paths without the internal preamp force it off.
                    case NoiseFigureEnums.NfigSignalPath.UsbPaOnly:
                    case NoiseFigureEnums.NfigSignalPath.None:
                        internalObj.Value = false;
                        break;
                    // Restores the state captured by FirstChange on the last manual edit.
                    case NoiseFigureEnums.NfigSignalPath.UserDefined:
                        internalObj.Value = _userDefinedIntPa.Value;
                        break;
                    default:
                        if (m_InternalPreampAuto.Value && m_InternalPreampAuto.Enabled)
                        {
                            internalObj.Value = !m_UsbPreampConnected.Value;
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Keeps the shared meter-view Y reference value in step with the reference-value parameter for
    /// whichever trace type NoiseFigureAmptUtil reports as current. Its superiors are the seven
    /// per-type meter-view reference values.
    /// </summary>
    internal class MeterViewYRefValueDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// True between the application's Presetting and Presetted events. While it is set, Adjust
        /// skips its copy.
        /// </summary>
        bool m_IsPresetting;

        public MeterViewYRefValueDepInfo(IDataDictionary data, IMeasurement theMeas)
            : base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.meterViewYRefValue), data, m_Superior, NameStrings.meterViewYRefValue)
        {
            // Both handlers are attached in the constructor, so the flag follows every preset from
            // the moment this object exists.
            theMeas.ParentApplication.Presetting += ParentApplicationPresetting;
            theMeas.ParentApplication.Presetted += ParentApplicationPresetted;
        }

        /// <summary>
        /// Clears the flag once the preset has finished, so Adjust resumes copying.
        /// </summary>
        void ParentApplicationPresetted(object sender, EventArgs e)
        {
            m_IsPresetting = false;
        }

        /// <summary>
        /// Raised before a preset; from here until Presetted, Adjust returns after the base call.
        /// </summary>
        void ParentApplicationPresetting(object sender, EventArgs e)
        {
            m_IsPresetting = true;
        }

        /// <summary>
        /// A user edit of the shared value is written into the current type's parameter. The shared
        /// value then takes on that parameter's maximum and minimum.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            IRelativeAmplitudeParameter ext = (IRelativeAmplitudeParameter)(object)_externalObj;
            IDoubleParameter mtParameter = NoiseFigureAmptUtil.GetCurrentMeterViewYRefValueParameter(_data);
            mtParameter.Value = ext.Value;
            ext.MaxValue = mtParameter.MaxValue;
            ext.MinValue = mtParameter.MinValue;
        }

        public override void Adjust()
        {
            base.Adjust();

            // While a preset is running, the copy below is skipped, but the base Adjust above has
            // still run.
            if (m_IsPresetting) return;

            IRelativeAmplitudeParameter ext = (IRelativeAmplitudeParameter)(object)_externalObj;
            IDoubleParameter mtParameter = NoiseFigureAmptUtil.GetCurrentMeterViewYRefValueParameter(_data);
            // Copies in the opposite direction from FirstChange, so the shared value shows
            // whatever the current type's parameter now holds.
            ext.Value = mtParameter.Value;
        }

        /// <summary>
        /// Names handed to the base as superiors, one for each meter-view quantity's reference
        /// value.
        /// </summary>
        static string[] m_Superior = new string[] { 
            NameStrings.meterViewNfigYRefValue,
            NameStrings.meterViewGainYRefValue,
            NameStrings.meterViewNfacYRefValue,
            NameStrings.meterViewYfacYRefValue,
            NameStrings.meterViewTeffYRefValue,
            NameStrings.meterViewPColdYRefValue,
            NameStrings.meterViewPHotYRefValue
        };
    }

    /// <summary>
    /// Same pattern as the reference-value class, applied to the meter-view Y scale per division
    /// and its seven per-type parameters.
    /// </summary>
    internal class MeterViewScalePerDivDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// True during an application preset. It suppresses only the copy in Adjust.
        /// </summary>
        bool m_IsPresetting;

        public MeterViewScalePerDivDepInfo(IDataDictionary data, IMeasurement theMeas)
            : base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.meterViewYScalePerDiv), data, m_Superior, NameStrings.meterViewYScalePerDiv)
        {
            // Subscribes to the same preset events as the reference-value class, each instance
            // with its own flag.
            theMeas.ParentApplication.Presetting += ParentApplicationPresetting;
            theMeas.ParentApplication.Presetted += ParentApplicationPresetted;
        }

        void ParentApplicationPresetted(object sender, EventArgs e)
        {
            m_IsPresetting = false;
        }

        void ParentApplicationPresetting(object sender, EventArgs e)
        {
            m_IsPresetting = true;
        }

        /// <summary>
        /// Writes the user's scale into the current type's parameter, then copies that parameter's
        /// range onto the shared scale.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            IRelativeAmplitudeParameter ext = (IRelativeAmplitudeParameter)(object)_externalObj;
            IDoubleParameter mtParameter = NoiseFigureAmptUtil.GetCurrentMeterViewScalePerDivParameter( _data);
            mtParameter.Value = ext.Value;
            ext.MaxValue = mtParameter.MaxValue;
            ext.MinValue = mtParameter.MinValue;
        }

        public override void Adjust()
        {
            base.Adjust();

            // Skips the copy during a preset, after the base Adjust has run.
            if (m_IsPresetting) return;

            IRelativeAmplitudeParameter ext = (IRelativeAmplitudeParameter)(object)_externalObj;
            IDoubleParameter mtParameter = NoiseFigureAmptUtil.GetCurrentMeterViewScalePerDivParameter(_data);
            // Reads back the current type's scale per division into the shared value.
            ext.Value = mtParameter.Value;
        }

        /// <summary>
        /// Per-type scale-per-division names, passed as superiors in the same order as the
        /// reference-value list.
        /// </summary>
        static string[] m_Superior = new string[] { 
            NameStrings.meterViewNfigYScalePerDiv,
            NameStrings.meterViewGainYScalePerDiv,
            NameStrings.meterViewNfacYScalePerDiv,
            NameStrings.meterViewYfacYScalePerDiv,
            NameStrings.meterViewTeffYScalePerDiv,
            NameStrings.meterViewPColdYScalePerDiv,
            NameStrings.meterViewPHotYScalePerDiv
        };
    }

    /// <summary>
    /// YScaleTopBottomValueUiDepInfo.   Informs the 
    /// system how to sync the Noise Figure meter view measurement's 
    /// primary Trace data type y-scale Top and Bottom values  
    /// (NoiseFigureYScaleTopValue and NoiseFigureYScaleBottomValue)
    /// with the SA MetView UI Top and Bottom Value parameters
    /// (MeterViewUiTopValue and MeterViewUiBottomValue)to take on new values.
    ///
    /// This quasi-adapter is applied here because we want the
    /// values for the parameters defined in this .CDEd file to govern 
    /// both the Noise Figure meter view measurement and to be
    /// reflected on the GUI in the US_Noise Figure scale and amptd menu.
    /// </summary>
    internal class YScaleTopBottomValueUiDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Data-type selectors for the two traces. GetSelectedTraceDataParam picks which one
        /// applies.
        /// </summary>
        IEnumParameter _trace1DataType;
        IEnumParameter _trace2DataType;
        /// <summary>
        /// Layout and selected trace together decide whether trace 2's data type is used.
        /// </summary>
        IEnumParameter _layout;
        IEnumParameter _selectedTrace;
        /// <summary>
        /// The watched top or bottom UI value, cached as a double parameter in the constructor.
        /// </summary>
        IDoubleParameter _parameter;

        /// <summary>
        /// Fixed for the instance's lifetime. It chooses both which parameter is watched and
        /// whether the scale maximum or minimum is written.
        /// </summary>
        bool _isTop;

        public YScaleTopBottomValueUiDepInfo(IDataDictionary dict, bool isTop)
            : base(isTop ? dict.SafeGet<IDoubleParameter>(NameStrings.YScaleTopValueUi) : dict.SafeGet<IDoubleParameter>(NameStrings.YScaleBottomValueUi),
            dict, m_Superior, isTop ? NameStrings.YScaleTopValueUi : NameStrings.YScaleBottomValueUi)
        {
            _isTop = isTop;
            _parameter = (IDoubleParameter)(object)_externalObj;

            _trace1DataType = dict.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
            _trace2DataType = dict.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);
            _layout = dict.SafeGet<IEnumParameter>(NameStrings.Layout);
            _selectedTrace = dict.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);
        }

        /// <summary>
        /// Pushes the user's UI value into the scale maximum or minimum for the active trace's data
        /// type. This override does not call the base FirstChange.
        /// </summary>
        public override void FirstChange()
        {
            IEnumParameter traceObj = GetSelectedTraceDataParam();
            if (_isTop)
            {
                NoiseFigureAmptUtil.SetYScaleMax(_data, (NFTraceDataType)(traceObj.Value), _parameter.Value);
            }
            else
            {
                NoiseFigureAmptUtil.SetYScaleMin(_data, (NFTraceDataType)(traceObj.Value), _parameter.Value);
            }
        }
        
        public override void Adjust()
        {
            IEnumParameter traceObj = GetSelectedTraceDataParam();
            // For Noise traces
            double top, bottom;
            // Gets the computed top and bottom for the active trace's data type.
            NoiseFigureAmptUtil.GetTopBottomValues(_data, (NFTraceDataType)traceObj.Value, out top, out bottom);

            double value = _isTop ? bottom : top;

            // Gain and Tef traces get a fixed 0.1 increment for both knob and step keys. Other
            // types keep whatever providers the parameter already has.
            if ((NFTraceDataType)(traceObj.Value) == NFTraceDataType.Gain || (NFTraceDataType)(traceObj.Value) == NFTraceDataType.Tef)
            {
                // Set the RPG so that it will move by 0.1, instead of the next 1/3 value
                _parameter.RpgProvider = new global::Keysight.Ccl.Api.UI.LinearSequenceProvider(0.1);
                _parameter.StepProvider = new global::Keysight.Ccl.Api.UI.LinearSequenceProvider(0.1);
            }

            // Limits come from the active type's reference-value parameter, so the UI value shares
            // that parameter's range.
            IDoubleParameter refValue = NoiseFigureAmptUtil.GetRefValue(_data, (NFTraceDataType)(traceObj.Value));
            _parameter.MinValue = refValue.MinValue;
            _parameter.MaxValue = refValue.MaxValue;

            // avoid generating data object changed event
            if (_parameter.Value != value)
            {
                _parameter.Value = value;
            }
        }

        /// <summary>
        /// Uses trace 1's data type unless the layout is Split and trace 2 is selected. Example: a
        /// non-split layout with Trace2 selected still returns trace 1.
        /// </summary>
        private IEnumParameter GetSelectedTraceDataParam()
        {
            IEnumParameter traceObj = _trace1DataType;
            NoiseFigureEnums.MarkerTraceEnum selectedTrace = (NoiseFigureEnums.MarkerTraceEnum)_selectedTrace.Value;
            if ((NoiseFigureEnums.Layout)_layout.Value == NoiseFigureEnums.Layout.Split && selectedTrace == NoiseFigureEnums.MarkerTraceEnum.Trace2)
                traceObj = _trace2DataType;

            return traceObj;
        }

        /// <summary>
        /// Superiors are the per-type scale and reference values plus the four parameters that
        /// GetSelectedTraceDataParam reads.
        /// </summary>
        static string[] m_Superior = new string[]
        {
            NameStrings.noiseFigureYScalePerDiv,
            NameStrings.gainYScalePerDiv,
            NameStrings.noiseFactorYScalePerDiv,
            NameStrings.yFactorYScalePerDiv,
            NameStrings.tEffectiveYScalePerDiv,
            NameStrings.pHotYScalePerDiv,
            NameStrings.pColdYScalePerDiv,
            NameStrings.noiseFigureYRefValue,
            NameStrings.gainYRefValue,
            NameStrings.noiseFactorYRefValue,
            NameStrings.yFactorYRefValue,
            NameStrings.tEffectiveYRefValue,
            NameStrings.pHotYRefValue,
            NameStrings.pColdYRefValue,
            NameStrings.Trace1DataType,
            NameStrings.Trace2DataType,
            NameStrings.SelectedTrace,
            NameStrings.Layout,
        };
    }

    /// <summary>
    /// Link RBW with AvgTimePPoint and AvgTimePPoint auto
    /// </summary>
    internal class RBWDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_autoRBW = null;
        private IFrequencyParameter m_RBW = null;
        private IBooleanParameter m_autoAvgTimePPoint = null;
        private ITimeParameter m_avgTimePPoint = null;

        /// <summary>
        /// Measurement whose RBWAutoAdjusting flag tells FirstChange whether the current RBW change
        /// happened during auto adjustment.
        /// </summary>
        private NoiseFigureMeasurement m_Meas = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public RBWDepInfo(IDataDictionary data, NoiseFigureMeasurement theMeas)
            : base(data["Resolution Band Width"], data, sups)
        {
            // The watched object and m_RBW are the same dictionary entry, fetched once untyped for
            // the base and once typed here.
            m_Meas = theMeas;
            m_autoRBW = data.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            m_RBW = data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_autoAvgTimePPoint = data.SafeGet<IBooleanParameter>("Sweep Time Auto");
            m_avgTimePPoint = data.SafeGet<ITimeParameter>("Sweep Time");
        }

        /// <summary>
        /// First change
        /// </summary>
        public override void FirstChange()
        {
            // Adjust RBW Auto when RBW was changed
            if (!m_Meas.RBWAutoAdjusting)
            {
                // Auto RBW is turned off only for a change made while the measurement is not auto
                // adjusting. A change made during auto adjustment leaves auto on.
                m_autoRBW.Value = false;
            }

            // Adjust AvgTimePPoint with RBW
            if (m_autoAvgTimePPoint.Value)
            {
                // With auto sweep time on, the averaging time per point is recomputed from the new
                // RBW through GetSweepTime. With it off, the time is left as it is.
                m_avgTimePPoint.Value = NoiseFigureFunctions.GetSweepTime(m_RBW,  _data);
            }

        }

        /// <summary>
        /// Superiors are the two averaging-time dependency-info types.
        /// </summary>
        static System.Type[] sups = new System.Type[] { typeof(AvgTimePPointDepInfo), typeof(AvgTimePPointAutoDepInfo) };
    }

    /// <summary>
    /// RBWAutoDepInfo
    /// </summary>
    internal class RBWAutoDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_autoRBW = null;
        private IFrequencyParameter m_RBW = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public RBWAutoDepInfo(IDataDictionary data)
            : base(data["Resolution Bandwidth Auto"], data, sups)
        {
            // Both fields refer to entries that RBWDepInfo also uses, and the auto flag is the
            // watched object.
            m_autoRBW = data.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            m_RBW = data.SafeGet<IFrequencyParameter>("Resolution Band Width");
        }

        /// <summary>
        /// First change
        /// </summary>
        public override void FirstChange()
        {
            // if auto then calculate
            if (m_autoRBW.Value)
            {
                // Find Offset 0 value from freq list
                IListParameter FreqListParam = _data.SafeGet<IListParameter>(NameStrings.MeasFreqList);
                    // When freq list size is zero. Use default value
                    if (FreqListParam.Value.Length <= 0)
                    {
                        // An empty frequency list falls back to a fixed 4e6 and returns without
                        // calling PreviewRbw. Turning auto off makes no change at all.
                        m_RBW.Value = 4e6;
                        return;
                    }
                // Calculate Value for RBW
                double newValue = NoiseFigureFunctions.PreviewRbw(true, m_RBW, (double)FreqListParam.Value[0]);
                
                    // Writes only on a real difference, so an unchanged preview leaves RBW alone.
                    // The preview is based on the first entry in the frequency list.
                    if (newValue != m_RBW.Value)
                    {
                        m_RBW.Value = newValue;
                    }
            }
        }

        /// <summary>
        /// RBWDepInfo, which watches the RBW this class writes, is the only superior.
        /// </summary>
        static System.Type[] sups = new Type[] { typeof(RBWDepInfo) };
    }

    /// <summary>
    /// Sets enables and limits by DUT type: span minimums, external LO control and the
    /// system-downconverter settings. It is built on NFDataObjDepInfo with no superiors and two
    /// flags whose meaning the base defines.
    /// </summary>
    public class DUTTypeDepInfo : NFDataObjDepInfo
    {
        IEnumParameter m_DUT;
        IFrequencyParameter m_RFSpan;
        IFrequencyParameter m_IFSpan;
        IFrequencyParameter m_LOSpan;

        IBooleanParameter m_SysExtLOControl;
        IBooleanParameter m_DutExtLOCtl;

        IEnumParameter m_SysSideband;
        IEnumParameter m_SysExtLOMode;
        IBooleanParameter m_SysDownconv;

        /// <summary>
        /// License flag. When it is true, this class leaves the three system-downconverter enables
        /// untouched.
        /// </summary>
        IBooleanParameter m_2FPLicense;

        /// <summary>
        /// Constructor
        /// </summary>
        public DUTTypeDepInfo(IDataDictionary dd)
            : base(dd.SafeGet<IEnumParameter>("DUT"), dd, null, false, true)
        {
            // Same object as the watched one, kept typed for the enum comparisons.
            m_DUT = dd.SafeGet<IEnumParameter>("DUT");

            m_RFSpan = dd.SafeGet<IFrequencyParameter>(NameStrings.RFSpan);
            m_IFSpan = dd.SafeGet<IFrequencyParameter>(NameStrings.IFSpan);
            m_LOSpan = dd.SafeGet<IFrequencyParameter>(NameStrings.LOSpan);

            m_DutExtLOCtl = dd.SafeGet<IBooleanParameter>("LOControlOnOff");
            m_SysExtLOControl = dd.SafeGet<IBooleanParameter>(NameStrings.SysLOControlOnOff);

            m_SysSideband = dd.SafeGet<IEnumParameter>("SystDownConvSideband");
            m_SysExtLOMode = dd.SafeGet<IEnumParameter>(BriroDor.Names.NFSysLOFreqMode);
            m_SysDownconv = dd.SafeGet<IBooleanParameter>("SysDownConv");

            m_2FPLicense = dd.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);
       }

        /// <summary>
        /// First change
        /// </summary>
        public override void FirstChange()
        {
            // Order of steps: span minimums first, then DUT LO control (enabled for any type but
            // NoConv), then the downconverter controls, which are enabled only for NoConv.
            base.FirstChange();
            UpdateSpanMinValues();
            m_DutExtLOCtl.Enabled = (DUTTypes)m_DUT.Value != DUTTypes.NoConv;
            EnabledSystemDownconvParameters((DUTTypes)m_DUT.Value == DUTTypes.NoConv);
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            // Adjust refreshes only the span minimums. Enable states change only through
            // FirstChange.
            base.Adjust();
            UpdateSpanMinValues();
        }

        /// <summary>
        /// Update minimum value for RF, LO, and IF Spans.
        /// </summary>
        private void UpdateSpanMinValues()
        {
            // Floor used for every span except LO2LO, which allows zero for all three spans.
            double minFreqSpan = 10.0;

            if (DUTTypes.LO2LO.Equals(m_DUT.Value))
            {
                m_RFSpan.MinValue = 0.0;
                m_IFSpan.MinValue = 0.0;
                m_LOSpan.MinValue = 0.0;
            }
            else
            {
                m_RFSpan.MinValue = minFreqSpan;
                m_IFSpan.MinValue = minFreqSpan;
                m_LOSpan.MinValue = minFreqSpan;
            }
        }

        /// <summary>
        /// Enable or disable the system downconverter parameters based on the
        /// NF2FP option and the input enable parameter.
        /// </summary>
        /// <param name="enable">If true, the system downconverter parameters are enabled if the NF2FP option
        /// is not installed.</param>
        private void EnabledSystemDownconvParameters(bool enable)
        {
            // With the license, the three controls keep their current enable state, but LO control
            // below is still recomputed.
            if (!m_2FPLicense.Value)
            {
                m_SysDownconv.Enabled = enable;
                m_SysSideband.Enabled = enable;
                m_SysExtLOMode.Enabled = enable;
            }

            // LO control is enabled only when system downconversion is both enabled and switched
            // on.
            m_SysExtLOControl.Enabled = (m_SysDownconv.Enabled && m_SysDownconv.Value);
        }
    }

    // Dependency info for System Downconv parameters
    public class SysDownconvDepInfo : NFDataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SysDownconvDepInfo(IDataDictionary dd)
            : base(dd["SysDownConv"], dd, null, false, true)
        {
        }
    }

    // Dependency info for downconvert side band
    public class DownconvSideBandDepInfo : NFDataObjDepInfo
    {
        IEnumParameter m_DUT;
        IEnumParameter m_DownconvSideBand;

        /// <summary>
        /// Constructor
        /// </summary>
        public DownconvSideBandDepInfo(IDataDictionary dd)
            : base(dd.SafeGet<IEnumParameter>("DownconvSideband"), dd, m_sups, false, true)
        {
            // The sideband is the watched object; the DUT type decides its enable state.
            m_DUT = dd.SafeGet<IEnumParameter>("DUT");
            m_DownconvSideBand = dd.SafeGet<IEnumParameter>("DownconvSideband");
        }

        /// <summary>
        /// Adjust.
        /// 
        /// Args: None
        /// Return: None
        /// </summary>
        public override void Adjust()
        {
            // The sideband selector is live only for a downconverting DUT. Only Enabled is set
            // here, so its value stays as it is when disabled.
            m_DownconvSideBand.Enabled = (DUTTypes)m_DUT.Value == DUTTypes.DownConv;
        }

        /// <summary>
        /// DUTTypeDepInfo is the superior, matching the DUT value Adjust reads.
        /// </summary>
        static private System.Type[] m_sups = new Type[] { typeof(DUTTypeDepInfo) };
    }

    // Dependency info for upconvert side band
    public class UpconvSideBandDepInfo : NFDataObjDepInfo
    {
        IEnumParameter m_DUT;
        IEnumParameter m_UpconvSideBand;

        /// <summary>
        /// Constructor
        /// </summary>
        public UpconvSideBandDepInfo(IDataDictionary dd)
            : base(dd.SafeGet<IEnumParameter>("UpConvSideband"), dd, m_sups, false, true)
        {
            m_DUT = dd.SafeGet<IEnumParameter>("DUT");
            m_UpconvSideBand = dd.SafeGet<IEnumParameter>("UpConvSideband");
        }

        /// <summary>
        /// Adjust.
        /// 
        /// Args: None
        /// Return: None
        /// </summary>
        public override void Adjust()
        {
            // The upconversion sideband is live only for an upconverting DUT. Only Enabled
            // changes, never the value.
            m_UpconvSideBand.Enabled = (DUTTypes)m_DUT.Value == DUTTypes.UpConv;
        }

        /// <summary>
        /// DUTTypeDepInfo is the superior, matching the DUT value Adjust reads.
        /// </summary>
        static private System.Type[] m_sups = new Type[] { typeof(DUTTypeDepInfo) };
    }

    // Dependency info for system downconv side band
    public class SysDownconvSideBandDepInfo : NFDataObjDepInfo
    {
        IEnumParameter m_DUT;
        IBooleanParameter m_SystemDownconv;
        IEnumParameter m_SysDownconvSideband;

        IBooleanParameter m_2FPLicense;

        /// <summary>
        /// Constructor
        /// </summary>
        public SysDownconvSideBandDepInfo(IDataDictionary dd)
            : base(dd.SafeGet<IEnumParameter>("SystDownConvSideband"), dd, m_sups, false, true)
        {
            // The DUT type, the system-downconversion switch and the license together set the
            // enable state of the watched sideband.
            m_DUT = dd.SafeGet<IEnumParameter>("DUT");
            m_SystemDownconv = dd.SafeGet<IBooleanParameter>("SysDownConv");
            m_SysDownconvSideband = dd.SafeGet<IEnumParameter>("SystDownConvSideband");

            m_2FPLicense = dd.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);
        }

        /// <summary>
        /// Adjust.
        /// 
        /// Args: None
        /// Return: None
        /// </summary>
        public override void Adjust()
        {
            // Without the license, the selector needs both a NoConv DUT and system downconversion
            // on; with it, only downconversion being on matters. Separately, the Either member is
            // enabled only for a NoConv DUT, whatever the license says.
            if (!m_2FPLicense.Value)
            {
                m_SysDownconvSideband.Enabled = ((DUTTypes)m_DUT.Value == DUTTypes.NoConv &&
                                                 m_SystemDownconv.Value == true);
            }
            else
            {
                m_SysDownconvSideband.Enabled = m_SystemDownconv.Value;
            }

            (m_SysDownconvSideband.Members[SideBandTypes.Either]).Enabled = (DUTTypes)m_DUT.Value == DUTTypes.NoConv;
        }

        /// <summary>
        /// Both the system-downconverter and DUT dependency infos are superiors, matching the two
        /// values Adjust reads.
        /// </summary>
        static private System.Type[] m_sups = new Type[] { typeof(SysDownconvDepInfo), typeof(DUTTypeDepInfo) };
    }
}
