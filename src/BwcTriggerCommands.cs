/*
 * Adds SLOPe and DELay nodes under TRIGger:SEQuence in a SCPI tree, plus a STATe node under that
 * DELay, and routes each command and query to getters and setters over trigger parameters in the
 * application's data dictionary. A query reads the current measurement's "TriggerSource" and
 * answers from the matching source's parameter, or gives a fixed fallback when none applies. A
 * command writes the value to the parameter of each source at once, whichever source is active.
 * The class keeps no state besides the application it was given.
 */
using System;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Application;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class provides trigger commands for BWC.
    /// </summary>
    public class BwcTriggerCommands
    {
        /// <summary>
        /// Supplies both the current measurement, whose TriggerSource picks the parameter, and the
        /// dictionary that holds the per-source trigger parameters. It is set once, in the
        /// constructor.
        /// </summary>
        private ApplicationBase _application = null;

        /// <summary>
        /// Range and default, in seconds, for the SCPI delay value: -0.15 s to 0.5 s, so negative
        /// delays are allowed, with a default of 1 µs.
        /// </summary>
        private const double TriggerDelayMin = -0.15; // seconds
        private const double TriggerDelayMax = 0.5; // seconds
        private const double TriggerDelayDef = 0.000001; // seconds

        /// <summary>
        /// Generates a new instance of the BwcTriggerCommands class.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public BwcTriggerCommands(ApplicationBase application)
        {
            // Rejecting null here is why no other member checks _application.
            if (application == null)
                throw new ArgumentNullException();

            _application = application;
        }

        /// <summary>
        /// Adds the scpi.
        /// </summary>
        /// <param name="scpiTree">The scpi tree.</param>
        public void AddScpi(ScpiTree scpiTree)
        {
            // Order matters: the delay-state node is looked up by the path TRIGger:SEQuence:DELay,
            // which the call above adds, so the delay node must come first.
            AddBwcTriggerSlopeScpiNode(scpiTree);
            AddBwcTriggerDelayScpiNode(scpiTree);
            AddBwcTriggerDelayStateScpiNode(scpiTree);
        }

        private void AddBwcTriggerSlopeScpiNode(ScpiTree scpiTree)
        {
            ScpiNode triggerNode = scpiTree.FindNode("TRIGger:SEQuence");
            // One data element, with Rising as its default, is shared by the command action, the
            // query action and the SCPI parameter, so command and query work from the same value
            // description.
            EnumDataElement parameter = new EnumDataElement(Slope.Rising);
            CommandUIAction cmdAction = new CommandUIAction(new Action<Slope>(SetTriggerSlope), null, parameter);
            QueryUIAction qAction = new QueryUIAction(new Func<Slope>(GetTriggerSlope), parameter, null);
            EnumParameter param = new EnumParameter(parameter);
            ScpiCommand cmd = new ScpiCommand(param, cmdAction);
            ScpiQuery q = new ScpiQuery(null, qAction, param);
            triggerNode.AddChild(new ScpiNode("SLOPe", cmd, q));
        }

        private void AddBwcTriggerDelayScpiNode(ScpiTree scpiTree)
        {
            ScpiNode triggerNode = scpiTree.FindNode("TRIGger:SEQuence");
            // Default 1 µs, relative accuracy 10 and the -0.15 s to 0.5 s range; step sizes come
            // from a provider built on the application's data dictionary.
            TimeDataElement parameter = new TimeDataElement(TriggerDelayDef,
                AccuracyFactory.Relative(10), TriggerDelayMin, TriggerDelayMax);
            parameter.StepProvider = new TriggerParamFactory.DelayTimeStepProvider(_application.DataDictionary);
            CommandUIAction cmdAction = new CommandUIAction(new Action<double>(SetTriggerDelay), null, parameter);
            QueryUIAction qAction = new QueryUIAction(new Func<double>(GetTriggerDelay), parameter, null);
            ScpiNumericParameter param = new ScpiNumericParameter(parameter);
            param.DefaultEnabled = true;
            ScpiCommand cmd = new ScpiCommand(param, cmdAction);
            ScpiQuery q = new ScpiQuery(null, qAction, param);
            triggerNode.AddChild(new ScpiNode("DELay", cmd, q));
        }

        private void AddBwcTriggerDelayStateScpiNode(ScpiTree scpiTree)
        {
            ScpiNode triggerDelayNode = scpiTree.FindNode(@"TRIGger:SEQuence:DELay");
            BooleanDataElement parameter = new BooleanDataElement(false);
            CommandUIAction cmdAction = new CommandUIAction(new Action<bool>(SetTriggerDelayState), null, parameter);
            QueryUIAction qAction = new QueryUIAction(new Func<bool>(GetTriggerDelayState), parameter, null);
            BoolParameter param = new BoolParameter(parameter);
            ScpiCommand cmd = new ScpiCommand(param, cmdAction);
            ScpiQuery q = new ScpiQuery(null, qAction, param);
            triggerDelayNode.AddChild(new ScpiNode("STATe", cmd, q));
        }

        /// <summary>
        /// Passes no periodic-timer key, so under the PeriodicTimer source, as under FreeRun, no
        /// parameter is found and the answer is Rising.
        /// </summary>
        private Slope GetTriggerSlope()
        {
            Keysight.SA.Data.IEnumParameter param = GetParameter(
                "Video Trigger Slope",
                "Line Trigger Slope",
                "External Array Trigger Slope",
                "RFBurst Trigger Slope",
                null) as Keysight.SA.Data.IEnumParameter;
            if (param == null)
                return Slope.Rising;
            return (Slope)param.Value;
        }

        private void SetTriggerSlope(Slope value)
        {
            SetValue(
                "Video Trigger Slope",
                "Line Trigger Slope",
                "External Array Trigger Slope",
                "RFBurst Trigger Slope",
                null,
                value);
        }

        /// <summary>
        /// Answers 0 when no parameter applies, for example under FreeRun or when the
        /// external-array entry is not a two-element array.
        /// </summary>
        private double GetTriggerDelay()
        {
            Keysight.SA.Data.ITimeParameter param = GetParameter(
                "Video Trigger Delay",
                "Line Trigger Delay",
                "External Array Trigger Delay",
                "RFBurst Trigger Delay",
                "Periodic Timer Trigger Delay") as Keysight.SA.Data.ITimeParameter;
            if (param == null)
                return 0;
            return param.Value;
        }

        private void SetTriggerDelay(double value)
        {
            SetValue(
                "Video Trigger Delay",
                "Line Trigger Delay",
                "External Array Trigger Delay",
                "RFBurst Trigger Delay",
                "Periodic Timer Trigger Delay",
                value);
        }

        /// <summary>
        /// Answers false when the active source has no delay-state parameter.
        /// </summary>
        private bool GetTriggerDelayState()
        {
            Keysight.SA.Data.IBooleanParameter param = GetParameter(
                "Video Trigger Delay State",
                "Line Trigger Delay State",
                "External Array Trigger Delay State",
                "RFBurst Trigger Delay State",
                "Periodic Timer Trigger Delay State") as Keysight.SA.Data.IBooleanParameter;
            if (param == null)
                return false;
            return param.Value;
        }

        private void SetTriggerDelayState(bool value)
        {
            SetValue(
                "Video Trigger Delay State",
                "Line Trigger Delay State",
                "External Array Trigger Delay State",
                "RFBurst Trigger Delay State",
                "Periodic Timer Trigger Delay State",
                value);
        }

        /// <summary>
        /// Picks one parameter by the current measurement's TriggerSource. Video, Line and RfBurst
        /// look up their key directly, ExternalArray0 and ExternalArray1 take element 0 or 1 of the
        /// two-element array under the external-array key, and PeriodicTimer is used only when a
        /// key is given. FreeRun, any other source, a TriggerSource that is not an enum parameter
        /// and an entry of the wrong type all yield null.
        /// </summary>
        private Keysight.SA.Data.IParameter GetParameter(
            string videoKey,
            string lineKey,
            string extArrayKey,
            string rfBurstKey,
            string periodKey)
        {
            // The source is read from the current measurement's dictionary, while the per-source
            // parameters come from the application's dictionary.
            Keysight.SA.Data.IEnumParameter paramSource =
                (_application.CurrentMeasurement as BriroDor.InstInterfaces.IDataContainer)
                .DataDictionary["TriggerSource"] as Keysight.SA.Data.IEnumParameter;

            if (paramSource != null)
            {
                Keysight.SA.Data.IParameterArray paramArray = null;

                switch ((TriggerSource)paramSource.Value)
                {
                    case TriggerSource.FreeRun:
                        break;
                    case TriggerSource.Video:
                        return _application.DataDictionary[videoKey] as Keysight.SA.Data.IParameter;
                    case TriggerSource.Line:
                        return _application.DataDictionary[lineKey] as Keysight.SA.Data.IParameter;
                    case TriggerSource.ExternalArray0:
                        paramArray = _application.DataDictionary[extArrayKey] as Keysight.SA.Data.IParameterArray;
                        // Example: under ExternalArray1 with a two-element "External Array Trigger
                        // Delay" array, element 1 is returned; an array of any other size falls
                        // through to null.
                        if ((paramArray != null) && (paramArray.Size == 2))
                        {
                            return paramArray[0];
                        }
                        break;
                    case TriggerSource.ExternalArray1:
                        paramArray = _application.DataDictionary[extArrayKey] as Keysight.SA.Data.IParameterArray;
                        if ((paramArray != null) && (paramArray.Size == 2))
                        {
                            return paramArray[1];
                        }
                        break;
                    case TriggerSource.RfBurst:
                        return _application.DataDictionary[rfBurstKey] as Keysight.SA.Data.IParameter;
                    case TriggerSource.PeriodicTimer:
                        if (!string.IsNullOrEmpty(periodKey))
                        {
                            return _application.DataDictionary[periodKey] as Keysight.SA.Data.IParameter;
                        }
                        break;
                }
            }

            return null;
        }

        /// <summary>
        /// Writes to every source's parameter, not only the active one. For example,
        /// SetTriggerDelay(0.002) sets the video, line, both external-array, RF-burst and
        /// periodic-timer delays to 0.002 s. Missing or mistyped keys are skipped, and a null or
        /// empty periodKey skips the periodic timer, as the slope setter does.
        /// </summary>
        private void SetValue(
            string videoKey,
            string lineKey,
            string extArrayKey,
            string rfBurstKey,
            string periodKey,
            Object value)
        {
            SetValueToParameter(videoKey, value);
            SetValueToParameter(lineKey, value);
            SetValueToParameterArray(extArrayKey, value);
            SetValueToParameter(rfBurstKey, value);
            if (!string.IsNullOrEmpty(periodKey))
            {
                SetValueToParameter(periodKey, value);
            }
        }

        private void SetValueToParameter(string key, Object value)
        {
            Keysight.SA.Data.IParameter parameter = _application.DataDictionary[key] as Keysight.SA.Data.IParameter;
            if (parameter != null)
            {
                parameter.Value = value;
            }
        }

        private void SetValueToParameterArray(string key, Object value)
        {
            Keysight.SA.Data.IParameterArray parameterArray = _application.DataDictionary[key] as Keysight.SA.Data.IParameterArray;
            // Both elements get the value only when the array has exactly two entries, matching
            // the two external-array sources read in GetParameter; an array of any other size is
            // left untouched.
            if ((parameterArray != null) && (parameterArray.Size == 2))
            {
                parameterArray[0].Value = value;
                parameterArray[1].Value = value;
            }
        }
    }
}
