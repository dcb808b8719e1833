namespace BriroDor.GPSA
{
    using System;
    using BriroDor.InstInterfaces;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using BriroDor.GPSA.Deps;
    using System.Collections;
    using BriroDor.Measurements;
    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog;
    using BriroDor.Application.ResourceCatalog.files.Common;
    using BriroDor.Types;

    /// <summary>
    /// A temporary class to deal with the Span actions. Once a new data types are created for
    /// the Softpanel and the DataBus then this code may be deleted. 
    /// </summary>
    public class SpanGroup : ISpanActions
    {

        /// <summary>
        /// Creates the span group.
        /// </summary>
        /// <param name="gpsaMeas">The GPSA measurement used by the span actions.</param>
        /// <param name="state">The state data dictionary</param>
        /// <param name="allScpi">Not used by the span group.</param>
        public SpanGroup(BriroDor.Measurements.GPSAMeasurement gpsaMeas,
            BriroDor.InstInterfaces.IDataDictionary state, bool allScpi = true)
        {
            // The platform database supplies the span limits; all parameters here are fetched by
            // key, so the factory must have added them to the same dictionary first.
            _state = state;
            _platform = state.SafeGet<Hashtable>("PlatformDatabase");
            _gpsaMeas = gpsaMeas;
            double spanMax = (double)_platform["SpanMax"];
            double spanMin = (double)_platform["SpanMin"];
            double spanDef = (double)_platform["SpanDefault"];

            // Re-use the Span parameter from the dictionary, so that we do not create more than one instance.
            _span = _state.SafeGet<IFrequencyParameter>("Span");

            // Re-use the TraceZoomSpan parameter from the dictionary, so that we do not create more than one instance.
            _traceZoomSpan = _state.SafeGet<IFrequencyParameter>("TraceZoomSpan");

            // Need to convert the saved gate view span to a non-control frequency parameter
            // so that it can be a different type than the control used for the CCL window.
            // This also breaks the current instance of connecting the saved span to the
            // InstrumentProperty so that it will not be persisted in the instrument control info.
            _gateViewSaved = state.SafeGet<IFrequencyParameter>("GateViewMainSpan");

            // Create the Span requested. The purpose of this is to inform the apps 
            // code what span was requested when the instrument may have limited the 
            // actual span.
            // this should be saved and recalled, something that we can't 
            // do with a param.  the value recalled will have an upper limit restriction that
            // may not apply to the new state.
            _spanRequested = state.SafeGet<IDoubleParameter>("SpanRequested");

            // Parameters are looked up rather than created so that this group and the factory
            // share one instance of each.
            _spanZoomRatio = state.SafeGet<IDoubleParameter>("SpanZoomRatio");

            _zeroSpan = state.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            // Subscribed once here, so the axis units follow every later zero-span change,
            // including changes made by remote commands.
            _zeroSpan.ValueChanged += ZeroSpanChanged;

            _lastSpanSCPI = state.SafeGet<ImmediateAction>("m_lastSpanSCPI");
            // The remote command for the previous span and the group's own action share this
            // callback.
            _lastSpanSCPI.CallbackDelegate = new Action(DoLastSpan);

            // Create the last parameter to hold the state of the Last used span.
            _lastSpan = state.SafeGet<IFrequencyParameter>("LastSpan");

            // Create the variable to hold the state of the full span boolean.
            _fullSpanBoolean = state.SafeGet<IBooleanParameter>("FullSpan");

            // Create the full span parameter.
            _fullSpan = state.SafeGet<ImmediateAction>("FullSpanAction");
            // The full-span remote command runs DoFullSpan through this delegate.
            _fullSpan.CallbackDelegate = new DoFullSpanDelegate(this.DoFullSpan);

            // Create the Span RBW ratio parameter.
            _spanRbwRatio = state.SafeGet<IDoubleParameter>("Span Rbw Ratio");

            // Create the Span RBW ratio mode.
            _spanRbwRatioMode = state.SafeGet<IBooleanParameter>("SpanRbwRatioMode");

            // Create the variable to hold the state of AXIS scale.
            _xAxisScale = state.SafeGet<IEnumParameter>("X Axis Scale");

            // Create the variable to hold the state of AXIS units.
            _xAxisUnits = state.SafeGet<IEnumParameter>("X Axis Unit");

            // Create a variable to hold the state of the forced time domain boolean to
            // determine if we are in a mode that must be forced into time domain.
            _forceTimeDomain = state.SafeGet<IBooleanParameter>("ForceTimeDomain");

            // BugzID 151219
            // Register myself in the data dictionary, so that other clients can set my internal span,
            // without setting the Span directly.  Important for ZoneSpan, in which the Span should not be changed.
            _state["SpanActions"] = this;

        }

        /// <summary>
        /// Runs on every zero-span change: true gives time units, false gives frequency units.
        /// </summary>
        private void ZeroSpanChanged(object sender, EventArgs e)
        {
            // Keep the x axis units in sync with ZeroSpan
            _xAxisUnits.Value = _zeroSpan.Value ? XAxisUnits.Time : XAxisUnits.Frequency;
        }

        public void  DoFullSpan()
        {
		 // Looked up on each call rather than cached, so the current dictionary entries are always
		 // used.
		 IFrequencyParameter _centerFrequency = _state.SafeGet<IFrequencyParameter>("Center Frequency");
                
                // Determine if Zone Span Zoom Window is On or not.  We need to 
                // know this so that we can keep the Zone Center frequency where
                // it is and only change the Span value if we are in Zone Span Zoom Window mode.
                IFrequencyParameter _zoneCenter = _state.SafeGet<IFrequencyParameter>("ZoneCenter");
                IBooleanParameter _zoneSpanViewOn = _state.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
                // Zone Center is moved only when both the zone span view and its zoom window are
                // on.
                IBooleanParameter _zoneSpanZoomWindowOn = _state.SafeGet<IBooleanParameter>("ZoneSpanZoomWindowOn");

            // Get the data injector that will be used to run the injector pass to get everything
            // lined up for the parameter changes.
            GpsaDataInjector dataInj = _state.SafeGet<GpsaDataInjector>("GpsaDataInjector");

            // Do this pass before any span changes so the RBW and VBW will be adjusted properly.
            _gpsaMeas.DependencyResolver.DeferResolve();

            // Save the last span before changing it to full.    
            double temp = _span.Value;

            // Runs between the deferred pass and the resolve pass, and before the span changes.
            dataInj.FullSpanFreqPrep(_state);

                // Only update the Zone Center is we are in Zone Span Zoom Window mode.
                if (_zoneSpanViewOn.Value == true && _zoneSpanZoomWindowOn.Value == true)
                {
                    // Copies the center frequency as it is after FullSpanFreqPrep.
                    _zoneCenter.Value = _centerFrequency.Value;
                }

            // Do this pass to get the RBW, Sweep Time, and VBW to track the change in span.
            _gpsaMeas.DependencyResolver.Resolve();

            // Set the span.
            _span.Value = InputOutputUtility.IsSteppedBucketsModeSupported(_state) ?
                _span.MaxValue : _span.DefaultValue;

            // Save recall the last span
            _lastSpan.Value = temp;

            // If we are going to full span then we have to set auto RBW/VBW
            IBooleanParameter modeParam = _state.SafeGet<IBooleanParameter>("RbwMode");
            // Auto RBW, VBW and sweep time are forced on after going to full span.
            IBooleanParameter vbwModeParam = _state.SafeGet<IBooleanParameter>("VbwMode");
            IBooleanParameter swpTmeAuto = _state.SafeGet<IBooleanParameter>("Sweep Time Auto");
            // Each mode is written only when it is off, so no change event is raised for a mode
            // that is already auto.
            if (!modeParam.Value)
                modeParam.Value = true;
            if (!vbwModeParam.Value)
                vbwModeParam.Value = true;
            if (!swpTmeAuto.Value)
                swpTmeAuto.Value = true;
        }
       
        public void DoLastSpan()
        {
            // The previous-span logic lives in LastSpanDepInfo; this only forwards the state
            // dictionary.
            LastSpanDepInfo.DoLastSpan(_state);
        }
    
        /// <summary>
        /// A range provider use to determine span min/max based on center frequency, etc.
        /// </summary>

        public class SpanLimitProvider : INumericSequenceProvider
        {
            private IDataDictionary m_parms;
            private IFrequencyParameter m_cf;
            private IFrequencyParameter m_start;
            private IFrequencyParameter m_stop;

            public SpanLimitProvider(IDataDictionary state)
            {
                m_parms = state;
            }

            /// <summary>
            /// Each tick moves the span by 0.5% of its current value. For example, 1 MHz with 3
            /// ticks gives 1.015 MHz. The result never goes below 10 Hz.
            /// </summary>
            public virtual double GetNextValue(double curVal, int numTicks)
            {

                double increment = (curVal / 200);

                double retVal = curVal + (numTicks * increment);

                if (retVal < 10)
                {
                    retVal = 10;
                }

                return retVal;
            }

            /// <summary>
            /// Clamps a span so that center minus half the span stays at or above the start
            /// minimum, and center plus half stays at or below the stop maximum. The lower edge is
            /// checked first; the upper edge is checked only when the lower one passes. An advisory
            /// message is posted whenever the span is reduced.
            /// </summary>
            protected double LimitSpan(double curVal)
            {
                // Read on every call so the current UI parameters are used; a missing key fails
                // the cast.
                m_cf = (IFrequencyParameter)m_parms["Center Frequency UI"];
                m_start = (IFrequencyParameter)m_parms["Start Frequency UI"];
                m_stop = (IFrequencyParameter)m_parms["Stop Frequency UI"];

                double start = m_cf.Value - (curVal / 2);

                if (start < m_start.MinValue)
                {
                    // Example: center 5 MHz, start minimum 0 and a requested 12 MHz span give a
                    // start of -1 MHz, so the span becomes 10 MHz.
                    curVal = (m_cf.Value - m_start.MinValue) * 2;

                    IMessageService uiMessageService = InstrumentServiceProvider.GetService<IMessageService>();
                    uiMessageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.SpanSetLimit));
                }
                else
                {
                    double stop = m_cf.Value + (curVal / 2);

                    if (stop > m_stop.MaxValue)
                    {
                        curVal = (m_stop.MaxValue - m_cf.Value) * 2;
                        IMessageService uiMessageService = InstrumentServiceProvider.GetService<IMessageService>();
                        uiMessageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.SpanSetLimit));
                    }
                }

                return curVal;
            }
        }

        /// <summary>
        /// Steps the span along a 3-per-decade sequence, floors it at 10 Hz and then applies the
        /// range limits.
        /// </summary>
        public class SpanStepProvider : SpanLimitProvider
        {
            private double resolution = 1;
            private bool m_IsZoneSpan = false;
            public SpanStepProvider(IDataDictionary state)
                : base(state)
            {
            }

            public SpanStepProvider(IDataDictionary state, bool isZoneSpan)
                : base(state)
            {
                m_IsZoneSpan = isZoneSpan;
            }

            /// <summary>
            /// A stepCount of zero counts as a step up.
            /// </summary>
            public override double GetNextValue(double curVal, int stepCount)
            {
                // Determine up/down from #of steps
                StepDirection direction = stepCount >= 0 ?
                    StepDirection.StepUp : StepDirection.StepDown;
                double nextVal = CommonPPDSequence.NextVal(curVal, resolution,
                    CommonPPDSequence.threePPD, direction, false);
                // Only a zone-span step down may drop to zero span; every other step is floored at
                // 10 Hz.
                if (m_IsZoneSpan && direction == StepDirection.StepDown)
                {
                    // For ZoneSpan, a zero span is allowed
                    if (nextVal < 10)
                    {
                        nextVal = 0;
                    }
                }
                else
                {
                    if (nextVal < 10)
                    {
                        nextVal = 10;
                    }
                }

                //10271 need more accurate span when it is zero span.
                if (curVal == 0 && direction == StepDirection.StepDown)
                {
                    nextVal = 0;
                }
			
                // When LimitSpan clamps, the clamped value is returned, and it can then lie off
                // the step sequence.
                double val = LimitSpan(nextVal);
                if (val != nextVal)
                {
                    return val;
                }
                return nextVal;
            }
        }


        /// <summary>
        /// Knob provider that changes the third significant digit of the span.
        /// </summary>
        public class SpanRpgProvider : SpanLimitProvider
        {
            public SpanRpgProvider(IDataDictionary state)
                : base(state)
            {
            }

            public override double GetNextValue(double curVal, int numTicks)
            {
                // Log10 of zero is undefined, so zero span moves by 0.1 per tick instead.
                if (curVal == 0)
                {
                    return 0.1 * numTicks; // horrible exponent problems if we let it proceed...
                }

                // Example: 12345 Hz gives order 4 and factor 100. It truncates to 12300, and one
                // tick gives 12400.
                double order = Math.Floor(Math.Log10(curVal));
                double factor = Math.Pow(10, order - 2);

                double nextValue = Math.Floor(curVal / factor) * factor;

                // Below 1 kHz the span moves by one, plus one more when the result is odd, so it
                // lands on even values. For example, 57 going up gives 58 and going down gives 56.
                if (order >= 3)
                {
                    nextValue += (numTicks * factor);
                }
                else
                {
                    if (numTicks < 0)
                    {
                        nextValue--;
                        if ((nextValue % 2) != 0)
                        {
                            nextValue--;
                        }
                    }
                    else
                    {
                        nextValue++;
                        if ((nextValue % 2) != 0)
                        {
                            nextValue++;
                        }
                    }
                }

                // The knob result is clamped to the start and stop range like the step result.
                double val = LimitSpan(nextValue);
                if (val != nextValue)
                {
                    return val;
                }
                return nextValue;
            }
        }

	/// <summary>
	/// Steps the span/RBW ratio along a 3-per-decade sequence, with no clamping here; the
	/// parameter's 2 to 10000 limits apply.
	/// </summary>
	public class SpanRbwRatioStepProvider : INumericStepProvider
	{
		private double resolution = 1;
		public SpanRbwRatioStepProvider(IDataDictionary state)
		{
		}

		public double GetNextValue(double curVal, int stepCount)
		{
			// Determine up/down from #of steps
			StepDirection direction = stepCount >= 0 ?
			StepDirection.StepUp : StepDirection.StepDown;
			double nextVal = CommonPPDSequence.NextVal(curVal, resolution,
			CommonPPDSequence.threePPD, direction, false);
			return nextVal;
		}
	}

	public class SpanRbwRatioRpgProvider : INumericSequenceProvider
	{
		public SpanRbwRatioRpgProvider(IDataDictionary state)
		{
		}

		 /// <summary>
		 /// The knob moves between fixed 1-2-5 ratios from 2 to 10000, and results past either end
		 /// stay at that end.
		 /// </summary>
		 public double GetNextValue(double curVal, int numTicks)
        {
                double[] RbwRatios = new double[] {2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000};
                int idx = 0;
                int numRbws = RbwRatios.Length;
                if (curVal == RbwRatios[0])
                    idx = 0;
                else if (curVal == RbwRatios[numRbws - 1])
                    idx = numRbws - 1;
                else
                {
                  // Finds the first table entry that is not below curVal. A value between two
                  // entries counts from the lower entry when going up. Example: 106 with +1 gives
                  // 200, and 106 with -1 gives 100.
                  for (idx = 0; idx <= numRbws && curVal > RbwRatios[idx]; idx++);
                  
                  if (idx > numRbws)
                    return RbwRatios[numRbws - 1];
                  if (numTicks > 0 && (curVal != RbwRatios[idx]))
                      idx--;
                }
                // Clamps the result to the table ends.
                if (idx + numTicks >= numRbws)
                    return RbwRatios[numRbws - 1];
                if (idx + numTicks <= 0)
                  return RbwRatios[0];
                return RbwRatios[idx + numTicks];

            
        }
	}
        #region public properties

        /// <summary>
        /// Gets/sets the span value.
        /// </summary>
        public IFrequencyParameter Span
        {
            get { return _span; }
            set { _span = value; }
        }

        /// <summary>
        /// Gets/sets the ZeroSpan value.
        /// </summary>
        public IBooleanParameter ZeroSpan
        {
            get { return _zeroSpan; }
            set { _zeroSpan = value; }
        }

        /// <summary>
        /// Gets/sets the last span.
        /// </summary>
        public IFrequencyParameter LastSpan
        {
            get { return _lastSpan; }
            set { _lastSpan = value; }
        }


        /// <summary>
        /// Full span boolean.
        /// </summary>
        public IBooleanParameter FullSpanBoolean
        {
            get { return _fullSpanBoolean; }
            set { _fullSpanBoolean = value; }
        }


	   public IDoubleParameter SpanRbwRatio
	   {
			get { return _spanRbwRatio; }
			set { _spanRbwRatio = value; }
		}

	    public IBooleanParameter SpanRbwRatioMode
		{
			get { return _spanRbwRatioMode; }
		set { _spanRbwRatioMode = value; }
	    }
        #endregion public properties

        #region private member Vars

        /// <summary>
        /// The view span.
        /// </summary>
        private IFrequencyParameter _span;
        private IFrequencyParameter _traceZoomSpan;

        private IDoubleParameter _spanRequested;
        
        private IDoubleParameter _spanZoomRatio;

        /// <summary>
        /// The ZeroSpan parameter.
        /// </summary>
        private IBooleanParameter _zeroSpan;

        /// <summary>
        /// SCPI command to do last span.
        /// </summary>
        private ImmediateAction _lastSpanSCPI;

        /// <summary>
        /// Last span parameter.
        /// </summary>
        private IFrequencyParameter _lastSpan;

        /// <summary>
        /// Full span
        /// </summary>
        private ImmediateAction _fullSpan;

        /// <summary>
        /// Full span boolean parameter.
        /// </summary>
        private IBooleanParameter _fullSpanBoolean;

	    /// <summary>
	    /// Span Rbw Ratio parameter
	    /// </summary>
	    private IDoubleParameter _spanRbwRatio;

	    /// <summary>
	    /// Span Rbw Ratio Mode parameter
	    /// </summary>
	    private IBooleanParameter _spanRbwRatioMode;

        /// <summary>
        /// Platform database
        /// </summary>
        private Hashtable _platform;

		   
        /// <summary>
        ///  The dictionary of parameters.
        /// </summary>
        private IDataDictionary _state;

        /// <summary>
        /// The GPSA Measurement instance to tell for updates from the GPSA.
        /// </summary>
        private GPSAMeasurement _gpsaMeas;
        private IFrequencyParameter _gateViewSaved;
        private IBooleanParameter _forceTimeDomain;
	    
	    /// <summary>
	    /// X axis scale
		/// </summary>
        private IEnumParameter _xAxisScale;
        private IEnumParameter _xAxisUnits;


        #endregion private member Vars

        delegate void DoFullSpanDelegate();
    }
}
