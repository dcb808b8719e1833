using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.MeasCore.LogPlot;
using BriroDor.Measurements.LogPlot;

namespace BriroDor.Measurements.StateFactories
{
    /// <summary>
    /// State factory for limits
    /// </summary>
    public class LogPlotLimitParamFactory : LimitParamFactoryBase
    {
        /// <summary>
        /// Holds the limits handler wrapped for the SCPI and immediate-action callbacks below;
        /// created once in the constructor and shared by every action this factory registers.
        /// </summary>
        private readonly LimitCommandsCallbacks _callbacks;

        /// <summary>
        /// Create a new instance of the LimitParamFactory and set up all the parameters to be controlled from SCPI.
        /// </summary>
        /// <param name="state"></param>
        /// <param name="limitsHandler"></param>
        /// <param name="measNode"></param>
        /// <param name="numberOfLimits"></param>
        public LogPlotLimitParamFactory(IDataDictionary state, ILogPlotLimitsHandler limitsHandler, string measNode, int numberOfLimits = 6)
            : base(state, measNode, numberOfLimits)   
        {
            //Legacy limtis
            _callbacks = new LimitCommandsCallbacks(DataDictionary, limitsHandler);
            // Registered before CreateParameters runs, because the delete and offset actions added
            // there bind to methods on this same callbacks object.
            DataDictionary.Add("LimitFunctionality", _callbacks);

            // Parameters must exist before ConnectScpi, which wires commands to them by key.
            CreateParameters(m_state, measNode);

            ConnectScpi(measNode);
        }

        /// <summary>
        /// Adds a limit trace listparameter to the class
        /// LimitControl:TRACe
        /// </summary>
        protected override void AddLimitTrace()
        {
            // Limit trace listparameter
            m_limitTrace = new IntParameterArray();
            // Three entries, one per limit slot that can pick a trace; the loop below and the
            // MaxValue of 3 both depend on this size.
            m_limitTrace.Size = 3;
            m_limitTrace.Key = "LimitTrace";
            for (int traceIndex = 0; traceIndex < m_limitTrace.Size; traceIndex++)
            {
                // Trace numbers are one-based, so slot 0 defaults to trace 1, slot 1 to trace 2
                // and slot 2 to trace 3.
                int traceNumber = traceIndex + 1;
                m_limitTrace[traceIndex].DefaultValue = traceNumber;
                m_limitTrace[traceIndex].Value = traceNumber;
                ((IIntParameter) m_limitTrace[traceIndex]).MinValue = 1;
                // One limit line can hold up to four traces: three for live traces and one for storage traces.
                // The user may define up to three limits for each trace.
                // PXM still only has three traces, so preserve 3 here
                ((IIntParameter) m_limitTrace[traceIndex]).MaxValue = 3;
            }
            // Saved with the mode rather than per trace, unlike the X and Upper arrays, which use
            // IncludeWithModeTrace.
            m_limitTrace.SaveRecallType = PrivateSaveRecallType.IncludeWithMode;
        }

        /// <summary>
        /// Adds a limit X listparameter to the class
        /// LimitControl:X
        /// </summary>
        protected override void AddLimitX(IDataDictionary state)
        {
            // Limit X Listparameter
            m_x = new ListParameterArray();
            ((IParameterArray) m_x).Size = NumberOfLimits;
            // One frequency list per limit line; NumberOfLimits (6 by default) sets how many lines
            // exist.
            m_x.Key = "LimitX";
            m_x.SaveRecallType = PrivateSaveRecallType.IncludeWithModeTrace;
            for (var limitLine = 0; limitLine < NumberOfLimits; limitLine++)
            {
                //need RPG values for X and Y. Include 8 decimal point precision for Frequency.
                var elementType = new TimeFreqParameter {InternalUnit = TimeFrequencyUnit.Hz};
                    //storing frequencies in Hz
                elementType.FormatString = "{0:A15} Hz";

                // Frequencies are kept in Hz internally, so a fixed accuracy of 3 keeps millihertz
                // resolution.
                elementType.FrequencyAccuracy = AccuracyFactory.Fixed(3);
                elementType.FrequencyPrecision = new Precision(15, 3);
                elementType.TimeAccuracy = AccuracyFactory.Relative(6);
                //Required for TimeFreqParameter due to mixing of units in the UI
                ((INumericParameter) elementType).StepProvider = new LogPlotLimitXStepProvider(state, .1);
                ((INumericParameter) elementType).RpgTicksPerRevolution = 24;
                ((INumericParameter) elementType).RpgProvider = new LogPlotLimitXStepProvider(state, .01);

                // Each line gets its own element type instance, so the step providers for each
                // line read current state rather than a shared copy.
                m_x[limitLine].ElementType = elementType;
                // A limit line holds at most 2000 frequency points; the Upper list for the same
                // line should pair with these points one to one.
                m_x[limitLine].MaxLength = 2000;
                // An empty list means the limit line has no points until the user or a remote
                // command fills it.
                m_x[limitLine].DefaultValue = new ListValue(new double[0]);
                m_x[limitLine].Value = m_x[limitLine].DefaultValue;
                m_x[limitLine].DisplayName = "Frequency";
            }
        }

