using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Visuals;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Connect the Engine's Limits Handling code with the measurement's data dictionary
    /// </summary>
    public class LimitAdapter
    {
        /// <summary>
        /// Dictionary that holds every limit setting this adapter watches; handlers read current
        /// values back from it rather than from event arguments.
        /// </summary>
        private IDataDictionary m_state;
        /// <summary>
        /// Taken before the engine lock wherever both are held, matching the order used in the
        /// recall, save and result handlers.
        /// </summary>
        private object m_stateLock; // Local reference to GPSAMeasurement's state lock
        private Keysight.SA.Data.IBooleanParameter m_calcClimitsFail;
        private readonly GpsaEngine m_engine;
        private readonly LimitHandler m_limitHandler;
        private readonly Keysight.SA.Data.IEnumParameter _limitXUnits;        
        /// <summary>
        /// Fixed at construction from the handler's length; the constructor subscribes only this
        /// many limits.
        /// </summary>
        private readonly int m_numLimits;
        private readonly Keysight.SA.Data.IEnumParameterArray _limitControlInterpolate;
        private readonly Keysight.SA.Data.IListParameterArray m_x;
        private readonly BriroDor.Application.IApplication m_parentApp;
        /// <summary>
        /// Set while a state recall is in progress so result updates do not write the fail flag
        /// into half-loaded state.
        /// </summary>
        private bool m_recalling = false;

        #region constructors

        /// <summary>
        /// Subscribes to every per-limit setting so later edits reach the engine's limit objects,
        /// then builds traces for limits that already have X data.
        /// </summary>
        public LimitAdapter(GpsaEngine engine, IDataDictionary state, BriroDor.Application.IApplication parentApp, object stateLock)
        {
            m_state = state;
            m_stateLock = stateLock;
            m_engine = engine;
            m_limitHandler = engine.LimitHandler;
            m_numLimits = m_limitHandler.Length;
            m_parentApp = parentApp;

            m_state.SafeGet<Keysight.SA.Data.IBooleanParameter>("LimitTest").ValueChanged += TestLimits_ValueChanged;

            m_state.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("YRefValue").ValueChanged += new EventHandler(RefLevel_ValueChanged);

            _limitXUnits = state["LimitXUnits"] as Keysight.SA.Data.IEnumParameter;
            _limitXUnits.ValueChanged += LimitXUnits_ValueChanged;            

            _limitControlInterpolate = m_state["LimitControlInterpolate"] as Keysight.SA.Data.IEnumParameterArray;

            // Iterate through each of the limits
            for (int i = 0; i < m_numLimits; i++)
            {
                // The same array is fetched on every pass; only its element i is used below.
                m_x = m_state.SafeGet<Keysight.SA.Data.IListParameterArray>("LimitX");

                m_state.SafeGet<Keysight.SA.Data.IEnumParameterArray>("LimitAmplitudeInterpolate")
                        [i].ValueChanged += AmplitudeInterpolate_ValueChanged;

                _limitControlInterpolate[i].ValueChanged += ControlInterpolate_ValueChanged;

                m_state.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("LimitDisplay")
                        [i].ValueChanged += Display_ValueChanged;

                m_state.SafeGet<Keysight.SA.Data.IListParameterArray>("LimitLower")
                        [i].ValueChanged += Lower_ValueChanged;

                m_state.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("LimitMarginState")
                        [i].ValueChanged += MarginState_ValueChanged;

                m_state.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameterArray>("LimitMarginVal")
                        [i].ValueChanged += MarginVal_ValueChanged;

                m_state.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("LimitRelToCF")
                        [i].ValueChanged += RelToCF_ValueChanged;
                m_state.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("LimitRelToRL")
                        [i].ValueChanged += RelToRL_ValueChanged;

                m_state.SafeGet<Keysight.SA.Data.IIntParameterArray>("LimitTrace")
                        [i].ValueChanged += Trace_ValueChanged;

                m_state.SafeGet<Keysight.SA.Data.IEnumParameterArray>("LimitType")
                        [i].ValueChanged += Type_ValueChanged;

                m_state.SafeGet<Keysight.SA.Data.IListParameterArray>("LimitUpper")
                        [i].ValueChanged += Upper_ValueChanged;

                m_x[i].ValueChanged += X_ValueChanged;

                m_state.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("LimitXOffset")
                        [i].ValueChanged += XOffset_ValueChanged;

                m_state.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("LimitYOffset")
                        [i].ValueChanged += YOffset_ValueChanged;

                // Only the compatibility application rebuilds traces when thresholds change,
                // because its traces are clipped at the threshold.
                if (m_parentApp.Name == "SCPI Language Compatibility")  // Due to compatibility reasons, in SL mode change limit data when Threshold vals change
                {
                    m_state.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("LimitThreshold")
                          [i].ValueChanged += LimitThreshold_ValueChanged;
                    m_state.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("LimitThresholdState")
                           [i].ValueChanged += LimitThresholdState_ValueChanged;
                }

                // Initialize limit tables
                if (m_x[i].Value != null && m_x[i].Value.Length > 0)
                {
                    UpdateLimitTrace(i);
                }
            }

            // Add handler to recompute pass/fail status after data is updated.
            m_engine.ResultsChanged += UpdateDataResults;

            // Add handler for events that affect or correspond to state changes
            m_parentApp.StateRecalling += OnRecalling;
            // Recall clears the recalling flag; recalling and recalled must both be subscribed or
            // result updates stay suppressed.
            m_parentApp.StateRecalled += OnRecall;
            m_parentApp.StateSaving += OnSave;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Raises the flag first, then takes and releases the state lock so any in-flight holder of
        /// the lock finishes before recall proceeds.
        /// </summary>
        void OnRecalling(object sender, EventArgs e)
        {
            m_recalling = true;
            lock (m_stateLock)
            {

            }
        }

        /// <summary>
        /// After recall only the engine is told limit data changed; state is not written back
        /// because it was just loaded.
        /// </summary>
        void OnRecall(object sender, EventArgs e)
        {
            lock (m_stateLock)
            {
                lock (m_engine)
                {
                    /*  Don't set state, because state just got loaded from a file
                        DO recompute all those things that are dependant upon non-state inputs
                        DO not trigger data restart or anything that would restart measurement
                        DON'T restart or reset averaging/measurement/count stuff */
                }
                m_engine.DataChanged(GpsaEngine.Data.LimitMC);                
            }
            // Cleared only after the engine notification so the update it triggers is not
            // suppressed.
            m_recalling = false;
        }

        void OnSave(object sender, EventArgs e)
        {
            lock (m_stateLock)
            {
                lock (m_engine)
                {
                    // Do Nothing
                }
            }
        }

        /// <summary>
        /// Runs on engine result changes; cast below assumes the engine always passes
        /// DataChangeEventArgs.
        /// </summary>
        void UpdateDataResults(object sender, EventArgs e)
        {
            if (m_recalling)
            {
                return;
            }
            GpsaEngine.DataChangeEventArgs dcEvent = (GpsaEngine.DataChangeEventArgs)e;
            // Data kinds ordered after LimitMC do not affect the limit result, so they are
            // ignored.
            if (dcEvent.ChangedData > GpsaEngine.Data.LimitMC)
            {
                return;
            }
            try
            {                
                m_calcClimitsFail = this.m_state.SafeGet<Keysight.SA.Data.IBooleanParameter>("Calculate Climits Fail");                
                if (null != m_calcClimitsFail)
                {
                    // Only a mask above 1 counts as failing; a value of 0 or 1 leaves the flag
                    // false.
                    int LimitFailMask = m_limitHandler.CLimit(false);
                    bool bFail = LimitFailMask > 1;
                    // The flag is written only when it differs, avoiding a ValueChanged event and
                    // lock contention on every update.
                    if (m_calcClimitsFail.Value != bFail)
                    {
                        lock (m_stateLock)
                        {
                            lock (m_engine)
                            {
                                m_calcClimitsFail.Value = bFail;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(true, "Exception caught: " + ex.Message, "Limit Result Update");
                // Logged and rethrown so the engine still sees the failure.
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the trace of one limit from its X table and either the upper or lower Y table,
        /// depending on its type.
        /// </summary>
        private void UpdateLimitTrace(int index)
        {
            var appName = m_parentApp.Name;
            bool upperlimit = ((LimitUpperLower)m_state.SafeGet<Keysight.SA.Data.IEnumParameterArray>("LimitType")[index].Value == LimitUpperLower.Upper);
            m_limitHandler[index].Upper = upperlimit;

            double[] x = (double[])m_state.SafeGet<Keysight.SA.Data.IListParameterArray>("LimitX")[index].Value.ToArray();
            double[] y = m_limitHandler[index].Upper
                            ? (double[])m_state.SafeGet<Keysight.SA.Data.IListParameterArray>("LimitUpper")[index].Value.ToArray()
                            : (double[])m_state.SafeGet<Keysight.SA.Data.IListParameterArray>("LimitLower")[index].Value.ToArray();

            // Tables of unequal length are truncated to the shorter; for 10 X and 8 Y values only
            // 8 points are used.
            int length = Math.Min(x.Length, y.Length);

            if (appName == "SCPI Language Compatibility")
            {
                // If we are in SL mode, we need Ref Level to RL and Limit's mode relative to reference level. We have to fake ref level to feed to Limit object
                bool relToRL = m_limitHandler[index].RelToRL;
                // Clipping needs at least one segment; a single point is passed through unchanged.
                if (relToRL && length > 1) // N=1 means no need to worry about intersection small than 2 data point
                {
                    // find the ref level
                    Keysight.SA.Data.IAmplitudeParameter YRef;
                    double refLevel; double valDBToRef; double flatReference; double deltaDist;
                    YRef = m_state.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("YRefValue");
                    refLevel = YRef.Value;

                    //find the line dist and calculate the effect
                    valDBToRef = m_state.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("LimitThreshold")[index].Value - refLevel;
                    // for SCPI Compat, there is no RefLevelOffset, this is hardcoded to 0
                    flatReference = 0;

                    // changing the phy val relative to the ref level
                    deltaDist = valDBToRef + flatReference;

                    //looking for the intersecting points and add them to the list
                    int total = 0; //to track the length change 
                    //this Collection (lists and array not fixed dimension)
                    List<double> xList = new List<double>();
                    List<double> yList = new List<double>();
                    for (int i = 0; i < length - 1; ++i)
                    {
                        xList.Add(x[i]);
                        // Every point is raised to at least the threshold, flattening the trace
                        // below it.
                        yList.Add(Math.Max(deltaDist, y[i]));

                        // if this is within the deltaDist range, add the intersecting point within the list
                        if (((y[i] < deltaDist) && (deltaDist < y[i + 1]))
                            || ((y[i] > deltaDist) && (deltaDist > y[i + 1])))
                        {
                            ++total;
                            // Linear interpolation: for points (100,-40) and (200,-20) with
                            // threshold -30 the new point is x = 150.
                            xList.Add((deltaDist - y[i]) * (x[i + 1] - x[i]) / (y[i + 1] - y[i]) + x[i]); //interp, x' = (yc-y1)*(x1-x2)/(y1-y2)+x1 //project line onto the x axis for freq
                            yList.Add(deltaDist);
                        }
                    }
                    xList.Add(x[length - 1]);
                    yList.Add(Math.Max(deltaDist, y[length - 1]));

                    // Each crossing added one point, so the used length grows by the crossing
                    // count.
                    length = length + total; // update the length of total count

                    // x and y are init at start as types of array, need to recast type to list again before saving
                    x = xList.ToArray();
                    y = yList.ToArray();
                }
            }

            // The constructor value is ±1000 by limit type, marking the list as an upper or lower
            // limit.
            XYList xyList = new XYList((double)(upperlimit ? 1000 : -1000));
            for (int i = 0; i < length; i++)
            {
                xyList.Add(new XYPair(x[i], y[i]));            }
            m_limitHandler[index].XY = xyList;
        }

        /// <summary>
        /// Run the pass fail test on key specified on key press. PF label needs to be updated in older instruments.
        /// </summary>
        /// <param name="limitNum">limit number 1 to 6</param>
        private void UpdatePassFail(int limitNum)
        {
            //calculate Pass/Fail status of LIMIT
            int LimitFailMask = m_limitHandler.CLimit(false);
            // Same rule as the result update: fail only when the mask exceeds 1; here the value is
            // set without locks or change check.
            m_state.SafeGet<Keysight.SA.Data.IBooleanParameter>("Calculate Climits Fail").Value = (LimitFailMask > 1);
        }

        #endregion

        #region Data Dictionary Event Handlers

        /// <summary>
        /// Switches interpolation between lin and log
        /// </summary>
        private void AmplitudeInterpolate_ValueChanged(object sender, EventArgs e)
        {
            Keysight.SA.Data.IEnumParameterArray limitAmplInt = m_state.SafeGet<Keysight.SA.Data.IEnumParameterArray>("LimitAmplitudeInterpolate");
            // FindIndex maps the changed element back to its limit number.
            int limitNum = limitAmplInt.FindIndex(sender);
            m_limitHandler[limitNum].LogAmpl = (EnumLogLin)limitAmplInt[limitNum].Value == EnumLogLin.LogInterp;
        }

        private void LimitXUnits_ValueChanged(object sender, EventArgs e)
        {
            bool TimeDomain = (EnumFreqTime)_limitXUnits.Value == EnumFreqTime.TIME;

            // Applies the unit to six limits regardless of the handler length read in the
            // constructor.
            for (int i = 0; i < 6; ++i)
            {
                m_limitHandler[i].TimeDomain = TimeDomain;
            }
        }

        /// <summary>
        /// Switches linear interpolation to log interpolation
        /// </summary>
        private void ControlInterpolate_ValueChanged(object sender, EventArgs e)
        {
            int index = _limitControlInterpolate.FindIndex(sender);

            m_limitHandler[index].LogFreq = (EnumLogLin)_limitControlInterpolate[index].Value == EnumLogLin.LogInterp;
        }

        /// <summary>
        /// Update state on Limit display_value_changed
        /// </summary>
        private void Display_ValueChanged(object sender, EventArgs e)
        {
            Keysight.SA.Data.IBooleanParameterArray limitDisplay = m_state.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("LimitDisplay");
            int limitNum = limitDisplay.FindIndex(sender);

            m_limitHandler[limitNum].On = limitDisplay[limitNum].Value;
        }

        /// <summary>
        /// Given the sender object, figure out which limit was changed and
        /// then update the lower limit flag (-1000,0) and limit array
        /// </summary>
        private void Lower_ValueChanged(object sender, EventArgs e)
        {
            int limitNum = m_state.SafeGet<Keysight.SA.Data.IListParameterArray>("LimitLower").FindIndex(sender);

            UpdateLimitTrace(limitNum);
        }

        /// <summary>
        /// Toggle margin test on and off
        /// </summary>
        private void MarginState_ValueChanged(object sender, EventArgs e)
        {
            Keysight.SA.Data.IBooleanParameterArray limitMarginState = m_state.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("LimitMarginState");
            Keysight.SA.Data.IRelativeAmplitudeParameterArray limitMarginVal = m_state.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameterArray>("LimitMarginVal");
            int limitNum = limitMarginState.FindIndex(sender);

            // Margin is stored as a magnitude, so a negative entry acts like a positive one;
            // turning margin off sets it to zero.
            m_limitHandler[limitNum].Margin = limitMarginState[limitNum].Value ? Math.Abs(limitMarginVal[limitNum].Value) : 0.0f;
        }

        /// <summary>
        /// Update the margin value based on the new margin
        /// </summary>
        private void MarginVal_ValueChanged(object sender, EventArgs e)
        {
            Keysight.SA.Data.IBooleanParameterArray limitMarginState = m_state.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("LimitMarginState");
            Keysight.SA.Data.IRelativeAmplitudeParameterArray limitMarginVal = m_state.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameterArray>("LimitMarginVal");
            int limitNum = limitMarginVal.FindIndex(sender);

            // Recomputed from both settings so value and state handlers give the same result.
            m_limitHandler[limitNum].Margin = limitMarginState[limitNum].Value ? Math.Abs(limitMarginVal[limitNum].Value) : 0.0f;
        }

        private void RelToCF_ValueChanged(object sender, EventArgs e)
        {
            Keysight.SA.Data.IBooleanParameterArray limitRelToCF = m_state.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("LimitRelToCF");
            int limitNum = limitRelToCF.FindIndex(sender);

            m_limitHandler[limitNum].RelToCF = limitRelToCF[limitNum].Value;
        }

        private void RelToRL_ValueChanged(object sender, EventArgs e)
        {            
            Keysight.SA.Data.IBooleanParameterArray limitRelToRL = m_state.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("LimitRelToRL");
            int limitNum = limitRelToRL.FindIndex(sender);

            m_limitHandler[limitNum].RelToRL = limitRelToRL[limitNum].Value;

            if (m_parentApp.Name == "SCPI Language Compatibility")
            {
                // In the compatibility application the clipped trace depends on this flag, so it
                // is rebuilt.
                UpdateLimitTrace(limitNum);  //due to the limit liadator's limitation, more change limit here
            }
        }

        /// <summary>
        /// Update state on RefLevel_ValueChanged
        /// </summary>
        private void RefLevel_ValueChanged(object sender, EventArgs e)
        {
            double val = ((Keysight.SA.Data.IAmplitudeParameter)sender).Value;

            for (int i = 0; i < 6; ++i)
            {
                // Every one of six limits receives the same reference level.
                m_limitHandler[i].RL = val;
            }
        }
        
        /// <summary>
        /// Update state on TestLimits_ValueChanged
        /// </summary>
        private void TestLimits_ValueChanged(object sender, EventArgs e)
        {
            this.m_limitHandler.TestLimits = m_state.SafeGet<Keysight.SA.Data.IBooleanParameter>("LimitTest").Value;
        }

        /// <summary>
        /// Update trace ids on Trace_ValueChanged
        /// </summary>
        private void Trace_ValueChanged(object sender, EventArgs e)
        {
            Keysight.SA.Data.IIntParameterArray limitTrace = m_state.SafeGet<Keysight.SA.Data.IIntParameterArray>("LimitTrace");
            int limitNum = limitTrace.FindIndex(sender);

            // Setting is one based while the handler takes a zero based trace number; trace 1
            // becomes 0.
            m_limitHandler.SetTraceNum(limitNum, limitTrace[limitNum].Value - 1);
        }

        /// <summary>
        /// Given the sender object, figure out which limit was changed and
        /// then update the lower limit flag (-1000,0) and limit array
        /// </summary>
        private void Type_ValueChanged(object sender, EventArgs e)
        {
            Keysight.SA.Data.IEnumParameterArray limitType = m_state.SafeGet<Keysight.SA.Data.IEnumParameterArray>("LimitType");
            int limitNum = limitType.FindIndex(sender);

            UpdateLimitTrace(limitNum);
        }

        /// <summary>
        /// Given the sender object, figure out which limit was changed and
        /// then update the lower limit flag (-1000,0) and limit array
        /// </summary>
        private void Upper_ValueChanged(object sender, EventArgs e)
        {
            int limitNum = m_state.SafeGet<Keysight.SA.Data.IListParameterArray>("LimitUpper").FindIndex(sender);

            UpdateLimitTrace(limitNum);
        }

        /// <summary>
        /// Given the sender object, figure out which limit was changed and
        /// then update the lower limit flag (-1000,0) and limit array
        /// </summary>
        private void X_ValueChanged(object sender, EventArgs e)
        {
            int limitNum = m_state.SafeGet<Keysight.SA.Data.IListParameterArray>("LimitX").FindIndex(sender);

            UpdateLimitTrace(limitNum);
        }

        /// <summary>
        /// Update state on XOffset_ValueChanged
        /// </summary>
        private void XOffset_ValueChanged(object sender, EventArgs e)
        {
            Keysight.SA.Data.IDoubleParameterArray limitXOffset = m_state.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("LimitXOffset");
            int limitNum = limitXOffset.FindIndex(sender);

            //second see which limit number to update
            m_limitHandler[limitNum].XOffset = (double)limitXOffset[limitNum].Value;

        }

        /// <summary>
        /// Update state on YOffset_ValueChanged
        /// </summary>
        private void YOffset_ValueChanged(object sender, EventArgs e)
        {
            Keysight.SA.Data.IDoubleParameterArray limitYOffset = m_state.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("LimitYOffset");
            int limitNum = limitYOffset.FindIndex(sender);

            //second see which limit number to update
            m_limitHandler[limitNum].YOffset = (double)limitYOffset[limitNum].Value;

        }

        #endregion //data dictionary event handlers

        // Ad hoc handlers for SCPI Limit Line Dispay Logic

        private void LimitThreshold_ValueChanged(object sender, EventArgs e)
        {
            // Registered only in the compatibility application; a new threshold changes the
            // clipped points.
            Keysight.SA.Data.IAmplitudeParameterArray limitThreshold = m_state.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("LimitThreshold");
            int limitNum = limitThreshold.FindIndex(sender);

            UpdateLimitTrace(limitNum);
        }

        private void LimitThresholdState_ValueChanged(object sender, EventArgs e)
        {
            Keysight.SA.Data.IBooleanParameterArray limitThresholdState = m_state.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("LimitThresholdState");
            // Rebuild happens whichever way the state changes.
            int limitNum = limitThresholdState.FindIndex(sender);

            UpdateLimitTrace(limitNum);
        }
    }
}
