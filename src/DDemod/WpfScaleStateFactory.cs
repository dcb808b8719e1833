/*
 * Creates the per-window display scale parameters of a measurement and binds each one to a SCPI
 * display command under the measurement's root. The X parameters are width, reference value,
 * reference position, auto coupling and time unit; the Y parameters are reference level,
 * per-division scale and reference position. Each array holds one element per window, keyed with
 * MeasUtil.KeyArray. The step providers at the end compute increments for the numeric parameters,
 * and the X providers read the window's current XWidth from the current measurement's dictionary
 * to choose whole-unit or fractional steps. A Y auto-scale immediate action calls
 * ScaleImmediate.DoYAutoScale with the constructor's dictionary.
 */
using System;
using BriroDor.Application;
using BriroDor.Vsa.Interfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.AppCommon;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using YRefPosition = BriroDor.Types.YRefPosition;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Class for Enumeration of Scale state.
    /// This class creates DataObjects for Scale, and creates their corresponding SCPI commands
    /// used by the WPF UI.
    /// </summary>
    public class WpfScaleStateFactory : StateFactoryBase
    {
        #region private data
        /// <summary>
        /// One array per scale setting, each sized to the window count; the fields keep them so
        /// that CreateScpiCommands can bind them after InitDataObjects fills them.
        /// </summary>
        IEnumParameterArray      _traceTimeUnit;

        IDoubleParameterArray    _xWidth;
        IEnumParameterArray      _xRefPos;
        IDoubleParameterArray    _xRefValue;
        IBooleanParameterArray   _xScaleAuto;

        IDoubleParameterArray    _yRefLevel;
        IDoubleParameterArray    _yPerDiv;
        IEnumParameterArray      _yRefPosEnum;
        ImmediateAction          _yAutoScale;

        #endregion

        /// <summary>
        /// InitDataObjects must run first, because CreateScpiCommands binds commands to the arrays
        /// it creates and would otherwise see null fields.
        /// </summary>
        public WpfScaleStateFactory(IDataDictionary dict, int numOfWindows, string measScpi, ScpiExtender scpiExtender)
            : base("WpfScaleStateFactory")
        {
            InitDataObjects(dict, numOfWindows);
            CreateScpiCommands(measScpi, numOfWindows, scpiExtender);
        }

        #region private methods

        /// <summary>
        /// Each array gets a base key, a save/recall type and, for each element, a key such as
        /// "XTraceTimeUnit__0", its limits and a default that is also copied into Value, so every
        /// window starts at its defaults.
        /// </summary>
        protected void InitDataObjects(IDataDictionary dict, int numOfWindows)
        {
            // Trace Time Unit
            _traceTimeUnit = new EnumParameterArray<TraceTimeUnit>(null, true);
            // For enum arrays Size is set before the member loop, so the foreach can give each
            // window's element its own member table.
            _traceTimeUnit.Size = numOfWindows;
            _traceTimeUnit.Key = "XTraceTimeUnit";
            foreach (IEnumParameter member in _traceTimeUnit)
                member.Members = new EnumMemberInfoHashtable(typeof(TraceTimeUnit) , null);
            _traceTimeUnit.SaveRecallType = BriroDor.Vsa.HardwareExtensions.Interfaces.Enums.SaveRecallTypes.MeasSetup;
            for (int i = 0; i < _traceTimeUnit.Size; i++)
            {
                _traceTimeUnit[i].Key = MeasUtil.KeyArray(_traceTimeUnit.Key, i);
                // Every window starts with the time axis in symbols.
                _traceTimeUnit[i].DefaultValue = TraceTimeUnit.Symbol;
                _traceTimeUnit[i].Value = _traceTimeUnit[i].DefaultValue;
            }

            // X width
            _xWidth = new DoubleParameterArray();
            _xWidth.Key = "XWidth";
            // Width and reference value use save/recall type None, while the other X settings use
            // MeasSetup.
            _xWidth.SaveRecallType = BriroDor.Vsa.HardwareExtensions.Interfaces.Enums.SaveRecallTypes.None;
            _xWidth.Size = numOfWindows;
            for (int i = 0; i < _xWidth.Size; i++)
            {
                _xWidth[i].Key = MeasUtil.KeyArray(_xWidth.Key, i);
                _xWidth[i].FormatString = "{0:A4}";
                _xWidth[i].MinValue = 0;
                // Width stays between 0 and 9.999e14 and defaults to 1.
                _xWidth[i].MaxValue = 9.999e14;
                _xWidth[i].DefaultValue = 1;
                _xWidth[i].Value = _xWidth[i].DefaultValue;
                _xWidth[i].Accuracy = AccuracyFactory.Relative(10);
                _xWidth[i].DisplayName = "X Width";
                // The step provider and the Rpg provider differ only in the flag; see
                // XWidthStepProvider for the two increment sizes.
                _xWidth[i].StepProvider = new XWidthStepProvider(i, false);
                _xWidth[i].RpgProvider = new XWidthStepProvider(i, true);
                _xWidth[i].RpgTicksPerRevolution = 48;
            }

            // X Ref Position
            _xRefPos = new EnumParameterArray<XRefPosition>(null, true);
            _xRefPos.Size = numOfWindows;
            _xRefPos.Key = "XRefPos";
            foreach (IEnumParameter member in _xRefPos)
                member.Members = new EnumMemberInfoHashtable(typeof(XRefPosition) , null);
            _xRefPos.SaveRecallType = BriroDor.Vsa.HardwareExtensions.Interfaces.Enums.SaveRecallTypes.MeasSetup;
            for (int i = 0; i < _xRefPos.Size; i++)
            {
                _xRefPos[i].Key = MeasUtil.KeyArray(_xRefPos.Key, i);
                _xRefPos[i].DefaultValue = XRefPosition.Left;
                _xRefPos[i].Value = _xRefPos[i].DefaultValue;
            }

            // X Ref Level
            _xRefValue = new DoubleParameterArray();
            _xRefValue.Key = "XRefValue";
            _xRefValue.SaveRecallType = BriroDor.Vsa.HardwareExtensions.Interfaces.Enums.SaveRecallTypes.None;
            _xRefValue.Size = numOfWindows;
            for (int i = 0; i < _xRefValue.Size; i++)
            {
                _xRefValue[i].Key = MeasUtil.KeyArray(_xRefValue.Key, i);
                _xRefValue[i].FormatString = "{0:A4}";
                // The reference value may be negative, mirroring the width's upper bound.
                _xRefValue[i].MinValue = -9.999e14;
                _xRefValue[i].MaxValue = 9.999e14;
                _xRefValue[i].DefaultValue = 0;
                _xRefValue[i].Value = _xRefValue[i].DefaultValue;
                _xRefValue[i].Accuracy = AccuracyFactory.Relative(10);
                _xRefValue[i].DisplayName = "Ref Value";
                _xRefValue[i].StepProvider = new XRefStepProvider(i, false);
                _xRefValue[i].RpgProvider = new XRefStepProvider(i, true);
                _xRefValue[i].RpgTicksPerRevolution = 48;
            }

            // X Scale Auto
            _xScaleAuto = new BooleanParameterArray();
            _xScaleAuto.Key = "XScaleAuto";
            _xScaleAuto.SaveRecallType = BriroDor.Vsa.HardwareExtensions.Interfaces.Enums.SaveRecallTypes.MeasSetup;
            _xScaleAuto.Size = numOfWindows;
            for (int i = 0; i < _xScaleAuto.Size; i++)
            {
                _xScaleAuto[i].Key = MeasUtil.KeyArray(_xScaleAuto.Key, i);
                _xScaleAuto[i].DefaultValue = true;
                _xScaleAuto[i].Value = _xScaleAuto[i].DefaultValue;
            }

            _yRefLevel = new DoubleParameterArray();
            _yRefLevel.Key = "YRefLevel";
            // All three Y settings share the MeasSetupAndDataQuality save/recall type.
            _yRefLevel.SaveRecallType = BriroDor.Vsa.HardwareExtensions.Interfaces.Enums.SaveRecallTypes.MeasSetupAndDataQuality;
            _yRefLevel.Size = numOfWindows;
            for (int i = 0; i < _yRefLevel.Size; i++)
            {
                _yRefLevel[i].Key = MeasUtil.KeyArray(_yRefLevel.Key, i);
                _yRefLevel[i].FormatString = "{0:A4}";
                _yRefLevel[i].DefaultValue = 20;
                _yRefLevel[i].Value = _yRefLevel[i].DefaultValue;
                _yRefLevel[i].Accuracy = AccuracyFactory.Relative(10);
                _yRefLevel[i].DisplayName = "Ref Value";
                // YRefStepProvider divides the step count by its scale, so a key step moves the
                // reference by 1 and an Rpg tick by 0.1.
                _yRefLevel[i].StepProvider = new YRefStepProvider(i, 1.0);
                _yRefLevel[i].RpgProvider = new YRefStepProvider(i, 10.0);
                _yRefLevel[i].RpgTicksPerRevolution = 48;
            }

            _yPerDiv = new DoubleParameterArray();
            _yPerDiv.Key = "YPerDiv";
            _yPerDiv.SaveRecallType = BriroDor.Vsa.HardwareExtensions.Interfaces.Enums.SaveRecallTypes.MeasSetupAndDataQuality;
            _yPerDiv.Size = numOfWindows;
            for (int i = 0; i < _yPerDiv.Size; i++)
            {
                _yPerDiv[i].Key = MeasUtil.KeyArray(_yPerDiv.Key, i);
                _yPerDiv[i].FormatString = "{0:A4}";
                _yPerDiv[i].DefaultValue = 10.0;
                // Scale/Div has a floor of 1e-12 and no upper limit set here.
                _yPerDiv[i].MinValue = 1e-12;
                _yPerDiv[i].Value = _yPerDiv[i].DefaultValue;
                _yPerDiv[i].Accuracy = AccuracyFactory.Relative(10);
                _yPerDiv[i].DisplayName = "Scale/Div";
                // Scales 100 and 1000 give a tenth and a hundredth of the value's power of ten: at
                // 10 per division a key step adds 1 and an Rpg tick adds 0.1.
                _yPerDiv[i].StepProvider = new YPerDivStepProvider(100.0);
                _yPerDiv[i].RpgProvider = new YPerDivStepProvider(1000.0);
                _yPerDiv[i].RpgTicksPerRevolution = 48;
            }

            _yRefPosEnum = new EnumParameterArray<YRefPosition>(null, true);
            _yRefPosEnum.Size = numOfWindows;
            _yRefPosEnum.Key = "YRefPos";
            foreach (IEnumParameter member in _yRefPosEnum)
                member.Members = new EnumMemberInfoHashtable(typeof(YRefPosition), null);
            _yRefPosEnum.SaveRecallType = BriroDor.Vsa.HardwareExtensions.Interfaces.Enums.SaveRecallTypes.MeasSetupAndDataQuality;
            for (int i = 0; i < _yRefPosEnum.Size; i++)
            {
                _yRefPosEnum[i].Key = MeasUtil.KeyArray(_yRefPosEnum.Key, i);
                // The Y reference defaults to Top, the case DoYAutoScale also uses for unknown
                // positions.
                _yRefPosEnum[i].DefaultValue = YRefPosition.Top;
                _yRefPosEnum[i].Value = _yRefPosEnum[i].DefaultValue;
            }

            _yAutoScale = new ImmediateAction();
            // The lambda captures the constructor's dictionary; DoYAutoScale looks up the window
            // parameters there by key, not through these fields.
            Action<int> yAutoScaleDelegate = (indexOne) => ScaleImmediate.DoYAutoScale(dict, indexOne);
            _yAutoScale.CallbackDelegate = yAutoScaleDelegate;                        
            _yAutoScale.CustomerVisible = true;
            _yAutoScale.DisabledErrorMessage = "";
            // The action is flagged as an array, which matches a callback that takes a window
            // number.
            _yAutoScale.IsArray = true;

            // Put to DataDictionary for savesubstate
            DataDictionary["DoYAutoScale"] = _yAutoScale;            
        }

        protected void CreateScpiCommands(string measScpi, int numOfWindows, ScpiExtender scpiExtender)
        {
            // With 4 windows and measScpi "DDEMod" the root is ":DISPlay:DDEMod:WINDow<4>", and
            // each setting appends its X or Y node.
            string ScpiArray = ":WINDow<" + numOfWindows.ToString() + ">";
            string scpiDisplayCommandString = ":DISPlay:" + measScpi + ScpiArray;

            SetScpiCommand(_xScaleAuto, scpiDisplayCommandString + ":X[:SCALe]:COUPle", false);

            SetScpiCommand(_xRefValue, scpiDisplayCommandString + ":X[:SCALe]:RLEVel", false);
            SetScpiCommand(_xRefPos,   scpiDisplayCommandString + ":X[:SCALe]:RPOSition", false);
            SetScpiCommand(_xWidth,    scpiDisplayCommandString + ":X[:SCALe]:WIDTh", false);
            // Only DDEMod gets the X time unit command; the parameter exists for other
            // measurements but gets no SCPI binding here.
            if (measScpi == "DDEMod")
            {
                SetScpiCommand(_traceTimeUnit, scpiDisplayCommandString + ":X[:SCALe]:UNIT:TIME", false);
            }

            SetScpiCommand(_yPerDiv,       scpiDisplayCommandString + ":Y[:SCALe]:PDIVision", false);
            SetScpiCommand(_yRefLevel,     scpiDisplayCommandString + ":Y[:SCALe]:RLEVel", false);
            SetScpiCommand(_yRefPosEnum,   scpiDisplayCommandString + ":Y[:SCALe]:RPOSition", false);
            // Auto scale is an immediate action, so it is bound through the extender rather than
            // SetScpiCommand.
            scpiExtender.SetImmediateActionCommand(_yAutoScale, scpiDisplayCommandString + ":Y[:SCALe]:AUTO:ONCE");
        }


        #endregion
    }
   
    #region StepProviders
    /// <summary>
    /// Steps a window's X reference value by an amount derived from that window's X width.
    /// </summary>
    public class XRefStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        int _iTrc;
        bool _isRpg;
        public XRefStepProvider(int iTrc, bool isRpg)
        {            
            _iTrc = iTrc;
            _isRpg = isRpg;
        }

        /// <summary>
        /// Whole-unit widths step by 10 per key step or 1 per Rpg tick; otherwise a key step moves
        /// a tenth of the width and an Rpg tick a hundredth, so width 1e-3 gives 1e-4 and 1e-5.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            // The width is read from the current application's measurement on every call, so the
            // step size follows the width at the moment of the step.
            var appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            var application = appContainer.CurrentApplication as IApplication;
            var dict = application.CurrentMeasurement.DataDictionary;
            IDoubleParameter xWidthDp = dict[MeasUtil.KeyArray("XWidth", _iTrc)] as IDoubleParameter;
            if (MeasUtil.IsIntegralUnit(xWidthDp.FormattedValueSuffix))
                return curVal + stepCount * (_isRpg ? 1 : 10.0);
            double divWidth = xWidthDp.Value / 10;
            double inc = (stepCount * divWidth) / (_isRpg ? 10 : 1.0);
            return curVal + inc;
        }
    }
    /// <summary>
    /// Steps a window's X width by a fraction of the current value's power of ten, or by whole
    /// units when the width's suffix is integral.
    /// </summary>
    public class XWidthStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        int _iTrc;
        bool _isRpg;
        double _scale;
        double _minIncr;

        public XWidthStepProvider(int iTrc, bool isRpg)
        {
            _iTrc = iTrc;
            _isRpg = isRpg;
            // Key steps divide by 10 and Rpg ticks by 100; the fallback increment is the
            // reciprocal, 0.1 or 0.01.
            _scale = isRpg ? 100.0 : 10.0;
            _minIncr = 1.0 / _scale;
        }
        public double GetNextValue(double curVal, int stepCount)
        {
            var appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            var application = appContainer.CurrentApplication as IApplication;
            var dict = application.CurrentMeasurement.DataDictionary;
            IDoubleParameter xWidthDp = dict[MeasUtil.KeyArray("XWidth", _iTrc)] as IDoubleParameter;
            if(MeasUtil.IsIntegralUnit(xWidthDp.FormattedValueSuffix))
                return curVal + stepCount * (_isRpg ? 1 : 10.0);
            // For 5 exp is 0 and a key step adds 0.1; for 25 exp is 1, raised to 2 by the
            // positive-exponent rule, giving 10; for 0.5 exp is -1, giving 0.01.
            double exp = Math.Floor(Math.Log10(Math.Abs(curVal)));
            double incrValue = Math.Pow(10.0, exp + (exp > 0 ? 1 : 0)) / _scale;
            // When curVal is 0, Log10 gives negative infinity and Pow gives 0, so the minimum
            // increment is used instead.
            if (incrValue == 0)
            {
                incrValue = _minIncr;
            }
            return curVal + stepCount * incrValue;
        }
    }

    /// <summary>
    /// Steps Y per-division by the next power of ten above the value's exponent divided by the
    /// scale, never returning less than 1e-15.
    /// </summary>
    public class YPerDivStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        double _scale;
        public YPerDivStepProvider(double scale)
        {
            _scale = scale;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            double rpgMinIncr = (0.1);
            double minYVal = (1e-15);

            double exp = Math.Floor(Math.Log10(Math.Abs(curVal)));
            double incrValue = Math.Pow(10.0, exp + 1) / _scale;
            // A zero current value leads to a zero increment through the infinite exponent, so 0.1
            // is used instead.
            if (incrValue == 0)
            {
                incrValue = rpgMinIncr;
            }
            curVal += stepCount * incrValue;
            // Stepping down through zero or below the floor clamps the result at 1e-15.
            if(curVal < minYVal)
            {
                curVal = minYVal;
            }
            return curVal;
        }
    }

    /// <summary>
    /// Steps the Y reference by stepCount divided by the scale: one unit per step with 1.0, and a
    /// tenth with 10.0.
    /// </summary>
    public class YRefStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        double _scale;
        int _iTrc;
        public YRefStepProvider(int iTrc, double scale)
        {
            _scale = scale;
            _iTrc = iTrc;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            return curVal + stepCount / _scale;
        }
    }
    #endregion
}
