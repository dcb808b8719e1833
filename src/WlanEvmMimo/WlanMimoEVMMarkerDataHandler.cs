/*
 * Converts marker positions between trace point indices and the X unit of each MIMO WLAN EVM view,
 * reads the Y value under a marker from the per-stream or per-stream/channel trace lists, and runs
 * peak searches on those lists. Each marker keeps an absolute X position plus a parameter in the
 * current view's unit: frequency response, equalizer impulse, SEM spectrum, flatness, or the
 * inherited symbol and subcarrier arrays. ValueChanged handlers turn an edited parameter into a
 * new absolute X, and RefreshOnMarkerChanged turns an absolute X back into parameters. Handlers
 * are detached around these writes so the two directions do not trigger each other.
 */
using System;
using System.Collections;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements.WlanEvm;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.WlanEvmMimo
{
	/// <summary>
	/// Adds the MIMO views to the single-stream handler it extends. Marker indices passed between
	/// methods here are 0-based, while marker numbers and marker references stored in parameters
	/// are 1-based, which is why so many lines add or subtract one.
	/// </summary>
	public class WlanMimoEVMMarkerDataHandler : WlanEVMMarkerDataHandler
	{
        /// <summary>
        /// Point counts of the SEM spectrum trace. GetSemSpectrumLength returns the longer count
        /// only when IsTwo80 holds and the span needs more than three licensed IF bandwidths;
        /// otherwise it returns the shorter one.
        /// </summary>
        protected static readonly Int32 SEM_SPECTRUM_POINT = 5001;
        protected static readonly Int32 SEM_LONG_SPECTRUM_POINT = 5005;
        
        /// <summary>
        /// One element per marker, each in its own view's unit: an integer index for frequency
        /// response and flatness, a time rounded to whole picoseconds for the equalizer impulse,
        /// and a frequency for SEM. For a delta marker the element holds the offset from its
        /// reference marker rather than a position.
        /// </summary>
        private IIntParameterArray _markerXFreqRespArray;
        private ITimeParameterArray _markerXEqImplArray;
        private IFrequencyParameterArray _markerXSemSpectrumArray;
        private IIntParameterArray _markerXFlatnessArray;

        /// <summary>
        /// Delegates are kept in fields so the same instance that InitializeEvents subscribes can
        /// be removed and re-added around the programmatic writes in this class. The
        /// center-frequency delegate is shared by four parameters.
        /// </summary>
        protected EventHandler _eventHanderFreqRespChanged;
        protected EventHandler _eventHanderEqImplChanged;
        protected EventHandler _eventHanderSemSpectrumChanged;
        protected EventHandler _eventHandlerFlatnessChanged;
        protected EventHandler _eventHanderCenterFreqChanged;

        /// <summary>
        /// Trace lists for each view, one list element per stream or per stream/channel pair. Every
        /// method that reads one of these fields fetches it from the dictionary first, and some
        /// branches swap in the second-segment list. Because of this, the fields carry no state
        /// from one call to the next.
        /// </summary>
        private SAListParameterArray<float> _iqPolarMimoV;
        private SAListParameterArray<float> _frMimoV;
        private SAListParameterArray<float> _evcMimoV;
        private SAListParameterArray<float> _evsMimoV;
        private SAListParameterArray<float> _eiMimoV;
        private SAListParameterArray<float> _semMimoV;
        private SAListParameterArray<float> _flatnessMimoV;

        /// <summary>
        /// Chooses between the EVMSYMBOL and EVMSYMBOL_CHAN trace lists. It is re-read on every Y
        /// lookup and every peak search.
        /// </summary>
        private IEnumParameter evsViewType;

        /// <summary>
        /// Watched by SemCenterFreqChanged so SEM markers are re-centered. GetSemStartFrequency
        /// reads the same dictionary entries directly rather than through these fields.
        /// </summary>
        private IFrequencyParameter _centerFreq;
        private IFrequencyParameter _freqSegment1;
        private IFrequencyParameter _freqSegment2;

        /// <summary>
        /// Read once from the platform table. GetSemSpectrumLength divides the SEM span by it to
        /// decide between the two spectrum lengths.
        /// </summary>
        private double _maxLicensedIFBW;

		/// <summary>
		/// Adds no setup beyond the base constructor; the parameter lookups are in InitializeLocal.
		/// </summary>
		public WlanMimoEVMMarkerDataHandler(Int32 markerCount, IDataDictionary dic) : base(markerCount, dic)
		{
            
		}

        /// <summary>
        /// Runs the base setup first, then caches the four MIMO marker arrays and the three
        /// frequency parameters that InitializeEvents subscribes to. InitializeEvents dereferences
        /// every one of these fields, so this method has to run before it.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();

            _markerXFreqRespArray = _dataDictionary.SafeGet<IIntParameterArray>(NameStrings.MarkerXFreqResp);
            _markerXEqImplArray = _dataDictionary.SafeGet<ITimeParameterArray>(NameStrings.MarkerXEqImpl);
            _markerXSemSpectrumArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.MarkerXSemSpect);
            _markerXFlatnessArray = _dataDictionary.SafeGet<IIntParameterArray>(NameStrings.MarkerXFlatness);
            _centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            _freqSegment1 = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierFreqSegment1");
            _freqSegment2 = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierFreqSegment2");

            // The "MaxIFBW" entry must hold a boxed double. Unboxing with (double) throws
            // InvalidCastException for any other boxed type, and throws NullReferenceException
            // when the Hashtable has no such key, because the indexer then returns null.
            Hashtable platformInfo = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            _maxLicensedIFBW = (double)platformInfo["MaxIFBW"];
        }

        /// <summary>
        /// Subscribes one shared handler per MIMO array to every marker's element. Each handler
        /// recovers the marker index from the sender with FindIndex, so the arrays must have at
        /// least _numOfMarkers elements.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            _eventHanderFreqRespChanged = new EventHandler(MarkerXFreqRespChanged);
            _eventHanderEqImplChanged = new EventHandler(MarkerXEqImplChanged);
            _eventHanderSemSpectrumChanged = new EventHandler(MarkerXSemSpectrumChanged);
            _eventHandlerFlatnessChanged = new EventHandler(MarkerXFlatnessChanged);
            _eventHanderCenterFreqChanged = new EventHandler(SemCenterFreqChanged);

            for (int i = 0; i < _numOfMarkers; i++)
            {
                _markerXFreqRespArray[i].ValueChanged += _eventHanderFreqRespChanged;
                _markerXEqImplArray[i].ValueChanged += _eventHanderEqImplChanged;
                _markerXSemSpectrumArray[i].ValueChanged += _eventHanderSemSpectrumChanged;
                _markerXFlatnessArray[i].ValueChanged += _eventHandlerFlatnessChanged;
            }

            // Radio standard, center frequency and both segment frequencies all feed
            // SemCenterFreqChanged. GetSemStartFrequency depends on all four, and GetSemSpanInfo
            // also depends on the radio standard.
            m_radioStd.ValueChanged += _eventHanderCenterFreqChanged;
            _centerFreq.ValueChanged += _eventHanderCenterFreqChanged;
            _freqSegment1.ValueChanged += _eventHanderCenterFreqChanged;
            _freqSegment2.ValueChanged += _eventHanderCenterFreqChanged;
        }

        /// <summary>
        /// Runs when a marker's generic X parameter changes. For an active marker it turns the
        /// entered value into an absolute position. RefreshOnMarkerChanged is called even for an
        /// inactive marker, because it checks the marker state itself.
        /// </summary>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            IEnumParameter viewTypeParam = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);
            int index = MarkerXDataArray.FindIndex(sender);
            int iTrace = (int)GetMarkerTrace(index);
            MarkerTrace traceEnum = (MarkerTrace)iTrace;

            if (GetMarkerState(index))
            {
                // A delta marker's entered value is an offset from its reference.
                // GetMarkerReference is 1-based, so the -1 gives the reference's array index.
                if (GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta)
                {
                    int index2 = GetMarkerReference(index) - 1;

                    // Example: a reference at absolute X 10 and an entered value of 3 put the
                    // delta marker at 13.
                    SetMarkerAbsXPosition(index, GetMarkerAbsXPosition(index2) + MarkerXDataArray[index].Value);
                    // In the equalizer impulse view the same value is mirrored into the impulse
                    // parameter. The handler is detached so MarkerXEqImplChanged does not
                    // recompute the position a second time from the value just written.
                    if ((ViewSelect)viewTypeParam.Value == BriroDor.Measurements.WlanEvm.ViewSelect.EIMimo)
                    {
                        _markerXEqImplArray[index].ValueChanged -= _eventHanderEqImplChanged;
                        SetMarkerEqImpl(index, GetMarkerAbsXPosition(index2) + MarkerXDataArray[index].Value);
                        _markerXEqImplArray[index].ValueChanged += _eventHanderEqImplChanged;
                    }
                }
                else
                {
                    // A normal marker takes the entered value as its absolute X, and the impulse
                    // view mirrors it the same way.
                    SetMarkerAbsXPosition(index, MarkerXDataArray[index].Value);
                    if ((ViewSelect)viewTypeParam.Value == BriroDor.Measurements.WlanEvm.ViewSelect.EIMimo)
                    {
                        _markerXEqImplArray[index].ValueChanged -= _eventHanderEqImplChanged;
                        SetMarkerEqImpl(index, MarkerXDataArray[index].Value);
                        _markerXEqImplArray[index].ValueChanged += _eventHanderEqImplChanged;
                    }
                }
            }
            // Afterwards, the per-view parameters are rebuilt from the new absolute X and the
            // position is recomputed from them.
            this.RefreshOnMarkerChanged(index, traceEnum);
        }

        /// <summary>
        /// Handles a user edit of a frequency response position: it finds which marker changed and
        /// rebuilds that marker's absolute X from the edited parameter.
        /// </summary>
        private void MarkerXFreqRespChanged(object sender, EventArgs args)
        {
            Int32 index = _markerXFreqRespArray.FindIndex(sender);
            updateAbsXPosFromFreqResp(index);
        }

        /// <summary>
        /// Handles a user edit of an impulse time: it rebuilds that marker's absolute X, rounded to
        /// whole picoseconds.
        /// </summary>
        private void MarkerXEqImplChanged(object sender, EventArgs args)
        {
            Int32 index = _markerXEqImplArray.FindIndex(sender);
            updateAbsXPosFromEqImpl(index);
        }

        /// <summary>
        /// Handles a user edit of a SEM frequency: it rebuilds that marker's absolute X, rounded by
        /// ConvMarkerXFreq.
        /// </summary>
        private void MarkerXSemSpectrumChanged(object sender, EventArgs args)
        {
            Int32 index = _markerXSemSpectrumArray.FindIndex(sender);
            updateAbsXPosFromSemSpectrum(index);
        }

        /// <summary>
        /// Handles a change to the radio standard, the center frequency or either segment
        /// frequency. These values define where the SEM span starts and how wide it is.
        /// </summary>
        private void SemCenterFreqChanged(object sender, EventArgs args)
        {
            // Computed once before the loop, since every normal marker gets the same value. For
            // any radio standard value other than 9, this equals the center frequency parameter,
            // because the start is the center minus half the span.
            double semCenterFreq = GetSemCenterFrequency();
            for (Int32 i = 0; i < _numOfMarkers; i++)
            {
                // When any centre or segment frequency changes, or the radio standard changes,
                // every SEM marker returns to the centre of the new SEM span; a delta marker
                // gets a zero offset so it sits on its reference.
                _markerXSemSpectrumArray[i].Value = (GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta) ? 0.0 : semCenterFreq;
                // The absolute X is then rebuilt explicitly from the new parameter value. An
                // inactive marker keeps its old absolute X, because the update checks the marker
                // state first.
                updateAbsXPosFromSemSpectrum(i);
            }
        }

        /// <summary>
        /// Handles a user edit of a flatness position: it rebuilds that marker's absolute X through
        /// the same integer path as the frequency response.
        /// </summary>
        private void MarkerXFlatnessChanged(object sender, EventArgs args)
        {
            Int32 index = _markerXFlatnessArray.FindIndex(sender);
            updateAbsXPosFromFlatness(index);
        }

        /// <summary>
        /// Converts a trace point index to the marker's physical X unit for the current view. This
        /// must remain the inverse of TraceIndexFromAbsX, except for the symbol offset in symbol
        /// views and the time scaling in the equalizer impulse view.
        /// </summary>
        protected override double MarkerAbsXFromTraceIndex(int markerIndex, double xIndex)
        {
            // The mapping depends on the page the marker sits on. Only Trace1 to Trace4 get the
            // view-specific conversion; any other page falls through to the symbol mapping.
            IEnumParameter selectedPage = MarkerTraceDataArray[markerIndex];
            MarkerTrace curPage = (MarkerTrace)selectedPage.Value;

            IEnumParameter viewTypeParam = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);

            double absX;
            switch (curPage)
            {
                case MarkerTrace.Trace1:
                case MarkerTrace.Trace2:
                case MarkerTrace.Trace3:
                case MarkerTrace.Trace4:
                    {
                        switch ((ViewSelect)viewTypeParam.Value)
                        {
                            case ViewSelect.IQPMimo:
                            case ViewSelect.EVSMimo:
                                // Symbol views add the measurement offset. For example, index 5
                                // with offset 2 gives symbol 7.
                                absX = xIndex + m_MeasOffset.Value;
                                break;

                            case ViewSelect.FRMimo:
                            case ViewSelect.EVCMimo:
                            case ViewSelect.SFMimo:
                                // Subcarrier views center the axis on zero. With 56 carriers, 56 /
                                // 2 = 28, so index 0 maps to -28 and index 28 maps to 0. An odd
                                // count such as 57 also gives 28, through integer division.
                                m_numOfSubCarriers = (Int32)m_totalCarrier.Value;
                                absX = xIndex - m_numOfSubCarriers / 2;
                                break;

                            case ViewSelect.EIMimo:
                                // The impulse view spreads the trace over 3.2e-6, starting at
                                // -1.6e-6. With a 64-point trace, index 32 gives 32 * 3.2e-6 / 64
                                // - 1.6e-6 = 0, and index 0 gives -1.6e-6. The length is taken
                                // from the first list in the set.
                                _eiMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL]);
                                absX = xIndex * 3.2e-6 / _eiMimoV[0].Value.Length - 1.6e-6;
                                break;

                            case ViewSelect.SEMMimo:
                                // SEM steps by span / (points - 1) from the start frequency. With
                                // span 60000000 and 5001 points the step is 12000, so index 2500
                                // lands on start + 30000000, which is the SEM center. The point
                                // count here comes from GetSemSpectrumLength, not from the trace
                                // data.
                                absX = GetSemStartFrequency() + xIndex * (GetSemSpanInfo() / (GetSemSpectrumLength() - 1));
                                break;
                            default:
                                absX = xIndex + m_MeasOffset.Value;
                                break;
                        }
                    }
                    break;
                // Pages outside Trace1 to Trace4 use the symbol mapping whatever the view.
                default:
                    absX = xIndex + m_MeasOffset.Value;
                    break;
            }
            return absX;
        }

        /// <summary>
        /// Takes a trace page rather than a marker. Only the subcarrier views change the value
        /// here. Impulse and SEM positions come back unchanged, and GetMarkerAbsYPosList rescales
        /// them into point indices itself.
        /// </summary>
        protected override double TraceIndexFromAbsX(BriroDor.Measurements.WlanEvm.MarkerTrace trace, double absX)
        {
            double index;
            IEnumParameter viewTypeParam = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);
            switch (trace)
            {
                case MarkerTrace.Trace1:
                case MarkerTrace.Trace2:
                case MarkerTrace.Trace3:
                case MarkerTrace.Trace4:
                    {
                        switch ((ViewSelect)viewTypeParam.Value)
                        {
                            case ViewSelect.IQPMimo:
                            case ViewSelect.EVSMimo:
                                // IQ polar and EVM-vs-symbol positions stay in absolute symbol
                                // units here. The caller removes m_MeasOffset itself, in the IQ
                                // polar and EVS branches of GetMarkerAbsYPosList, before it
                                // indexes the trace.
                                index = absX;
                                break;

                            case ViewSelect.FRMimo:
                            case ViewSelect.EVCMimo:
                            case ViewSelect.SFMimo:
                                // Undoes the centering applied in MarkerAbsXFromTraceIndex. With
                                // 56 carriers, subcarrier -28 gives index 0 and subcarrier 0 gives
                                // index 28.
                                m_numOfSubCarriers = (Int32)m_totalCarrier.Value;
                                Int32 colOffsetIndex = m_numOfSubCarriers / 2;
                                index = absX + colOffsetIndex;
                                break;

                            case ViewSelect.EIMimo:
                                // Returned as a time; the caller converts it to a point index
                                // using the impulse trace length.
                                index = absX;
                                break;

                            // Returned as a frequency; the caller subtracts the SEM start and
                            // divides by the point spacing.
                            case ViewSelect.SEMMimo:
                                index = absX;
                                break;
                            default:
                                index = absX;
                                break;
                        }
                    }
                    break;
                default:
                    index = absX;
                    break;
            }
            return index;
        }

        /// <summary>
        /// Returns 1.0 whatever the view; the view-aware step is computed in GetMarkerXRpgStep.
        /// </summary>
        public override double GetMarkerXStep()
        {
            double stepSize = 1.0;
            return stepSize;
        }

        /// <summary>
        /// Returns a step in the current view's X unit. In the impulse view it is one sample,
        /// 3.2e-6 / points, which is 5e-8 for 64 points. In the SEM view it is one spectrum point,
        /// span / (points - 1), which is 12000 for span 60000000 and 5001 points. Every other view
        /// gets 1.0. Both scaled views read the length of list 0.
        /// </summary>
        public override double GetMarkerXRpgStep()
        {
            IEnumParameter viewTypeParam = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);
            _eiMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL]);
            double stepSize;

            // The impulse list is fetched whatever the view, but its length is only used in this
            // branch.
            if ((ViewSelect)viewTypeParam.Value == ViewSelect.EIMimo)
            {
                stepSize = 3.2e-6 / _eiMimoV[0].Value.Length;
            }
            else if ((ViewSelect)viewTypeParam.Value == ViewSelect.SEMMimo)
            {
                // The actual trace length is used here, so this step follows the data rather than
                // GetSemSpectrumLength.
                _semMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC]);
                Int32 len = _semMimoV[0].Value.Length;
                double semSpanInfo = GetSemSpanInfo();
                stepSize = semSpanInfo / (len - 1);
            }
            else
            {
                stepSize = 1.0;
            }
            return stepSize;
        }

        public override ListValue GetMarkerAbsYPosList(int index)
        {
            IEnumParameter selectedPage = MarkerTraceDataArray[index];
            MarkerTrace curPage = (MarkerTrace)selectedPage.Value;

            // I/Q polar tr1, tr2
            _iqPolarMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.EvmMeasuredDataVStrmArray);
            // Every list is reloaded before any branch runs. Some branches then replace one of
            // them with its second-segment counterpart.
            _frMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP]);
            _evcMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER]);
            // The same selector is checked again below when the second-segment EVM-vs-symbol list
            // is needed.
            evsViewType = _dataDictionary.SafeGet<IEnumParameter>("MimoEvmVsSymbolViewType");
            if ((EvmVsSymbolViewType)evsViewType.Value == EvmVsSymbolViewType.Symbol)
            {
                _evsMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL]);
            }
            else
            {
                _evsMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN]);
            }
            _eiMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL]);
            _semMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC]);
            _flatnessMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);

            double[] yval;
            // These placeholders are replaced by dictionary arrays in the frequency response and
            // impulse branches; no other branch reads them.
            IIntParameterArray ary_markerXFreqRespStream = new IntParameterArray();
            IIntParameterArray ary_markerXFreqRespChannel = new IntParameterArray();
            IIntParameterArray ary_markerXFreqRespSegment = new IntParameterArray();
            Int32 markerXStream, markerXChennel, markerXSegment, j, iMaximumChanStrms, streamNumber;
            
            IEnumParameter viewTypeParam = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);
            IEnumParameter mimoType = _dataDictionary[NameStrings.MimoType] as IEnumParameter;
            IEnumParameter radioStd = _dataDictionary["WLANRadioStd"] as IEnumParameter;
            // j and iMaximumChanStrms hold the same per-stream channel count. It is used to
            // flatten a stream/channel pair into one list index.
            j = iMaximumChanStrms = WlanEvmMimo.GetChannelStreamNumber(mimoType);
            IIntParameter viewPageNumber = _dataDictionary.SafeGet<IIntParameter>("MimoViewPageNumber");

            // s is still in the view's unit for the impulse and SEM views, because
            // TraceIndexFromAbsX leaves those unchanged.
            double s = this.TraceIndexFromAbsX(curPage, GetMarkerAbsXPosition(index));
            Int32 w = 0;
            // The impulse view inverts the index-to-time mapping. With 64 points, time 0 gives
            // round((0 + 1.6e-6) * 64 / 3.2e-6) = 32.
            if ((ViewSelect)viewTypeParam.Value == ViewSelect.EIMimo)
            {
                w = (Int32)Math.Round((s + 1.6e-6) * _eiMimoV[0].Value.Length / 3.2e-6);
            }
            else if ((ViewSelect)viewTypeParam.Value == ViewSelect.SEMMimo)
            {
                // SEM inverts start + w * step using the actual trace length. For example, start +
                // 30000000 with a step of 12000 gives w = 2500.
                double semStartFreq = GetSemStartFrequency();
                double semSpanInfo = GetSemSpanInfo();
                double semStepSize = semSpanInfo / (_semMimoV[0].Value.Length - 1);
                w = (Int32)Math.Round((s - semStartFreq) / semStepSize );
            }
            else
            {
                // Other views round to the nearest index. Math.Round sends ties to the even
                // neighbour by default, so 2.5 becomes 2 and 3.5 becomes 4.
                w = (Int32)Math.Round(s); ;
            }


            // Window indices from MarkerTraceToWindowIndex start at 1, and the -1 turns them into
            // list indices. Several branches below then override or shift this value.
            markerXStream = MarkerTraceToWindowIndex(curPage) - 1;

            switch (curPage)
            {
                case MarkerTrace.Trace1:
                case MarkerTrace.Trace2:
                case MarkerTrace.Trace3:
                case MarkerTrace.Trace4:
                    {
                        switch ((ViewSelect)viewTypeParam.Value)
                        {
                            case ViewSelect.IQPMimo:
                                yval = new double[2];
                                // When IsTwo80 holds, Trace2 and Trace4 read the second-segment IQ
                                // list as streams 0 and 1. Otherwise, on view page 2, mimo types 6
                                // and 8 shift the stream by 2 and by 4 respectively.
                                if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd) && (curPage == MarkerTrace.Trace2 || curPage == MarkerTrace.Trace4))
                                {
                                    _iqPolarMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.EvmMeasuredDataVStrmSeg2Array);
                                    if(curPage == MarkerTrace.Trace2)
                                        markerXStream = 0;
                                    else
                                        markerXStream = 1;
                                }
                                else if((WlanMimoType)mimoType.Value == (WlanMimoType)6 && (Int32)viewPageNumber.Value == 2)
                                    markerXStream+=2;
                                else if((WlanMimoType)mimoType.Value == (WlanMimoType)8 && (Int32)viewPageNumber.Value == 2)
                                    markerXStream+=4;
                                // The IQ list starts at the beginning of the measured range, so
                                // the measurement offset is removed. For example, w = 7 with
                                // offset 2 reads point 5.
                                w = w - m_MeasOffset.Value;
                                // Each point is an interleaved I, Q pair, so a list of length 2n
                                // holds n points and point w sits at elements 2w and 2w + 1; for
                                // example, w = 3 reads elements 6 and 7. Outside 0 to n - 1, both
                                // values become NaN.
                                if ((_iqPolarMimoV[markerXStream].Value.Length / 2) > w && w >= 0)
                                {
                                    yval[0] = _iqPolarMimoV[markerXStream].Value[w*2]; // consider size of complex (2) I and Q ?;
                                    yval[1] = _iqPolarMimoV[markerXStream].Value[w*2 + 1]; ;
                                }
                                else
                                {
                                    yval[0] = Double.NaN;
                                    yval[1] = Double.NaN;
                                }
                                break;

                            case ViewSelect.FRMimo:
                                    // The stream, channel and segment shown in each window come
                                    // from three arrays indexed by the window.
                                    ary_markerXFreqRespStream = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResStrmArray");
                                    ary_markerXFreqRespChannel = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResChanArray");
                                    ary_markerXFreqRespSegment = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResSegArray");
                                    streamNumber = ary_markerXFreqRespStream[markerXStream].Value;
                                    markerXChennel = ary_markerXFreqRespChannel[markerXStream].Value;
                                    markerXSegment = ary_markerXFreqRespSegment[markerXStream].Value;
                                    // Lists are laid out stream by stream, with numbering from 1.
                                    // With j = 2 channels, stream 2 channel 1 gives (2 - 1) * 2 +
                                    // 1 = 3, read below as list element 2.
                                    Int32 markerFRSegment = (streamNumber - 1) * j + markerXChennel;
                                    // A segment value of 2 switches to the second-segment list,
                                    // using the same flattened index.
                                    if (ary_markerXFreqRespSegment[markerXStream].Value == 2)
                                    {
                                        _frMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP]);
                                    }
                                    yval = CheckTraceLengthAndGetData((_frMimoV[markerFRSegment -1].Value), w, false);
                                break;

                            case ViewSelect.EVCMimo:
                                // The stream selection matches the IQ branch, but no measurement
                                // offset is removed, because subcarrier indices already start at
                                // trace index 0.
                                if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd) && (curPage == MarkerTrace.Trace2 || curPage == MarkerTrace.Trace4))
                                {
                                    _evcMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER]);
                                    if (curPage == MarkerTrace.Trace2)
                                        markerXStream = 0;
                                    else
                                        markerXStream = 1;
                                }
                                else if ((WlanMimoType)mimoType.Value == (WlanMimoType)6 && (Int32)viewPageNumber.Value == 2)
                                    markerXStream+=2;
                                else if((WlanMimoType)mimoType.Value == (WlanMimoType)8 && (Int32)viewPageNumber.Value == 2)
                                    markerXStream+=4;                                    
                                // The list is chosen by the window or stream index alone, since
                                // this view has no channel selection arrays.
                                yval = CheckTraceLengthAndGetData((_evcMimoV[markerXStream].Value), w, false);
                                break;

                            case ViewSelect.EVSMimo:
                                // When IsTwo80 holds, Trace2 and Trace4 take the second-segment
                                // list that matches evsViewType, and read it as streams 0 and 1.
                                if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd) && (curPage == MarkerTrace.Trace2 || curPage == MarkerTrace.Trace4))
                                {
                                    if ((EvmVsSymbolViewType)evsViewType.Value == EvmVsSymbolViewType.Symbol)
                                    {
                                        _evsMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL]);
                                    }
                                    else
                                    {
                                        _evsMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN]);
                                    }
                                    if (curPage == MarkerTrace.Trace2)
                                        markerXStream = 0;
                                    else
                                        markerXStream = 1;
                                }
                                else if ((WlanMimoType)mimoType.Value == (WlanMimoType)6 && (Int32)viewPageNumber.Value == 2)
                                    markerXStream+=2;
                                else if((WlanMimoType)mimoType.Value == (WlanMimoType)8 && (Int32)viewPageNumber.Value == 2)
                                    markerXStream+=4;

                                // Symbol positions carry the measurement offset, which is removed
                                // before indexing, as in the IQ branch.
                                w = w - m_MeasOffset.Value;
                                yval = CheckTraceLengthAndGetData((_evsMimoV[markerXStream].Value), w, false);
                                break;

                            case ViewSelect.EIMimo:
                                // The impulse view has its own stream, channel and segment
                                // selection arrays, read by window index.
                                ary_markerXFreqRespStream = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseStrmArray");
                                ary_markerXFreqRespChannel = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseChanArray");
                                ary_markerXFreqRespSegment = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseSegArray");

                                streamNumber = ary_markerXFreqRespStream[markerXStream].Value;
                                markerXChennel = ary_markerXFreqRespChannel[markerXStream].Value;
                                markerXSegment = ary_markerXFreqRespSegment[markerXStream].Value;

                                // Uses the same stream-by-stream layout as the frequency response
                                // branch. For example, with 4 channels per stream, stream 1
                                // channel 3 gives 3, which is element 2.
                                Int32 markerChannelEqiIndex = (streamNumber - 1) * iMaximumChanStrms + markerXChennel;
                                if (ary_markerXFreqRespSegment[markerXStream].Value == 2)
                                {
                                    _eiMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL]);
                                }
                                yval = CheckTraceLengthAndGetData((_eiMimoV[markerChannelEqiIndex - 1].Value), w, false);
                                break;

                            case ViewSelect.SEMMimo:
                                // Without IsTwo80, page 2 of mimo type 8 reads lists 4 onward.
                                // With IsTwo80, the page picks the list directly and ignores the
                                // window mapping: Trace1 reads list 0, Trace3 list 1, Trace2 list
                                // 2 and Trace4 list 3.
                                if (!BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd))
                                {
                                    if ((WlanMimoType)mimoType.Value == (WlanMimoType)8 && (Int32)viewPageNumber.Value == 2)
                                    {
                                        yval = CheckTraceLengthAndGetData((_semMimoV[markerXStream+4].Value), w, false);
                                    }
                                    else
                                        yval = CheckTraceLengthAndGetData((_semMimoV[markerXStream].Value), w, false);
                                }
                                else
                                {
                                    if (curPage == MarkerTrace.Trace4)
                                        yval = CheckTraceLengthAndGetData((_semMimoV[3].Value), w, false);
                                    else if (curPage == MarkerTrace.Trace2)
                                        yval = CheckTraceLengthAndGetData((_semMimoV[2].Value), w, false);
                                    else if (curPage == MarkerTrace.Trace3)
                                        yval = CheckTraceLengthAndGetData((_semMimoV[1].Value), w, false);
                                    else
                                        yval = CheckTraceLengthAndGetData((_semMimoV[0].Value), w, false);
                                }
                                break;

                            case ViewSelect.SFMimo:
                                // Without IsTwo80, this uses the same +4 shift as SEM for mimo
                                // type 8 on page 2.
                                if (!BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd))
                                {
                                    if ((WlanMimoType)mimoType.Value == (WlanMimoType)8 && (Int32)viewPageNumber.Value == 2)
                                    {
                                        yval = CheckTraceLengthAndGetData((_flatnessMimoV[markerXStream+4].Value), w, false);
                                    }
                                    else
                                        yval = CheckTraceLengthAndGetData((_flatnessMimoV[markerXStream].Value), w, false);
                                }
                                else
                                {
                                    // With IsTwo80, mimo types 1 and 2 read Trace2 and Trace4 from
                                    // the second-segment list as streams 0 and 1. Their Trace1 and
                                    // Trace3 pages keep the mapped stream in the first list.
                                    if((WlanMimoType)mimoType.Value == (WlanMimoType)1 || (WlanMimoType)mimoType.Value == (WlanMimoType)2)
                                    {
                                        if ((curPage == MarkerTrace.Trace2) || (curPage == MarkerTrace.Trace4))
                                        {							
                                            _flatnessMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
                                            if (curPage == MarkerTrace.Trace2)
                                                markerXStream = 0;
                                            else 
                                                markerXStream = 1;
                                        }
                                    }
                                    else if ((WlanMimoType)mimoType.Value == (WlanMimoType)4 && (Int32)viewPageNumber.Value == 2)
                                    {							
                                        // Mimo type 4 on page 2 reads the second-segment list at
                                        // the mapped stream, without remapping it.
                                        _flatnessMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
                                    }

                                    yval = CheckTraceLengthAndGetData((_flatnessMimoV[markerXStream].Value), w, false);								
                                }
                                break;

                            default:
                                // Views without a Y lookup report two NaNs, so callers always get
                                // a two-value list in that case.
                                yval = new double[2];
                                yval[0] = Double.NaN;
                                yval[1] = Double.NaN;
                                break;
                        }
                    }
                    break;
                // Pages other than Trace1 to Trace4 report NaN for both values.
                default: 
                    yval = new double[2];
                    yval[0] = Double.NaN;
                    yval[1] = Double.NaN;
                    break;
            }

            return new ListValue(yval);
        }

        /// <summary>
        /// Moves marker markrNum, which is 1-based, to a peak of the trace it sits on. The data
        /// list is chosen by view and stream as in GetMarkerAbsYPosList, except that the page-2
        /// shifts are applied only in the flatness view. The result is searched from markPos with
        /// GetPeakIndex, converted back with MarkerAbsXFromTraceIndex, and written to the marker's
        /// generic X parameter.
        /// </summary>
        protected override void PeakSearch(Int32 markrNum, Int32 markPos, WlanEVMMarkerDataHandler.MarkerNextPeakSearchMode searchMode)
        {
            // A result of 1 marks the IQ polar view, whose data must be turned into magnitudes
            // before searching.
            Int32 PeakPoint = GetResultTraceIndex(markrNum - 1);

            IEnumParameter selectedPage = MarkerTraceDataArray[markrNum-1];
            MarkerTrace curPage = (MarkerTrace)selectedPage.Value;

            // All lists are reloaded before selection, as in GetMarkerAbsYPosList.
            _iqPolarMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.EvmMeasuredDataVStrmArray);
            _frMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP]);
            _evcMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER]);
            evsViewType = _dataDictionary.SafeGet<EnumParameter>("MimoEvmVsSymbolViewType");
            if ((int)evsViewType.Value == (int)EvmVsSymbolViewType.Symbol)
            {
                _evsMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL]);
            }
            else
            {
                _evsMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN]);
            }
            _eiMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL]);
            _semMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC]);
            _flatnessMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);

            SAListValue<float> data;
            IIntParameterArray ary_markerXFreqRespStream = new IntParameterArray();
            IIntParameterArray ary_markerXFreqRespChannel = new IntParameterArray();
            IIntParameterArray ary_markerXFreqRespSegment = new IntParameterArray();
            Int32 markerXStream, markerXChennel, markerXSegment, iMaximumChanStrms, windowIndex;

            IEnumParameter viewTypeParam = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);
            IEnumParameter mimoType = _dataDictionary[NameStrings.MimoType] as IEnumParameter;
            IEnumParameter radioStd = _dataDictionary["WLANRadioStd"] as IEnumParameter;
            iMaximumChanStrms = WlanEvmMimo.GetChannelStreamNumber(mimoType);
            IIntParameter viewPageNumber = _dataDictionary.SafeGet<IIntParameter>("MimoViewPageNumber");

            // Here the window index is used directly as the list index. The frequency response and
            // impulse branches instead use it to pick entries in their selection arrays.
            windowIndex = MarkerTraceToWindowIndex(curPage) - 1;

            switch (curPage)
            {
                case MarkerTrace.Trace1:
                case MarkerTrace.Trace2:
                case MarkerTrace.Trace3:
                case MarkerTrace.Trace4:
                    {
                        switch ((ViewSelect)viewTypeParam.Value)
                        {
                            // IQ polar and any unlisted view share this branch, so an unlisted
                            // view still searches the IQ data.
                            case ViewSelect.IQPMimo:
                            default:
                                if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd) == true)
                                {
                                    if (curPage == MarkerTrace.Trace2 || curPage == MarkerTrace.Trace4)
                                    {
                                        _iqPolarMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.EvmMeasuredDataVStrmSeg2Array);
                                        if (curPage == MarkerTrace.Trace2)
                                            windowIndex = 0;
                                        else
                                            windowIndex = 1;
                                    }
                                }

                                data = _iqPolarMimoV[windowIndex].Value;
                                break;

                            case ViewSelect.FRMimo:
                                ary_markerXFreqRespStream = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResStrmArray");
                                ary_markerXFreqRespChannel = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResChanArray");
                                ary_markerXFreqRespSegment = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResSegArray");
                                markerXStream = ary_markerXFreqRespStream[windowIndex].Value;
                                markerXChennel = ary_markerXFreqRespChannel[windowIndex].Value;
                                markerXSegment = ary_markerXFreqRespSegment[windowIndex].Value;
                                // Stream-by-stream flattened index, with numbering from 1, the
                                // same layout GetMarkerAbsYPosList uses for this view.
                                Int32 markerFRSegment = (markerXStream - 1) * iMaximumChanStrms + markerXChennel;
                                if (ary_markerXFreqRespSegment[windowIndex].Value == 2)
                                {
                                    _frMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP]);
                                }
                                data = _frMimoV[markerFRSegment - 1].Value;
                                break;

                            case ViewSelect.EVCMimo:
                                // When IsTwo80 holds, Trace2 and Trace4 read the second-segment
                                // list as streams 0 and 1; there is no page-2 shift here.
                                if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd))
                                {
                                    if (curPage == MarkerTrace.Trace2 || curPage == MarkerTrace.Trace4)
                                    {
                                        _evcMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER]);
                                        if (curPage == MarkerTrace.Trace2)
                                            windowIndex = 0;
                                        else
                                            windowIndex = 1;
                                    }
                                }

                                data = _evcMimoV[windowIndex].Value;
                                break;

                            case ViewSelect.EVSMimo:
                                // Picks the second-segment list matching evsViewType for Trace2
                                // and Trace4 when IsTwo80 holds.
                                if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd))
                                {
                                    if (curPage == MarkerTrace.Trace2 || curPage == MarkerTrace.Trace4)
                                    {
                                        if ((int)evsViewType.Value == (int)EvmVsSymbolViewType.Symbol)
                                        {
                                            _evsMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL]);
                                        }
                                        else
                                        {
                                            _evsMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN]);
                                        }

                                        if (curPage == MarkerTrace.Trace2)
                                            windowIndex = 0;
                                        else
                                            windowIndex = 1;
                                    }
                                }

                                data = _evsMimoV[windowIndex].Value;
                                break;

                            case ViewSelect.EIMimo:
                                ary_markerXFreqRespStream = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseStrmArray");
                                ary_markerXFreqRespChannel = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseChanArray");
                                ary_markerXFreqRespSegment = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseSegArray");
                                markerXStream = ary_markerXFreqRespStream[windowIndex].Value;
                                markerXChennel = ary_markerXFreqRespChannel[windowIndex].Value;
                                markerXSegment = ary_markerXFreqRespSegment[windowIndex].Value;
                                // The index here is built stream-major, the same order
                                // GetMarkerAbsYPosList uses for the same view.
                                Int32 markerChannelEqiIndex = (markerXStream - 1) * iMaximumChanStrms + markerXChennel;
                                if (ary_markerXFreqRespSegment[windowIndex].Value == 2)
                                {
                                    _eiMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL]);
                                }
                                data = _eiMimoV[markerChannelEqiIndex - 1].Value;
                                break;

                            // The same page-to-list mapping as GetMarkerAbsYPosList when IsTwo80
                            // holds. Without it, the window index is used with no page-2 shift.
                            case ViewSelect.SEMMimo:
                                if (!BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd))
                                {
                                    data = _semMimoV[windowIndex].Value;
                                }
                                else
                                {
                                    if (curPage == MarkerTrace.Trace4)
                                        data = _semMimoV[3].Value;
                                    else if (curPage == MarkerTrace.Trace2)
                                        data = _semMimoV[2].Value;
                                    else if (curPage == MarkerTrace.Trace3)
                                        data = _semMimoV[1].Value;
                                    else
                                        data = _semMimoV[0].Value;
                                }
                                break;

                            case ViewSelect.SFMimo:
                                // Without IsTwo80, page 2 adds 4 to the window index for every
                                // mimo type.
                                if (!BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd))
                                {
                                    if ((Int32)viewPageNumber.Value == 2)
                                    {
                                        windowIndex = windowIndex + 4; ;
                                    }
                                }
                                else
                                {
                                    // With IsTwo80, Trace2 and Trace4 of any mimo type other than
                                    // 4 use the second-segment list. On page 2, the remaining
                                    // cases use it as well.
                                    if ((WlanMimoType)mimoType.Value != (WlanMimoType)4 && ((curPage == MarkerTrace.Trace2) || (curPage == MarkerTrace.Trace4)))
                                    {
                                        _flatnessMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
                                    }
                                    else if ((Int32)viewPageNumber.Value == 2)
                                    {
                                        _flatnessMimoV = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[(Int32)WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS]);
                                    }

                                    // Trace2 and Trace4 then read elements 0 and 1, while Trace1
                                    // and Trace3 keep their mapped index.
                                    if (curPage == MarkerTrace.Trace2)
                                        windowIndex = 0;
                                    else if (curPage == MarkerTrace.Trace4)
                                        windowIndex = 1;
                                }

                                data = _flatnessMimoV[windowIndex].Value;

                                break;
                        }
                    }
                    break;

                // Pages beyond Trace4 search the IQ list at the mapped window.
                default:
                    {
                        data = _iqPolarMimoV[windowIndex].Value;
                    }
                    break;
            }


            // IQ data is interleaved I, Q, so the search runs on I² + Q² per point; for example,
            // the pair (3, 4) becomes 25. The resulting list has half as many entries, and the
            // peak index counts points, not list elements.
            if (PeakPoint == 1)
            {
                float[] dataF = new float[(((ListValue)data).Length / 2)];
                for(int i=0; i < dataF.Length; i++)
                {
                    dataF[i] = (float)(double)(data)[i*2] * (float)(double)(data)[i*2] + (float)(double)(data)[i*2+1] * (float)(double)(data)[i*2+1];
                }
                ListValue dataLV = new ListValue(dataF);
                // For the symbol views GetPeakIndex removes the measurement offset from markPos,
                // and MarkerAbsXFromTraceIndex adds it back. The stored X is therefore in the
                // marker's own unit.
                Int32 peakPos = GetPeakIndex(curPage, markPos, searchMode, dataLV);
                Int64 peakXIndex = (Int64)peakPos;
                Double xIndex = MarkerAbsXFromTraceIndex(markrNum - 1, (double)peakXIndex);
                MarkerXDataArray[markrNum - 1].Value = xIndex;
            }
            else
            {
                // Other views search the list as stored, with the index converted back in the same
                // way.
                Int32 peakPos = GetPeakIndex(curPage, markPos, searchMode, data);
                Int64 peakXIndex = (Int64)peakPos;
                Double xIndex = MarkerAbsXFromTraceIndex(markrNum - 1, (double)peakXIndex);
                MarkerXDataArray[markrNum - 1].Value = xIndex;
            }
        }

        /// <summary>
        /// Tags the view of the marker's page with a code: 1 for IQ polar, 2 for frequency
        /// response, 3 for EVM per carrier, 4 for EVM per symbol, 5 for impulse, 6 for SEM and 7
        /// for flatness. Unlisted views and pages get 0. PeakSearch only treats code 1 differently.
        /// </summary>
        protected override Int32 GetResultTraceIndex(Int32 index)
        {
            Int32 peakPoint = 0;
            Int32 iTrace = (int)GetMarkerTrace(index);
            MarkerTrace selectedPage = (MarkerTrace)iTrace;
            IEnumParameter viewTypeParam = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);

            switch (selectedPage)
            {
                case MarkerTrace.Trace1:
                case MarkerTrace.Trace2:
                case MarkerTrace.Trace3:
                case MarkerTrace.Trace4:
                    {
                        switch ((ViewSelect)viewTypeParam.Value)
                        {
                            case ViewSelect.IQPMimo:
                                peakPoint = 1;
                                break;

                            case ViewSelect.FRMimo:
                                peakPoint = 2;
                                break;

                            case ViewSelect.EVCMimo:
                                peakPoint = 3;
                                break;

                            case ViewSelect.EVSMimo:
                                peakPoint = 4;
                                break;
                            
                            case ViewSelect.EIMimo:
                                peakPoint = 5;
                                break;

                            case ViewSelect.SEMMimo:
                                peakPoint = 6;
                                break;

                            case ViewSelect.SFMimo:
                                peakPoint = 7;
                                break;
                        }
                    }
                    break;
            }
            return peakPoint;
        }

        /// <summary>
        /// Searches trace for a peak relative to the point at index and returns the point found. A
        /// null or empty trace returns 0. If index is at or past the end after adjustment,
        /// trace.Length is returned without searching.
        /// </summary>
        protected override Int32 GetPeakIndex(MarkerTrace markerTrace, Int32 index, WlanEVMMarkerDataHandler.MarkerNextPeakSearchMode mode, ListValue trace)
        {
			if (trace == null || trace.Length == 0)
            {
                return 0;
            }

            // The view decides whether index is a trace position already or a symbol that still
            // carries the measurement offset.
            IEnumParameter viewTypeParam = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);

            switch (markerTrace)
            {
                case MarkerTrace.Trace1:
                case MarkerTrace.Trace2:
                case MarkerTrace.Trace3:
                case MarkerTrace.Trace4:
                    {
                        switch ((ViewSelect)viewTypeParam.Value)
                        {
                            case ViewSelect.FRMimo:
                            case ViewSelect.EVCMimo:
                            case ViewSelect.EIMimo:
                            case ViewSelect.SEMMimo:
                            case ViewSelect.SFMimo:
                                break;

                            default:
                                // Symbol views and unlisted views lose the measurement offset,
                                // clamped at 0. For example, markPos 1 with offset 2 becomes 0
                                // rather than -1.
                                index = index - m_MeasOffset.Value;
                                if (index < 0)
                                    index = 0;
                                break;
                        }
                    }
                    break;
                default:
                    {
                        index = index - m_MeasOffset.Value;
                        if (index < 0)
                            index = 0;
                    }
                    break;
            }
            // This check comes before any trace[index] read in the Next modes, so those reads stay
            // inside the trace.
            if (index >= trace.Length)
                return trace.Length;

			Double data;
			Int32 peakIndex = 0;
			Int32 first;
			Int32 last;
			
			// max acts as a ceiling. AllMax, AllMin and unknown modes use Double.MaxValue, so any
			// finite value qualifies. The Next modes use the value under the marker, so only
			// strictly lower values can win.
			Double max = 0.0;
			bool searchMin = false;

            switch(mode)
			{
                // AllMax scans the whole trace for its largest value.
                case MarkerNextPeakSearchMode.AllMax:
					searchMin = false;
					first = 0;
					last = trace.Length;
					max = Double.MaxValue;
					break;

				// AllMin scans the whole trace for its smallest value, and ignores max.
				case MarkerNextPeakSearchMode.AllMin:
					searchMin = true;
					first = 0;
					last = trace.Length;
					max = Double.MaxValue;
					break;

				// NextAll finds the largest value strictly below the current one anywhere in the
				// trace. Example: for trace [1, 5, 3, 4] with the marker on index 1 (value 5), it
				// returns index 3 (value 4).
				case MarkerNextPeakSearchMode.NextAll:
                    {
						first = 0;
						last = trace.Length;
                        float temp = (float)trace[index];
						max = temp;
                    }
					break;

                // NextRight scans from index + 1 to the end. With the same trace and marker it
                // also returns index 3.
                case MarkerNextPeakSearchMode.NextRight:
                    {
						first = index + 1;
						last = trace.Length;
                        float temp = (float)trace[index];
						max = temp;
					}
					break;
                // NextLeft scans from 0 up to but not including index. With the same trace and
                // marker it returns index 0 (value 1).
                case MarkerNextPeakSearchMode.NextLeft:
                    {
						first = 0;
						last = index;
                        float temp = (float)trace[index];
						max = temp;
					}
					break;

				// Any other mode behaves like AllMax.
				default:
					{
						first = 0;
						last = trace.Length;
						max = Double.MaxValue;
					}
					break;
			}
			// Starting from index means that a search with no qualifying point leaves the marker
			// where it is. This happens, for example, with NextRight from the last point or
			// NextLeft from point 0.
			peakIndex = index;

            // The minimum search keeps the first of equal smallest values, because the test is
            // strict.
            if (searchMin)
            {
                data = Double.MaxValue;
                for (Int32 i = first; i < last; i++)
                {
                    float datafloat = (float)trace[i];
                    Double dt = (Double)datafloat;
                    if (dt < data)
                    {
                        peakIndex = i;
                        data = dt;
                    }
                }
            }
            else
            {
                // Values are narrowed to float before comparing, the same way the ceiling was. A
                // value equal to the current best never replaces it, so the earliest of equal
                // peaks wins.
                data = Double.MinValue;
                for (Int32 i = first; i < last; i++)
                {
                    float datafloat = (float)trace[i];
                    Double dt = (Double)datafloat;
                    if (dt > data)
                    {
                        // The ceiling keeps Next searches below the marker's own value, so
                        // repeated NextAll calls step down through progressively lower peaks.
                        if (dt < max)
                        {
                            peakIndex = i;
                            data = dt;
                        }
                    }
                }
            }

			return peakIndex;
		}

        /// <summary>
        /// Writes an active marker's absolute X back into the current view's parameter, then
        /// recomputes the absolute X from that parameter, so the position passes through the view's
        /// own conversion. For a delta marker, CheckXDiffMarkerValid must accept both pages. The
        /// reference marker then stores its own absolute X, and the delta stores the difference.
        /// Inactive markers and pages beyond Trace4 are left alone.
        /// </summary>
        public override void RefreshOnMarkerChanged(int index, MarkerTrace traceEnum)
        {
            if (GetMarkerState(index))
            {
                MarkerDepInfos.MarkerType markerType = GetMarkerType(index);

                // Each delta branch writes the reference marker first and the delta second,
                // because the recompute at the end of each branch adds the two stored values.
                if (markerType.Equals(MarkerDepInfos.MarkerType.Delta))
                {
                    IEnumParameter viewTypeParam = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);
                    switch (traceEnum)
                    {
                        case MarkerTrace.Trace1:
                        case MarkerTrace.Trace2:
                        case MarkerTrace.Trace3:
                        case MarkerTrace.Trace4:
                            {
                                switch ((ViewSelect)viewTypeParam.Value)
                                {
                                    case ViewSelect.FRMimo:
                                        {
                                            // Marker references are 1-based.
                                            int markerXRef = GetMarkerReference(index) - 1;
                                            IEnumParameter markerTypeXRef = MarkerTraceDataArray[markerXRef];
                                            MarkerTrace traceTypeXRef = (MarkerTrace)markerTypeXRef.Value;

                                            if (CheckXDiffMarkerValid(traceEnum, traceTypeXRef))
                                            {
                                                // Casting to int truncates toward zero. A reference
                                                // at 12.7 is stored as 12, and with the marker at 15
                                                // the delta parameter becomes 3.
                                                int absPos = (int)GetMarkerAbsXPosition(index);
                                                int absPosXRef = (int)GetMarkerAbsXPosition(markerXRef);

                                                if (absPosXRef > Int32.MaxValue || absPosXRef < Int32.MinValue)
                                                {
                                                    break;
                                                }

                                                // Handlers are detached around each write so these
                                                // stores do not trigger MarkerXFreqRespChanged. The
                                                // single update call below does the recompute once
                                                // both values are in place.
                                                _markerXFreqRespArray[markerXRef].ValueChanged -= _eventHanderFreqRespChanged;
                                                _markerXFreqRespArray[markerXRef].Value = absPosXRef;
                                                _markerXFreqRespArray[markerXRef].ValueChanged += _eventHanderFreqRespChanged;

                                                // The difference uses the truncated positions, so
                                                // the delta's stored offset is an integer.
                                                int freqRespIndex = absPos - absPosXRef;

                                                if (freqRespIndex > Int32.MaxValue || freqRespIndex < Int32.MinValue)
                                                {
                                                    break;
                                                }

                                                _markerXFreqRespArray[index].ValueChanged -= _eventHanderFreqRespChanged;
                                                _markerXFreqRespArray[index].Value = freqRespIndex;
                                                _markerXFreqRespArray[index].ValueChanged += _eventHanderFreqRespChanged;

                                                // Recomputes the absolute X as ConvMarkerXSymbol of
                                                // offset plus reference.
                                                updateAbsXPosFromFreqResp(index);
                                            }
                                        }
                                        break;

                                    case ViewSelect.EVCMimo:
                                        {
                                            int markerXRef = GetMarkerReference(index) - 1;
                                            IEnumParameter markerTypeXRef = MarkerTraceDataArray[markerXRef];
                                            MarkerTrace traceTypeXRef = (MarkerTrace)markerTypeXRef.Value;

                                            if (CheckXDiffMarkerValid(traceEnum, traceTypeXRef))
                                            {
                                                // Refresh Div Pt
                                                int absPos = (int)GetMarkerAbsXPosition(index);
                                                int absPosXRef = (int)GetMarkerAbsXPosition(markerXRef);

                                                if (absPosXRef > Int32.MaxValue || absPosXRef < Int32.MinValue)
                                                {
                                                    break;
                                                }

                                                // EVM per carrier uses the inherited subcarrier
                                                // parameters and handler in the same pattern,
                                                // storing integers as doubles.
                                                m_markerXSubCarrierArray[markerXRef].ValueChanged -= m_eventHanderSubcarrierChanged;
                                                m_markerXSubCarrierArray[markerXRef].Value = (double)absPosXRef;
                                                m_markerXSubCarrierArray[markerXRef].ValueChanged += m_eventHanderSubcarrierChanged;

                                                int subcarrierIndex = absPos - absPosXRef;

                                                if (subcarrierIndex > Int32.MaxValue || subcarrierIndex < Int32.MinValue)
                                                {
                                                    break;
                                                }

                                                m_markerXSubCarrierArray[index].ValueChanged -= m_eventHanderSubcarrierChanged;
                                                m_markerXSubCarrierArray[index].Value = (double)subcarrierIndex;
                                                m_markerXSubCarrierArray[index].ValueChanged += m_eventHanderSubcarrierChanged;

                                                updateAbsXPosFromSubCarrier(index);
                                            }
                                        }
                                        break;

                                    case ViewSelect.IQPMimo:
                                    case ViewSelect.EVSMimo:
                                    default:
                                        {
                                            // Symbol views and unlisted views go through
                                            // ConvMarkerXSymbol. The reference stores its
                                            // converted position and the delta stores the
                                            // difference of the two converted positions.
                                            int markerXRef = GetMarkerReference(index) - 1;
                                            IEnumParameter markerTypeXRef = MarkerTraceDataArray[markerXRef];
                                            MarkerTrace traceTypeXRef = (MarkerTrace)markerTypeXRef.Value;

                                            if (CheckXDiffMarkerValid(traceEnum, traceTypeXRef))
                                            {
                                                // Refresh Div Pt
                                                int absPos = (int)GetMarkerAbsXPosition(index);
                                                int absPosXRef = (int)GetMarkerAbsXPosition(markerXRef);

                                                // The reference's truncated position is converted
                                                // before it is stored.
                                                int symbolRef = (int)ConvMarkerXSymbol(absPosXRef);

                                                if (symbolRef > Int32.MaxValue || symbolRef < Int32.MinValue)
                                                {
                                                    break;
                                                }

                                                m_markerXSymbolArray[markerXRef].ValueChanged -= m_eventHanderSymbolChanged;
                                                m_markerXSymbolArray[markerXRef].Value = (double)symbolRef;
                                                m_markerXSymbolArray[markerXRef].ValueChanged += m_eventHanderSymbolChanged;

                                                // Both positions are converted before subtracting,
                                                // so the offset is in symbol units rather than raw
                                                // X.
                                                int symbol = (int)(ConvMarkerXSymbol(absPos) - ConvMarkerXSymbol(absPosXRef));
                                                if (symbol > Int32.MaxValue || symbol < Int32.MinValue)
                                                {
                                                    break;
                                                }

                                                m_markerXSymbolArray[index].ValueChanged -= m_eventHanderSymbolChanged;
                                                m_markerXSymbolArray[index].Value = (double)symbol;
                                                m_markerXSymbolArray[index].ValueChanged += m_eventHanderSymbolChanged;

                                                // Recomputes the absolute X from the symbol
                                                // parameters just written.
                                                updateAbsXPosFromSymbol(index);
                                            }
                                        }
                                        break;

                                    case ViewSelect.EIMimo:
                                        {
                                            int markerXRef = GetMarkerReference(index) - 1;
                                            IEnumParameter markerTypeXRef = MarkerTraceDataArray[markerXRef];
                                            MarkerTrace traceTypeXRef = (MarkerTrace)markerTypeXRef.Value;

                                            if (CheckXDiffMarkerValid(traceEnum, traceTypeXRef))
                                            {
                                                // Refresh Eq Pt
                                                double absPos = GetMarkerAbsXPosition(index);
                                                double absPosXRef = GetMarkerAbsXPosition(markerXRef);

                                                // The reference stores its rounded time with its
                                                // handler detached.
                                                _markerXEqImplArray[markerXRef].ValueChanged -= _eventHanderEqImplChanged;
                                                _markerXEqImplArray[markerXRef].Value = timeAccurate(absPosXRef);
                                                _markerXEqImplArray[markerXRef].ValueChanged += _eventHanderEqImplChanged;

                                                // The offset is taken from the unrounded positions
                                                // and rounded only when stored.
                                                double subcarrierIndex = absPos - absPosXRef;

                                                _markerXEqImplArray[index].ValueChanged -= _eventHanderEqImplChanged;
                                                _markerXEqImplArray[index].Value = timeAccurate(subcarrierIndex);
                                                _markerXEqImplArray[index].ValueChanged += _eventHanderEqImplChanged;

                                                updateAbsXPosFromEqImpl(index);
                                            }
                                        }
                                        break;

                                    case ViewSelect.SEMMimo:
                                        {
                                            int markerXRef = GetMarkerReference(index) - 1;
                                            IEnumParameter markerTypeXRef = MarkerTraceDataArray[markerXRef];
                                            MarkerTrace traceTypeXRef = (MarkerTrace)markerTypeXRef.Value;

                                            if (CheckXDiffMarkerValid(traceEnum, traceTypeXRef))
                                            {
                                                // SEM positions are kept unrounded here; rounding
                                                // happens in updateAbsXPosFromSemSpectrum.
                                                double absPos = GetMarkerAbsXPosition(index);
                                                double absPosXRef = GetMarkerAbsXPosition(markerXRef);

                                                _markerXSemSpectrumArray[markerXRef].ValueChanged -= _eventHanderSemSpectrumChanged;
                                                _markerXSemSpectrumArray[markerXRef].Value = absPosXRef;
                                                _markerXSemSpectrumArray[markerXRef].ValueChanged += _eventHanderSemSpectrumChanged;

                                                // The delta parameter holds the frequency difference
                                                // between the two markers.
                                                double subcarrierIndex = absPos - absPosXRef;

                                                _markerXSemSpectrumArray[index].ValueChanged -= _eventHanderSemSpectrumChanged;
                                                _markerXSemSpectrumArray[index].Value = subcarrierIndex;
                                                _markerXSemSpectrumArray[index].ValueChanged += _eventHanderSemSpectrumChanged;

                                                updateAbsXPosFromSemSpectrum(index);
                                            }
                                        }
                                        break;

                                    case ViewSelect.SFMimo:
                                        {
                                            int markerXRef = GetMarkerReference(index) - 1;
                                            IEnumParameter markerTypeXRef = MarkerTraceDataArray[markerXRef];
                                            MarkerTrace traceTypeXRef = (MarkerTrace)markerTypeXRef.Value;

                                            if (CheckXDiffMarkerValid(traceEnum, traceTypeXRef))
                                            {
                                                // Refresh Div Pt
                                                int absPos = (int)GetMarkerAbsXPosition(index);
                                                int absPosXRef = (int)GetMarkerAbsXPosition(markerXRef);

                                                if (absPosXRef > Int32.MaxValue || absPosXRef < Int32.MinValue)
                                                {
                                                    break;
                                                }

                                                // Flatness follows the frequency response pattern,
                                                // with integer positions and its own handler.
                                                _markerXFlatnessArray[markerXRef].ValueChanged -= _eventHandlerFlatnessChanged;
                                                _markerXFlatnessArray[markerXRef].Value = (int)absPosXRef;
                                                _markerXFlatnessArray[markerXRef].ValueChanged += _eventHandlerFlatnessChanged;

                                                int subcarrierIndex = absPos - absPosXRef;

                                                if (subcarrierIndex > Int32.MaxValue || subcarrierIndex < Int32.MinValue)
                                                {
                                                    break;
                                                }

                                                _markerXFlatnessArray[index].ValueChanged -= _eventHandlerFlatnessChanged;
                                                _markerXFlatnessArray[index].Value = subcarrierIndex;
                                                _markerXFlatnessArray[index].ValueChanged += _eventHandlerFlatnessChanged;

                                                updateAbsXPosFromFlatness(index);
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // A normal marker's parameter simply takes its own absolute X, converted as in
                    // the matching delta branch. The absolute X is then rebuilt from it.
                    IEnumParameter viewTypeParam = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);
                    switch (traceEnum)
                    {
                        case MarkerTrace.Trace1:
                        case MarkerTrace.Trace2:
                        case MarkerTrace.Trace3:
                        case MarkerTrace.Trace4:
                            {
                                switch ((ViewSelect)viewTypeParam.Value)
                                {
                                    case ViewSelect.FRMimo:
                                        {
                                            // Truncated toward zero, so an absolute X of 7.9
                                            // becomes index 7.
                                            int absPos = (int)GetMarkerAbsXPosition(index);

                                            if (absPos > Int32.MaxValue || absPos < Int32.MinValue)
                                            {
                                                break;
                                            }

                                            _markerXFreqRespArray[index].ValueChanged -= _eventHanderFreqRespChanged;
                                            _markerXFreqRespArray[index].Value = absPos;
                                            _markerXFreqRespArray[index].ValueChanged += _eventHanderFreqRespChanged;

                                            updateAbsXPosFromFreqResp(index);
                                        }
                                        break;

                                    case ViewSelect.EVCMimo:
                                        {
                                            int absPos = (int)GetMarkerAbsXPosition(index);

                                            if (absPos > Int32.MaxValue || absPos < Int32.MinValue)
                                            {
                                                break;
                                            }

                                            // Stored as a whole-number double in the inherited
                                            // subcarrier array.
                                            m_markerXSubCarrierArray[index].ValueChanged -= m_eventHanderSubcarrierChanged;
                                            m_markerXSubCarrierArray[index].Value = (double)absPos;
                                            m_markerXSubCarrierArray[index].ValueChanged += m_eventHanderSubcarrierChanged;

                                            updateAbsXPosFromSubCarrier(index);
                                        }
                                        break;

                                    case ViewSelect.IQPMimo:
                                    case ViewSelect.EVSMimo:
                                    default:
                                        {
                                            // The truncated position is converted to a symbol
                                            // before it is stored.
                                            int absPos = (int)GetMarkerAbsXPosition(index);
                                            int symbol = (int)ConvMarkerXSymbol(absPos);

                                            if (symbol > Int32.MaxValue || symbol < Int32.MinValue)
                                            {
                                                break;
                                            }

                                            m_markerXSymbolArray[index].ValueChanged -= m_eventHanderSymbolChanged;
                                            m_markerXSymbolArray[index].Value = (double)symbol;
                                            m_markerXSymbolArray[index].ValueChanged += m_eventHanderSymbolChanged;

                                            updateAbsXPosFromSymbol(index);
                                        }
                                        break;

                                    case ViewSelect.EIMimo:
                                        {
                                            // The stored time is rounded to whole picoseconds
                                            // before the recompute.
                                            double absPos = GetMarkerAbsXPosition(index);

                                            _markerXEqImplArray[index].ValueChanged -= _eventHanderEqImplChanged;
                                            _markerXEqImplArray[index].Value = timeAccurate(absPos);
                                            _markerXEqImplArray[index].ValueChanged += _eventHanderEqImplChanged;

                                            updateAbsXPosFromEqImpl(index);
                                        }
                                        break;

                                    case ViewSelect.SEMMimo:
                                        {
                                            // The frequency is stored as is and rounded when the
                                            // absolute X is rebuilt.
                                            double absPos = GetMarkerAbsXPosition(index);

                                            _markerXSemSpectrumArray[index].ValueChanged -= _eventHanderSemSpectrumChanged;
                                            _markerXSemSpectrumArray[index].Value = absPos;
                                            _markerXSemSpectrumArray[index].ValueChanged += _eventHanderSemSpectrumChanged;

                                            updateAbsXPosFromSemSpectrum(index);
                                        }
                                        break;

                                    case ViewSelect.SFMimo:
                                        {
                                            // Truncated to an integer flatness index like the
                                            // frequency response branch.
                                            int absPos = (int)GetMarkerAbsXPosition(index);

                                            if (absPos > Int32.MaxValue || absPos < Int32.MinValue)
                                            {
                                                break;
                                            }

                                            _markerXFlatnessArray[index].ValueChanged -= _eventHandlerFlatnessChanged;
                                            _markerXFlatnessArray[index].Value = (int)absPos;
                                            _markerXFlatnessArray[index].ValueChanged += _eventHandlerFlatnessChanged;

                                            updateAbsXPosFromFlatness(index);
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Subcarrier positions need no conversion in the MIMO views, so the inherited subcarrier
        /// logic receives them unchanged.
        /// </summary>
        protected override double ConvMarkerXSubCarrier(double markerPos)
        {
            return markerPos;
        }

        /// <summary>
        /// Rebuilds an active marker's absolute X from its frequency response parameter. A delta
        /// marker adds its reference's parameter first; an offset of 3 on a reference at 12 gives
        /// ConvMarkerXSymbol(15). Inactive markers keep their absolute X.
        /// </summary>
        protected void updateAbsXPosFromFreqResp(int index)
        {
            int i = _markerXFreqRespArray[index].Value;
            double absXPos = 0.0;

            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
                {
                    int index2 = GetMarkerReference(index) - 1;

                    int j = _markerXFreqRespArray[index2].Value;

                    // The reference is read from the parameter array, not from its absolute X, so
                    // the reference's parameter must be current, as RefreshOnMarkerChanged
                    // ensures.
                    absXPos = ConvMarkerXSymbol(i + j);

                    SetMarkerAbsXPosition(index, absXPos);
                }
                else
                {
                    absXPos = ConvMarkerXSymbol(i);

                    SetMarkerAbsXPosition(index, absXPos);
                }
            }
        }

        /// <summary>
        /// Returns the stored parameter, which is an offset for a delta marker.
        /// </summary>
        public int GetMarkerFreqResp(int index)
        {
            return _markerXFreqRespArray[index].Value;
        }

        /// <summary>
        /// Truncates the absolute X toward zero, then applies an identity conversion.
        /// </summary>
        public int GetMarkerXFreqResp(Int32 index)
        {
            int markerPos = (int)GetMarkerAbsXPosition(index);

            return ConvMarkerXFreqResp(markerPos);
        }

        /// <summary>
        /// Identity mapping: in the MIMO frequency response view the X position is already the
        /// integer index.
        /// </summary>
        private int ConvMarkerXFreqResp(Int32 markerPos)
        {
            return markerPos;
        }

        /// <summary>
        /// Like the frequency response update, but with times. The sum of the delta offset and the
        /// reference time is rounded to whole picoseconds before it becomes the absolute X. The
        /// 1.6e-6 starting value is overwritten on each path that uses numC.
        /// </summary>
        protected void updateAbsXPosFromEqImpl(int index)
        {
            Double numA = _markerXEqImplArray[index].Value;
            Double numC = 1.6e-6;

            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
                {
                    int index2 = GetMarkerReference(index) - 1;

                    Double numB = _markerXEqImplArray[index2].Value;

                    // Rounding after the sum keeps the result on the picosecond grid even when the
                    // two parts carry floating-point noise.
                    numC = timeAccurate(numA + numB);

                    SetMarkerAbsXPosition(index, numC);
                }
                else
                {
                    numC = timeAccurate(numA);

                    SetMarkerAbsXPosition(index, numC);
                }

            }
        }

        /// <summary>
        /// Rebuilds the absolute X from the SEM parameter, adding the reference's value for a delta
        /// marker. The result is rounded by ConvMarkerXFreq.
        /// </summary>
        protected void updateAbsXPosFromSemSpectrum(int index)
        {
            double numA = _markerXSemSpectrumArray[index].Value;
            double numC = 0.0;

            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
                {
                    int index2 = GetMarkerReference(index) - 1;

                    double numB = _markerXSemSpectrumArray[index2].Value;

                    // Example: an offset of 12000.4 on a reference at 5150000000 gives 5150012000.
                    numC = ConvMarkerXFreq(numA + numB);

                    SetMarkerAbsXPosition(index, numC);
                }
                else
                {
                    numC = ConvMarkerXFreq(numA);

                    SetMarkerAbsXPosition(index, numC);
                }
            }
        }

        /// <summary>
        /// Returns the stored time, which is an offset for a delta marker.
        /// </summary>
        public double GetMarkerEqImpl(int index)
        {
            return _markerXEqImplArray[index].Value;
        }

        /// <summary>
        /// Takes DataObject.SyncRoot so the write is serialized with other code locking the same
        /// object. The handler stays attached, so the change is handled like a user edit.
        /// </summary>
        public void SetMarkerEqImpl(int index, double val)
        {
            lock (DataObject.SyncRoot)
            {
                _markerXEqImplArray[index].Value = val;
            }
        }


        /// <summary>
        /// Truncates the absolute time toward zero; any time below one unit therefore returns 0.
        /// </summary>
        public int GetMarkerXEqImpl(Int32 index)
        {
            int markerPos = (int)GetMarkerAbsXPosition(index);

            return ConvMarkerXEqImpl(markerPos);
        }

        private int ConvMarkerXEqImpl(int markerPos)
        {
            return markerPos;
        }

        /// <summary>
        /// Returns the stored frequency, which is an offset for a delta marker.
        /// </summary>
        public double GetMarkerSemSpectrum(int index)
        {
            return _markerXSemSpectrumArray[index].Value;
        }

        /// <summary>
        /// The same locked write as SetMarkerEqImpl, with the SEM handler left attached.
        /// </summary>
        public void SetMarkerSemSpectrum(int index, double val)
        {
            lock (DataObject.SyncRoot)
            {
                _markerXSemSpectrumArray[index].Value = val;
            }
        }


        /// <summary>
        /// Truncates the absolute frequency toward zero before the identity conversion.
        /// </summary>
        public int GetMarkerXSemSpectrum(Int32 index)
        {
            int markerPos = (int)GetMarkerAbsXPosition(index);

            return ConvMarkerXSemSpectrum(markerPos);
        }

        private int ConvMarkerXSemSpectrum(int markerPos)
        {
            return markerPos;
        }

        /// <summary>
        /// Rebuilds absolute X from the flatness parameter, exactly as updateAbsXPosFromFreqResp
        /// does for the frequency response array.
        /// </summary>
        protected void updateAbsXPosFromFlatness(int index)
        {
            int i = _markerXFlatnessArray[index].Value;
            double absXPos = 0.0;

            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
                {
                    int index2 = GetMarkerReference(index) - 1;

                    int j = _markerXFlatnessArray[index2].Value;

                    absXPos = ConvMarkerXSymbol(i + j);

                    SetMarkerAbsXPosition(index, absXPos);
                }
                else
                {
                    absXPos = ConvMarkerXSymbol(i);

                    SetMarkerAbsXPosition(index, absXPos);
                }
            }
        }

        /// <summary>
        /// Returns the stored flatness index, which is an offset for a delta marker.
        /// </summary>
        public int GetMarkerFlatness(int index)
        {
            return _markerXFlatnessArray[index].Value;
        }

        /// <summary>
        /// Truncates the absolute X toward zero, then applies the identity conversion.
        /// </summary>
        public int GetMarkerXFlatness(Int32 index)
        {
            int markerPos = (int)GetMarkerAbsXPosition(index);

            return ConvMarkerXFlatness(markerPos);
        }

        private int ConvMarkerXFlatness(Int32 markerPos)
        {
            return markerPos;
        }

        /// <summary>
        /// Reacts to a radio standard change. It sets the sample spacing and the end bypass count,
        /// then puts every marker back on Trace1. The loop runs to
        /// WlanEVMMarkerDataHandler.MARKER_NUM rather than _numOfMarkers.
        /// </summary>
        protected override void DoRadioStdChanged()
        {
            // Updates sample rate
            if ((WLANRadioStandard)m_radioStd.Value == (WLANRadioStandard)5)
            {
                // Radio standard value 5 halves the sample spacing and doubles the bypass count
                // compared with every other standard.
                m_SampleTimeDelta = 2.5e-8;
                m_EndBypassPoints = 8;
            }
            else
            {
                m_SampleTimeDelta = 5e-8;
                m_EndBypassPoints = 4;
            }

            for (Int32 i = 0; i < WlanEVMMarkerDataHandler.MARKER_NUM; i++)
            {
                this.MarkerTraceDataArray[i].Value = MarkerTrace.Trace1;
            }
        }

        /// <summary>
        /// Rounds a time to the nearest whole picosecond, with ties going to the even count. For
        /// example, 1.2345678e-9 is 1234.5678 ps, which rounds to 1235 and returns 1.235e-9.
        /// </summary>
        private double timeAccurate(double time)
        {
            double timeInPs = time * 1e12;
            // The picosecond count is held in an int, which bounds the times this can represent.
            int t = (int)Math.Round(timeInPs);
            double accurateTime = t / 1e12;
            return accurateTime;
        }

        /// <summary>
        /// Rounds a SEM frequency to the nearest whole unit, with ties going to the even neighbour,
        /// so 100.5 becomes 100.
        /// </summary>
        protected double ConvMarkerXFreq(double freq)
        {
            return Math.Round(freq);
        }

        /// <summary>
        /// Returns the SEM span for the radio standard. The base value is 60000000.0, multiplied by
        /// 2 for values 5 and 7, by 4 for value 8, and by 8 for value 10. Value 9 reads
        /// m_fftSemSpanForTwo80M instead. Any other value uses the base.
        /// </summary>
        public double GetSemSpanInfo()
        {
            double spanInfo = 60000000.0;

            WLANRadioStandard radiostd = (WLANRadioStandard)m_radioStd.Value;

            switch (radiostd)
            {
                case (WLANRadioStandard)4:
                case (WLANRadioStandard)6:
                    spanInfo = 60000000.0;
                    break;

                case (WLANRadioStandard)5:
                case (WLANRadioStandard)7:
                    spanInfo = 60000000.0 * 2;
                    break;

                case (WLANRadioStandard)8:
                    spanInfo = 60000000.0 * 4;
                    break;

                case (WLANRadioStandard)10:
                    spanInfo = 60000000.0 * 8;
                    break;
                // Only this standard takes the span from a parameter, so its SEM width can vary at
                // run time.
                case (WLANRadioStandard)9:
                    spanInfo = m_fftSemSpanForTwo80M.Value;
                    break;

                default:
                    spanInfo = 60000000.0;
                    break;
            }
            return spanInfo;
        }

        /// <summary>
        /// Returns the low edge of the SEM span. For most standards this is the center frequency
        /// minus half the span; a center of 5180000000 with span 60000000 gives 5150000000.
        /// </summary>
        public double GetSemStartFrequency()
        {
            IFrequencyParameter fSeg1 = _dataDictionary.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
            IFrequencyParameter fSeg2 = _dataDictionary.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
            IFrequencyParameter CenterFrequency = _dataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;

            Double spanInfo = GetSemSpanInfo();

            WLANRadioStandard radiostd = (WLANRadioStandard)m_radioStd.Value;

            double startfFreq;

            switch (radiostd)
            {
                case (WLANRadioStandard)4:
                case (WLANRadioStandard)5:
                case (WLANRadioStandard)6:
                case (WLANRadioStandard)7:
                case (WLANRadioStandard)8:
                case (WLANRadioStandard)10:
                    startfFreq = CenterFrequency.Value - spanInfo / 2;
                    break;

                case (WLANRadioStandard)9:
                    // Standard 9 starts 140000000.0 below the lower of the two segment
                    // frequencies, whatever the span.
                    startfFreq = Math.Min(fSeg1.Value, fSeg2.Value) - 140000000.0;
                    break;

                default:
                    startfFreq = CenterFrequency.Value - spanInfo / 2;
                    break;
            }
            return startfFreq;
        }

        /// <summary>
        /// The middle of the span; for standards other than 9 this equals the center frequency.
        /// SemCenterFreqChanged and MarkerStateValueChanged place markers here.
        /// </summary>
        public double GetSemCenterFrequency()
        {
            double semCenterFreq = GetSemStartFrequency() + GetSemSpanInfo() / 2;
            return semCenterFreq;
        }

        /// <summary>
        /// Picks the SEM point count used by MarkerAbsXFromTraceIndex. With a span of 480000000 and
        /// a maximum IF bandwidth of 160000000, the ratio rounds up to 3, which is not above 3, so
        /// the shorter count is kept.
        /// </summary>
        private int GetSemSpectrumLength()
        {
            int ret = SEM_SPECTRUM_POINT;         // default sem point

            if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd) && Math.Ceiling(GetSemSpanInfo() / _maxLicensedIFBW) > 3)
                ret = SEM_LONG_SPECTRUM_POINT;

            return ret;
        }

        /// <summary>
        /// Maps a trace page to a window index, counting from 1, for the current view, mimo type
        /// and IsTwo80 result; callers subtract 1 to index lists. Many tables swap Trace2 and
        /// Trace3, sending Trace2 to 3 and Trace3 to 2, while Trace1 stays 1 and Trace4 becomes 4.
        /// Combinations not listed keep the default of 1.
        /// </summary>
        private int MarkerTraceToWindowIndex(MarkerTrace markerTraceIndex)
        {
            int traceWindowIndex = 1;
            IEnumParameter mimoType = _dataDictionary[NameStrings.MimoType] as IEnumParameter;
            IEnumParameter viewTypeParam = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);
            ViewSelect viewType = (ViewSelect)viewTypeParam.Value;
            WlanMimoType mimoCon = (WlanMimoType)mimoType.Value;
            // The IQ polar view has its own tables, because its list layout differs from the other
            // views.
            if (viewType == ViewSelect.IQPMimo)
            {
                // tracex index always start with '1'
                if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd) == false)
                {
                    // Mimo type 2 keeps the page order: Trace2 maps to 2, and every other page
                    // maps to 1.
                    if (mimoCon == (WlanMimoType)2)
                    {
                        if (markerTraceIndex == MarkerTrace.Trace2)
                            traceWindowIndex = 2;
                        else
                            traceWindowIndex = 1;
                    }
                    else if (mimoCon == (WlanMimoType)3)
                    {
                        // Mimo type 3 swaps Trace2 and Trace3; Trace4 maps to 1.
                        if (markerTraceIndex == MarkerTrace.Trace2)
                            traceWindowIndex = 3;
                        else if (markerTraceIndex == MarkerTrace.Trace3)
                            traceWindowIndex = 2;
                        else
                            traceWindowIndex = 1;
                    }
                    else if (mimoCon == (WlanMimoType)4 || mimoCon == (WlanMimoType)6 || mimoCon == (WlanMimoType)8)
                    {
                        // Mimo types 4, 6 and 8 share the swapped four-page table.
                        if (markerTraceIndex == MarkerTrace.Trace2)
                            traceWindowIndex = 3;
                        else if (markerTraceIndex == MarkerTrace.Trace3)
                            traceWindowIndex = 2;
                        else if (markerTraceIndex == MarkerTrace.Trace4)
                            traceWindowIndex = 4;
                        else
                            traceWindowIndex = 1;
                    }
                }
                else // two 80
                {
                    // When IsTwo80 holds, mimo type 2 spreads the pages over windows 1, 4, 2 and 5
                    // for Trace1 to Trace4.
                    if (mimoCon == (WlanMimoType)2)
                    {
                        if (markerTraceIndex == MarkerTrace.Trace2)
                            traceWindowIndex = 4;
                        else if (markerTraceIndex == MarkerTrace.Trace3)
                            traceWindowIndex = 2;
                        else if (markerTraceIndex == MarkerTrace.Trace4)
                            traceWindowIndex = 5;
                        else
                            traceWindowIndex = 1;
                    }
                    else
                    {
                        // Any other mimo type returns 0 when IsTwo80 holds.
                        traceWindowIndex = 0;
                    }
                }
            }
            else if (viewType == ViewSelect.FRMimo || viewType == ViewSelect.EIMimo)
            {
                // Frequency response and impulse always use the swapped four-page table, whatever
                // the mimo type and IsTwo80 result.
                if (markerTraceIndex == MarkerTrace.Trace2)
                    traceWindowIndex = 3;
                else if (markerTraceIndex == MarkerTrace.Trace3)
                    traceWindowIndex = 2;
                else if (markerTraceIndex == MarkerTrace.Trace4)
                    traceWindowIndex = 4;
                else
                    traceWindowIndex = 1;
            }
            else if (viewType == ViewSelect.EVCMimo || viewType == ViewSelect.EVSMimo || viewType == ViewSelect.SEMMimo || viewType == ViewSelect.SFMimo)
            {
                // Without IsTwo80, the remaining views map pages in order for mimo types 2 and 3,
                // and use the swapped table for types 4, 6 and 8.
                if (BriroDor.Measurements.WlanEvm.Utilities.IsTwo80(m_radioStd) == false)
                {
                    if (mimoCon == (WlanMimoType)2 || mimoCon == (WlanMimoType)3)
                    {
                        // Uses each enum value's distance from Trace1, so Trace1 maps to 1, Trace2
                        // to 2, and so on.
                        traceWindowIndex = (int)markerTraceIndex + 1 - (int)MarkerTrace.Trace1;
                    }
                    else if (mimoCon == (WlanMimoType)4 || mimoCon == (WlanMimoType)6 || mimoCon == (WlanMimoType)8)
                    {
                        if (markerTraceIndex == MarkerTrace.Trace2)
                            traceWindowIndex = 3;
                        else if (markerTraceIndex == MarkerTrace.Trace3)
                            traceWindowIndex = 2;
                        else if (markerTraceIndex == MarkerTrace.Trace4)
                            traceWindowIndex = 4;
                        else
                            traceWindowIndex = 1;
                    }
                }
                else // two 80
                {
                    // With IsTwo80, mimo type 2 uses the swapped table.
                    if (mimoCon == (WlanMimoType)2)
                    {
                        if (markerTraceIndex == MarkerTrace.Trace2)
                            traceWindowIndex = 3;
                        else if (markerTraceIndex == MarkerTrace.Trace3)
                            traceWindowIndex = 2;
                        else if (markerTraceIndex == MarkerTrace.Trace4)
                            traceWindowIndex = 4;
                        else
                            traceWindowIndex = 1;
                    }
                    else
                    {
                        // Every other mimo type reads window 1 for all pages when IsTwo80 holds.
                        traceWindowIndex = 1;
                    }
                }
            }

            return traceWindowIndex;
        }

        /// <summary>
        /// Handles a marker being switched on or off. Switching it on selects the marker and places
        /// it at a view-specific starting point. Switching it off clears its position and releases
        /// any delta markers that referenced it.
        /// </summary>
        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            int index = this.MarkerStateDataArray.FindIndex(sender);
            IEnumParameter viewTypeParam = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Measurements.WlanEvm.NameStrings.ViewSelect);

            // SelectedMarker holds 1-based marker numbers.
            if (GetMarkerState(index))
            {
                SelectedMarker.Value = index + 1;

                // A MarkerAtDelta type left over from switching off becomes Normal, so the marker
                // starts as an absolute marker.
                if (GetMarkerType(index) == MarkerDepInfos.MarkerType.MarkerAtDelta)
                {
                    MarkerTypeDataArray[index].Value = MarkerDepInfos.MarkerType.Normal;
                }

                // Each MIMO view seeds its own parameter and rebuilds the absolute X from it.
                // Other views set the absolute X directly.
                switch ((ViewSelect)viewTypeParam.Value)
                {
                    case ViewSelect.FRMimo:
                        // The frequency response parameter is an integer, so the default position
                        // is truncated toward zero.
                        _markerXFreqRespArray[index].Value = (int)MarkerDefaultPosition();
                        updateAbsXPosFromFreqResp(index);
                        break;
                        
                    case ViewSelect.EIMimo:
                        _markerXEqImplArray[index].Value = MarkerDefaultPosition();
                        updateAbsXPosFromEqImpl(index);
                        break;
                        
                    case ViewSelect.SEMMimo:
                        // SEM markers start at the middle of the SEM span rather than at the
                        // default position.
                        _markerXSemSpectrumArray[index].Value = GetSemCenterFrequency();
                        updateAbsXPosFromSemSpectrum(index);
                        break;
                    
                    default:
                        // The trailing true is passed through to the base SetMarkerAbsXPosition.
                        SetMarkerAbsXPosition(index, MarkerDefaultPosition(), true);
                        break;
                }
            }
            else
            {
                // Switching off turns the marker's type to MarkerAtDelta and zeroes its absolute
                // X.
                MarkerTypeDataArray[index].Value = MarkerDepInfos.MarkerType.MarkerAtDelta;
                MarkerAbsXArray[index].Value = 0.0;

                // Any delta marker whose 1-based reference equals index + 1 becomes Normal, so no
                // delta is left pointing at an inactive reference.
                for (Int32 i = 0; i < _numOfMarkers; i++)
                {
                    if (GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta)
                    {
                        if (GetMarkerReference(i) == (index + 1))
                        {
                            MarkerTypeDataArray[i].Value = MarkerDepInfos.MarkerType.Normal;
                        }
                    }
                }
            }
        }

	}
}
