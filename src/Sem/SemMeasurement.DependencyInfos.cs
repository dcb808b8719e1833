/*
 * Derives per-offset spectrum emission mask results from m_MacMeas and registers the dependency
 * infos that link this measurement's parameters. UpdateMetrics copies each result entry into local
 * arrays and result parameters, turns levels into ratios against the chosen reference, and writes
 * -999 (frequency 0) into entries whose offset or side is switched off. CheckPassFail judges each
 * entry from the m_OffsetMinMargin values that UpdateMetrics publishes. InitializeDR sets the
 * resolver's lock, has AddDependencyInfos register every info, and only then calls Init. Several
 * infos refer to others by name string, so those strings must match the names given when the
 * others are registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Agilent.Physics;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using static BriroDor.MAC.Sem;
using BriroDor.Measure;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using BriroDor.Measurements.VSA;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.Sem
{
	public partial class SemMeasurement : MeasurementBase
	{
		#region UpdateMetrics
		/// <summary>
		/// Fills NUM_OF_OFFSETS*2+2 entries. Entries 0 and 1 are never masked. From entry 2 on,
		/// each pair belongs to one offset, so entries 2 and 3 belong to offset 0 and entries 4 and
		/// 5 to offset 1. Each entry is copied from the MAC results or masked, and then its ratios
		/// and result parameters are written.
		/// </summary>
		protected virtual void UpdateMetrics()
		{

            // In auto mode all three references come from entry 0 of the MAC results. Each
            // PreventResolve flag is cleared right after its own assignment, so later changes to
            // these references resolve as usual.
            if (m_ChanPwrRefAuto.Value)
            {
                // need to prevent resolved because we are just setting the value from the result anyway
                // and if we want to set the value from the results, Resolve call will bring us back to here.
                TpRefDepInfo.PreventResolve = true;
                m_ChanPwrRef.Value = m_MacMeas.OffsetIntegLevel[0];
                TpRefDepInfo.PreventResolve = false;
                PsdRefDepInfo.PreventResolve = true;
                m_ChanPSDRef.Value = m_MacMeas.OffsetPSD[0];
                PsdRefDepInfo.PreventResolve = false;
                SpectrumPeakDepInfo.PreventResolve = true;
                m_ChanPeakRef.Value = m_MacMeas.OffsetMinMarginLevel[0];
                SpectrumPeakDepInfo.PreventResolve = false;

            }

            // Read after the auto block, so the ratios below use either the values just taken from
            // the results or the values the user set.
            double chanPwrRef = m_ChanPwrRef.Value;
            double chanPSDRef = m_ChanPSDRef.Value;
            double chanPeakRef = m_ChanPeakRef.Value;

            bool bIsUpdateOffsetMetrics = true;

		    // Masked entries get -999 for levels and ratios and 0 for their frequency. Because
		    // -999 is not greater than 0, CheckPassFail counts a masked entry as a pass.
		    double invaildValue = -999.0;
            double invaildFrequency = 0.0;
            // BTS arrays are the default, and only a device index of 1 switches to the MS arrays.
            IBooleanParameterArray offsetStateArray = m_OffsetStateArrayBTS;
            IEnumParameterArray offsetSideArray = m_OffsetSideArrayBTS;

		    // The same index later picks the per-device entries of m_OffsetFreqDefineArray and
		    // m_ChanSpan.
		    int index = _radioDeviceIndex.Value;

            if (index == 1) // MS
            {
                offsetStateArray = m_OffsetStateArrayMS;
                offsetSideArray = m_OffsetSideArrayMS;
            }

			for(int offsetIndex=0; offsetIndex < NUM_OF_OFFSETS*2+2; offsetIndex++)
			{
				// Reset on every pass so that masking one entry does not carry over to the next.
				bIsUpdateOffsetMetrics = true;
				if (offsetIndex > 1)
				{
                    // Maps an entry to its offset. Example: offsetIndex 7 gives (7-2)/2 = 2, so
                    // entry 7 is the second entry of offset 2.
                    int indexOffset = (offsetIndex - 2) / 2;

                    // A disabled offset masks both of its entries.
                    if (!offsetStateArray[indexOffset].Value)
                    {
                        bIsUpdateOffsetMetrics = false;
                    }
                    else if (((OffsetSide)offsetSideArray[indexOffset].Value == OffsetSide.Lower && offsetIndex % 2 == 1) ||
                             ((OffsetSide)offsetSideArray[indexOffset].Value == OffsetSide.Upper && offsetIndex % 2 == 0))
                    {
						// A Lower side keeps only the even entry of the pair and an Upper side
						// keeps only the odd entry. Example: offset 0 set to Lower keeps entry 2
						// and masks entry 3. Any other side value keeps both entries.
						bIsUpdateOffsetMetrics = false;
					}

				}

				if (bIsUpdateOffsetMetrics)
				{
					// Only kept entries take values from the MAC results. The arrays keep whatever
					// was last written to each entry, so masking must overwrite every one of these
					// arrays.
					offsetMinMargin[offsetIndex] = m_MacMeas.OffsetMinMargin[offsetIndex];
					offsetMinMarginLevel[offsetIndex] = m_MacMeas.OffsetMinMarginLevel[offsetIndex];
					offsetIntegLevel[offsetIndex] = m_MacMeas.OffsetIntegLevel[offsetIndex];
					offsetPSD[offsetIndex] = m_MacMeas.OffsetPSD[offsetIndex];

				    // Entry 0 keeps the absolute frequency from the results. Entry 1 is odd and
				    // goes through the relative conversion below.
				    if (offsetIndex == 0)
				    {
				        offsetMinMarginFrequency[offsetIndex] = m_MacMeas.OffsetMinMarginFrequency[offsetIndex];
				    }
				    else if (offsetIndex % 2 == 1)
				    {
				        // Odd entries become relative to the center frequency. The two span-based
				        // define types also subtract half the channel span. Example: a result at
				        // 1.0105 GHz, a 1 GHz center and a 5 MHz span give 10.5 MHz for
				        // CenterToFreq and 10.5 - 2.5 = 8 MHz for FreqToSpanInCenter. A define
				        // type not listed here leaves the entry's previous frequency in place.
				        switch ((OffsetFreqDefineType) m_OffsetFreqDefineArray[index].Value)
				        {
				            case OffsetFreqDefineType.CenterToFreq:
				                offsetMinMarginFrequency[offsetIndex] = m_MacMeas.OffsetMinMarginFrequency[offsetIndex] - CenterFrequencyDataObject.Value;
				                break;
				            case OffsetFreqDefineType.CenterToSpanList:
				                offsetMinMarginFrequency[offsetIndex] = m_MacMeas.OffsetMinMarginFrequency[offsetIndex] - CenterFrequencyDataObject.Value;
				                break;
				            case OffsetFreqDefineType.FreqToSpanInCenter:
				                offsetMinMarginFrequency[offsetIndex] = m_MacMeas.OffsetMinMarginFrequency[offsetIndex] - CenterFrequencyDataObject.Value - m_ChanSpan[index].Value/2;
				                break;
				            case OffsetFreqDefineType.SpanInCenterToFreq:
				                offsetMinMarginFrequency[offsetIndex] = m_MacMeas.OffsetMinMarginFrequency[offsetIndex] - CenterFrequencyDataObject.Value - m_ChanSpan[index].Value/2;
				                break;
				        }
				    }
				    else
				    {
				        // Even entries mirror the odd branch but add half the span. Example: a
				        // result at 0.9895 GHz, a 1 GHz center and a 5 MHz span give -10.5 MHz, or
				        // -10.5 + 2.5 = -8 MHz for the span-based types.
				        switch ((OffsetFreqDefineType) m_OffsetFreqDefineArray[index].Value)
				        {
				            case OffsetFreqDefineType.CenterToFreq:
				                offsetMinMarginFrequency[offsetIndex] = m_MacMeas.OffsetMinMarginFrequency[offsetIndex] - CenterFrequencyDataObject.Value;
				                break;
				            case OffsetFreqDefineType.CenterToSpanList:
				                offsetMinMarginFrequency[offsetIndex] = m_MacMeas.OffsetMinMarginFrequency[offsetIndex] - CenterFrequencyDataObject.Value;
				                break;
				            case OffsetFreqDefineType.FreqToSpanInCenter:
				                offsetMinMarginFrequency[offsetIndex] = m_MacMeas.OffsetMinMarginFrequency[offsetIndex] - CenterFrequencyDataObject.Value + m_ChanSpan[index].Value/2;
				                break;
				            case OffsetFreqDefineType.SpanInCenterToFreq:
				                offsetMinMarginFrequency[offsetIndex] = m_MacMeas.OffsetMinMarginFrequency[offsetIndex] - CenterFrequencyDataObject.Value + m_ChanSpan[index].Value/2;
				                break;
				        }
				    }
    			}
    			else
    			{
    				// Masked entries have every local array overwritten, so no stale value from an
    				// earlier sweep is published.
    				offsetMinMargin[offsetIndex] = invaildValue;
    				offsetMinMarginLevel[offsetIndex] = invaildValue;
    				offsetIntegLevel[offsetIndex] = invaildValue;
    				offsetPSD[offsetIndex] = invaildValue;
    				offsetMinMarginFrequency[offsetIndex] = invaildFrequency;
    			}
			
				if (bIsUpdateOffsetMetrics)
				{
                    // Each ratio is the level minus the reference in dB. Example: a chanPwrRef of
                    // 10 and a level of -35 give -45. TXBandPower writes only the min-margin
                    // ratio, so m_OffsetPSDRatio keeps its previous value in that case.
                    // PeakSpectrum takes both ratios from the min-margin level.
                    switch ((MAC.Sem.RefType)m_MeasType.Value)
                    {
                        case MAC.Sem.RefType.TXBandPower:
                            m_OffsetMinMarginLevelRatio[offsetIndex].Value = -(chanPwrRef - offsetMinMarginLevel[offsetIndex]);
                            break;

                        case MAC.Sem.RefType.PowerSpectralDensity:
                            m_OffsetMinMarginLevelRatio[offsetIndex].Value = -(chanPSDRef - offsetMinMarginLevel[offsetIndex]);
                            m_OffsetPSDRatio[offsetIndex].Value = -(chanPSDRef - offsetPSD[offsetIndex]);
                            break;

                        case MAC.Sem.RefType.PeakSpectrum:
                            m_OffsetMinMarginLevelRatio[offsetIndex].Value = -(chanPeakRef - offsetMinMarginLevel[offsetIndex]);
                            m_OffsetPSDRatio[offsetIndex].Value = -(chanPeakRef - offsetMinMarginLevel[offsetIndex]);
                            break;

                    }

                    // The integrated ratio always uses the channel power reference, whatever the
                    // measurement type.
                    m_OffsetIntegRatio[offsetIndex].Value = -(chanPwrRef - offsetIntegLevel[offsetIndex]);
				}
				else
				{
					// All three ratio parameters are masked together, including the PSD ratio that
					// TXBandPower leaves alone for kept entries.
					m_OffsetMinMarginLevelRatio[offsetIndex].Value = invaildValue;
					m_OffsetIntegRatio[offsetIndex].Value = invaildValue;
					m_OffsetPSDRatio[offsetIndex].Value = invaildValue; 
				}

				// Published for every entry, masked or not, so the result parameters always match
				// the local arrays after this loop.
				m_OffsetMinMarginFrequency[offsetIndex].Value = offsetMinMarginFrequency[offsetIndex];
				m_OffsetMinMargin[offsetIndex].Value = offsetMinMargin[offsetIndex];
				m_OffsetMinMarginLevel[offsetIndex].Value = offsetMinMarginLevel[offsetIndex];
				m_OffsetIntegLevel[offsetIndex].Value = offsetIntegLevel[offsetIndex];
				m_OffsetPSD[offsetIndex].Value = offsetPSD[offsetIndex];
			}
		}
		#endregion

        /// <summary>
        /// Empty here, so derived classes can override it to add their own reference-level checks.
        /// </summary>
        protected virtual void CheckRefPowerLevelForVideoApps()
        {
        }

        /// <summary>
        /// An entry fails when its published minimum margin is above 0. A margin of exactly 0, or
        /// the -999 of a masked entry, passes.
        /// </summary>
        private void CheckPassFail()
        {
            // Starts true and is cleared by any failing entry, so the total is true only when
            // every entry passes.
            m_PassFailTotal.Value = true;
            for (int i = 0; i < NUM_OF_OFFSETS*2+2; i++)
            {
                if (m_OffsetMinMargin[i].Value > 0)
                {
                    m_PassFailStatus[i].Value = false;
                    m_PassFailSCPI[i].Value = 1.0;
                    m_PassFailTotal.Value = false;
                }
                else
                {
                    m_PassFailStatus[i].Value = true;
                }
            }
        }

        /// <summary>
        /// Order matters: the lock and tracing are set first, every info is added next, and Init
        /// runs only after all infos are registered.
        /// </summary>
        protected virtual void InitializeDR()
        {
            // The resolver shares the data object's SyncRoot, so resolving and other access to the
            // data under that lock are serialized.
            _dependencyResolver.StateLock = DataObject.SyncRoot;
            _dependencyResolver.TracingOff();
            AddDependencyInfos();
            _dependencyResolver.Init();
        }

        protected virtual void AddDependencyInfos()
        {
            // The lookup can yield null when the dictionary lacks this parameter, and the offset
            // infos further down are added only when it is non-null.
            IRelativeAmplitudeParameter refLevelOffsetParam = DataDictionary.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");

            _dependencyResolver.Add(new PeriodicTimerSyncHoldoffDepInfo(DataDictionary));
            _dependencyResolver.Add(new PeriodicTimerSyncHoldoffStateDepInfo(DataDictionary));

            AddTriggerDependencyInfo();
            _dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            AddGateDependencyInfo();
            _dependencyResolver.Add(new RecallEventDepInfo(DataDictionary));

            // The Y reference info takes the min-margin level array, the result traces, the
            // channel RBW, the device index and this measurement. All of them must exist before
            // this registration.
            _dependencyResolver.Add( new YRefValueDepInfo(
                m_yRefUpdate,
                m_YRefValue,
                m_YScalePerDiv,
                m_YRefPosition,
                refLevelOffsetParam,
                m_YAutoScaling,
                m_MeasType,
                m_OffsetMinMarginLevel,
                m_ResultTraceArray,
                m_ChanResBW,
                _radioDeviceIndex,
                this
                ) );

            _dependencyResolver.Add( new YScalePerDivDepInfo(
                m_YAutoScaling,
                m_YScalePerDiv ) );

            _dependencyResolver.Add( new YRefPositionDepInfo(
                m_YRefPosition ) );

            _dependencyResolver.Add( new YAutoScalingDepInfo(
                m_yRefUpdate,
                m_YAutoScaling ) );

            // Only entry 0 of the min-margin level parameters is passed to this info.
            _dependencyResolver.Add( new TraceUpdatedDepInfo(
                m_OffsetMinMarginLevel[0]) );

            _dependencyResolver.Add(new GateViewYRefValueDepInfo(DataDictionary));

            // Skipped when the offset parameter is absent, which keeps the resolver free of infos
            // that have nothing to bind to.
            if (refLevelOffsetParam != null)
            {
                _dependencyResolver.Add(new RefLevelOffsetDepInfo(DataDictionary));
                _dependencyResolver.Add(new RefLevelOffsetStateDepInfo(DataDictionary));
            }

            _dependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            // Each InstigationDepInfo wraps one parameter under a given name. Other infos list
            // superiors by name, as with "XScaleRefPosDepInfo" and "XScaleAutoDepInfo" below, so
            // the names must match exactly.
            _dependencyResolver.Add(new InstigationDepInfo(m_ChanPwrRefAuto, "ChanPwrRefAutoDepInfo"));

            _dependencyResolver.Add(new InstigationDepInfo(m_Device, "RadioDeviceDepInfo"));
            // IsRadioDeviceBtsOnly is evaluated once here, so the mode at registration time
            // decides the value this info receives.
            _dependencyResolver.Add(new RadioDeviceIndexDepInfo(_radioDeviceIndex, m_Device, IsRadioDeviceBtsOnly));

            _dependencyResolver.Add(new PsdRefDepInfo(DataDictionary));
            _dependencyResolver.Add(new TpRefDepInfo(DataDictionary));

            _dependencyResolver.Add(new SpectrumPeakDepInfo(DataDictionary));

            // The superiors list refers to the auto info registered next by its name string and to
            // TraceTypeSOAppsDepInfo by its type name.
            _dependencyResolver.Add(new SemDetectorDepInfo("ChannelDetectorDepInfo", m_ChannelDetector,
                m_ChannelDetectorState, m_channelDetectorPresetValue, m_TraceType,
                new string[] { "ChannelDetectorAutoDepInfo", typeof(TraceTypeSOAppsDepInfo).Name }));

            _dependencyResolver.Add(new SemDetectorAutoDepInfo("ChannelDetectorAutoDepInfo", m_ChannelDetectorState));

            // Same pattern as the channel detector, but it uses the offset detector parameters and
            // names its own auto info as a superior.
            _dependencyResolver.Add(new SemDetectorDepInfo("OffsetDetectorDepInfo", m_OffsetDetector,
                m_OffsetDetectorState, m_offsetDetectorPresetValue, m_TraceType,
                new string[] { "OffsetDetectorAutoDepInfo", typeof(TraceTypeSOAppsDepInfo).Name }));

            _dependencyResolver.Add(new SemDetectorAutoDepInfo("OffsetDetectorAutoDepInfo", m_OffsetDetectorState));

            _dependencyResolver.Add(new TraceTypeSOAppsDepInfo(m_TraceType));

            _dependencyResolver.Add(new FilterTypeDepInfo(DataDictionary));

            // Default superiors for CenterFreqDepInfo. Only SAMS adds CenterFrequencyUIDepInfo to
            // the list.
            Type[] cfUiSuperiors = new[] { typeof(UpperSideMaxSpanDepInfo) };
            // Read once for the switch. Modes with empty cases, and any mode not listed, add no
            // center-frequency-step infos here.
            MeasMode measMode = (MeasMode)m_measMode.Value;

            switch (measMode)
            {
                case MeasMode.SAMS:
                    _dependencyResolver.Add(new CFStepDepInfo(DataDictionary, m_Span, m_ChanResBW[0]));
                    _dependencyResolver.Add(new CFStepAutoDepInfo(DataDictionary));
                    _dependencyResolver.Add(new SemCenterFrequencyUIDepInfo(DataDictionary, false));
				    _dependencyResolver.Add(new FrequencyOffsetDepInfo(DataDictionary));
                    _dependencyResolver.Add(new CurrentCFMinMaxDepInfo(DataDictionary));
                    _dependencyResolver.Add(new EXMCFMinMaxDepInfo(DataDictionary));
                    cfUiSuperiors = new[] { typeof(UpperSideMaxSpanDepInfo), typeof(CenterFrequencyUIDepInfo) };
                    break;
                case MeasMode.BASIC:
                    break;
                case MeasMode.WCDMA:
                    break;
                case MeasMode.DigitalVideo:
                case MeasMode.DTMB:
                case MeasMode.ISDBT:
                case MeasMode.CMMB:
                case MeasMode.ZigBee:
                    // The video-style modes and ZigBee get CF step infos but none of the SAMS
                    // center-frequency UI, offset or min/max infos.
                    _dependencyResolver.Add(new CFStepDepInfo(DataDictionary, m_Span, m_ChanResBW[0]));
                    _dependencyResolver.Add(new CFStepAutoDepInfo(DataDictionary));
                    break;
                case MeasMode.WiMAXOFDMA:
                    break;
                case MeasMode.GMSK:
                    break;
                case MeasMode.EDGE:
                    break;
                case MeasMode.CDMA2K:
                    break;
                case MeasMode.TDSCDMA:
                    break;
					
            }

            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            _dependencyResolver.Add(new CenterFreqDepInfo(DataDictionary, CenterFrequencyDataObject, cfUiSuperiors));
            // Extra center-frequency restriction infos are added only when IoUtils reports IFIO
            // used as RFIO.
            if (IoUtils.IsIfioAsRfio)
	        {
	            CenterFrequencyRestrictDepFactory.AddCfRelatedDependInfo(_dependencyResolver, DataDictionary);
	        }	
            _dependencyResolver.Add(new UpperSideMaxSpanDepInfo(m_OffsetMaxSpan));
	
			// The presence of "Frequency Offset" decides which parameter the X scale reference
			// follows and which info it names as superior. The same check picks the recalc types
			// further down.
			if ( DataDictionary.Contains("Frequency Offset") ) 
			{
			    _dependencyResolver.Add( new XScaleRefFreqDepInfo(DataDictionary, 
                    DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI"),
                    new[]{typeof(CenterFrequencyUIDepInfo).Name ,"TotalSpanDepInfo", "XScaleAutoDepInfo", "XScaleRefPosDepInfo"}));
			    
			}
			else
			{			
				_dependencyResolver.Add( new XScaleRefFreqDepInfo(DataDictionary, CenterFrequencyDataObject,
                    new[] {typeof (CenterFreqDepInfo).Name, "TotalSpanDepInfo", "XScaleAutoDepInfo", "XScaleRefPosDepInfo"}));			
			}

			_dependencyResolver.Add( new XScalePerDivDepInfo(DataDictionary) );
			// SafeGet is used for XScaleRefPos and XScaleAuto. The names given here are the ones
			// the XScaleRefFreqDepInfo superiors refer to.
			_dependencyResolver.Add( new InstigationDepInfo(DataDictionary.SafeGet<IEnumParameter>("XScaleRefPos"), "XScaleRefPosDepInfo") );
			_dependencyResolver.Add( new InstigationDepInfo(DataDictionary.SafeGet<IBooleanParameter>("XScaleAuto"), "XScaleAutoDepInfo") );
			_dependencyResolver.Add( new ViewCenterFreqDepInfo(DataDictionary) );
			_dependencyResolver.Add( new ViewSpanFreqDepInfo(DataDictionary) );     

			// For the FE Gain State dependency and param restart
			if (IoUtils.FeGainAvailable())
			{
				// The FE gain info and its abort-and-restart companion are added only when IoUtils
				// reports FE gain as available.
				FeGainStateFactory.AddFeGainDepInfo(DataDictionary, _dependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, _dependencyResolver, this);
			}

			AddAttenDepInfos();
			AddPreselectorDepInfo();
			AddMicrowavePathDepInfos();
            AddSpanDependencyInfo();

            // Only the DigitalVideo mode adds these two infos, and the restart-check info names
            // the limit-type info as its superior.
            if ((MeasMode)m_measMode.Value == MeasMode.DigitalVideo)
            {
                _dependencyResolver.Add(new DigitalVideoSemLimitTypeDepInfo(DataDictionary));
                _dependencyResolver.Add(new DigitalVideoSemIsRestartNeededDepInfo(DataDictionary,
                    new[] { typeof(DigitalVideoSemLimitTypeDepInfo).Name })); 
            }

            // Averaging, reference type, filter and sweep-type-rule parameters are registered as
            // plain instigators under fixed names.
            _dependencyResolver.Add(new InstigationDepInfo(m_semAverageNumber, "AverageNumberDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(m_semAverageState, "AverageStateDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(_refAverageType, "RefAverageTypeDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(_offsetAverageType, "OffsetAverageTypeDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(m_MeasType, "MeasTypeDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(m_RrcFilter, "RrcFilterDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(m_FilterAlpha, "FilterAlphaDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(_SweepTypeRule, "SweepTypeRuleDepInfo"));

            _dependencyResolver.Add(new BandLimitExtensionDepInfo( DataDictionary ) );

            // The SA factory is cast to the concrete PhysicsRequestFactory, which throws
            // InvalidCastException if the service returns another type.
            var instvc = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            var physicsRequestFactory = (PhysicsRequestFactory)instvc.SAPhysicsRequestFactory;

            // _sweepTimeRule is only built here and is not added to the resolver.
            _sweepTimeRule = new SweepTimeRule(physicsRequestFactory, LocationType.Local, MeasConfig.SupportSteppedBuckets);
            
            AddReferenceChannelDependencyInfo();

            _dependencyResolver.Add(SemDepInfoFactory.CreateOffsetRelativeAttenBtsMsDepInfo(DataDictionary));

            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "OffsetResolutionBWFilterTypeAutoSenseToGaussian", false));

            // Registered once for the outer offsets and, when non-contiguous is supported, a
            // second time for the inner set.
            AddOffsetDepInfos();
            if (SupportNonContiguous)
            {
                AddOffsetDepInfos(true);
            }

            // Resolve ParamArray with param instigators  
            Hashtable paramArrayInstigatorArguments = new Hashtable();
            // Both calls fill one table. Each entry then becomes one ParamArrayInstigatorDepInfo,
            // and its key and value must be strings or the casts below throw.
            GetParamArrayInstigatorDepInfoArguments(paramArrayInstigatorArguments);
            if (SupportNonContiguous)
            {
                GetParamArrayInstigatorDepInfoArguments(paramArrayInstigatorArguments, true);
            }
            foreach (DictionaryEntry de in paramArrayInstigatorArguments)
            {
                _dependencyResolver.Add(new ParamArrayInstigatorDepInfo(DataDictionary, (string)de.Key, (string)de.Value));
            }
            
            // Uses _measMode, while other checks in this method read m_measMode.Value.
            _dependencyResolver.Add(new MeasUncalDepInfo(this, DataDictionary, _measMode));

            AddAmpCorrDependencyInfo();

            // The superiors are collected first and then handed to the general abort-and-restart
            // registration.
            List<string> addAbortAndRestartUiSuperiors = CreateGeneralAbortAndRestartInfoSuperiors();

            // also need to add dependencyInfo for abort and reset
			AddGeneralAbortAndRestartInfo(addAbortAndRestartUiSuperiors);

            // Trace recalculation follows the view center and span, plus the frequency offset info
            // when that parameter exists.
            List<Type> recalcDepInfoTypes = new List<Type> {
                    typeof(ViewCenterFreqDepInfo),
                    typeof(ViewSpanFreqDepInfo)
            };
            if (DataDictionary.Contains("Frequency Offset"))
            {
                recalcDepInfoTypes.Add(typeof(FrequencyOffsetDepInfo));
            }
            _dependencyResolver.Add( new TraceRecalcDepInfo(this, recalcDepInfoTypes.ToArray()) ); 
            // Registered under "ScpiViewSwitchDepInfo", the name the gate view switch info lists
            // as a superior.
            _dependencyResolver.Add( new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>("ViewSelection"), "ScpiViewSwitchDepInfo"));

            Dictionary<Enum, string> viewNameTable = new Dictionary<Enum, string>();
            // Filled through a virtual method, so a derived class can change which views the gate
            // view switch knows.
            AddViewNameToTable(viewNameTable);
            _dependencyResolver.Add(new WpfGateViewSwitchDepInfo(DataDictionary, new[] { "ScpiViewSwitchDepInfo", typeof(GateViewDepInfo).Name }) 
            { 
                Measinfo = MeasurementInfo,
                GateViewName = "Gate",
                ViewSwitchDataKey = "ViewSelection",
                ViewNameTable = viewNameTable
            });
            
            // Stepped-bucket infos are added last, after every other registration in this method.
            SteppedBucketDepFactory.AddDeps(_dependencyResolver, DataDictionary);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key. An override that calls this
        /// base method and then re-adds one of these three views would therefore fail.
        /// </summary>
        protected virtual void AddViewNameToTable(Dictionary<Enum, string> viewNameTable)
        {
            viewNameTable.Add(ViewSelectionEnum.AbsPwrFreq, "Abs Pwr Freq");
            viewNameTable.Add(ViewSelectionEnum.RelPwrFreq, "Rel Pwr Freq");
            viewNameTable.Add(ViewSelectionEnum.IntegPwr, "Integrated Power");
        }

        /// <summary>
        /// True only for the SAMS and WLAN modes.
        /// </summary>
        private bool IsRadioDeviceBtsOnly
        {
            get
            {
                return (MeasMode)m_measMode.Value == MeasMode.SAMS || (MeasMode)m_measMode.Value == MeasMode.WLAN;
            }
        }

        /// <summary>
        /// Delegates to SemUtilities using _measMode. AddDependencyInfos checks it before
        /// registering the inner offset infos and instigators.
        /// </summary>
        public bool SupportNonContiguous
        {
            get { return SemUtilities.SupportNonContiguous(_measMode); }
        }

	    /// <summary>
	    /// Builds sixteen name arrays, each NUM_OF_OFFSETS long: BTS and MS variants of RBW, VBW,
	    /// VBW/RBW ratio and sweep time, each with and without auto. These arrays then feed the
	    /// factory's offset infos. isInner is passed to both the filler and the factory so that
	    /// they address the same offset set.
	    /// </summary>
	    private void AddOffsetDepInfos(bool isInner = false)
        {
            string[] offsetRbwBtsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetRbwMsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetRbwAutoBtsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetRbwAutoMsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetVbwBtsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetVbwMsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetVbwAutoBtsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetVbwAutoMsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetVbwRbwRatioBtsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetVbwRbwRatioMsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetVbwRbwRatioAutoBtsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetVbwRbwRatioAutoMsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetSweepTimeBtsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetSweepTimeMsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetSweepTimeAutoBtsSuperiorsStop = new string[NUM_OF_OFFSETS];
            string[] offsetSweepTimeAutoMsSuperiorsStop = new string[NUM_OF_OFFSETS];

            // Must run before any factory call that takes these arrays, because it fills them with
            // the superior names the factory infos receive.
            CreateOffsetSingleParameterDepInfo(offsetRbwBtsSuperiorsStop, offsetRbwMsSuperiorsStop,
                offsetRbwAutoBtsSuperiorsStop, offsetRbwAutoMsSuperiorsStop, offsetVbwBtsSuperiorsStop,
                offsetVbwMsSuperiorsStop, offsetVbwAutoBtsSuperiorsStop, offsetVbwAutoMsSuperiorsStop,
                offsetVbwRbwRatioBtsSuperiorsStop, offsetVbwRbwRatioMsSuperiorsStop, offsetVbwRbwRatioAutoBtsSuperiorsStop,
                offsetVbwRbwRatioAutoMsSuperiorsStop, offsetSweepTimeBtsSuperiorsStop, offsetSweepTimeMsSuperiorsStop, offsetSweepTimeAutoBtsSuperiorsStop,
                offsetSweepTimeAutoMsSuperiorsStop, isInner);

            // The factory receives isInner, so the same calls below register either the outer or
            // the inner offset infos.
            SemDepInfoFactory depInfoFactory = new SemDepInfoFactory(DataDictionary, isInner);

            // Start and stop list infos take NUM_OF_OFFSETS directly instead of a superiors array.
            _dependencyResolver.Add(depInfoFactory.CreateOffsetStartFreqListParamBtsDepInfo(NUM_OF_OFFSETS));
            _dependencyResolver.Add(depInfoFactory.CreateOffsetStartFreqListParamMsDepInfo(NUM_OF_OFFSETS));

            _dependencyResolver.Add(depInfoFactory.CreateOffsetStopFreqListParamBtsDepInfo(NUM_OF_OFFSETS));
            _dependencyResolver.Add(depInfoFactory.CreateOffsetStopFreqListParamMsDepInfo(NUM_OF_OFFSETS));

            _dependencyResolver.Add(depInfoFactory.CreateOffsetRbwBtsDepInfo(offsetRbwBtsSuperiorsStop));
            _dependencyResolver.Add(depInfoFactory.CreateOffsetRbwMsDepInfo(offsetRbwMsSuperiorsStop));

            _dependencyResolver.Add(depInfoFactory.CreateOffsetRbwAutoBtsDepInfo(offsetRbwAutoBtsSuperiorsStop));
            _dependencyResolver.Add(depInfoFactory.CreateOffsetRbwAutoMsDepInfo(offsetRbwAutoMsSuperiorsStop));

            _dependencyResolver.Add(depInfoFactory.CreateOffsetVbwBtsDepInfo(offsetVbwBtsSuperiorsStop));
            _dependencyResolver.Add(depInfoFactory.CreateOffsetVbwMsDepInfo(offsetVbwMsSuperiorsStop));

            _dependencyResolver.Add(depInfoFactory.CreateOffsetVbwAutoBtsDepInfo(offsetVbwAutoBtsSuperiorsStop));
            _dependencyResolver.Add(depInfoFactory.CreateOffsetVbwAutoMsDepInfo(offsetVbwAutoMsSuperiorsStop));

            _dependencyResolver.Add(depInfoFactory.CreateOffsetVbwRbwRatioBtsDepInfo(offsetVbwRbwRatioBtsSuperiorsStop));
            _dependencyResolver.Add(depInfoFactory.CreateOffsetVbwRbwRatioMsDepInfo(offsetVbwRbwRatioMsSuperiorsStop));

            _dependencyResolver.Add(depInfoFactory.CreateOffsetVbwRbwRatioAutoBtsDepInfo(offsetVbwRbwRatioAutoBtsSuperiorsStop));
            _dependencyResolver.Add(depInfoFactory.CreateOffsetVbwRbwRatioAutoMsDepInfo(offsetVbwRbwRatioAutoMsSuperiorsStop));

            // Measurement bandwidth, state and side each get one info that covers both BTS and MS.
            _dependencyResolver.Add(depInfoFactory.CreateOffsetMeasBwBtsMsDepInfo());

            _dependencyResolver.Add(depInfoFactory.CreateOffsetStateBtsMsDepInfo());
            _dependencyResolver.Add(depInfoFactory.CreateOffsetSideBtsMsDepInfo());

            _dependencyResolver.Add(depInfoFactory.CreateOffsetSweepTimeBtsDepInfo(offsetSweepTimeBtsSuperiorsStop));
            _dependencyResolver.Add(depInfoFactory.CreateOffsetSweepTimeMsDepInfo(offsetSweepTimeMsSuperiorsStop));
            _dependencyResolver.Add(depInfoFactory.CreateOffsetSweepTimeAutoBtsDepInfo(offsetSweepTimeAutoBtsSuperiorsStop));
            _dependencyResolver.Add(depInfoFactory.CreateOffsetSweepTimeAutoMsDepInfo(offsetSweepTimeAutoMsSuperiorsStop));


            // Absolute limits come first and relative limits follow, each as a list-array info,
            // BTS and MS stop arrays, a stop list and a coupling info.
            _dependencyResolver.Add(depInfoFactory.CreateListParamArrayWithDoubleArraySuperiorsAbsDepInfo());
            _dependencyResolver.Add(depInfoFactory.CreateLimitStopDoubleArrayAbsBtsDepInfo());
            _dependencyResolver.Add(depInfoFactory.CreateLimitStopDoubleArrayAbsMsDepInfo());
            _dependencyResolver.Add(depInfoFactory.CreateLimitStopListParamArrayAbsDepInfo());
            _dependencyResolver.Add(depInfoFactory.CreateLimitCouplingListParamArrayAbsDepInfo());

            _dependencyResolver.Add(depInfoFactory.CreateListParamArrayWithDoubleArraySuperiorsRelDepInfo());
            _dependencyResolver.Add(depInfoFactory.CreateLimitStopDoubleArrayRelBtsDepInfo());
            _dependencyResolver.Add(depInfoFactory.CreateLimitStopDoubleArrayRelMsDepInfo());
            _dependencyResolver.Add(depInfoFactory.CreateLimitStopListParamArrayRelDepInfo());
            _dependencyResolver.Add(depInfoFactory.CreateLimitCouplingListParamArrayRelDepInfo());

            // A single fail-mask info closes the offset registrations.
            _dependencyResolver.Add(depInfoFactory.CreateLimitFailMaskListParamArrayDepInfo());

        }
	}   
}
