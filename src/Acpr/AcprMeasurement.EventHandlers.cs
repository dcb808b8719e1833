using System;
using System.Collections;
using System.Diagnostics;
using Trace = System.Diagnostics.Trace;

using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Platform.Database;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files;

using MeasMode = BriroDor.Measurements.MeasMode;

using FrameworkMeasControlEv = BriroDor.Application.MeasControlEv;
using FrameworkMessage = BriroDor.Application.ResourceCatalog.files.Common.CommonResources;
using FrameworkMsgSeverity = BriroDor.Utils.MsgSeverity;
using FrameworkMarkerDescParameters = BriroDor.GpsaEngine.MarkerDescParameters;
using Band = BriroDor.Platform.Database.Constants;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.Acpr
{
    // AcprMeasurement Class

    /// <summary>
    /// Provides the Adjacent Channel Power Measurement.
    /// </summary>
	public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
	{
        public AcprOffsetCenterFrequencyCalculator OffsetFrequencyCalculator
	    {
            // The calculator is created on first use. Setting it to null makes the next get create
            // a new one.
            get { return _offsetFrequencyCalculator ??
                         (_offsetFrequencyCalculator = new AcprOffsetCenterFrequencyCalculator()); }
            set { _offsetFrequencyCalculator = value; }
	    }

	    public AcpOffsetChannelParameterSetter AcpOffsetChannelParameterSetter
	    {
            // The setter is lazily created in the same way as the calculator.
            get { return _acpOffsetChannelParameterSetter ?? (_acpOffsetChannelParameterSetter = new AcpOffsetChannelParameterSetter()); }
            set { _acpOffsetChannelParameterSetter = value; }
	    }

	    /// <summary>
        /// Get MeasurementMode in MeasurementBase
        /// </summary>
        public new MeasMode MeasurementMode
        {
            get
            {
                // The stored enum value is cast straight to MeasMode, so the parameter's values
                // must match that enum.
                IEnumParameter measurementModeParameter = DataDictionary.SafeGet<IEnumParameter>("MeasurementMode");
                return (MeasMode)measurementModeParameter.Value;
            }
        }

        public AcpSingleRefCarrierResult LeftmostRefResult { get; set; }

        public AcpSingleRefCarrierResult RightmostRefResult { get; set; }

        /// <summary>
        /// Measurement license utility that knows about the license encoded name
        /// </summary>
        protected virtual ILicenseUtilWrapper CreateLicenseUtil()
        {
            return new LicenseUtilWrapper();
        }
		/// <summary>
		/// Check whether the value is a valid value(not -999 or NaN)
		/// </summary>
		/// <param name="relResult"></param>
		/// <returns></returns>
		protected bool ValidValue(double relResult)
		{
			return (!InvalidValue(relResult));
		}
		/// <summary>
		/// test whether the value is invalid value(-999 or NaN)
		/// </summary>
		/// <param name="relResult"></param>
		/// <returns></returns>
		protected bool InvalidValue(double relResult)
		{
			// NaN needs its own test because it never compares equal to anything, the sentinel
			// included.
			return ((relResult == _negative999)||(Double.IsNaN(relResult)));
		}
		/// <summary>
		/// Get the 1 as pass result for those trace not enabled.
		/// </summary>
		/// <param name="enable">Whether the limit is enabled</param>
		/// <param name="actualValue">actualvalue of the result</param>
		/// <param name="limitValue">the limit value</param>
		/// <returns></returns>
		protected double LimitResult( bool enable, double actualValue, double limitValue)
		{
			// 1 means pass, 0 means fail. A disabled limit always passes. Enabled, an actual value
			// below the limit fails: actual -50, limit -45 gives 0; actual -40 gives 1.
			double result = 1;
			if (enable)
			{
				result = (actualValue < limitValue) ? 0 : 1;
			}
			return result;
		}
		private void OnNewNoiseData(object source, EventArgs args)
		{
			lock (DisplaySyncRoot)
			{				
                // Only trace 0 carries noise data, and only for Fast and FastRange. Traces 1 and 2
                // are always emptied, and the data is flagged ready in every method.
                if (MeasurementMethod.Value == AclrEnum.MeasurementMethod.Fast ||
                    MeasurementMethod.Value == AclrEnum.MeasurementMethod.FastRange)
				{
					m_resultTraceArray[0].Value =
                        ListValueUtil.CopyAndGetSAListValue<float, float>(
                            m_acprEngine.SpectrumTrace,
                            m_traceArraySegment[0]);

					TraceResults[0].NumberOfPoints = m_acprEngine.DataAmount;
					TraceResults[0].ValidNumberOfPoints = m_acprEngine.NumberOfValidPoints;
				}
				TraceResults[1].NumberOfPoints = 0;
				TraceResults[1].ValidNumberOfPoints = 0;
				TraceResults[2].NumberOfPoints = 0;
				TraceResults[2].ValidNumberOfPoints = 0;
				m_acpResultsHolder.IsDataReady = true;
			}
		}

        private void OnEngineNewData(object source, EventArgs args)
        {
            lock (DisplaySyncRoot)
            {
                GetTrace(false);
                m_acpResultsHolder.IsDataReady = true;
                // The timestamp is updated inside the lock, so readers see the trace and its
                // timestamp together.
                UpdateDisplaySyncRootTimeStamp();
            }
        }
        private void OnEngineCompleted(object source, EventArgs args)
        {
            SignalMeasControlEv(MeasControlEv.ProgressUpdate);
        }

        private void GetTrace(bool isAcqCompleted)
        {
            // Other methods leave the result traces untouched.
            if (MeasurementMethod.Value == AclrEnum.MeasurementMethod.Fast ||
                MeasurementMethod.Value == AclrEnum.MeasurementMethod.FastRange ||
                MeasurementMethod.Value == AclrEnum.MeasurementMethod.FastAcp)
            {
                m_resultTraceArray[0].Value =
                        ListValueUtil.CopyAndGetSAListValue<float, float>(
                                m_acprEngine.SpectrumTrace,
                                m_traceArraySegment[0]);

                m_resultTraceArray[1].Value =
                        ListValueUtil.CopyAndGetSAListValue<float, float>(
                                m_acprEngine.SpectrumTrace2,
                                m_traceArraySegment[1]);

                m_resultTraceArray[2].Value =
                        ListValueUtil.CopyAndGetSAListValue<float, float>(
                                m_acprEngine.SpectrumTrace3,
                                m_traceArraySegment[2]);

                for (int i = 0; i < TRACE_NUM; i++)
                {
                    TraceResults[i].NumberOfPoints = m_acprEngine.DataAmount;
	                // A completed acquisition counts every point as valid. A partial one reports
	                // only the engine's valid count.
	                TraceResults[i].ValidNumberOfPoints = isAcqCompleted ? m_acprEngine.DataAmount : m_acprEngine.NumberOfValidPoints;
                }
            }
        }

		/// <summary>
		/// Set the couple type
		/// </summary>
		/// <param name="option">couple type</param>
		public override void DoAutoCouple(CoupleType option)
		{
            // All couplings are set while resolution is deferred, so dependents are resolved once
            // at the end instead of after each flag.
            bool bCouple = (option == CoupleType.Auto);

            // defer resolve && postpone any slow setting execution
            DependencyResolver.DeferResolve();

            // This parameter and the sweep time auto state are optional and checked for null. The
            // parameters used below them are dereferenced directly.
            IBooleanParameter cfStepAuto = DataDictionary.SafeGet("Center Frequency Step State") as IBooleanParameter;

            if (cfStepAuto != null)
	        {
                cfStepAuto.Value = bCouple;
	        }

            m_detectorAuto.Value = bCouple;
            DataDictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto").Value = bCouple;
			VideoBwAutoState.Value = bCouple;

            IBooleanParameter swpTimeAuto = DataDictionary.SafeGet("Sweep Time Auto") as IBooleanParameter;

            if (swpTimeAuto != null)
            {
                swpTimeAuto.Value = bCouple;
            }

            //Parameters need to be coupled
            foreach (IBooleanParameter param in m_referenceCarrierModeArray)
            {
                param.Value = bCouple;
            }
            foreach (IBooleanParameter param in m_referenceCarrierFrequencyStateArray)
            {
                param.Value = bCouple;
            }

			IBooleanParameterArray powerModeArray = DataDictionary.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray");
			foreach (IBooleanParameter param in powerModeArray)
			{
				param.Value = bCouple;
			}

            foreach (IBooleanParameter param in OffsetRbwModeBS)
            {
                param.Value = bCouple;
            }

            foreach (IBooleanParameter param in OffsetRbwModeMS)
            {
                param.Value = bCouple;
            }

            foreach (IBooleanParameter param in OffsetVideoBandwidthStateBS)
            {
                param.Value = bCouple;
            }
            foreach (IBooleanParameter param in OffsetVideoBandwidthStateMS)
            {
                param.Value = bCouple;
            }

            DependencyResolver.Resolve();

            if (m_messageService != null)
			{
                if (bCouple)
                {
                    // Turning auto on posts an advisory message. Turning it off clears the message
                    // line.
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(FrameworkMessage.autocoupleFromMeas));
                }
                else // POM coupling does not apply to this measurement.
                {
                    m_messageService.ClearMsgLine();
                }
			}
		}



        private void ReAcqNoiseCorrection(object sender, System.EventArgs e)
        {
            if (NoiseCorrection.Value == true)
            {
                // This only flags a new noise acquisition; no restart is made, unlike the handler
                // below.
                m_noisePowAcqNeeded.Value = true;
            }
        }

		/// <summary>
		/// Re-acquire data.
		/// </summary>
        public override void AbortAndRestart()
		{
			Trace.WriteLineIf(_debug.TraceInfo, "AbortAndRestart", "Acp Measurement");
			// The marker is dirtied and both ready flags are cleared before restarting, so old
			// results are not shown as current.
			_dirtyMarker.Value = true;
			AcpResults.IsDataReady = false;
			AcpResults.IsEntireDataReady = false;
			base.AbortAndRestart();
		}

        private void ReAcqNoiseCorrectionAndRestart(object sender, EventArgs e)
        {
            if (NoiseCorrection.Value == true)
            {
                m_noisePowAcqNeeded.Value = true;
            }
            AbortAndRestart();
        }

        private void ForceRestart(object sender, EventArgs e)
        {
			AbortAndRestart();
        }

		/// <summary>
		/// Set measurement span to Full
		/// </summary>
		private void FullSpan()
		{
            // This uses the span parameter's own upper limit.
            Span.Value = ((IFrequencyParameter)Span).MaxValue;
		}
		/// <summary>
		/// Set measurement span to previous value
		/// </summary>
		private void LastSpan()
		{
            // This restores the span that was set before the current one.
            Span.Value = ((IFrequencyParameter)Span).PreviousValue;
		}

		/// <summary>
		/// Handle the event when the optimize mixer min clipping is set
		/// </summary>
		/// <param name="sender">The event sender</param>
		/// <param name="e">event argument</param>
		void OptAttenMinClip_DataTouched(object sender, EventArgs e)
		{
			// force an optimize at next acq if data has changed
			m_enforceAutoAtten.Value = true;
			AbortAndRestart(true);	// this call makes sure that we'll rerun with the optimization
		}

		/// <summary>
		/// Data handler for "Bar Graph" parameter - enforce the bar graph for FastPower and Gaussian methods.
		/// </summary>
		/// <param name="sender">Dependent beings modified</param>
		/// <param name="e">Event args</param>
		private void BarGraph_Changed(object sender, EventArgs e)
		{
            if (MeasurementMethod.Value == AclrEnum.MeasurementMethod.FastPower || 
                MeasurementMethod.Value == AclrEnum.MeasurementMethod.Gaussian   )
			{
				// For FastPower and Gaussian, the bar graph is forced back on whenever it changes.
				m_barGraph.Value = true;
			}
		}

		/// <summary>
		/// Event method to handle when the radio device changed.
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">event argument list</param>
		private void Device_Changed(object sender, EventArgs e)
		{
			// The device index is updated before the recall check, so it stays in step with the
			// selection even during a recall.
			_radioDeviceIndex.Value = GetRadioDeviceIndex(m_deviceSelection.Value);
            if (ParentApplication.IsStateRecalling)
            {
                return;
            }

            if (MeasurementMode == MeasMode.ACP && m_radioStandard != null)
			{
                // If a caller already deferred resolution, that caller resolves afterwards.
                // Otherwise this method opens and closes its own bracket around the defaults.
                if (DependencyResolver.IsDeferResolve)
                {
                    m_RadioStandardSettings.SetMeasurementDefault(MAX_NUM_OF_CARRIERS);
                }
                else
                {
                    DependencyResolver.DeferResolve();
                    m_RadioStandardSettings.SetMeasurementDefault(MAX_NUM_OF_CARRIERS);
                    DependencyResolver.Resolve();
                }
			}

            IIntParameter offsetResultParameter = DataDictionary["AcpCarrierResult"] as IIntParameter;

            if (offsetResultParameter != null)
            {
                // The carrier result index is capped at the carrier count, which the defaults
                // above may just have changed. This runs in every mode.
                offsetResultParameter.MaxValue = NumberOfCarriers.Value;
            }

			AbortAndRestart();
			return;
		}

		/// <summary>
		/// Event method to handle when the band class is changed.
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">event argument list</param>
		private void OnBandClass_Changed(object sender, EventArgs e)
		{
            if (ParentApplication.IsStateRecalling)
            {
                return;
            }

			if (MeasurementMode == MeasMode.ACP)
			{
                if (DependencyResolver.IsDeferResolve)
                {
                    m_RadioStandardSettings.SetMeasurementDefault(MAX_NUM_OF_CARRIERS);
                }
                else
                {
                    DependencyResolver.DeferResolve();
                    m_RadioStandardSettings.SetMeasurementDefault(MAX_NUM_OF_CARRIERS);
                    DependencyResolver.Resolve();
                }
			}
		}


		/// <summary>
		/// Event method to handle when the radio standard is changed.
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">event argument list</param>
		private void RadioStandard_Changed(object sender, EventArgs e)
		{
            if (ParentApplication.IsStateRecalling)
            {
                return;
            }

            // Only these modes reload defaults on a radio standard change; ACP mode does not react
            // here.
            if (MeasurementMode == MeasMode.WiMAXOFDMA || 
                MeasurementMode == MeasMode.FDDLTEADV || 
                MeasurementMode == MeasMode.TDDLTEADV ||
                MeasurementMode == MeasMode.NR5G)
			{
				if (m_radioStandard != null)
				{
                    if (DependencyResolver.IsDeferResolve)
                    {
                        m_RadioStandardSettings.SetMeasurementDefault(MAX_NUM_OF_CARRIERS);
                    }
                    else
                    {
                        DependencyResolver.DeferResolve();
                        m_RadioStandardSettings.SetMeasurementDefault(MAX_NUM_OF_CARRIERS);
                        DependencyResolver.Resolve();
                    }
				}
			}
		}

        private void OnTraceUpdateChanged(object sender, EventArgs e)
        {
            // none of these items affects the current acquisition of data - doesn't matter when active
            IBooleanParameter bp = (IBooleanParameter)sender;

            // don't care if all traces are viewed
            if (bp.Value == true)
            {
                AbortAndRestart();
            }
        }

        private void OnTraceTypeChanged(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

		/// <summary>
		/// Event method to handle when the shared resolution bandwidth is changed.
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">event argument list</param>
        private void OnValueChanged_sharedRbw(object sender, EventArgs e)
        {
            // The shadow RBW is copied only while this measurement is active, so an inactive
            // measurement does not overwrite the shared RBW.
            if (IsActive)
            {
                IFrequencyParameter rbwbs = DataDictionary.SafeGet("Shadow Resolution Band Width") as IFrequencyParameter;
                IFrequencyParameter rbw = DataDictionary.SafeGet("Resolution Band Width") as IFrequencyParameter;

                if (rbw != null && rbwbs != null)
                {
                    rbw.Value = rbwbs.Value;
                }
            }
        }
		/// <summary>
		/// Handle the event when the parameters are preset.
		/// </summary>
		/// <param name="sender">The event sender</param>
		/// <param name="e">event argument</param>
		protected override void OnPresetting(object sender, System.EventArgs e)
		{
            base.OnPresetting(sender, e);
			IBooleanParameter preAmpParam = (IBooleanParameter)DataDictionary.SafeGet("Electrical Atten State");
			preAmpParam.Enabled = true;

            // The reference value range is restored to ±250 on every preset.
            RefValue.MaxValue = 250;
            RefValue.MinValue = -250;
            ResetDynamicLimits();
		}

        private void ResetDynamicLimits()
        {
            if (DataDictionary.Contains("Center Frequency UI"))
            {
                IFrequencyParameter centerFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
                ActiveDatabase aDB = DataDictionary.SafeGet<ActiveDatabase>("ActiveDB");
                // The hardware clip range is narrowed by 5 at each end. For example, a clip of 10
                // to 100 gives a center frequency range of 15 to 95.
                double cfMin = (double)aDB["CurrentCfHwClipMin"] + 5;   // add some round off removing space for accurracy on setting limits so not over driven
                double cfMax = (double)aDB["CurrentCfHwClipMax"] - 5;
                FreqAdjUtilities.SafeSetMinMaxValue(centerFreq, cfMin, cfMax);
            }
        }

		/// <summary>
		/// Handle the event when the parameters are preseted.
		/// </summary>
		/// <param name="sender">The event sender</param>
		/// <param name="e">event argument</param>
		protected override void OnPresetted(Object sender, EventArgs e)
		{
            base.OnPresetted(sender, e);
            SaveRecallTypeArgs args = e as SaveRecallTypeArgs;

            // This only acts after a recall. Plain presets, or args without the Recall flag,
            // return early.
            if ((args == null) || ((args.Type & SaveRecallType.Recall) == 0))
		    {
                return;
            }

            if (MeasurementMode == MeasMode.ACP
                || MeasurementMode == MeasMode.WiMAXOFDMA
                || MeasurementMode == MeasMode.TDDLTEADV
                || MeasurementMode == MeasMode.FDDLTEADV
                || MeasurementMode == MeasMode.NR5G)
            {
                if (m_radioStandard != null)
                {
                    // Unlike the change handlers, this calls the defaults without deferring
                    // resolution.
                    m_RadioStandardSettings.SetMeasurementDefault(MAX_NUM_OF_CARRIERS);
                }
            }

            if (DataDictionary.Contains("Frequency Offset") && DataDictionary.Contains("Input Port"))
            {
                IFrequencyParameter CfOffset = DataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset");
                IEnumParameter inputport = DataDictionary.SafeGet<IEnumParameter>("Input Port");
                // The frequency offset is greyed out while the input port is the IF output.
                CfOffset.Enabled = !(inputport.Value.Equals(SignalInput.IFOutput));
            }
		}
        
        /// <summary>
        /// setup parameters on recall.
        /// </summary>
        public override void RecallingState(Hashtable data)
        {
            if (DataDictionary.Contains("ReferenceLevelOffset"))
            {
                IAmplitudeParameter yRefValue = DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                // When a reference level offset exists, the Y reference range is widened to ±2000
                // before the recalled value is applied.
                yRefValue.MaxValue = 2000f;
                yRefValue.MinValue = -2000f;
            }

            ResetDynamicLimits();

            // ignore OffsetMethod if any related new parameters exist in state file
            if (data.Contains("AcpOffsetMethod") &&
                data.Contains("AcpOffsetMethodArrayBS") &&
                data.Contains("AcpOffsetMethodArrayMS"))
            {
                data.Remove("AcpOffsetMethod");
            }

            // convert the old parameter when none of the new parameters exist in state file
            if (data.Contains("AcpOffsetMethod") &&
                !data.Contains("AcpOffsetMethodArrayBS") &&
                !data.Contains("AcpOffsetMethodArrayMS"))
            {
                // Old saved states hold one offset method for all offsets. The scalar is copied
                // into every BS and MS element, so each offset recalls the same method. This runs
                // only when neither array is present.
                object[] objMethodBS = new object[OffsetMethodBS.Size];
                for (int i = 0; i < objMethodBS.Length; i++)
                {
                    objMethodBS[i] = data["AcpOffsetMethod"];
                }
                data["AcpOffsetMethodArrayBS"] = objMethodBS;

                object[] objMethodMS = new object[OffsetMethodMS.Size];
                for (int i = 0; i < objMethodMS.Length; i++)
                {
                    objMethodMS[i] = data["AcpOffsetMethod"];
                }
                data["AcpOffsetMethodArrayMS"] = objMethodMS;
            }

            // ignore OffsetFilterAlpha if any related new parameters exist in state file
            if (data.Contains("AcpOffsetFilterAlpha") &&
                data.Contains("AcpOffsetFilterAlphaArrayBS") &&
                data.Contains("AcpOffsetFilterAlphaArrayMS"))
            {
                data.Remove("AcpOffsetFilterAlpha");
            }

            // convert the old parameter when none of the new parameters exist in state file
            if (data.Contains("AcpOffsetFilterAlpha") &&
                !data.Contains("AcpOffsetFilterAlphaArrayBS") &&
                !data.Contains("AcpOffsetFilterAlphaArrayMS"))
            {
                // This is the same conversion for the filter alpha. Each array is sized from its
                // own parameter, so BS and MS may have different lengths.
                object[] objAlphaBS = new object[OffsetFilterAlphaArrayBS.Size];
                for (int i = 0; i < objAlphaBS.Length; i++)
                {
                    objAlphaBS[i] = data["AcpOffsetFilterAlpha"];
                }
                data["AcpOffsetFilterAlphaArrayBS"] = objAlphaBS;

                object[] objAlphaMS = new object[OffsetFilterAlphaArrayMS.Size];
                for (int i = 0; i < objAlphaMS.Length; i++)
                {
                    objAlphaMS[i] = data["AcpOffsetFilterAlpha"];
                }
                data["AcpOffsetFilterAlphaArrayMS"] = objAlphaMS;
            }
            //In case of ACPCarrierResult( ACP:Offset => Result), sweeptime max value will exceed, To handle this, min value is set to 10^-7 
            SweepTime.MinValue = 1E-7;
            // All the table rewriting and limit changes above must come before this call, because
            // the base recall reads the rewritten table.
            base.RecallingState(data);
		}
		
		/// <summary>
		/// Method will be called when the Y-axis has to be calibrated - derived class specific
		/// </summary>
		/// <param name="commandType">meas specific calculations</param>
		/// <param name="index">Measurementparameter</param>
		/// <param name="xMagnifier">X-axis IF magnifying factor in FFT converstion (double)</param>
		/// <param name="isComplex">true: X-axis values are complex</param>
		protected override bool GetCalcDataParameters(CalcDataCommandType commandType,
			int index, out double xMagnifier, out bool isComplex)
		{
			xMagnifier = 1.0;
			isComplex = false;
			
            // True is returned only for Calibrate. The out values are fixed at a magnifier of 1
            // and real, not complex, data.
            bool useHw = (commandType == CalcDataCommandType.Calibrate);

			return (useHw);
		}
		/// <summary>
		/// Method is invoked when the user selects a different Measurement method.
		/// </summary>
		/// <param name="sender">The object that sent the measurement changed notification</param>
		/// <param name="e">Event arguments</param>
        private void MeasurementMethod_Changed(object sender, EventArgs e)
        {
            if (ParentApplication.IsStateRecalling)
            {
                // During a recall, only the sweep type and the minimum sweep time are derived from
                // the method. The full method change and the restart are skipped, since the
                // recalled values already hold those settings.
                SweepType.Value = GetSweepType((AclrEnum.MeasurementMethod)MeasurementMethod.Value);
                SweepTime.MinValue = GetMinSweepTime(PlatformUtils.LOCanSweep(m_platformDatabase), 
                                                     (AclrEnum.MeasurementMethod)MeasurementMethod.Value, 
                                                     DataDictionary.SafeGet<IFrequencyParameter>("MeasSpan").Value);
                return;
            }

            // Inside a deferred batch, the change is applied without a restart; the batch owner
            // resolves it.
            if (DependencyResolver.IsDeferResolve)
            {
                ChangeMeasurementMethod();
                return;
            }

            // Gating conflicts with FastPower, Gaussian and FastAcp. CDMA1XEVDO skips this check
            // entirely. TDSCDMA still reverts the method but posts no message.
            if (GateState.Value && MeasurementMode != MeasMode.CDMA1XEVDO)
            {
                if (MeasurementMethod.Value == AclrEnum.MeasurementMethod.FastPower
                    || MeasurementMethod.Value == AclrEnum.MeasurementMethod.Gaussian
                    || MeasurementMethod.Value == AclrEnum.MeasurementMethod.FastAcp)
                {
                    if (m_messageService != null && MeasurementMode != MeasMode.TDSCDMA)
                    {
                        m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                                                      "RBW, FAST and FastPower cannot be used while Gate is On");
                    }
                    
					// The rejected method is undone by restoring the previous value, and there is
					// no restart.
					MeasurementMethod.Value = MeasurementMethod.PreviousValue;
                    return;
                }
            }

            // The method change is bracketed so its dependent settings are resolved once, before
            // the restart.
            DependencyResolver.DeferResolve();
            ChangeMeasurementMethod();
            DependencyResolver.Resolve();
            AbortAndRestart();
        }
	}
}
