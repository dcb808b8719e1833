/*
 * Holds three LogPlotLimit objects and keeps them in step with the limit parameters in the data
 * dictionary: their X/upper point lists, the result trace each limit follows, its display flags
 * and its point count. Initialize must run before SubscribeEvents, because it fetches the
 * parameter arrays the subscriptions use and fills _logPlotLimit, which every other method
 * indexes. Each change handler finds the changed element by FindIndex on the sender, updates the
 * matching limit, and then calls CheckPassFail. Start or stop offset changes instead rebuild every
 * limit and stamp the display time. CheckPassFail and CLimit then reduce the per-limit results to
 * one fail flag and one code.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.PhaseNoiseUtils;
using BriroDor.Types;

namespace BriroDor.Measurements.LogPlot
{
    public class LogPlotLimitsHandler : ILogPlotLimitsHandler
    {
        // Instances
        private LogPlotMeasurement _measurement;
        private IDataDictionary _dataDictionary;
        /// <summary>
        /// Each XYList built in UpdateLimitInformations is created with this value.
        /// </summary>
        private const Double INITIAL_LIMIT_UPPER = Double.PositiveInfinity;
        private const int MAX_LIMIT_TRACE_COUNT = 3;
        /// <summary>
        /// The result trace count bounds InitializeResultTraceDisplayState. The "LimitTrace"
        /// parameter holds 1-based trace numbers, which become 0-based indexes with minus one.
        /// </summary>
        private const int MAX_RESULT_TRACE_COUNT = 3;

        // Parameters and parameter arrays
        private IDoubleParameterArray _limitYOffset;
        private IListParameterArray _limitUpper;
        private IListParameterArray _limitX;
        private IBooleanParameterArray _limitTraceDisplayOn;
        private IIntParameterArray _resultTraceNumber;
        private IEnumParameterArray _resultTraceType;
        /// <summary>
        /// This is fetched only when option BFP is licensed. It stays null otherwise, and the null
        /// check is the licence test everywhere else in this class.
        /// </summary>
        private IIntParameter _tracePointsUI;

        // logPlotLimit handling the properties of each limit
        private LogPlotLimit[] _logPlotLimit;

        //--------------------------------------------------------------------------------
        //
        public LogPlotLimitsHandler(LogPlotMeasurement measurement)
        {
            _measurement = measurement;
            _dataDictionary = measurement.DataDictionary;

            // The array is allocated here, but its entries stay null until Initialize, so handlers
            // and BuildExtrema must not run before then.
            _logPlotLimit = new LogPlotLimit[MAX_LIMIT_TRACE_COUNT];
        }

        //--------------------------------------------------------------------------------
        //
        public void Initialize()
        {
            _limitYOffset = _dataDictionary.SafeGet<IDoubleParameterArray>("LimitYOffset");
            _limitUpper = _dataDictionary.SafeGet<IListParameterArray>("LimitUpper");
            _limitX = _dataDictionary.SafeGet<IListParameterArray>("LimitX");
            _limitTraceDisplayOn = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay");
            _resultTraceNumber = _dataDictionary.SafeGet<IIntParameterArray>("LimitTrace");
            _resultTraceType = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.TraceType);

            if (PhaseNoiseLicenseUtils.IsOptionBFPLicensed)
            {
                _tracePointsUI = _dataDictionary.SafeGet<IIntParameter>(NameStrings.TracePointsUI);
            }

            // Fill _logPlotLimit
            for (int i = 0; i < MAX_LIMIT_TRACE_COUNT; i++)
            {
                _logPlotLimit[i] = new LogPlotLimit(_dataDictionary, i);
                // The trace number is 1-based, so trace 1 gives ResultTraceIndex 0.
                _logPlotLimit[i].ResultTraceIndex = _resultTraceNumber[i].Value - 1;
                this.UpdateLimitInformations(i);
            }

            // This runs after the loop because UpdateResultTraceDisplayState walks every entry of
            // _logPlotLimit, and a null entry would throw.
            InitializeResultTraceDisplayState();

            UpdateNumberOfLimitTracePoints(this.DetermineNumberOfLimitTracePoints());
        }

        //--------------------------------------------------------------------------------
        //
        public void SubscribeEvents(EventConnectionManager eventConnectionManager)
        {
            eventConnectionManager.Add(_limitYOffset, OnLimitYOffset_ValueChanged);
            eventConnectionManager.Add(_limitUpper, OnLimitUpper_ValueChanged);
            eventConnectionManager.Add(_limitX, OnLimitX_ValueChanged);
            eventConnectionManager.Add(_limitTraceDisplayOn, OnLimitTraceDisplayOn_ValueChanged);
            eventConnectionManager.Add(_resultTraceNumber, OnResultTraceNumber_ValueChanged);
            eventConnectionManager.Add(_resultTraceType, OnResultTraceType_ValueChanged);

            // The points subscription exists only when the licensed parameter was fetched in
            // Initialize.
            if (_tracePointsUI != null)
            {
                eventConnectionManager.Add(_tracePointsUI, OnTracePointsUI_ValueChanged);
            }

            // Both offsets share one handler, because a change to either one rebuilds all limits
            // the same way.
            IFrequencyParameter _startOffset = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.StartOffset);
            IFrequencyParameter _stopOffset = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.StopOffset);

            eventConnectionManager.Add(_startOffset, OnStartStopOffset_ValueChanged);
            eventConnectionManager.Add(_stopOffset, OnStartStopOffset_ValueChanged);
        }

        //--------------------------------------------------------------------------------
        // Get result trace index from Limit and Result Trace selection changed
        //
        private void OnResultTraceNumber_ValueChanged(object sender, EventArgs e)
        {
            int index = _resultTraceNumber.FindIndex(sender);
            // The same index selects both the parameter element and the LogPlotLimit, so the
            // arrays must line up element for element.
            int resultTraceIndex = _resultTraceNumber[index].Value - 1;
            _logPlotLimit[index].ResultTraceIndex = resultTraceIndex;

            // Only the newly selected trace's display state is recomputed. This gives the changed
            // limit, and every other limit on that trace, its current on/off state.
            UpdateResultTraceDisplayState(resultTraceIndex);
            CheckPassFail();
        }

        //--------------------------------------------------------------------------------
        //
        private void OnTracePointsUI_ValueChanged(object sender, EventArgs e)
        {
            // The point count is recomputed because the UI points value feeds
            // DetermineNumberOfLimitTracePoints when no result trace has data.
            UpdateNumberOfLimitTracePoints(this.DetermineNumberOfLimitTracePoints());
            _measurement.UpdateDisplaySyncRootTimeStamp();
        }

        //--------------------------------------------------------------------------------
        //
        private void OnLimitUpper_ValueChanged(object sender, EventArgs e)
        {
            UpdateLimitInformations(_limitUpper.FindIndex(sender));
            CheckPassFail();
        }

        //--------------------------------------------------------------------------------
        //
        private void OnLimitX_ValueChanged(object sender, EventArgs e)
        {
            UpdateLimitInformations(_limitX.FindIndex(sender));
            CheckPassFail();
        }

        //--------------------------------------------------------------------------------
        //
        private void OnLimitTraceDisplayOn_ValueChanged(object sender, EventArgs e)
        {
            int index = _limitTraceDisplayOn.FindIndex(sender);
            _logPlotLimit[index].LimitTraceDisplayOn = _limitTraceDisplayOn[index].Value;
            CheckPassFail();
        }

        //--------------------------------------------------------------------------------
        //
        private void OnLimitYOffset_ValueChanged(object sender, EventArgs e)
        {
            // A Y offset change only rebuilds the existing limit trace. The X/upper point list is
            // left unchanged.
            _logPlotLimit[_limitYOffset.FindIndex(sender)].BuildLimitTrace();
            CheckPassFail();
        }

        //--------------------------------------------------------------------------------
        //
        private void OnResultTraceType_ValueChanged(object sender, EventArgs e)
        {
            UpdateResultTraceDisplayState(_resultTraceType.FindIndex(sender));
            CheckPassFail();
        }

        //--------------------------------------------------------------------------------
        //
        private void OnStartStopOffset_ValueChanged(object sender, EventArgs e)
        {
            // Every limit is rebuilt, since the handler does not know which limits depend on the
            // offsets.
            for (int i = 0; i < LogPlotLimitsHandler.MAX_LIMIT_TRACE_COUNT; i++)
            {
                UpdateLimitInformations(i);
            }

            _measurement.UpdateDisplaySyncRootTimeStamp();
        }

        // -------------------------------------------------
        // Update the Limit values for the given index
        //
        private void UpdateLimitInformations(int limitIndex)
        {
            // Both lists are read for the same index. The casts assume the list values convert to
            // double arrays.
            double[] limitX = (double[])_limitX[limitIndex].Value.ToArray();
            double[] limitUpper = (double[])_limitUpper[limitIndex].Value.ToArray();

            // When the lengths differ, for example 4 X values and 3 upper values, the limit keeps
            // its previous LimitXYParameters unchanged.
            if (limitX.Length != limitUpper.Length)
            {
                return; // error; make sure X and limitUpper have same length.
            }
            XYList limitXY = new XYList(LogPlotLimitsHandler.INITIAL_LIMIT_UPPER);

            for (int i = 0; i < limitX.Length; i++)
            {
                // Pairs are added in list order, with X[i] matched to upper[i].
                limitXY.Add(new XYPair(limitX[i], limitUpper[i]));
            }
            _logPlotLimit[limitIndex].LimitXYParameters = limitXY;
        }

        // -------------------------------------------------
        // Update the result trace index and the display 
        // state for all the results.
        //
        private void InitializeResultTraceDisplayState()
        {
            for (int resultIndex = 0; resultIndex < MAX_RESULT_TRACE_COUNT; resultIndex++)
            {
                UpdateResultTraceDisplayState(resultIndex);
            }
        }

        private void UpdateResultTraceDisplayState(int resultIndex)
        {
            // Only Blank counts as hidden. Every other trace type shows the trace.
            TraceType traceType = (TraceType)_resultTraceType[resultIndex].Value;

            Boolean displayOn = (traceType != TraceType.Blank);
            foreach (LogPlotLimit limit in _logPlotLimit)
            {
                // Several limits can follow the same result trace, and each of them gets the same
                // display state.
                if (limit.ResultTraceIndex == resultIndex)
                {
                    limit.ResultTraceDisplayOn = displayOn;
                }
            }
        }

        #region Calculate Limits
        // -------------------------------------------------
        // To be called on :
        //      - Before the Update() in LogPlotMeasurements.cs
        //      - Before the DownloadAndProcessLimitPassFails() in LogPlotMeasurement.cs
        //      - Update the _tracePointsUI from MeasurementProperties panel
        private int DetermineNumberOfLimitTracePoints()
        {
            IListParameterArray resultTraces = _dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");

            // Without the licence, the count is always DISPLAY_POINTS.
            int resultTracePoints = LogPlotMeasurement.DISPLAY_POINTS;

            if (_tracePointsUI != null)     // Option BFP Licensed
            {
                int maxPoints = 0;

                for (int i = 0; i < resultTraces.Size; i++)
                {
                    // Keeps the longest result trace length across all result traces.
                    maxPoints = (resultTraces[i].Value.Length > maxPoints) ? resultTraces[i].Value.Length : maxPoints;
                }

                // For example, lengths 401, 801 and 0 give 801. If every trace is empty, the UI
                // points value is used instead.
                resultTracePoints = maxPoints == 0 ? _tracePointsUI.Value : maxPoints;
            }

            return resultTracePoints;
        }

        // -------------------------------------------------
        // Call only when _autoLimitTest = NO
        //
        internal void ResetNumberOfLimitTracePoints()
        {
            // need to reset
            int resultTracePoints = (_tracePointsUI != null) ? _tracePointsUI.Value : (int)LogPlotMeasurement.DISPLAY_POINTS;
            UpdateNumberOfLimitTracePoints(resultTracePoints);
        }

        // -------------------------------------------------
        // Update the nuber of points in LogPlotLimit.
        //
        private void UpdateNumberOfLimitTracePoints(int numberOfTracePoints)
        {
            // Every limit gets the same point count.
            foreach (LogPlotLimit limit in _logPlotLimit)
            {
                limit.NumberOfTracePoints = numberOfTracePoints;
            }
        }
        #endregion
        // ===================================================
        //
        public void BuildExtrema(int targetLimitIndex, Double[] dest)
        {
            // Fills dest with the pointwise minimum of the displayed limit traces that follow the
            // same result trace as the target limit, including the target itself when it is
            // displayed. Only traces whose length equals dest.Length are used, and if none match,
            // dest is left untouched.
            Boolean firstTime = true;

            LogPlotLimit targetLimit = _logPlotLimit[targetLimitIndex];

            IListParameterArray limitTraceArray = _dataDictionary.SafeGet<IListParameterArray>(NameStrings.LimitTraceArray);

            for (int i = 0; i < _logPlotLimit.Length; i++)
            {
                LogPlotLimit limit = _logPlotLimit[i];
                // The display flag is read from the parameter array here, not from the limit's own
                // LimitTraceDisplayOn.
                if (_limitTraceDisplayOn[i].Value && limit.ResultTraceIndex == targetLimit.ResultTraceIndex)
                {
                    double[] lim = (double[])limitTraceArray[i].Value.ToArray();

                    if (lim.Length == dest.Length)
                    {
                        if (firstTime)
                        {
                            // The first matching trace is copied directly. Only
                            // NumberOfTracePoints entries are copied, so any entries of dest
                            // beyond that keep their old values.
                            Array.Copy(lim, dest, limit.NumberOfTracePoints);
                            firstTime = false;
                        }
                        else
                        {
                            for (int j = 0; j < limit.NumberOfTracePoints; j++)
                            {
                                // For example, [-80, -90] and [-85, -70] give [-85, -90].
                                dest[j] = Math.Min(dest[j], lim[j]);
                            }
                        }
                    }
                }
            }
        }

        //--------------------------------------------------------------------------------
        //
        public LogPlotLimit[] Items
        {
            // This returns the internal array itself, so callers share the same LogPlotLimit
            // objects.
            get { return _logPlotLimit; }
        }

        //--------------------------------------------------------------------------------
        //
        public LogPlotLimit this[int i]
        {
            get { return _logPlotLimit[i]; }
        }

        //--------------------------------------------------------------------------------
        //
        #region Check Pass Fail
        //
        public void CheckPassFail()
        {
            // The fail flag is reset before the loop and is set again only when an evaluated limit
            // fails.
            IListParameterArray resultTraces = _dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");
            double startOffset = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.StartOffset).Value;
            double stopOffset = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.StopOffset).Value;
            IBooleanParameter calculateCLimitsFail = _dataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail");
            calculateCLimitsFail.Value = false;
            foreach (LogPlotLimit limit in _logPlotLimit)
            {
                // ResultTraceIndex selects the result trace, and its value must be a
                // LogPlotListValue for this cast.
                LogPlotListValue logPlotListValue = (LogPlotListValue)resultTraces[limit.ResultTraceIndex].Value;
                // The offsets are compared by exact double equality. A limit whose result trace
                // was taken at other offsets is skipped, so its PassFail keeps its earlier value.
                bool passFreqRange = (logPlotListValue.StartOffset == startOffset && logPlotListValue.StopOffset == stopOffset);

                // if frequency range is same then find labels
                if (passFreqRange)
                {
                    limit.CheckPassFail();
                    if (limit.PassFail == LimitPassEnum.Fail)
                    {
                        calculateCLimitsFail.Value = true;
                    }
                }
            }
        }
        #endregion
        //--------------------------------------------------------------------------------
        // Calculate CLimit
        //
        public int CLimit()
        {
            // The result is 0 when no limit is both limit-displayed and result-displayed. It is 1
            // when every such limit passes, and 2 as soon as one of them is not Pass. For example,
            // Pass then Fail gives 2.
            int cLimit = 0;
            foreach (LogPlotLimit limit in _logPlotLimit)
            {
                //check only if the limit is ON
                if ((limit.LimitTraceDisplayOn && limit.ResultTraceDisplayOn))
                {
                    // make fail only if it passes
                    if (limit.PassFail == LimitPassEnum.Pass)
                    {
                        // A later Pass never lowers a result that is already 1. A result of 2 has
                        // already ended the loop.
                        if (cLimit == 0)
                        {
                            cLimit = 1;
                        }
                    }
                    else
                    {
                        // Any PassFail value other than Pass counts as a failure here.
                        cLimit = 2;
                        break; // no need to check the rest of limits
                    }
                }
            }
            return cLimit;
        }
    }
}
