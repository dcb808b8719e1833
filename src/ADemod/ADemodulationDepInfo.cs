/*
 * Dependency objects for the analog demodulation measurement parameters, each built on
 * DataObjDepInfo with an owning parameter and, for most, a list of superior names. RestartDepInfo
 * gathers 33 common superior names plus extras for FM, PM and FMSTereo. When adjusted, it sets
 * DirtyMarker and aborts and restarts the measurement, unless a DetectorMetricState change left
 * the value unchanged or selected RMSRatio. DemodTimeDepInfo derives DemodTime from Sweep Time and
 * DemodWaveformOffsetTime while DemodTimeAuto is on. The two waveform-time classes pull Sweep Time
 * or the offset back when their sum passes a limit, and raise a SettingModified status bit. The
 * remaining classes do little beyond registering a parameter, and their types serve as instigator
 * checks elsewhere.
 */
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Vsa.Measurement;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using BriroDor.Types;


namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Owned by the Center Frequency parameter and named RestartDepInfo; when Adjust runs it marks
    /// the data dirty and restarts the measurement, with one exception for detector-metric changes.
    /// </summary>
    public class RestartDepInfo : global::Common.DR.DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Superior names common to every measurement. Two entries come from typeof(...).Name, so
        /// they follow those classes' names. getSuperiors returns this very array for measurements
        /// without an extra list.
        /// </summary>
        private static string[] superiors = new string[]
                                            {
                                                "InternalPreampOnOffDepInfo",
                                                "InternalPreampBandDepInfo",
                                                "HPFilter",
                                                "BPFilter",
                                                "LPFilter",
                                                "Center Frequency",
                                                "Span",
                                                "Resolution Band Width",
                                                "ChannelBW",
                                                "AFResBW",
                                                "AFStartFreq",
                                                "AFStopFreq",
                                                "DemodTime",
                                                "Sweep Time",
                                                "LPFCutoffFrequency",
                                                "HPFCutoffFrequency",
                                                "SINADBandwidth",
                                                "DemodWaveformOffsetTime",
                                                "DemodWaveformPoints",
                                                typeof(RemoveTriggerJitterDepInfo).Name,  
                                                "TriggerRestartDepInfo",  
                                                "Average State",
                                                "DetectorMetricStateDepInfo",
                                                "DistortionMetricState",
                                                "ModRateMetricState",
                                                "RefOscDepInfo",
                                                "ExtFreqRefDepInfo",
                                                "SignalInputDepInfo",
                                                "ExtGainPreampDepInfo",
                                                "InputCouplingDepInfo",
                                                "ModulationType",
                                                "RangeDepInfoForFeGain",
                                                typeof(MicrowavePathControlDepInfo).Name
                                            };

        /// <summary>
        /// Appended after the common list for the FM measurement only, giving 38 names in total.
        /// </summary>
        private static string[] fmSuperiors = new string[]
                                              {
                                                  "AutoCarrierFrequency",
                                                  "AnalogOutScaleAdjustFactor",
                                                  "SignalingState",
                                                  "SignalingToneFreq",
                                                  "Deemphasis",
                                              };

        /// <summary>
        /// Appended for PM only, giving 35 names; AutoCarrierFrequency is shared with the FM list.
        /// </summary>
        private static string[] pmSuperiors = new string[]
                                              {
                                                  "AutoCarrierFrequency",
                                                  "AutoCarrierPhase",
                                              };

        /// <summary>
        /// Appended for FMSTereo only, giving 39 names; Deemphasis and AnalogOutScaleAdjustFactor
        /// also appear in the FM list.
        /// </summary>
        private static string[] fmstereoSuperiors = new string[]
                                                    {  
                                                        "Deemphasis",
                                                        "BLERBlockCount",
                                                        "RefDeviation",
                                                        "MPX Bandwidth",
                                                        "Mono Bandwidth",
                                                        "AnalogOutScaleAdjustFactor"
                                                    };

        /// <summary>
        /// Measurement whose AbortAndRestart is called from Adjust.
        /// </summary>
        private BriroDor.Application.IMeasurement _theMeas;

        // These paramters would restart the measurement
        // when detector metrics, center frequency, or ref oscillator change
        private IEnumParameter _detectorMectricState;

        /// <summary>
        /// getSuperiors runs inside the base call, before the constructor body, so it has to be
        /// static and depends only on meas.Name.
        /// </summary>
        public RestartDepInfo(BriroDor.Application.IMeasurement meas, IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Center Frequency"),
                   dict,
                   getSuperiors(meas.Name),
                   "RestartDepInfo")
        {
            _theMeas = meas;
            
            // init
            _detectorMectricState = dict.SafeGet<IEnumParameter>("DetectorMetricState");
        }

        /// <summary>
        /// Returns a new array holding array1's items followed by array2's, leaving both inputs as
        /// they were. With 33 and 5 items the result has 38, and the second array starts at index
        /// 33.
        /// </summary>
        private static string[] concatenate(string[] array1, string[] array2)
        {
            string[] newArray = new string[array1.Length + array2.Length];
            array1.CopyTo(newArray, 0);
            array2.CopyTo(newArray, array1.Length);
            return newArray;
        }

        /// <summary>
        /// Matching is exact and case-sensitive: FM, PM and FMSTereo get the common list plus their
        /// own. Any other name gets the shared common array itself, not a copy.
        /// </summary>
        private static string[] getSuperiors(string measName)
        {
            string[] s = superiors;

            switch (measName)
            {
                case "FM":
                    s = concatenate(superiors, fmSuperiors);
                    break;
                case "PM":
                    s = concatenate(superiors, pmSuperiors);
                    break;
                case "FMSTereo":
                    s = concatenate(superiors, fmstereoSuperiors);
                    break;
            }

            return s;
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Runs the base handling first and then Adjust, so the first change also marks the data
        /// dirty and restarts the measurement.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            Adjust();
        }

        /// <summary>
        /// A restart is sent by default. It is suppressed only when the resolve was started by
        /// DetectorMetricStateDepInfo and the metric either kept its previous value or is now
        /// RMSRatio; any other instigator, or none, leads to a restart.
        /// </summary>
        public override void Adjust()
        {
            // DirtyMarker is looked up in the base's data dictionary on every call rather than
            // cached.
            var dirtyState = _data["DirtyMarker"] as IBooleanParameter;

            var sendDirty = true;
            if(_dependencyResolver.Instigator != null && 
               (_dependencyResolver.Instigator is DetectorMetricStateDepInfo ) )
            {                
                // Example: switching the metric to RMSRatio gives no restart, while switching from
                // RMSRatio to another metric restarts.
                if((_detectorMectricState.Value == _detectorMectricState.PreviousValue) ||
                    ((DetectorMetricState)_detectorMectricState.Value == DetectorMetricState.RMSRatio))
                {
                    sendDirty = false;
                }
            }

            if (sendDirty)
            {
                // The dirty flag is raised before AbortAndRestart, so it is already set when the
                // restart begins.
                dirtyState.Value = true;                
                _theMeas.AbortAndRestart();
            }
        }

        #endregion
    }

    ///<summary>
    /// Demod Time auto depends on sweep time, offset time and metric states
    ///</summary>
    public class DemodTimeDepInfo : global::Common.DR.DataObjDepInfo
    {
        #region Constructor

        /// <summary>
        /// Names passed to the base as DemodTime's superiors; they are exactly the five inputs
        /// Adjust reads.
        /// </summary>
        private static string[] _sups = new string[]
                                        {
                                            "Sweep Time",
                                            "DemodWaveformOffsetTime",
                                            "DemodTimeAuto",
                                            "ModRateMetricState",
                                            "DistortionMetricState"
                                        };
        #endregion

        private ITimeParameter _sweepTime;
        private ITimeParameter _demodTime;
        private ITimeParameter _sweepOffsetTime;
        private IBooleanParameter _demodTimeAuto;
        private IBooleanParameter _modRateMetricState;
        private IBooleanParameter _disortionMetricState;
        private IDataDictionary _dict;

        /// <summary>
        /// Unlike RestartDepInfo, this base call gets no dictionary, so the dictionary is kept in
        /// _dict for its Name. The as-casts leave a field null if the entry is of another type.
        /// </summary>
        public DemodTimeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("DemodTime"), _sups, "DemodTime")
        {
            
            _sweepTime = dict["Sweep Time"] as ITimeParameter;
            _sweepOffsetTime = dict["DemodWaveformOffsetTime"] as ITimeParameter;
            _demodTime = dict["DemodTime"] as ITimeParameter;
            _demodTimeAuto= dict["DemodTimeAuto"] as IBooleanParameter;
            _modRateMetricState = dict["ModRateMetricState"] as IBooleanParameter;
            _disortionMetricState = dict["DistortionMetricState"] as IBooleanParameter;
            _dict = dict;
        }

        #region Overridden Methods
        /// <summary>
        /// Turns DemodTimeAuto off, which stops Adjust from overwriting DemodTime afterwards; the
        /// base FirstChange is not called here.
        /// </summary>
        public override void FirstChange()
        {
            _demodTimeAuto.Value = false;
        }

        /// <summary>
        /// Acts only while DemodTimeAuto is on; in manual mode DemodTime keeps whatever value it
        /// has.
        /// </summary>
        public override void Adjust()
        {
            if (_demodTimeAuto.Value)
            {
                //Need to update DemodTime when Sweep Time changes
                if (_dict.Name != "FMSTereo")
                {
                    // The ratio starts at 3, ModRateMetricState raises it to 22 and
                    // DistortionMetricState to 36. Distortion is checked last, so it wins when
                    // both are on. The same selection is repeated in both waveform-time classes,
                    // so a change here needs matching changes there.
                    double ratioToOffsetTime = 3;

                    if (_modRateMetricState.Value)
                    {
                        ratioToOffsetTime = 22;
                    }

                    if (_disortionMetricState.Value)
                    {
                        ratioToOffsetTime = 36;
                    }

                    // Example: Sweep Time 0.010 and offset 0.002 with only mod rate on give (0.010
                    // + 0.002) * 22 = 0.264.
                    _demodTime.Value = (_sweepTime.Value + _sweepOffsetTime.Value) * ratioToOffsetTime;    
                }
                else
                {
                    // For the FMSTereo dictionary the auto value is fixed at 0.28, whatever the
                    // sweep and offset times are.
                    _demodTime.Value = 0.28;
                }                
            }            
        }

        #endregion
    }
    
    /// <summary>
    /// Owned by the Sweep Time parameter, which the fields below call the demod waveform time; it
    /// has no superiors and acts only in FirstChange.
    /// </summary>
    public class DemodWaveformTimeDepInfo : global::Common.DR.DataObjDepInfo
    {
        #region Constructor

        private static string[] _sups = new string[]
                                        {
                                        };

        #endregion

        private ITimeParameter _demodWfmTime;
        private ITimeParameter _demodTime;
        private ITimeParameter _demodWfmOffsetTime;
        private IBooleanParameter _demodTimeAuto;
        private IBooleanParameter _modRateMetricState;
        private IBooleanParameter _disortionMetricState;
        private IDataDictionary _dict;

        public DemodWaveformTimeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Sweep Time"), _sups, "Sweep Time")
        {
            _demodWfmTime = dict["Sweep Time"] as ITimeParameter;
            _demodWfmOffsetTime = dict["DemodWaveformOffsetTime"] as ITimeParameter;
            _demodTime = dict["DemodTime"] as ITimeParameter;
            _demodTimeAuto = dict["DemodTimeAuto"] as IBooleanParameter;
            _modRateMetricState = dict["ModRateMetricState"] as IBooleanParameter;
            _disortionMetricState = dict["DistortionMetricState"] as IBooleanParameter;
            _dict = dict;
        } 

        /// <summary>
        /// Skipped entirely for FMSTereo. With DemodTimeAuto on, the limit is the sum scaled by the
        /// metric ratio; in manual mode the limit is DemodTime. When the sum is over the limit,
        /// Sweep Time is cut to the limit minus the offset, the offset is kept, and SettingModified
        /// is flagged with a message.
        /// </summary>
        public override void FirstChange()
        {
            if (_dict.Name != "FMSTereo")
            {
                if (_demodTimeAuto.Value)
                {
                    double ratioToOffsetTime = 3;

                    if (_modRateMetricState.Value)
                    {
                        ratioToOffsetTime = 22;
                    }

                    if (_disortionMetricState.Value)
                    {
                        ratioToOffsetTime = 36;
                    }

                    var ratioBaseTime = (_demodWfmTime.Value + _demodWfmOffsetTime.Value) * ratioToOffsetTime;

                    if (_demodWfmTime.Value + _demodWfmOffsetTime.Value > ratioBaseTime)
                    {
                        _demodWfmTime.Value = ratioBaseTime - _demodWfmOffsetTime.Value;
                        // The status bit is set through the message service from
                        // InstrumentServiceProvider, after the value has already been reduced.
                        var ms =
                            InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                        ms.SetStatusBit(BriroDor.Types.StatusQuestionableIntegrity.SettingModified,
                                        " The sum of Demod Waveform Time and Demod Waveform Offset time cannot exceed Meas Time.");
                    }
                }
                else
                {
                    //mannual control
                    if (_demodWfmTime.Value + _demodWfmOffsetTime.Value > _demodTime.Value)
                    {
                        // Manual example: DemodTime 0.1, offset 0.03 and Sweep Time 0.09 sum to
                        // 0.12, which is over 0.1, so Sweep Time becomes 0.1 - 0.03 = 0.07.
                        _demodWfmTime.Value = _demodTime.Value - _demodWfmOffsetTime.Value;
                        var ms =
                            InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                        ms.SetStatusBit(BriroDor.Types.StatusQuestionableIntegrity.SettingModified,
                                        " The sum of Demod Waveform Time and Demod Waveform Offset time cannot exceed Meas Time.");
                    }
                }
            }
                
        }
    }

    /// <summary>
    /// Owned by DemodWaveformOffsetTime and follows the same limits as DemodWaveformTimeDepInfo.
    /// When the sum is over the limit, however, the offset is reduced and Sweep Time is kept, and
    /// the message names Demod Time rather than Meas Time.
    /// </summary>
    public class DemodWaveformOffsetTimeDepInfo : global::Common.DR.DataObjDepInfo
    {
        #region Constructor

        private static string[] _sups = new string[]
                                        {
                                        };

        #endregion

        private ITimeParameter _demodWfmTime;
        private ITimeParameter _demodTime;
        private ITimeParameter _demodWfmOffsetTime;
        private IBooleanParameter _demodTimeAuto;
        private IBooleanParameter _modRateMetricState;
        private IBooleanParameter _disortionMetricState;
        private IDataDictionary _dict;

        public DemodWaveformOffsetTimeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("DemodWaveformOffsetTime"), _sups, "DemodWaveformOffsetTime")
        {
            _demodWfmTime = dict["Sweep Time"] as ITimeParameter;
            _demodWfmOffsetTime = dict["DemodWaveformOffsetTime"] as ITimeParameter;
            _demodTime = dict["DemodTime"] as ITimeParameter;
            _demodTimeAuto = dict["DemodTimeAuto"] as IBooleanParameter;
            _modRateMetricState = dict["ModRateMetricState"] as IBooleanParameter;
            _disortionMetricState = dict["DistortionMetricState"] as IBooleanParameter;
            _dict = dict;
        } 

        public override void FirstChange()
        {
            if (_dict.Name != "FMSTereo")
            {
                if (_demodTimeAuto.Value)
                {
                    double ratioToOffsetTime = 3;

                    if (_modRateMetricState.Value)
                    {
                        ratioToOffsetTime = 22;
                    }

                    if (_disortionMetricState.Value)
                    {
                        ratioToOffsetTime = 36;
                    }

                    var ratioBaseTime = (_demodWfmTime.Value + _demodWfmOffsetTime.Value) * ratioToOffsetTime;

                    if (_demodWfmTime.Value + _demodWfmOffsetTime.Value > ratioBaseTime)
                    {
                        _demodWfmOffsetTime.Value = ratioBaseTime - _demodWfmTime.Value;
                        var ms =
                            InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                        ms.SetStatusBit(BriroDor.Types.StatusQuestionableIntegrity.SettingModified,
                                        " The sum of Demod Waveform Time and Demod Waveform Offset time cannot exceed Demod Time.");
                    }
                }
                else
                {
                    //mannual control
                    if (_demodWfmTime.Value + _demodWfmOffsetTime.Value > _demodTime.Value)
                    {
                        // Manual example: DemodTime 0.1, Sweep Time 0.08 and offset 0.05 sum to
                        // 0.13, so the offset becomes 0.1 - 0.08 = 0.02.
                        _demodWfmOffsetTime.Value = _demodTime.Value - _demodWfmTime.Value;
                        var ms =
                            InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                        ms.SetStatusBit(BriroDor.Types.StatusQuestionableIntegrity.SettingModified,
                                        " The sum of Demod Waveform Time and Demod Waveform Offset time cannot exceed Demod Time.");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Registers DemodWaveformPoints with no superiors and no overrides; RestartDepInfo lists the
    /// same name among its superiors.
    /// </summary>
    public class DemodWaveformPointsDepInfo : global::Common.DR.DataObjDepInfo
    {
        #region Constructor

        private static string[] _sups = new string[]
                                        {
                                        };

        #endregion
        public DemodWaveformPointsDepInfo(IDataDictionary dict)
            : base( dict.SafeGet<IParameter>("DemodWaveformPoints"), _sups, "DemodWaveformPoints")
        {
        }
    }

    /// <summary>
    /// DetectorMetricState dependency
    /// </summary>
    public class DetectorMetricStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Owned by DetectorMetricState. RestartDepInfo and the ratio-reference classes compare the
        /// resolve instigator against this type to decide what to do.
        /// </summary>
        public DetectorMetricStateDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("DetectorMetricState"))
        {
            ConnectDataTouchedEvent();
        }
    }
    
    /// <summary>
    /// PM YAxisUnit dependency
    /// </summary>
    public class YAxisUnitPMDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Owned by the PM YAxisUnit parameter. RatioReferenceValueDepInfo lists this type as a
        /// superior and rescales its value when this type is the instigator.
        /// </summary>
        public YAxisUnitPMDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("YAxisUnit"))
        {}
    }

    /// <summary>
    /// PM DemodWfmTrcUnitPm dependency
    /// </summary>
    public class DemodWfmTraceUnitPmDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Owned by DemodWaveformUnitPM, and used the same way by RatioReferenceValueDepInfo for
        /// the demod waveform trace unit.
        /// </summary>
        public DemodWfmTraceUnitPmDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("DemodWaveformUnitPM"))
        {}
    }
}
