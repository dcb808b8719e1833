/*
 * Keeps the single legacy display line parameters (value and on/off state) in step with element 0
 * of the per-line arrays, and holds the value rules for display, frequency and time lines. The two
 * compat classes copy a legacy scalar into element 0 when it changes or is adjusted, while
 * DisplayLineDepInfo and DisplayLineStateDepInfo copy element 0 back to the legacy scalars.
 * Editing a line's value turns that line on. The XLineStateDepBase subclasses clamp a frequency or
 * time line into the start/stop or sweep range when its state element changes to on.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class DisplayLineCompatDepInfo : DataObjDepInfo
    {
        public DisplayLineCompatDepInfo(IDataDictionary info)
			: base((IParameter) info["DisplayLineValue"], _sups)
        {
            _realParm = info.SafeGet<IParameterArray>("Defined Line Array");
            // Every change of the legacy default value is pushed to the default of all elements,
            // not just element 0, so the array's defaults follow the legacy parameter for all
            // lines.
            _externalObj.DefaultValueChanged += (sender, args) =>
            {
                for (int ii = 0; ii < _realParm.Size; ii++)
                {
                    _realParm[ii].DefaultValue = _externalObj.DefaultValue;
                }
            };
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // The copy is skipped only when both properties return the very same object, not
            // merely equal values.
            if (!ReferenceEquals(_realParm[0].Value, _externalObj.Value))
            {
                _realParm[0].Value = _externalObj.Value;
            }
        }

        /// <summary>
        /// Adjust repeats the same copy as FirstChange, so element 0 is brought into step on either
        /// path.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            if (!ReferenceEquals(_realParm[0].Value, _externalObj.Value))
            {
                _realParm[0].Value = _externalObj.Value;
            }
        }

        /// <summary>
        /// Array whose element 0 mirrors the legacy scalar; the other elements are only touched
        /// through their default values.
        /// </summary>
        private IParameterArray _realParm;

        /// <summary>
        /// Superiors are named here by type name strings, unlike the Type arrays given to the array
        /// dependency infos below.
        /// </summary>
        static string[] _sups = { typeof(RecallEventDepInfo).Name };
    }

    public class DisplayLineStateCompatDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Same mirroring of the legacy scalar into element 0 as DisplayLineCompatDepInfo, applied
        /// to the on/off state and without default-value propagation.
        /// </summary>
        public DisplayLineStateCompatDepInfo(IDataDictionary info)
			: base((IParameter) info["DisplayLineState"], _sups)
        {
            _realParm = info.SafeGet<IParameterArray>("Defined Line State Array");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            if (!ReferenceEquals(_realParm[0].Value, _externalObj.Value))
            {
                _realParm[0].Value = _externalObj.Value;
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            if (!ReferenceEquals(_realParm[0].Value, _externalObj.Value))
            {
                _realParm[0].Value = _externalObj.Value;
            }
        }

        private IParameterArray _realParm;


        static string[] _sups = { typeof(RecallEventDepInfo).Name };
    }



    public class DisplayLineDepInfo : ParameterArrayDepInfo
	{
        public DisplayLineDepInfo(IDataDictionary info)
			: base((IParameterArray)info["Defined Line Array"], info, _superiors)
        {
            _displayLineValue = ExternalObject as IAmplitudeParameterArray;
            _legacyAmplitude = info.SafeGet<IAmplitudeParameter>("DisplayLineValue");
            _legacyState = info.SafeGet<IBooleanParameter>("DisplayLineState");
            _displayLineState = _data.SafeGet<IBooleanParameterArray>("Defined Line State Array");
            _measPreset = _data.SafeGet<IBooleanParameter>("MeasPresetState");
            _refLevelUI = _data.SafeGet<IAmplitudeParameter>("YRefValue");
            _scalePdiv = _data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            _yScaleType = _data.SafeGet<IEnumParameter>("Y Scale Type");
            _rlOffset = info["ReferenceLevelOffsetUI"] as IRelativeAmplitudeParameter;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // Editing any line's value turns that line on, even if it was off before.
            _displayLineState[indexThatChanged].Value = true;

            if (indexThatChanged == 0)
            {
                _legacyAmplitude.Value = _displayLineValue[0].Value;
                _legacyState.Value = true;
            }
        }

        public override void Adjust()
        {
            for (int ii = 0; ii < ExternalObject.Size; ++ii)
            {
                IAmplitudeParameter iParm = _displayLineValue[ii];
                // When resolution has no instigator and meas preset is set, each line is shifted
                // by the reference level offset, for example a line at -50 with offset 10 becomes
                // -40; the clamp below is not applied in that pass because it needs an instigator.
                double oldDispLineVal = iParm.Value;

                //if nothing is marked as the instigator and preset is pressed
                if (_dependencyResolver.Instigator == null && _measPreset.Value)
                {
                    //move the line by the delta with preset.
                    iParm.Value = oldDispLineVal + _rlOffset.Value;
                }

                // Clamping happens only when a dependency started the resolution and the line is
                // on, so lines that are off keep any out-of-range value.
                if (_dependencyResolver.Instigator != null && _displayLineState[ii].Value)
                {
                    double refLev = _refLevelUI.Value;
                    // With reference level 0 and 10 per division, the floor is 0 - 10 * 10 = -100,
                    // so a line at 5 is pulled down to 0 and one at -120 is raised to -100.
                    double minVal = refLev - NUMBER_OF_Y_DIVISIONS * _scalePdiv.Value;
                    // In linear scale there is no floor, so only the reference-level ceiling
                    // applies.
                    if ((ScaleType)_yScaleType.Value == ScaleType.Lin)
                        minVal = double.NegativeInfinity;

                    if (iParm.Value > refLev)
                    {
                        iParm.Value = refLev;
                    }
                    else if (iParm.Value < minVal)
                    {
                        iParm.Value = minVal;
                    }
                }
            }
        }

        private IAmplitudeParameterArray _displayLineValue;
        private IBooleanParameterArray _displayLineState;
        private IRelativeAmplitudeParameter _rlOffset;
        private IBooleanParameter _measPreset;
        private IAmplitudeParameter _refLevelUI;
        private IRelativeAmplitudeParameter _scalePdiv;
        private IEnumParameter _yScaleType;

        private IAmplitudeParameter _legacyAmplitude;
        private IBooleanParameter _legacyState;
        /// <summary>
        /// Number of vertical divisions used to derive the bottom of the display from the reference
        /// level and scale per division.
        /// </summary>
        private const int NUMBER_OF_Y_DIVISIONS = 10;

        /// <summary>
        /// Lists the reference level offset, offset state and display line state infos as superiors
        /// of this one.
        /// </summary>
        private static Type[] _superiors =
            {typeof (RefLevelOffsetDepInfo), typeof (DisplayLineStateDepInfo)
             , typeof(Measurements.RefLevelOffsetStateDepInfo)};
    }

    public class DisplayLineStateDepInfo : ParameterArrayDepInfo
    {
        public DisplayLineStateDepInfo(IDataDictionary info)
            : base((IParameterArray)info["Defined Line State Array"], info, _superiors)
        {
            _legacyState = info.SafeGet<IBooleanParameter>("DisplayLineState");
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            if (indexThatChanged == 0)
            {
                _legacyState.Value = (bool)_externalObj[0].Value;
            }
        }

        private IBooleanParameter _legacyState;

        private static Type[] _superiors = { };
    }

    /// <summary>
    /// Frequency and time line infos only turn a line on when its value is edited, and pass an
    /// empty superior list.
    /// </summary>
    public class FrequencyLineDepInfo : ParameterArrayDepInfo
    {
        public FrequencyLineDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameterArray>("Frequency Line Array"), new Type[0])
        {
            _stateArray = dict.SafeGet<IBooleanParameterArray>("Frequency Line State Array");
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            _stateArray[indexThatChanged].Value = true;
        }

        private IBooleanParameterArray _stateArray;
    }

    public class TimeLineDepInfo : ParameterArrayDepInfo
    {
        public TimeLineDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameterArray>("Time Line Array"), new Type[0])
        {
            _stateArray = dict.SafeGet<IBooleanParameterArray>("Time Line State Array");
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            _stateArray[indexThatChanged].Value = true;
        }

        private IBooleanParameterArray _stateArray;
    }

    //when a line is on, clamp its value into the allowed range
    public abstract class XLineStateDepBase: ParameterArrayDepInfo
    {
        private IBooleanParameterArray _onOff;
        private IDoubleParameterArray _value;

        /// <summary>
        /// Subclasses supply the allowed range, read each time a state element changes, so it
        /// follows the current start/stop frequencies or sweep time.
        /// </summary>
        protected abstract void GetMinMax(out double min, out double max);

        /// <summary>
        /// The state array is the object this info tracks, while the value array is the one it
        /// clamps.
        /// </summary>
        protected XLineStateDepBase(IBooleanParameterArray stateArray, IDoubleParameterArray valArray, Type[] sups)
            : base(stateArray, sups)
        {
            _onOff = stateArray;
            _value = valArray;
        }

        /// <summary>
        /// Turning a line off leaves its value untouched; turning it on clamps it, so with start
        /// 1e9 and stop 2e9 a line at 3e9 becomes 2e9 and one at 5e8 becomes 1e9.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            if (!_onOff[indexThatChanged].Value)
            {
                return;
            }

            double min, max;
            GetMinMax(out min, out max);

            IDoubleParameter parm = _value[indexThatChanged];
            double val = parm.Value;
            if (val < min)
            {
                parm.Value = min;
                return;
            }
            
            if(val > max)
            {
                parm.Value = max;
            }
        }
    }

    public class FrequencyLineStateDepInfo : XLineStateDepBase
    {
        public FrequencyLineStateDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameterArray>("Frequency Line State Array")
            , dict.SafeGet<IFrequencyParameterArray>("Frequency Line Array"), new Type[0])
        {
            // The range comes from the UI start and stop frequencies.
            _start = dict.SafeGet<IFrequencyParameter>("Start Frequency UI");
            _stop = dict.SafeGet<IFrequencyParameter>("Stop Frequency UI");
        }

        protected override void GetMinMax(out double min, out double max)
        {
            min = _start.Value;
            max = _stop.Value;
        }

        private IFrequencyParameter _start;
        private IFrequencyParameter _stop;
    }

        public class TimeLineStateDepInfo : XLineStateDepBase
    {
        public TimeLineStateDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameterArray>("Time Line State Array")
            , dict.SafeGet<ITimeParameterArray>("Time Line Array"), new Type[0])
        {
            _sweepTime = dict.SafeGet<ITimeParameter>("Sweep Time");
        }

        protected override void GetMinMax(out double min, out double max)
        {
            // Time lines range from zero up to the current sweep time.
            min = 0;
            max = _sweepTime.Value;
        }

        private ITimeParameter _sweepTime;
    }
}