        /// <summary>
        /// Adds a limit Upper listparameter to the class
        /// LimitControl:UPPer
        /// </summary>
        protected override void AddLimitUpper(IDataDictionary state)
        {
            // Limit Upper listparameter
            m_upper = new ListParameterArray();
            // Sized to match the X array so each upper-bound list pairs with the frequency list of
            // the same index.
            m_upper.Size = NumberOfLimits;
            m_upper.Key = "LimitUpper";
            m_upper.SaveRecallType = PrivateSaveRecallType.IncludeWithModeTrace;
            for (var limitLine = 0; limitLine < NumberOfLimits; limitLine++)
            {
                // The knob steps by 1 per scale division and the RPG by 0.1, using the current Y
                // scale per division from the state.
                var elementType = new DoubleParameter();
                ((INumericParameter) elementType).StepProvider = new LogPlotLimitYStepProvider(state, 1);
                ((INumericParameter) elementType).RpgTicksPerRevolution = 24;
                ((INumericParameter) elementType).RpgProvider = new LogPlotLimitYStepProvider(state, .1);
                // NaN marks a new point as having no upper bound; the Y step provider returns NaN
                // unchanged, so stepping never turns it into a number.
                elementType.DefaultValue = double.NaN;
                m_upper[limitLine].ElementType = elementType;
                m_upper[limitLine].DefaultValue = new ListValue(new double[0]);
            }
        }

        /// <summary>
        /// Adds an Immediate Action that calls Instrument.DeleteAllLimits
        /// LimitControl:DELete:ALL
        /// </summary>
        protected override void AddLimitDeleteAllAction()
        {
            // DELete:ALL
            m_deleteAll = new ImmediateAction();
            // Deleting all limits goes through the callbacks object rather than straight to the
            // handler.
            m_deleteAll.CallbackDelegate = new System.Action(_callbacks.DeleteAllLimits);
            DataDictionary.Add("LimitDeleteAll", m_deleteAll);
        }


        /// <summary>
        /// Adds an immediate action that calls _instrument.ApplyLimitYOffset(index)
        /// Immediate action used for APPLY OFFSET (With the lowest index specified)
        /// LimitControl:OFFsetupdated
        /// </summary>
        protected override void AddLimitApplyOffsetAction()
        {
            // One action per limit index; the index of the triggered element picks which line gets
            // the Y offset.
            m_offsetUpdate = HppCclUtil.ImmediateActionArray(_callbacks.ApplyLimitYOffset);
            DataDictionary.Add("LimitApplyOffset", m_offsetUpdate);
        }
        
        /// <summary>
        /// Adds an immediate action that calls _instrument.DeleteLimitLine(index)
        /// Immediate action used for DELETE (With the lowest index specified)
        /// LimitControl:DELete
        /// </summary>
        protected override void AddLimitDeleteAction()
        {
            // Same per-index layout as the offset action, so the suffix selects the line to
            // delete.
            m_deleteLimit =  HppCclUtil.ImmediateActionArray(_callbacks.DeleteLimit);
            DataDictionary.Add("LimitDelete", m_deleteLimit);
        }
    }
}
