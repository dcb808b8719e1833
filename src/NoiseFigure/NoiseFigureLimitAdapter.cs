/*
 * Keeps the limit objects of a NoiseFigureLimitHandler in step with the limit parameters in the
 * data dictionary, and turns measurement results into the limit-fail flag. ConnectEvents must be
 * called once to hook the parameter, result and recall events. Each parameter handler maps the
 * sender back to its limit index and updates that limit. On every ResultsChanged, the displayed
 * limits are re-evaluated under the shared state lock, and the combined result is written to the
 * "Calculate Climits Fail" parameter; this is skipped while the parent application recalls a
 * state.
 */
using System;
using System.Diagnostics;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Ccl = Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NoiseFigureLimitAdapter
    {
        private readonly IDataDictionary m_Data;
        private readonly object m_stateLock;
        private readonly NoiseFigureLimitHandler m_LimitHandler;
        /// <summary>
        /// Read once from the handler; events are hooked for exactly this many limits.
        /// </summary>
        private readonly int m_NumLimits;

        private IBooleanParameter m_CalcClimitsFail;
        private IApplication m_ParentApp;
        private NoiseFigureMeasurement m_Measurement;
        /// <summary>
        /// True between StateRecalling and StateRecalled.
        /// </summary>
        private bool m_Recalling = false;


        public NoiseFigureLimitAdapter(IDataDictionary state, NoiseFigureMeasurement meas, IApplication parentApp, object stateLock)
        {
            m_Data = state;
            m_stateLock = stateLock;
            m_LimitHandler = meas.LimitHandler;
            m_NumLimits = m_LimitHandler.Length;
            this.m_ParentApp = parentApp;

            this.m_Measurement = meas;
        }

        public void ConnectEvents()
        {
            ((IDataObject)m_Data.SafeGet<IBooleanParameter>("LimitTest")).ValueChanged += TestLimitsValueChanged;

            // Each parameter array is indexed by limit number, so element i of every array drives
            // handler limit i.
            for (int i = 0; i < m_NumLimits; i++)
            {
                ((IDataObject)m_Data.SafeGet<IBooleanParameterArray>("LimitDisplay")[i]).ValueChanged += DisplayValueChanged;
                ((IDataObject)m_Data.SafeGet<IListParameterArray>("LimitLower")[i]).ValueChanged += LowerValueChanged;
                ((IDataObject)m_Data.SafeGet<IIntParameterArray>("LimitTrace")[i]).ValueChanged += TraceValueChanged;
                ((IDataObject)m_Data.SafeGet<IEnumParameterArray>("LimitType")[i]).ValueChanged += TypeValueChanged;
                ((IDataObject)m_Data.SafeGet<IListParameterArray>("LimitUpper")[i]).ValueChanged += UpperValueChanged;
                ((IDataObject)m_Data.SafeGet<IListParameterArray>("LimitX")[i]).ValueChanged += XValueChanged;

                // Run once per limit at hookup so the Upper flag and the limit trace match
                // the stored type before any change event fires.
                LimitUpperLower limitType = (LimitUpperLower)((IDataObject)m_Data.SafeGet<IEnumParameterArray>("LimitType")[i]).Value;
                m_LimitHandler[i].Upper = limitType == LimitUpperLower.Upper;
                UpdateLimitTrace(i, m_LimitHandler[i].Upper);
            }

            // Hooked after the per-limit setup, so the first results update sees limits whose XY
            // is already built.
            m_Measurement.ResultsChanged += UpdateDataResults;
            m_ParentApp.StateRecalling += OnRecalling;
            m_ParentApp.StateRecalled += OnRecall;
        }

        private void OnRecalling(object sender, EventArgs e)
        {
            m_Recalling = true;
        }

        private void OnRecall(object sender, EventArgs e)
        {
            m_Recalling = false;
        }

        private void UpdateDataResults(object sender, EventArgs e)
        {
            // Results arriving during a recall are ignored, and nothing re-runs the check when the
            // recall ends, so the flag updates on the next results event.
            if (m_Recalling)
                return;
            
            try
            {
                // The lock object comes from the caller, so evaluation does not overlap other
                // holders of that same lock.
                lock (m_stateLock)
                {
                    m_LimitHandler.Execute();
                    m_CalcClimitsFail = m_Data.SafeGet<IBooleanParameter>("Calculate Climits Fail");

                    // CLimit gives 0 when testing is off or no limit is displayed, 1 when all
                    // displayed limits pass, and 2 when any fails; only 2 sets the fail flag.
                    int val = m_LimitHandler.CLimit();

                    bool result = (val > 1);

                    m_CalcClimitsFail.Value = result;

                }
            }
            catch (Exception ex)
            {
                // The message goes to the diagnostics trace, and the exception is rethrown
                // unchanged to whatever raised ResultsChanged.
                Trace.WriteLineIf(true, "Exception caught: " + ex.Message, "Limit Result Update");
                throw;
            }
        }

        /// <summary>
        /// Rebuilds a limit's XY curve, taking X from LimitX and Y from the upper or lower list.
        /// The list is chosen by the limit's current Upper flag, not by the argument, which only
        /// sets the XYList constructor value. If the two lists differ in length, the old XY is
        /// kept. Example: X {1, 2} and Y {3, 4} give points (1, 3) and (2, 4).
        /// </summary>
        private void UpdateLimitTrace(int index, bool upper)
        {
            var xListParam = m_Data.SafeGet<IListParameterArray>("LimitX") as IListParameterArray;
            var xListVariable = xListParam[index].Value as Ccl.ListValue;
            var limitX = xListVariable.ToArray() as double[];

            var bound = m_LimitHandler[index].Upper ?
                   m_Data.SafeGet<IListParameterArray>("LimitUpper")[index].Value.ToArray() as double[] :
                   m_Data.SafeGet<IListParameterArray>("LimitLower")[index].Value.ToArray() as double[];

            if (limitX.Length != bound.Length)
                return;

            XYList xy = new XYList(upper ? 1000 : -1000);
            for (int i = 0; i < limitX.Length; i++)
            {
                xy.Add(new XYPair(limitX[i], bound[i]));
            }
            m_LimitHandler[index].XY = xy;
        }

        private void DisplayValueChanged(object sender, EventArgs e)
        {
            var displayParamArray = m_Data.SafeGet<IBooleanParameterArray>("LimitDisplay");
            // FindIndex maps the raising element back to its limit number.
            int index = displayParamArray.FindIndex(sender);
            m_LimitHandler[index].On = displayParamArray[index].Value;
        }

        private void LowerValueChanged(object sender, EventArgs e)
        {
            var lowerParam = m_Data.SafeGet<IListParameterArray>("LimitLower");
            int i = lowerParam.FindIndex(sender);
            UpdateLimitTrace(i, false);
        }

        private void TestLimitsValueChanged(object sender, EventArgs e)
        {
            m_LimitHandler.TestLimits = m_Data.SafeGet<IBooleanParameter>("LimitTest").Value;
        }

        private void TraceValueChanged(object sender, EventArgs e)
        {
            var traceParam = m_Data.SafeGet<IIntParameterArray>("LimitTrace");
            int index = traceParam.FindIndex(sender);
            // The parameter value is stored minus one, so a LimitTrace of 1 selects result trace
            // 0.
            m_LimitHandler.SetTraceNum(index, traceParam[index].Value - 1);
        }

        private void TypeValueChanged(object sender, EventArgs e)
        {
            var typeParamArray = m_Data.SafeGet<IEnumParameterArray>("LimitType");
            var upperParam = m_Data.SafeGet<IListParameterArray>("LimitUpper");
            var lowerParam = m_Data.SafeGet<IListParameterArray>("LimitLower");
            int index = typeParamArray.FindIndex(sender);
            // On a type switch, the points of the side being left are copied into the side being
            // entered, so the line keeps its values after the switch.
            LimitUpperLower limitType = (LimitUpperLower)((IDataObject)typeParamArray[index]).Value;
            if (limitType == LimitUpperLower.Upper)
            {
                var lower = lowerParam[index].Value.ToArray() as double[];
                upperParam[index].Value = new Ccl.ListValue(lower);
            }
            else
            {
                var upper = upperParam[index].Value.ToArray() as double[];
                lowerParam[index].Value = new Ccl.ListValue(upper);
            }
            // This flag decides which list later UpdateLimitTrace calls read, and how
            // BuildLimitTrace and BuildExtrema group this limit.
            m_LimitHandler[index].Upper = limitType == LimitUpperLower.Upper;
        }

        private void UpperValueChanged(object sender, EventArgs e)
        {
            var upperParam = m_Data.SafeGet<IListParameterArray>("LimitUpper");
            int index = upperParam.FindIndex(sender);
            UpdateLimitTrace(index, true);
        }

        private void XValueChanged(object sender, EventArgs e)
        {
            var xParam = m_Data.SafeGet<IListParameterArray>("LimitX");
            int index = xParam.FindIndex(sender);
            // The new X points are paired with the list that matches the stored type.
            LimitUpperLower limitType = (LimitUpperLower)((IDataObject)m_Data.SafeGet<IEnumParameterArray>("LimitType")[index]).Value;
            bool upper = limitType == LimitUpperLower.Upper;
            UpdateLimitTrace(index, upper);
        }


    }
}
