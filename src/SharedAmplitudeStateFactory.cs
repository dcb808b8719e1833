using System;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements
{
    /// <summary>
    /// A factory that produces the commonly-used state for amplitude display.
    /// </summary>
    // ATLAS Documented Class
    [System.ComponentModel.DesignerCategory("")]
    public class SharedAmplitudeStateFactory : StateFactoryBase
    {
        #region Fields
        protected IAmplitudeParameter               _refLevelUI;          // Reference level
        protected IRelativeAmplitudeParameter       _refLevelOffset;      // Reference level offset
        protected IBooleanParameter                 _refLevelOffsetState; // Reference level offset enable/disable
        protected IRelativeAmplitudeParameter       _refLevelOffsetUI;    // UI for reference level offset
        protected IRelativeAmplitudeParameter       _scalePdiv;            // Scale per division
        
        private readonly IDataDictionary            _state;     // Reference to the data dictionary
        private readonly IApplication               _parent;    // Reference to the measurement app
        private readonly string                     _scalePerDivName;   // The string key for scale-per-division
        private readonly string                     _scaleTypeName;     // The string key for scale type
        private readonly string                     _scpiNode;    // Node used to construct SCPI commands
        private static readonly int                 _RpgRate = 24; // Number of RPG ticks per 360 degrees of rotation
        #endregion

        #region Class Constructor
        // ATLAS Documented Method
        public SharedAmplitudeStateFactory(IDataDictionary state, IApplication parent, string measNode, string refValue, string scaleType, string scalePerDivision=null) 
            : base("AmplitudeGroup")
        {
            _state = state;
            _parent = parent;

            // Only the exact base type skips data collection; subclasses keep it, so checking with
            // "is" here would change their behaviour.
            if (this.GetType() == typeof(SharedAmplitudeStateFactory)) this.SkipDataCollect = true;

            // Support an overloaded operating mode where a default scalePerDiv value is not desired.
            _scalePerDivName = scalePerDivision ?? "YScalePerDiv";

            // A null scale type makes the reference level providers always use the log step, scale
            // per division.
            _scaleTypeName = scaleType;
            
            // If the measurement uses a node, prepend it to the SCPI name here
            if (measNode == null)
                _scpiNode = "DISPlay:WINDow";
            else
                _scpiNode = "DISPlay:" + measNode + ":VIEW1:WINDow";
            
            // Reference level - we nullcheck if we don't want this value
            if (refValue != null) this.CreateRefLevel(refValue);

            // Reference level offset
            this.CreateRefLevOffset();

            // Runs after CreateRefLevOffset because it sets providers on _refLevelOffset; called
            // before that, it would throw on null.
            this.CreateRefLevelOffsetProviders();

            // Scale/div
            if (scalePerDivision == null)  this.CreateScalePerDivision();
        }
        // Measurements that give only their SCPI node get the Y reference value and the default scale keys.
        public SharedAmplitudeStateFactory(IDataDictionary state, IApplication parent, string measNode)
            : this(state, parent, measNode, "YRefValue", null)
        {
        }
        #endregion

        #region Member Functions
        private void CreateRefLevel(string key)
        {
            // Create Reference Level
            _refLevelUI = new AmplitudeParameter()
            {
                Key = key,
                DisplayNameGetMethod = () => SoftpanelResources.RefLevel,
                Impedance = _state.SafeGet<IImpedanceParameter>("Impedance"),
                MinValue = -250,
                MaxValue = 250,
                DefaultValue = 0,
                Value = 0,
                FormatString = "{0:A5} dBm",
                Accuracy = AccuracyFactory.Fixed(2),                
                StepProvider = new RefLevelStepProvider(_state, _parent, _scalePerDivName, _scaleTypeName),
                RpgProvider = new RefLevelRpgProvider(_state, _parent, _scalePerDivName, _scaleTypeName),
                RpgTicksPerRevolution = _RpgRate,
            };

            // Falls back to a standalone dBm unit when the dictionary has no "Y Axis Unit"
            // amplitude unit, so the reference level always has a unit.
            IAmplitudeUnitParameter amplitudeUnitParameter = _state["Y Axis Unit"] as IAmplitudeUnitParameter
                ?? new AmplitudeUnitParameter(null) { DefaultValue = AntennaAmplitudeUnit.DBM, Value = AntennaAmplitudeUnit.DBM };

            _refLevelUI.AmplitudeUnit = amplitudeUnitParameter;
            SetScpiCommand(_refLevelUI, _scpiNode + ":TRACe<>:Y[:SCALe]:RLEVel");
            this.Add(_refLevelUI);
        }
        private void CreateRefLevOffset()
        {
            // Create Reference Level Offset
            _refLevelOffset = new RelativeAmplitudeParameter()
            {
                Key = "ReferenceLevelOffset",
                DisplayName = "Ref Offset",
                Accuracy = AccuracyFactory.Fixed(2),
                FormatString = "{0:F2} dB",
                MaxValue = 327.6,
                MinValue = -327.6,
                RpgTicksPerRevolution = _RpgRate,
                DefaultValue = 0,
            };
            // This command always uses the fixed window node, unlike the reference level and scale
            // commands, which use _scpiNode.
            SetScpiCommand(_refLevelOffset, "DISPlay:WINDow:TRACe<>:Y[:SCALe]:RLEVel:OFFSet");
            this.Add(_refLevelOffset);

            // Create Reference Level Offset enable/disable
            _refLevelOffsetState = new BooleanParameter() { Key = "ReferenceLevelOffsetState", DefaultValue = false, Value = false };
            SetScpiCommand(_refLevelOffsetState, "DISPlay:WINDow:TRACe<>:Y[:SCALe]:RLEVel:OFFSet:STATe");
            this.Add(_refLevelOffsetState);

            // Create Reference Level Offset Data
            _refLevelOffsetUI = new RelativeAmplitudeParameter() { Key = "ReferenceLevelOffsetUI", DefaultValue = 0, Value = 0 };
            this.Add(_refLevelOffsetUI);
        }
        private void CreateRefLevelOffsetProviders()
        {
            // Without an application, the reference level providers cannot resolve the current
            // measurement's dictionary, so the offset steps against this factory's own dictionary
            // instead.
            if (_parent != null)
            {
                _refLevelOffset.StepProvider = new RefLevelStepProvider(_state, _parent, this._scalePerDivName, _scaleTypeName);
                _refLevelOffset.RpgProvider = new RefLevelRpgProvider(_state, _parent, this._scalePerDivName, _scaleTypeName);
            }
            else
            {
                _refLevelOffset.RpgProvider = new RefValueRpgProvider(DataDictionary, this._scalePerDivName);
                _refLevelOffset.StepProvider = new RefValueStepProvider(DataDictionary, this._scalePerDivName);
            }
        }
        /// <summary>
        /// Only created when the caller passed no scale name; a caller that passes one keeps that
        /// parameter outside this factory.
        /// </summary>
        private void CreateScalePerDivision()
        {
            // Create Scale Per Division
            _scalePdiv = new RelativeAmplitudeParameter()
            {
                Key = _scalePerDivName,
                DisplayName = "Scale/Div",
                Accuracy = AccuracyFactory.Fixed(1),
                FormatString = "{0:F0}dB",
                DefaultValue = 10,
                Value = 10,
                MaxValue = 20,
                MinValue = 0.1,
                EntryQuantizer = new ScalePdivSetProvider(_state, this._scalePerDivName),
                StepProvider = new ScalePdivStepProvider(_state, this._scalePerDivName),
                RpgProvider = new ScalePdivRpgProvider(_state, this._scalePerDivName),
                RpgTicksPerRevolution = _RpgRate,
            };
            SetScpiCommand(_scalePdiv, this._scpiNode + ":TRACe<>:Y[:SCALe]:PDIVision");
            this.Add(_scalePdiv);
        }
        #endregion

        #region Providers
        [System.ComponentModel.DesignerCategory("")]
        public class ScalePdivSetProvider : INumericQuantizationProvider, INumericQuantizationProvider<double>
        {
            private IDataDictionary _data;
            private string _scalePerDiv;
            public ScalePdivSetProvider(IDataDictionary state, string ScalePerDiv)
            {
                _data = state;
                _scalePerDiv = ScalePerDiv;
            }
            public double AdjustValue(double candidate)
            {
                // subset of setterband for single-value
                return AdjustScalePdivVal(_data, candidate, _scalePerDiv);                
            }
        }
        [System.ComponentModel.DesignerCategory("")]
        public class ScalePdivStepProvider : INumericStepProvider, INumericStepProvider<double>, INumericSequenceProvider, INumericSequenceProvider<double>
        {
            private IDataDictionary _data;
            private string _scalePerDiv;
            public ScalePdivStepProvider(IDataDictionary state, string ScalePerDiv)
            {
                _data = state;
                _scalePerDiv = ScalePerDiv;
            }
            public double GetNextValue(double curVal, int stepCount)
            {
                // handles step sizes between 3_2_1 and .1
                // uses 3_2_1.0    3_2_1.9    3_2_1.8    0.1 sequence below 1dB/div
                // because we want to make sure user hits 1_dB exactly
                //   using 3_2_1 sequence was not giving us 1_dB on pressing UP
                double stepSize, noralizedVal;
                // The step is 0.1 below 1 dB going up, but 1 dB only above 1 dB going down, so
                // both directions land on exactly 1 dB. For example, 0.9 up gives 1.0 and 2 down
                // gives 1.
                if (stepCount > 0)// going UP                                                    
                    stepSize = curVal < 1d ? .1d : 1d;
                else // going DOWN so normalize our value
                    stepSize = curVal > 1 ? 1d : .1d;

                // A zero step count is treated as ascending.
                StepDirection direction = stepCount >= 0 ? StepDirection.Ascending : StepDirection.Descending;
                noralizedVal = CommonPPDSequence.NextVal(curVal, stepSize, CommonPPDSequence.threePPD, direction);
                return AdjustScalePdivVal(_data, noralizedVal, _scalePerDiv);                
            }
        }
        [System.ComponentModel.DesignerCategory("")]
        public class ScalePdivRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private IDataDictionary _data;
            private string _scalePerDiv;
            public ScalePdivRpgProvider(IDataDictionary state, string ScalePerDiv)
            {
                _data = state;
                _scalePerDiv = ScalePerDiv;
            }
            public double GetNextValue(double curVal, int numTicks)
            {
                // Each knob tick moves 1 dB, and the result is then floored. For example, 9.9 plus
                // one tick gives 10.9, which becomes 10.
                var stepSize = 1.0d;
                var nextVal = curVal + numTicks * stepSize;
                return AdjustScalePdivVal(_data, nextVal, _scalePerDiv);
            }
        }

        #endregion

        /// <summary>
        /// Values of 1 or more floor to whole dB, and values below 1 floor to tenths. The format
        /// string on the stored parameter changes to match, so the key must resolve to an existing
        /// parameter. For example, 9.9 becomes 9 and 0.57 becomes 0.5.
        /// </summary>
        public static double AdjustScalePdivVal(IDataDictionary data, double candidate, string ScalePerDiv)
        {
            // If a user highlights the digit in the 1's place and increments or
            // decrements, or if they click on ".001" and rotate the knob, for 
            // readability, we should only display one decimal place, but maintain the
            // value. For example: 10 -> 9.9 -> 9 -> 8.9 -> 8.
            IRelativeAmplitudeParameter param = data.SafeGet<IRelativeAmplitudeParameter>(ScalePerDiv);            
            // Changing the format string is a side effect on the parameter in the dictionary, not
            // on the returned value.
            if (candidate >= 1)
            {
                param.FormatString = "{0:F0}dB";
                return Math.Floor(candidate);
            }

            param.FormatString  = "{0:F1}dB";
            return Math.Floor(candidate * 10) / 10;
        }
    }
}
