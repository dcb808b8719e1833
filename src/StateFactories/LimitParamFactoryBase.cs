using System;
using BriroDor.Application;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MacUtilities;
using Agilent.SAPhysics;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace BriroDor.Measurements.StateFactories
{
    /// <summary>
    /// The base class for creating limit paramaters.
    /// </summary>
    public abstract class LimitParamFactoryBase : StateFactoryBase
    {
        #region Constants
        /// <summary>
        /// The default number of limits for a measurement using this limit implementation
        /// </summary>
        protected const int DefaultNumberOfLimits = 6;
        #endregion Constants

        #region Member Fields

        /// <summary>
        /// The number of limits inside the collection and displayed to the user
        /// </summary>
        protected readonly int NumberOfLimits;

        /// <summary>
        /// Cached reference to the instruments state
        /// </summary>
        protected IDataDictionary m_state;

        /// <summary>
        /// The limit test.
        /// </summary>
        protected IBooleanParameter m_limitTest;

        /// <summary>
        /// The selected limit.
        /// </summary>
        protected IIntParameter m_selectedLimit;

        /// <summary>
        /// Delete all action
        /// </summary>
        protected ImmediateAction m_deleteAll;

        /// <summary>
        /// The limit table displayed in the limit edit screen.
        /// </summary>
        protected IBooleanParameterArray m_limitDisplay;

        /// <summary>
        /// The trace a limit measures.
        /// </summary>
        protected IIntParameterArray m_limitTrace;

        /// <summary>
        /// The Y offset of a limit.
        /// </summary>
        protected IRelativeAmplitudeParameterArray m_yOffset;

        /// <summary>
        /// The upper limit.
        /// </summary>
        protected IListParameterArray m_upper;

        /// <summary>
        /// Delete limit action
        /// </summary>
        protected ImmediateAction m_deleteLimit;

        /// <summary>
        /// Apply limit y axis offset action
        /// </summary>
        protected ImmediateAction m_offsetUpdate;

        /// <summary>
        /// flag tracking whether an AMPCOR license is available
        /// </summary>
        protected bool m_licensed;

        /// <summary>
        /// The X-axis of a limit.
        /// </summary>
        protected IListParameterArray m_x;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LimitParamFactoryBase"/> class.
        /// </summary>
        /// <param name="state">StateMonitor interface</param>
        protected LimitParamFactoryBase(IDataDictionary state, String measNode, Int32 numberOfLimits = DefaultNumberOfLimits)
            : base("LimitParamFactory")
        {
            // Sets the size of every per-limit array made in CreateParameters. It also forms the
            // suffix bound in the SCPI headers, for example LLINe<6> by default.
            NumberOfLimits = numberOfLimits;

            m_state = state;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates all the parameters
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="measNode">The meas node.</param>
        protected virtual void CreateParameters(IDataDictionary state, string measNode)
        {

            // Direct cast: the state must hold a Boolean under "AmpcorLLAllowed", or an exception
            // is thrown. The result decides whether the test and display parameters are enabled.
            m_licensed = (Boolean)state["AmpcorLLAllowed"];

            m_selectedLimit = new IntParameter();
            m_selectedLimit.Key = "SelectedLimit";
            // Limits are numbered from 1, matching the minimum of the trace values below.
            m_selectedLimit.Value = m_selectedLimit.DefaultValue = 1;
            m_selectedLimit.SaveRecallType = SaveDataType.MeasurementSetupCommonState;

            m_limitTest = new BooleanParameter();
            m_limitTest.Key = "LimitTest";
            m_limitTest.Value = m_limitTest.DefaultValue = true;
            m_limitTest.SaveRecallType = SaveDataType.MeasurementSetupCommonState;

            // The message is set even when licensed, so it is ready if Enabled is later turned
            // off.
            m_limitTest.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.UNINSTALLED_FEATURE_DISABLED_ERROR_MESSAGE);
            if (!m_licensed)
            {
                m_limitTest.Enabled = false;
            }

            // The order matters because overrides may rely on the fields set before them. For
            // example, m_limitDisplay and m_limitTrace exist only after the calls above, and the
            // delete actions are added last.
            AddLimitDeleteAllAction();

            m_limitDisplay = new BooleanParameterArray();
            // Size is set before elements are indexed in the loop below.
            m_limitDisplay.Size = NumberOfLimits;
            m_limitDisplay.Key = "LimitDisplay";
            m_limitDisplay.DefaultValue = false;
            if (!m_licensed)
            {
                String message = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.UNINSTALLED_FEATURE_DISABLED_ERROR_MESSAGE);
                for (int i = 0; i < NumberOfLimits; i++)
                {
                    m_limitDisplay[i].Enabled = false;
                    m_limitDisplay[i].DisabledErrorMessage = message;
                }
            }

            AddLimitTrace();

            AddLimitX(state);

            m_yOffset = new RelativeAmplitudeParameterArray();
            m_yOffset.Size = NumberOfLimits;
            m_yOffset.Key = "LimitYOffset";
            // The Y offset has no range limit. Only the step and knob providers shape how it
            // changes.
            m_yOffset.MaximumValue = Double.PositiveInfinity;
            m_yOffset.MinimumValue = Double.NegativeInfinity;
            m_yOffset.DefaultValue = 0.0;

            for (Int32 i = 0; i < NumberOfLimits; i++)
            {
                IRelativeAmplitudeParameter p = this.m_yOffset[i];
                p.DisplayName = "Y Offset";
                p.FormatString = "{0:F2} dB";
                p.Accuracy = AccuracyFactory.Fixed(2);
                // The knob provider is built with a 0.1 factor, so a knob turn moves in finer
                // steps than the plain step provider.
                p.StepProvider = new LimitYOffsetStepProvider(state, i);
                // 24 ticks per turn of the rotary knob, the same value used for the X points.
                p.RpgTicksPerRevolution = 24;
                p.RpgProvider = new LimitYOffsetStepProvider(state, i, 0.1);
            }

            AddLimitUpper(state);

            AddLimitDeleteAction();
            AddLimitApplyOffsetAction();
        }

        /// <summary>
        /// Adds limit delete all, as a separate method so indidual measurements can choose to reimplement it as necessary
        /// </summary>
        protected virtual void AddLimitDeleteAllAction()
        {
            m_deleteAll = new ImmediateAction();
            DataDictionary.Add("LimitDeleteAll", m_deleteAll);
        }

        /// <summary>
        /// Adds limit trace, as a separate method so indidual measurements can choose to reimplement it as necessary
        /// </summary>
        protected virtual void AddLimitTrace()
        {
            m_limitTrace = new IntParameterArray();
            m_limitTrace.Size = NumberOfLimits;
            m_limitTrace.Key = "LimitTrace";

            for (Int32 i = 0; i < NumberOfLimits; i++)
            {
                // Maps limit index to trace: (i+2)/2 floored. So i=0,1 give trace 1, i=2,3 give
                // trace 2 and i=4,5 give trace 3.
                Int32 tr = (Int32)Math.Floor((i + 2) / 2.0);
                m_limitTrace[i].DefaultValue = tr;             // two consecutive limits share each trace
                m_limitTrace[i].Value = tr;
                m_limitTrace[i].MinValue = 1;
                // The trace value is held to 1..6 whatever NumberOfLimits is. With more than 10
                // limits, the defaults calculated above would go past this maximum.
                m_limitTrace[i].MaxValue = 6;
            }

            m_limitTrace.SaveRecallType = SaveDataType.MeasurementSetupCommonState;
        }

        /// <summary>
        /// Adds limit X, as a separate method so indidual measurements can choose to reimplement it as necessary
        /// </summary>
        /// <param name="state"></param>
        protected virtual void AddLimitX(IDataDictionary state)
        {
            m_x = new ListParameterArray();

            m_x.Size = NumberOfLimits;
            m_x.Key = "LimitX";
            // The X points are saved with the measurement state, while the selection, test and
            // trace settings are saved with the common state.
            m_x.SaveRecallType = SaveDataType.MeasurementSetupMeasurementState;
            for (Int32 i = 0; i < NumberOfLimits; i++)
            {
                ITimeFreqParameter tf = new TimeFreqParameter();
                tf.InternalUnit = TimeFrequencyUnit.Hz;                        // always Hz
                // Values are stored in Hz, so the format string adds only the unit text.
                tf.FormatString = "{0:A15} Hz";
                tf.FrequencyAccuracy = AccuracyFactory.Fixed(3);
                tf.FrequencyPrecision = new Precision(15, 3);
                tf.TimeAccuracy = AccuracyFactory.Relative(6);
                tf.StepProvider = new LimitXOffsetStepProvider(state, i);
                tf.RpgTicksPerRevolution = 24;
                tf.RpgProvider = new LimitXOffsetStepProvider(state, i, 0.1);
                IListParameter lp = m_x[i];
                lp.ElementType = tf;
                // Each limit holds at most 2000 frequency points and starts empty.
                lp.MaxLength = 2000;
                lp.DefaultValue = new ListValue(new double[] { });
                lp.Value = lp.DefaultValue;
                lp.DisplayName = "Frequency";
            }
        }

        /// <summary>
        /// Adds limit upper, as a separate method so indidual measurements can choose to reimplement it as necessary
        /// </summary>
        /// <param name="state"></param>
        protected virtual void AddLimitUpper(IDataDictionary state)
        {
            // Only the array is created here. Element types and ranges are left to overrides.
            m_upper = new ListParameterArray();
            m_upper.Size = NumberOfLimits;
            m_upper.Key = "LimitUpper";
            m_upper.SaveRecallType = SaveDataType.MeasurementSetupMeasurementState;
        }

        /// <summary>
        /// Override to add a delegate to the delete action, as a separate method so indidual measurements can choose to reimplement it as necessary
        /// </summary>
        protected virtual void AddLimitDeleteAction()
        {
            // Made as an array action from the HppCclUtil helper with no delegate attached. An
            // override supplies the behaviour.
            m_deleteLimit = HppCclUtil.ImmediateActionArray(null);
            DataDictionary.Add("LimitDelete", m_deleteLimit);
        }

        /// <summary>
        /// Override to add a delegate to the offset apply action, as a separate method so indidual measurements can choose to reimplement it as necessary
        /// </summary>
        protected virtual void AddLimitApplyOffsetAction()
        {
            m_offsetUpdate = HppCclUtil.ImmediateActionArray(null);
            DataDictionary.Add("LimitApplyOffset", m_offsetUpdate);
        }

        /// <summary>
        /// Connects the scpi nodes to states
        /// </summary>
        /// <param name="measNode">Optional meas node like C1,R1,etc the limits belong to</param>
        protected virtual void ConnectScpi(string measNode)
        {
            // Adds the separator only when a node is given. A null node formats as empty in the
            // headers, so they read ":CALCulate:LLINe<n>".
            if (measNode != null)
                measNode += ":";
            string scpiMeasHeader = this.GetScpiHeader(measNode);
            string scpiStdHeader = this.GetScpiStdHeader(measNode);
            // Test and delete-all use an empty suffix bracket instead of one bounded by
            // NumberOfLimits. They act on the whole set, not on one limit.
            this.SetScpiCommand(m_limitTest, ":CALCulate:" + measNode + "LLINe<>:TEST", true);

            // The display array is reached by three paths: the LLINe DISPlay and STATe commands
            // and the standard LIMit STATe command.
            this.SetScpiCommand(m_limitDisplay, scpiMeasHeader + ":DISPlay", true);
            this.SetScpiCommand(m_limitDisplay, scpiMeasHeader + ":STATe", true);
            this.SetScpiCommand(m_limitDisplay, scpiStdHeader + ":STATe", true);
            this.SetScpiCommand(m_limitTrace, scpiMeasHeader + ":TRACe", true);
            this.SetScpiCommand(m_deleteAll, ":CALCulate:" + measNode + "LLINe<>:ALL:DELete");

            this.SetScpiCommand(m_deleteLimit, scpiMeasHeader + ":DELete");
            // The standard LIMit CLEar command maps to the same delete action as the LLINe DELete
            // command.
            this.SetScpiCommand(m_deleteLimit, scpiStdHeader + ":CLEar");
            this.SetScpiCommand(m_offsetUpdate, scpiMeasHeader + ":OFFSet:UPDate");
            this.SetScpiCommand(m_yOffset, scpiMeasHeader + ":OFFSet:Y", true);
            // The X points are registered only under the standard LIMit CONTrol[:DATA] path.
            this.SetScpiCommand(m_x, scpiStdHeader + ":CONTrol[:DATA]", false);
        }
        #endregion

        #region private Methods

        /// <summary>
        /// return header for standard limit lines measurement noun
        /// </summary>
        /// <param name="measNode"></param>
        /// <returns></returns>
        protected string GetScpiStdHeader(string measNode)
        {

            // The value in the angle brackets is NumberOfLimits. For example, with the default of
            // 6 and node "C1:" this gives ":CALCulate:C1:LIMit<6>".
            return string.Format(":CALCulate:{0}LIMit<{1}>", measNode, (Int32)NumberOfLimits);
        }

        /// <summary>
        /// return header for measurement limit lines measurement noun
        /// </summary>
        /// <param name="measNode"></param>
        /// <returns></returns>
        protected string GetScpiHeader(string measNode)
        {

            return string.Format(":CALCulate:{0}LLINe<{1}>", measNode, (Int32)NumberOfLimits);
        }
        #endregion

    }
}
