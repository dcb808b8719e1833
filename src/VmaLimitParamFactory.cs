/*
 * Builds and registers the parameters for six separate limit lines of one measurement. These are
 * per-limit arrays for display, window, type, margin, units, offsets, X reference and the
 * X/upper/lower point lists, plus shared description and comment lists and the delete and
 * offset-apply actions. The constructor stores the mode and measurement names, calls
 * CreateParameters to build every field and register the factory and a VmaLimitSerializer, then
 * calls ConnectScpi, which binds those fields to SCPI commands under the header from
 * GetScpiHeader. The static ResetLockouts forces limit display and limit test off unless the
 * dictionary allows lockout. The nested step providers move a value by count times a multiplier
 * times a per-limit interval.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// VMA's Limit parameter settings are different from legacy model because
    /// - VMA now supports six limits, where only one limit was supported on legacy
    /// - VMA allows a single veritical line (infinite length) as a limit because VMA supports
    ///   a logorithm scale swept freq vs frequency response measurement.
    /// </summary>
    [DesignerCategory("")] // So Surface Area Scanner uses default implementation
    public class VmaLimitParamFactory : StateFactoryBase
    {
        /// <summary>
        /// Sets the length of every per-limit array and loop here, and the number inside the SCPI
        /// header's angle brackets. The description and comment defaults are literal six-element
        /// string arrays sized by this constant, so changing it also means changing those
        /// initializers.
        /// </summary>
        public const int NumberOfLimits = 6;

        /// <summary>
        /// Stays null until the end of CreateParameters, where it is built from the mode and
        /// measurement names and registered under "LimitSerializer".
        /// </summary>
        protected VmaLimitSerializer _limitSerializer;

        #region Data objects

        // Since this class has so many parameters, the member varialbes in the class are sorted here
        // by alphabetical order.

        //_applyToWindow
        protected IIntParameterArray _applyToWindow;

        //_comment
        protected IListParameter _comment;

        //_description
        protected IListParameter _description;

        //_limitDisplay
        protected IBooleanParameterArray _limitDisplay;

        //_limitIsChnaged
        protected IBooleanParameterArray _limitIsChanged;

        //_deleteLimit
        protected ImmediateAction _deleteLimit;

        //_deleteAll
        protected ImmediateAction _deleteAll;

        //_marginState
        protected IBooleanParameterArray _marginState;

        //_marginVal
        protected IDoubleParameterArray _marginVal;

        //_offsetUpdate
        protected ImmediateAction _offsetUpdate;

        // Selects Single or Composite limits
        protected IIntParameter _selectedLimit;

        // _limitTrace
        protected IListParameterArray _limitTraceArray;

        //_xOffset
        protected IDoubleParameterArray _xOffset;

        //_xReference
        protected IEnumParameterArray _xReference;

        //_xReferenceOffset
        protected IDoubleParameterArray _xReferenceOffset;

        //_xUnits used as LimitXUnit
        protected IEnumParameterArray _xUnits;

        //_yOffset
        protected IDoubleParameterArray _yOffset;

        //_yLowerValues
        protected IListParameterArray _yLowerValues;

        //_yUnitsused as LimitYUnit
        protected IEnumParameterArray _yUnits;

        //_yUpperValues
        protected IListParameterArray _yUpperValues;

        //_xValues
        protected IListParameterArray _xValues;

        //_limitType is handled slightly differently because it can't be serialized into "LimitTypeFile" element. 
        //_limitType
        protected IEnumParameterArray _limitType;

        #endregion

        /// <summary>
        /// Used only to build the serializer, so these names must be assigned before
        /// CreateParameters runs.
        /// </summary>
        private string _modeName;
        private string _measName;

        public VmaLimitParamFactory(IDataDictionary dict, string measScpiNode, string modeName, string measName)
            : base("VmaLimitParamFactory")
        {
            // These assignments come before CreateParameters because that method passes both names
            // to the VmaLimitSerializer constructor.
            _modeName = modeName;
            _measName = measName;

            // CreateParameters must come first: ConnectScpi hands the fields it fills to
            // SetScpiCommand and would otherwise pass nulls.
            CreateParameters(dict, measScpiNode);
            ConnectScpi(measScpiNode);
        }

        #region Parameters

        /// <summary>
        /// Virtual and called from the constructor, so an override runs before any derived class
        /// constructor body has executed. It creates and configures every parameter field, then
        /// registers this instance and the serializer in the dictionary passed in.
        /// </summary>
        protected virtual void CreateParameters(IDataDictionary dict, string measNode)
        {
            // Default and current value both start at 1; no minimum or maximum is set on this
            // parameter here.
            _selectedLimit = new IntParameter
            { Key = "SelectedLimit", SaveRecallType = SaveRecallScope.Instrument, DefaultValue = 1, Value = 1 };

            // commands that are handled in casually by internal code
            _limitDisplay = new BooleanParameterArray
            { Key = "LimitDisplay", DefaultValue = false, Size = NumberOfLimits };

            //trace associated with a limit, used to subscribe limit failure event
            _applyToWindow = new IntParameterArray()
                {
                    Key = "LimitTrace",
                    Size = NumberOfLimits,
                    SaveRecallType = SaveRecallScope.Instrument,
                    DefaultValue = 3
                };
            // Each element is limited to 1 through NumberOfLimits. Both DefaultValue and Value are
            // set to 3, so a new instance already holds the default without a reset.
            for (int i = 0; i < NumberOfLimits; i++)
            {
                _applyToWindow[i].MinValue = 1;
                _applyToWindow[i].MaxValue = NumberOfLimits;
                _applyToWindow[i].DefaultValue = 3;
                _applyToWindow[i].Value = 3;
            }

            // _xUnits -> LimitXUnit command
            var xUnits = new EnumMemberInfoHashtable();
            // wavelength unit is not yet supported
            xUnits.AddMember(LimitXUnit.Hertz);
            xUnits.AddMember(LimitXUnit.Second);
            xUnits.AddMember(LimitXUnit.Symbol);
            // Only the three members added above are accepted, so other LimitXUnit values are not
            // valid choices.
            _xUnits = new EnumParameterArray<LimitXUnit>(xUnits)
            {
                Key = "LimitXUnits",
                Size = NumberOfLimits,
                SaveRecallType = SaveRecallScope.Instrument,
                DefaultValue = LimitXUnit.Hertz
            };

            // Repeats the array default on each element and also sets its current value, so all
            // six limits start in Hertz.
            for (int j = 0; j < NumberOfLimits; j++)
            {
                _xUnits[j].DefaultValue = LimitXUnit.Hertz;
                _xUnits[j].Value = LimitXUnit.Hertz;
            }

            // _yUnits -> LimitYUnit command
            var yUnits = new EnumMemberInfoHashtable();
            yUnits.AddMember(LimitYUnit.None);
            yUnits.AddMember(LimitYUnit.dBm);
            yUnits.AddMember(LimitYUnit.dB);
            yUnits.AddMember(LimitYUnit.V);
            yUnits.AddMember(LimitYUnit.Hertz);
            yUnits.AddMember(LimitYUnit.Percent);
            yUnits.AddMember(LimitYUnit.Degree);
            yUnits.AddMember(LimitYUnit.Second);
            // Eight Y units are accepted, and dBm is the default for the array and, through the
            // loop below, for each element.
            _yUnits = new EnumParameterArray<LimitYUnit>(yUnits)
            {
                Key = "LimitYUnits",
                Size = NumberOfLimits,
                SaveRecallType = SaveRecallScope.Instrument,
                DefaultValue = LimitYUnit.dBm
            };
            for (int k = 0; k < NumberOfLimits; k++)
            {
                _yUnits[k].DefaultValue = LimitYUnit.dBm;
                _yUnits[k].Value = LimitYUnit.dBm;
            }

            // One on/off margin flag per limit, off by default and saved with instrument scope.
            _marginState = new BooleanParameterArray
                {
                    Key = "LimitMarginState",
                    Size = NumberOfLimits,
                    SaveRecallType = SaveRecallScope.Instrument,
                    DefaultValue = false
                };

            // The margin is unbounded in both directions and defaults to 0.0.
            _marginVal = new DoubleParameterArray
                {
                    Key = "LimitMarginVal",
                    Size = NumberOfLimits,
                    SaveRecallType = SaveRecallScope.Instrument,
                    MaximumValue = Double.PositiveInfinity,
                    MinimumValue = Double.NegativeInfinity,
                    DefaultValue = 0.0
                };

            // Each margin shows and keeps two decimal places, and steps by 1 from both keys and
            // the knob, so a margin of 0.00 becomes 1.00 after one step.
            foreach (var marginVal in _marginVal)
            {
                marginVal.DisplayName = "Margin";
                marginVal.FormatString = "{0:F2}";
                marginVal.Accuracy = AccuracyFactory.Fixed(2);
                marginVal.StepProvider = new ConstantStepProvider(1);
                marginVal.RpgProvider = new ConstantStepProvider(1);
            }

            // _limitType is handled slightly differently to be able to use it with HIGHer/LOWer
            // and serialize it into "LimitTypeFile"
            _limitType = new EnumParameterArray<LimitUpperLower>(null)
                {
                    Key = "LimitType",
                    Size = NumberOfLimits,
                    SaveRecallType = SaveRecallScope.Instrument
                };

            // Limits alternate type by index parity: even indices 0, 2 and 4 are UPPER, odd
            // indices 1, 3 and 5 are LOWER. For example, i = 3 gives 3 & 1 = 1, which is LOWER.
            for (int i = 0; i < NumberOfLimits; i++)
            {
                // The array was built with null members, so each element gets a member table
                // filled from every LimitUpperLower value.
                _limitType[i].Members = new EnumMemberInfoHashtable(typeof(LimitUpperLower), null); // all of them are available
                _limitType[i].DefaultValue = ((i & 0x1) == 1) ? LimitUpperLower.LOWER : LimitUpperLower.UPPER;
                _limitType[i].Value = ((i & 0x1) == 1) ? LimitUpperLower.LOWER : LimitUpperLower.UPPER;
            }

            // _xOffset
            _xOffset = new DoubleParameterArray
                {
                    Key = "LimitXOffset",
                    Size = NumberOfLimits,
                    MaximumValue = Double.PositiveInfinity,
                    MinimumValue = Double.NegativeInfinity,
                    DefaultValue = 0.0
                };

            // Each X offset steps by 1 times the interval on keys and by 0.1 times it on the knob,
            // at 24 ticks per revolution. The loop index tells the provider which limit it belongs
            // to.
            for (int i = 0; i < NumberOfLimits; i++)
            {
                IDoubleParameter xOffset = _xOffset[i];
                xOffset.DisplayName = "X Offset";
                xOffset.FormatString = "{0:A13}";
                xOffset.StepProvider = new LimitXStepProvider(dict, i, 1);
                xOffset.RpgTicksPerRevolution = 24;
                xOffset.RpgProvider = new LimitXStepProvider(dict, i, 0.1);
            }

            // _yOffset
            _yOffset = new DoubleParameterArray()
            {
                Key = "LimitYOffset",
                Size = NumberOfLimits,
                MaximumValue = Double.PositiveInfinity,
                MinimumValue = Double.NegativeInfinity,
                DefaultValue = 0.0
            };

            // Same stepping setup as the X offsets, but through LimitYStepProvider for the Y axis
            // of each limit.
            for (int i = 0; i < NumberOfLimits; i++)
            {
                IDoubleParameter yOffset = _yOffset[i];
                yOffset.DisplayName = "Y Offset";
                yOffset.FormatString = "{0:A13}";
                yOffset.StepProvider = new LimitYStepProvider(dict, i, 1);
                yOffset.RpgTicksPerRevolution = 24;
                yOffset.RpgProvider = new LimitYStepProvider(dict, i, 0.1);
            }

            // Creates _offsetUpdate here so that ConnectScpi can bind it later.
            AddLimitApplyOffsetAction();

            // _xReference
            var xReferenceList = new EnumMemberInfoHashtable();
            xReferenceList.AddMember(LimitXReference.Fixed);
            xReferenceList.AddMember(LimitXReference.RelativeToCF);
            xReferenceList.AddMember(LimitXReference.RelativeToTrigger);
            xReferenceList.AddMember(LimitXReference.RelativeToSync);

            const string notApplicableMsg = "It's not available for current Limit X Unit settings.";
            // The X reference offers four members, and each element defaults to Fixed.
            _xReference = new EnumParameterArray<LimitXReference>(xReferenceList)
                {
                    Key = "LimitXReference",
                    Size = NumberOfLimits,
                    SaveRecallType = SaveRecallScope.Instrument
                };
            // For each of the three non-Fixed members, this sets the status number and message
            // that go with that member's disabled state; the same text is used for all three.
            foreach (var xRef in _xReference)
            {
                // For now this object is just a place holder and AmptUI and EWIN always uses Fixed
                // Customer code is not exempt from 221 errors
                xRef.Members[LimitXReference.RelativeToTrigger].DisabledErrorNumber = unchecked((ScpiStatusNumber)(-221));
                xRef.Members[LimitXReference.RelativeToTrigger].DisabledErrorMessage = notApplicableMsg;
                xRef.Members[LimitXReference.RelativeToSync].DisabledErrorNumber = unchecked((ScpiStatusNumber)(-221));
                xRef.Members[LimitXReference.RelativeToSync].DisabledErrorMessage = notApplicableMsg;
                xRef.Members[LimitXReference.RelativeToCF].DisabledErrorNumber = unchecked((ScpiStatusNumber)(-221));
                xRef.Members[LimitXReference.RelativeToCF].DisabledErrorMessage = notApplicableMsg;
                // Sets DefaultValue first and then Value through the chained assignment, so every
                // limit starts at Fixed.
                xRef.Value = xRef.DefaultValue = LimitXReference.Fixed;
            }

            // Unbounded offset per limit, defaulting to 0.0, with no save scope or step provider
            // set here.
            _xReferenceOffset = new DoubleParameterArray()
            {
                Key = "LimitXReferenceOffset",
                Size = NumberOfLimits,
                MaximumValue = Double.PositiveInfinity,
                MinimumValue = Double.NegativeInfinity,
                DefaultValue = 0.0
            };

            // _description
            var description = new StringParameter { DisplayName = "Description" };
            // The chained assignment makes the element's default and current value both empty
            // strings.
            description.Value = description.DefaultValue = "";

            // One list parameter, not a per-limit array, holding up to six strings with one slot
            // per limit. Both default and current value are six empty strings.
            _description = new ListParameter
                {
                    Key = "LimitDescription",
                    MaxLength = NumberOfLimits,
                    SaveRecallType = SaveRecallScope.Instrument,
                    ElementType = description,
                    DefaultValue = new ListValue(new string[NumberOfLimits] { "", "", "", "", "", "" }),
                    Value = new ListValue(new string[NumberOfLimits] { "", "", "", "", "", "" })
                };

            // Built the same way as the description element: an empty-string default and value.
            var comment = new StringParameter { DisplayName = "Comment" };
            comment.Value = comment.DefaultValue = "";

            // Same shape as the description list: up to six entries, starting as six empty
            // strings.
            _comment = new ListParameter()
                {
                    Key = "LimitComment",
                    MaxLength = NumberOfLimits,
                    SaveRecallType = SaveRecallScope.Instrument,
                    ElementType = comment,
                    DefaultValue = new ListValue(new string[NumberOfLimits] { "", "", "", "", "", "" }),
                    Value = new ListValue(new string[NumberOfLimits] { "", "", "", "", "", "" })
                };

            // The X point lists are saved with measurement scope, unlike most other limit
            // settings, which use instrument scope.
            _xValues = new ListParameterArray
                {
                    Key = "LimitX",
                    Size = NumberOfLimits,
                    SaveRecallType = SaveRecallScope.Measurement
                };
            // Each list holds up to 2000 points and starts empty. Its elements step through
            // LimitXStepProvider for that limit: 1 times the interval on keys and 0.1 times it on
            // the knob.
            for (int i = 0; i < NumberOfLimits; i++)
            {
                IDoubleParameter element = new DoubleParameter();
                element.FormatString = "{0:A15}";
                element.StepProvider = new LimitXStepProvider(dict, i, 1);
                element.RpgTicksPerRevolution = 24;
                element.RpgProvider = new LimitXStepProvider(dict, i, 0.1);

                var limitX = _xValues[i];
                limitX.ElementType = element;
                limitX.MaxLength = 2000;
                limitX.DefaultValue = new ListValue(new double[] { });
                limitX.Value = limitX.DefaultValue;
                limitX.DisplayName = "X";
            }

            // The upper Y point lists are saved with measurement scope and use the same X-list
            // sizing rules.
            _yUpperValues = new ListParameterArray
                {
                    Key = "LimitUpper",
                    Size = NumberOfLimits,
                    SaveRecallType = SaveRecallScope.Measurement
                };
            // New elements default to NaN, and the step providers return NaN unchanged, so an
            // unset point cannot be stepped into a number. Each list holds up to 2000 points with
            // an empty default.
            for (int i = 0; i < NumberOfLimits; i++)
            {
                IDoubleParameter element = new DoubleParameter();
                element.StepProvider = new LimitYStepProvider(dict, i, 1);
                element.RpgTicksPerRevolution = 24;
                element.RpgProvider = new LimitYStepProvider(dict, i, 0.1);
                element.DefaultValue = Double.NaN;

                var limitUpper = _yUpperValues[i];
                limitUpper.ElementType = element;
                limitUpper.MaxLength = 2000;
                limitUpper.DefaultValue = new ListValue(new double[] { });
            }

            // The lower Y lists mirror the upper ones in scope, size, step providers and NaN
            // element default.
            _yLowerValues = new ListParameterArray
            {
                Key = "LimitLower",
                Size = NumberOfLimits,
                SaveRecallType = SaveRecallScope.Measurement
            };
            for (int i = 0; i < NumberOfLimits; i++)
            {
                IDoubleParameter element = new DoubleParameter();
                element.StepProvider = new LimitYStepProvider(dict, i, 1);
                element.RpgTicksPerRevolution = 24;
                element.RpgProvider = new LimitYStepProvider(dict, i, 0.1);
                element.DefaultValue = Double.NaN;

                var limitLower = _yLowerValues[i];
                limitLower.ElementType = element;
                limitLower.MaxLength = 2000;
                limitLower.DefaultValue = new ListValue(new double[] { });
            }

            // Both delete actions must exist before ConnectScpi binds them to ":DELete" and
            // ":ALL:DELete".
            AddLimitDeleteAction();
            AddLimitDeleteAllAction();

            // Holds one list per limit, saved with system scope instead of instrument scope.
            _limitTraceArray = new ListParameterArray()
            {
                Key = "LimitTraceArray",
                Size = NumberOfLimits,
                SaveRecallType = SaveRecallScope.System
            };

            // Each element is keyed by its index as text, "0" through "5", and starts as an empty
            // SAListValue.
            for (int i = 0; i < _limitTraceArray.Size; i++)
            {
                _limitTraceArray[i].Key = i.ToString();
                _limitTraceArray[i].DefaultValue = new SAListValue(new double[] { });
                _limitTraceArray[i].Value = new SAListValue(new double[] { });
            }

            // One change flag per limit, false by default and saved with instrument scope.
            _limitIsChanged = new BooleanParameterArray()
            {
                Key = "LimitIsChanged",
                Size = NumberOfLimits,
                SaveRecallType = SaveRecallScope.Instrument,
                DefaultValue = false
            };

            // Registers this instance so other code can find it through the dictionary key
            // "LimitParamFactory".
            dict.Add("LimitParamFactory", this);

            // Built last, after _modeName and _measName were assigned in the constructor.
            _limitSerializer = new VmaLimitSerializer(_modeName, _measName);
            dict.Add("LimitSerializer", _limitSerializer);
        }

        /// <summary>
        /// Adding LimitDeleteAll command
        /// </summary>
        protected void AddLimitDeleteAllAction()
        {
            // Registers into the base class's DataDictionary, not the dict argument passed to
            // CreateParameters.
            _deleteAll = new ImmediateAction();
            DataDictionary.Add("LimitDeleteAll", _deleteAll);
        }

        /// <summary>
        /// Adding LimitDelete command
        /// </summary>
        protected void AddLimitDeleteAction() // Internal in PNA
        {
            // Built by HppCclUtil.ImmediateActionArray and bound in ConnectScpi to ":DELete" under
            // the per-limit header.
            _deleteLimit = HppCclUtil.ImmediateActionArray(null);
            DataDictionary.Add("LimitDelete", _deleteLimit);
        }

        /// <summary>
        /// Adding LimitApplyOffset Command
        /// </summary>
        protected void AddLimitApplyOffsetAction() // Internal in PNA
        {
            // Called from CreateParameters between the offset and X-reference setup. It is bound
            // in ConnectScpi to ":OFFSet:UPDate".
            _offsetUpdate = HppCclUtil.ImmediateActionArray(null);
            DataDictionary.Add("LimitApplyOffset", _offsetUpdate);
        }

        /// <summary>
        /// Reads the registered "LimitDisplay" and "LimitTest" parameters from the given
        /// dictionary, so those keys must already exist when lockout is not allowed.
        /// </summary>
        public static void ResetLockouts(IDataDictionary dict)
        {
            bool limitLineLockoutAllowed = (bool)dict["AmpcorLLAllowed"];

            // When lockout is allowed, nothing is changed: no values are written and no enable
            // states are touched.
            if (limitLineLockoutAllowed == true)
            {
                return;
            }

            var limitDisplay = (IBooleanParameterArray)dict["LimitDisplay"];
            // Each display element is enabled, set false, then disabled. All six end up off and
            // disabled, whatever their enabled state was before.
            for (int i = 0; i < NumberOfLimits; ++i)
            {
                limitDisplay[i].Enabled = true;
                limitDisplay[i].Value = false;
                limitDisplay[i].Enabled = false;
            }

            // The limit test parameter gets the same enable, clear and disable sequence, so it
            // also ends up false and disabled.
            var limitTest = (IBooleanParameter) dict["LimitTest"];
            limitTest.Enabled = true;
            limitTest.Value = false;
            limitTest.Enabled = false;
        }

        #endregion

        #region Scpi Connection

        /// <summary>
        /// Virtual and called from the constructor after CreateParameters. It binds most fields to
        /// commands under one indexed header, plus one separate delete-all path.
        /// </summary>
        protected virtual void ConnectScpi(string measNode)
        {
            // A non-null node gets a trailing colon. For example, "MEAS" gives the header
            // ":CALCulate:MEAS:LLINe<6>", while null gives ":CALCulate:LLINe<6>" because
            // string.Format writes null as empty.
            if (measNode != null)
            {
                measNode = measNode + ":";
            }
            string scpiHeader = GetScpiHeader(measNode);

            // commands that are handled in caually by internal code
            SetScpiCommand(_limitDisplay, scpiHeader + ":DISPlay", true, true, false);
            // The window, type, margin and unit arrays share the same three flag arguments as the
            // display binding above.
            SetScpiCommand(_applyToWindow, scpiHeader + ":WINDow", true, true, false);
            SetScpiCommand(_limitType, scpiHeader + ":TYPE", true, true, false);
            SetScpiCommand(_marginVal, scpiHeader + ":MARGin", true, true, false);
            SetScpiCommand(_marginState, scpiHeader + ":MARGin:STATe", true, true, false);
            SetScpiCommand(_xUnits, scpiHeader + ":X:UNIT", true, true, false);
            SetScpiCommand(_yUnits, scpiHeader + ":Y:UNIT", true, true, false);

            //Some scpi references _xValues as a "CONTrol:DATA", hence the alias.
            SetScpiCommand(_xValues, scpiHeader + ":X[:DATA]", false);
            // Makes both the X data header and the CONTrol data header reach the same _xValues
            // parameter.
            SetScpiCommandAlias(_xValues, scpiHeader + ":CONTrol[:DATA]", false);

            // The upper and lower point lists get their own Y headers, each with an optional
            // ":DATA" node.
            SetScpiCommand(_yUpperValues, scpiHeader + ":Y:UPPer[:DATA]", false);
            SetScpiCommand(_yLowerValues, scpiHeader + ":Y:LOWer[:DATA]", false);
            SetScpiCommand(_offsetUpdate, scpiHeader + ":OFFSet:UPDate");
            // The X and Y offsets are bound under ":OFFSet", next to the ":UPDate" action that
            // applies them.
            SetScpiCommand(_xOffset, scpiHeader + ":OFFSet:X", true, true, false);
            SetScpiCommand(_yOffset, scpiHeader + ":OFFSet:Y", true, true, false);
            SetScpiCommand(_xReference, scpiHeader + ":X:REFerence", false);
            SetScpiCommand(_deleteLimit, scpiHeader + ":DELete");
            // Built without scpiHeader, so it uses empty angle brackets instead of the limit
            // count. With a null node the concatenation gives ":CALCulate:LLINe<>:ALL:DELete".
            SetScpiCommand(_deleteAll, ":CALCulate:" + measNode + "LLINe<>:ALL:DELete");
        }

        protected string GetScpiHeader(string measNode)
        {
            // Puts the node text and NumberOfLimits into the header; with a node of "MEAS:" the
            // result is ":CALCulate:MEAS:LLINe<6>".
            return string.Format(":CALCulate:{0}LLINe<{1}>", measNode, NumberOfLimits);
        }

        #endregion

        #region Step providers

        /// <summary>
        /// One instance is made per limit and per speed: multiplier 1 for key steps and 0.1 for
        /// knob steps.
        /// </summary>
        public class LimitXStepProvider : INumericStepProvider<double>
        {
            private IDataDictionary _dict;
            private int _limitIndex;
            private double _multiplier;

            public LimitXStepProvider(IDataDictionary dict, int limitIndex0, double multiplier)
            {
                _dict = dict;
                _limitIndex = limitIndex0;
                _multiplier = multiplier;
            }

            /// <summary>
            /// NaN is returned unchanged. Otherwise the result is curVal + count × multiplier ×
            /// interval; for example, 10, count 3 and multiplier 0.1 give 10 + 3 × 0.1 = 10.3, and
            /// a negative count steps down.
            /// </summary>
            public double GetNextValue(double curVal, int count)
            {
                if (Double.IsNaN(curVal))
                {
                    return curVal;
                }
                double interval = _multiplier * GetTraceXInterval(_dict, _limitIndex);
                return curVal + count * interval;
            }

            /// <summary>
            /// Returns 1.0 whatever the dictionary or index, so each step equals the multiplier
            /// alone.
            /// </summary>
            private double GetTraceXInterval(IDataDictionary dict, int limitIndex0)
            {
                return 1.0;
            }
        }

        /// <summary>
        /// Same stepping rule as LimitXStepProvider, used for Y offsets and the upper and lower
        /// point elements.
        /// </summary>
        public class LimitYStepProvider : INumericStepProvider<double>
        {
            private IDataDictionary _dict;
            private int _limitIndex;
            private double _multiplier;

            public LimitYStepProvider(IDataDictionary dict, int limitIndex0, double multiplier)
            {
                _dict = dict;
                _limitIndex = limitIndex0;
                _multiplier = multiplier;
            }
            /// <summary>
            /// NaN, the default for new upper and lower elements, passes through unchanged.
            /// Otherwise, for example, -20 with count -2 and multiplier 1 gives -22.
            /// </summary>
            public double GetNextValue(double curVal, int count)
            {
                if (Double.IsNaN(curVal))
                {
                    return curVal;
                }
                double interval = _multiplier * GetTraceYInterval(_dict, _limitIndex);
                return curVal + count * interval;
            }

            /// <summary>
            /// Returns 1.0 for every limit, so the Y step also equals the multiplier.
            /// </summary>
            private double GetTraceYInterval(IDataDictionary dict, int limitIndex0)
            {
                return 1.0;
            }
        }

        #endregion
    }
}
