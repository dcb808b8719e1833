/*
 * Builds the configuration that the SEM (spectrum emission mask) measurement passes to its MAC
 * measurement object, and turns the computed results back into a flat result array.
 * SetupZeroSpanEngine and SetMacOffsetParameters read the selected radio device (base station or
 * mobile station) and write the resolution bandwidth, detector, filter and one OffsetParameter per
 * enabled offset side into m_MacMeas. Buffer allocation reserves the zero-span, temporary and
 * region trace segments up front and shrinks them to empty, so later code fills them to the length
 * it needs. ScpiIndex1Results reads the per-offset result parameters back into an 82-element array
 * whose layout depends on the reference type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Agilent.Common.MemoryManager;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Hooks;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using static BriroDor.MAC.Sem;
using BriroDor.SmiTools;
using BriroDor.Types;

namespace BriroDor.Measurements.Sem
{
    using FilterType = BriroDor.MAC.Sem.FilterType;
    public partial class SemMeasurement:MeasurementBase
    {       
        #region Main Methods

        #region Trigger
        protected virtual void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // The trigger factory is registered with the same DataDictionary that
            // TriggerParamEvents is then built on, so the events object sees the trigger
            // parameters this factory defines.
            factoryManager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName, MeasConfig.SupportBBIQ), true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }
        #endregion

        #region Main
        #region SetupSystemParams
        public override void SetupSystemParamsStepRpgProviders()
        {
            // The base providers are set up first, and the external-gain step providers for
            // "YScalePerDiv" are added on top of them.
            base.SetupSystemParamsStepRpgProviders();
            SetupExtGainStepRpgProviders("YScalePerDiv");
        }
        #endregion

        #region ParamGroups
        protected void AddGroupsToTable()
        {
            // GetType() returns the runtime type, so the fields scanned are those of the most
            // derived class. Reflection with NonPublic | Instance does not return private fields
            // declared in base classes, so only protected or internal base fields would be found.
            Type semMeasType = GetType();
            FieldInfo[] membersArray = semMeasType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);

            Type dataGroupType = typeof(DataGroup);

            foreach (FieldInfo oneMember in membersArray)
            {
                Type oneMemberType = oneMember.FieldType;

                // IsSubclassOf is false for the type itself, so a field declared exactly as
                // DataGroup is skipped and only fields of derived group types are registered.
                if (oneMemberType.IsSubclassOf(dataGroupType))
                {
                    // It's a data group, add it to the tables of param groups
                    DataGroup dg = (DataGroup)oneMember.GetValue(this);
                    // The table is keyed by group name and uses the indexer rather than Add, so
                    // two fields whose groups share a name leave only the one enumerated last,
                    // with no exception.
                    m_paramGroups[dg.Name] = dg;
                }
            }
        }
        #endregion

        #region Radio Standard Bind
        /// <summary>
        /// Bind different radio standard setup data objects for each mode. 
        /// </summary>
        protected virtual void BindModeSetupDataObjectsForEachMode()
        {
            // The mode selects which dictionary entry holds the radio standard. Both LTE Advanced
            // modes share one entry, and any other mode leaves m_radioStandard null, so no
            // radio-standard handler is attached for it.
            switch ((MeasMode)m_measMode.Value)
            {
                case MeasMode.SAMS:
                    m_radioStandard = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Names.RadioStandard);
                    break;

                case MeasMode.WiMAXOFDMA:
                    m_radioStandard = _dataDictionary.SafeGet<IEnumParameter>("WimaxOfdmaRadioStd");
                    break;

                case MeasMode.FDDLTEADV:
                case MeasMode.TDDLTEADV:
                    m_radioStandard = _dataDictionary.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState");
                    break;

                case MeasMode.WLAN:
                    m_radioStandard = _dataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
                    break;

                default:
                    m_radioStandard = null;
                    break;
            }

            EventHandler dataChangeHandler = RadioStandard_ValueChanged;
            if (m_radioStandard != null)
            {
                m_radioStandard.ValueChanged += dataChangeHandler;
                // In WiMAX OFDMA mode the radio standard raises the handler only on ValueChanged.
                // In every other mode DataTouched also triggers it, so a refresh happens even when
                // the same value is written again.
                if ((MeasMode)m_measMode.Value != MeasMode.WiMAXOFDMA)
                {
                    m_radioStandard.DataTouched += dataChangeHandler;
                }
            }

            // These two WiMAX preset profiles are looked up whatever the mode, and each is wired
            // to the same handler only when the lookup returns an object.
            m_presetProfileWimaxOfdmaIeee802_16e2005 = _dataDictionary.SafeGetIfExists<IEnumParameter>("WimaxOfdmaPredefY05");
            m_presetProfileWimaxOfdmaWibro = _dataDictionary.SafeGetIfExists<IEnumParameter>("WimaxOfdmaPredefWiBro");
            if (m_presetProfileWimaxOfdmaIeee802_16e2005 != null)
            {
                m_presetProfileWimaxOfdmaIeee802_16e2005.ValueChanged += dataChangeHandler;
                m_presetProfileWimaxOfdmaIeee802_16e2005.DataTouched += dataChangeHandler;
            }

            if(m_presetProfileWimaxOfdmaWibro != null)
            {
                m_presetProfileWimaxOfdmaWibro.ValueChanged += dataChangeHandler;
                m_presetProfileWimaxOfdmaWibro.DataTouched += dataChangeHandler;
            }       
        }
        #endregion

        #region InitializeResults
        private void InitializeResults()
        {
            // The arrays hold NUM_OF_OFFSETS * 2 + 2 slots because the offset table uses
            // ResultOffsetIndex = i * 2 + 2 for the negative side and i * 2 + 3 for the positive
            // side. The last offset, i = NUM_OF_OFFSETS - 1, therefore lands on index 2 *
            // NUM_OF_OFFSETS + 1, the final slot, and slots 0 and 1 are never reached by an offset
            // index.
            offsetMinMargin = new double[NUM_OF_OFFSETS * 2 + 2];
            offsetMinMarginLevel = new double[NUM_OF_OFFSETS * 2 + 2];
            offsetMinMarginFrequency = new double[NUM_OF_OFFSETS * 2 + 2];
            offsetIntegLevel = new double[NUM_OF_OFFSETS * 2 + 2];
            offsetPSD = new double[NUM_OF_OFFSETS * 2 + 2];
        }
        #endregion

        #region Buffers
        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            base.OnAllocateArraySegments(sender, args);

            //Zero Span trace segment
            ArraySegmentEx<float> zeroSpanSegment = AllocSegment<float>(m_zeroSpanTraceSegment, MAX_ACQUISITION_TRACE_POINTS);
            // Each segment is allocated at full capacity and then resized to zero, so it starts
            // out empty. Later code can grow it up to MAX_ACQUISITION_TRACE_POINTS without
            // allocating again.
            zeroSpanSegment.Resize(0);

            ArraySegmentEx<float> zeroSpanSyncSegment = AllocSegment<float>(m_zeroSpanSyncTraceSegment, MAX_ACQUISITION_TRACE_POINTS);
            zeroSpanSyncSegment.Resize(0);

            //Temp trace
            for (int index = 0; index < m_traceSegmentArray.Length; index++)
            {
                // Missing entries are created lazily, so entries that already exist are reused
                // when allocation runs again.
                if (m_traceSegmentArray[index] == null)
                {
                    m_traceSegmentArray[index] = new ArraySegmentEx<float>();
                }
                // The capacity of 2001 matches the fixed DataAmount of 2001 that
                // SetupZeroSpanEngine sets for zero-span traces.
                ArraySegmentEx<float> segment = AllocSegment<float>(m_traceSegmentArray[index], 2001);
                segment.Resize(0);
            }

            for (int index = 0; index < _allRegionArray.Length; index++)
            {
                if (_allRegionArray[index] == null)
                {
                    _allRegionArray[index] = new ArraySegmentEx<float>();
                }
                ArraySegmentEx<float> segment = AllocSegment<float>(_allRegionArray[index], MAX_ACQUISITION_TRACE_POINTS);
                segment.Resize(0);
            }

            // The region trace collection is rebuilt on each allocation and sized to the number of
            // region segments. It is initialized with the freshly allocated segments and null for
            // its other three inputs.
            _resultRegionTraceCollection = new SemResultRegionTraceCollection(_allRegionArray.Length);
            _resultRegionTraceCollection.Initialize(_allRegionArray, null, null, null);
        }
        #endregion

        #region Rbw, Vbw, Average, and Sweep mode detection
        private void SetupZeroSpanEngine()
        {
            // The detector value is cast straight from the channel detector parameter, so the two
            // enumerations must share numeric values.
            m_MacMeas.DetectorMode = (DetectorMode)m_ChannelDetector.Value;

            // Perform zero span trace acquisitions with narrowest of these bandwidths
            // -Channel Power narrow bandwidth RBW
            // -Sweep point table's measurement bandwidths
            double rbw = m_ChanResBW[_radioDeviceIndex.Value].Value;
            IFrequencyParameterArray dataPar;
            IBooleanParameterArray dataPar2;

            // Device index 0 selects the BTS offset arrays and 1 the MS arrays. Any other value
            // falls back to BTS, as it also does in SetMacOffsetParameters.
            switch (_radioDeviceIndex.Value)
            {
                case 0:
                    dataPar = m_OffsetResolutionBWArrayBTS;
                    dataPar2 = m_OffsetStateArrayBTS;
                    break;
                case 1:
                    dataPar = m_OffsetResolutionBWArrayMS;
                    dataPar2 = m_OffsetStateArrayMS;
                    break;
                default:
                    dataPar = m_OffsetResolutionBWArrayBTS;
                    dataPar2 = m_OffsetStateArrayBTS;
                    break;
            }

            // The loop keeps the smallest RBW among enabled offsets, starting from the channel
            // RBW. For example, with a channel RBW of 30 kHz and enabled offsets at 100 kHz and 10
            // kHz, the result is 10 kHz, while a disabled 1 kHz offset is ignored. The state array
            // is indexed with the same i, so it needs at least as many elements as the RBW array.
            for (int i = 0; i < dataPar.Size; i++)
            {
                if (dataPar2[i].Value && rbw > dataPar[i].Value)
                {
                    rbw = dataPar[i].Value;
                }
            }

            m_MacMeas.ResolutionBW = rbw;
            m_MacMeas.VideoBW = 5e7;
            // Only Gaussian and Flattop change ResolutionBWType. Any other filter value leaves the
            // string set on m_MacMeas unchanged from before.
            switch ((FilterType)m_GateFilterType.Value)
            {
                case FilterType.Gaussian:
                    m_MacMeas.ResolutionBWType = "Gaussian";
                    break;
                case FilterType.Flattop:
                    m_MacMeas.ResolutionBWType = "Flattop";
                    break;
            }

            // Always use 2001 for SEM zero span traces
            m_MacMeas.DataAmount = 2001;
        }

        /// <summary>
        /// The method returns the noise-bandwidth ratio for a filter and RBW from a platform
        /// database table. The Hashtable key is the boxed double, so only an exact RBW match is
        /// found: 100000.0 hits an entry stored as 100000.0, while 99999.9 misses and gets 1.06.
        /// Filter types other than Flattop use the Gaussian table.
        /// </summary>
        protected double GetNbwRatio(FilterType filterType, double rbw)
        {
            Hashtable ht;
            switch (filterType)
            {
                case FilterType.Gaussian:
                    ht = (Hashtable)_platformDatabase["RbwGaussianNoiseBwFactor"];
                    break;
                case FilterType.Flattop:
                    ht = (Hashtable)_platformDatabase["RbwFlattopNoiseBwRatio"];
                    break;
                default:
                    ht = (Hashtable)_platformDatabase["RbwGaussianNoiseBwFactor"];
                    break;
            }

            if(ht.Contains(rbw))
            {
                return (double)ht[rbw];
            }
            return 1.06;
        }
        #endregion

        #region Set Mac Offset Parameters
        private void SetMacOffsetParameters()
        {
            // The existing list is cleared and reused rather than replaced, so any reference to it
            // already held by m_MacMeas stays valid. The capacity 2 * NUM_OF_OFFSETS allows one
            // entry per side for every offset.
            if (m_MacMeas.OffsetParametersTable == null)
            {
                m_MacMeas.OffsetParametersTable = new List<OffsetParameter>(NUM_OF_OFFSETS * 2);
            }
            else
            {
                m_MacMeas.OffsetParametersTable.Clear();
            }

            List<OffsetParameter> offsets = m_MacMeas.OffsetParametersTable;
           
            // Index 0 builds the table from the BTS parameter set. Every other value, not only 1,
            // uses the MS set, including element 1 of the frequency-define and channel-span
            // arrays.
            if (_radioDeviceIndex.Value == 0)        //Base Station
            {
                SetEachMacOffsetParameters(
                    offsets,
                    m_OffsetFreqDefineArray[0],
                    m_ChanSpan[0],
                    m_sweepPointsBts,
                    m_OffsetSideArrayBTS,
                    m_OffsetStateArrayBTS,
                    m_OffsetStartFrequencyArrayBTS,
                    m_OffsetStopFrequencyArrayBTS,
                    m_OffsetMeasBWArrayBTS,
                    m_OffsetResolutionBWArrayBTS,
                    m_OffsetRelativeAttenuationArrayBTS,
                    m_OffsetSweepTimeArrayBTS,
                    m_OffsetSweepTimeAutoArrayBTS,
                    m_OffsetSweepTypeBTS,
                    m_OffsetRbwFilterTypeBTS,
                    m_OffsetVideoBWArrayBTS,
                    m_OffsetLimitAbsStartArrayBTS,
                    m_OffsetLimitAbsStopArrayBTS,
                    m_OffsetLimitRelStartArrayBTS,
                    m_OffsetLimitRelStopArrayBTS,
                    m_OffsetLimitFailMaskArrayBTS,
                    DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeArrayBTS"),
                    DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeFftArrayBTS"));
            }
            else                   //Mobile Station
            {
                SetEachMacOffsetParameters(
                    offsets,
                    m_OffsetFreqDefineArray[1],
                    m_ChanSpan[1],
                    m_sweepPointsMs,
                    m_OffsetSideArrayMS,
                    m_OffsetStateArrayMS,
                    m_OffsetStartFrequencyArrayMS,
                    m_OffsetStopFrequencyArrayMS,
                    m_OffsetMeasBWArrayMS,
                    m_OffsetResolutionBWArrayMS,
                    m_OffsetRelativeAttenuationArrayMS,
                    m_OffsetSweepTimeArrayMS,
                    m_OffsetSweepTimeAutoArrayMS,
                    m_OffsetSweepTypeMS,
                    m_OffsetRbwFilterTypeMS,
                    m_OffsetVideoBWArrayMS,
                    m_OffsetLimitAbsStartArrayMS,
                    m_OffsetLimitAbsStopArrayMS,
                    m_OffsetLimitRelStartArrayMS,
                    m_OffsetLimitRelStopArrayMS,
                    m_OffsetLimitFailMaskArrayMS,
                    DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeArrayMS"),
                    DataDictionary.SafeGet<IEnumParameterArray>("OffsetLOModeFftArrayMS"));
            }

            // InitMergeTraceParams runs only after the offset table has been fully rebuilt for the
            // selected device.
            InitMergeTraceParams();
        }

        protected virtual void SetEachMacOffsetParameters(
            List<OffsetParameter> offsets,
            IEnumParameter offsetFreqDefine,
            IFrequencyParameter chanSpan,
            IIntParameterArray sweepPointsArray,
            IEnumParameterArray offsetSideArray,
            IBooleanParameterArray offsetStateArray, 
            IFrequencyParameterArray offsetStartFrequencyArray, 
            IFrequencyParameterArray offsetStopFrequencyArray,
            IIntParameterArray offsetMeasBWArray, 
            IFrequencyParameterArray offsetResolutionBWArray, 
            IRelativeAmplitudeParameterArray offsetRelativeAttenuationArray,
            ITimeParameterArray offsetSweepTimeArray,
            IBooleanParameterArray offsetSweepTimeAutoArray,
            IEnumParameterArray offsetSweepTypeArray,
            IEnumParameterArray offsetRbwFilterType,
            IFrequencyParameterArray offsetVideoBWArray,
            IAmplitudeParameterArray offsetLimitAbsStartArray,
            IAmplitudeParameterArray offsetLimitAbsStopArray,
            IRelativeAmplitudeParameterArray offsetLimitRelStartArray,
            IRelativeAmplitudeParameterArray offsetLimitRelStopArray,
            IEnumParameterArray offsetLimitFailMaskArray,
            IEnumParameterArray offsetLoModeArray,
            IEnumParameterArray offsetLoModeFftArray)
        {
            // Segment edges are clamped to the current hardware centre-frequency limits read from
            // the active database, so a segment never extends below CurrentCfHwClipMin or above
            // CurrentCfHwClipMax.
            double centerFreq = CenterFrequencyDataObject.Value;
            ActiveDatabase ad = DataDictionary.SafeGet<ActiveDatabase>("ActiveDB");
            double maxFrequency = (double)ad["CurrentCfHwClipMax"];
            double minFrequency = (double)ad["CurrentCfHwClipMin"];

            // Each enabled offset adds one entry for its negative side unless the side is Pos, and
            // one for its positive side unless the side is Neg, so a two-sided offset gives two
            // entries. Disabled offsets add nothing, so the list can be empty.
            for (int i = 0; i < offsetStateArray.Size; i++)
            {
                if (offsetStateArray[i].Value)
                {
                    double startFreq;
                    double stopFreq;

                    // The relative start and stop returned here are distances from the centre
                    // frequency. Each side mirrors them about centerFreq: with centerFreq 1 GHz,
                    // start 2.5 MHz and stop 4.5 MHz, the negative segment spans 995.5 to 997.5
                    // MHz and the positive segment 1002.5 to 1004.5 MHz.
                    SemUtilities.CalcRelativeStartAndStopFreq(
                        offsetStartFrequencyArray[i].Value, offsetStopFrequencyArray[i].Value, 
                        chanSpan.Value, offsetMeasBWArray[i].Value, offsetResolutionBWArray[i].Value, 
                        (OffsetFreqDefineType)offsetFreqDefine.Value,
                        out startFreq, out stopFreq);

                    if ((OffsetSide)offsetSideArray[i].Value != OffsetSide.Pos)
                    {
                        OffsetParameter op = new OffsetParameter();

                        // The negative side takes the even result slot i * 2 + 2 and the positive
                        // side the odd slot i * 2 + 3. Offset 0 thus fills slots 2 and 3, offset 1
                        // slots 4 and 5, and so on, matching the result arrays sized in
                        // InitializeResults.
                        op.ResultOffsetIndex = i * 2 + 2;
                        
                        op.RefCarrierIndex = 0;
                        op.IsNeg = true;
                        op.IsInner = false;
                        // The stop frequency is kept at least START_STOP_FREQ_MIN_OFFSET above the
                        // lower hardware limit, so a segment pushed entirely below the limit still
                        // has a nonzero width.
                        op.StartFreq = Math.Max(centerFreq - stopFreq, minFrequency);
                        op.StopFreq = Math.Max(centerFreq - startFreq, minFrequency + START_STOP_FREQ_MIN_OFFSET);
                        op.RelAtten = offsetRelativeAttenuationArray[i].Value;
                        op.SweepTime = offsetSweepTimeArray[i].Value;
                        op.SweepTimeState = offsetSweepTimeAutoArray[i].Value;
                        op.ResBW = offsetResolutionBWArray[i].Value;
                        SetAcqTechAndLOMode(ref op, (SemSweepType)offsetSweepTypeArray[i].Value,
                            (ServiceLoModeType)offsetLoModeArray[i].Value, (ServiceLoModeType)offsetLoModeFftArray[i].Value);
                        op.AverageType = ConvertAverageType((SemAverageType)_offsetAverageType.Value);
                        // Any filter value other than Flattop is sent as Gaussian, and the
                        // noise-bandwidth ratio is looked up for the filter type actually sent.
                        switch ((FilterType)offsetRbwFilterType[i].Value)
                        {
                            case FilterType.Gaussian:
                                op.RbwFilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                                op.NoiseBWRatio = GetNbwRatio(FilterType.Gaussian, offsetResolutionBWArray[i].Value);
                                break;
                            case FilterType.Flattop:
                                op.RbwFilterType = BriroDor.MAC.Sem.FilterType.Flattop;
                                op.NoiseBWRatio = GetNbwRatio(FilterType.Flattop, offsetResolutionBWArray[i].Value);
                                break;
                            default:
                                op.RbwFilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                                op.NoiseBWRatio = GetNbwRatio(FilterType.Gaussian, offsetResolutionBWArray[i].Value);
                                break;
                        }
                        op.VideoBW = (double)offsetVideoBWArray[i].Value;
                        op.MeasBW = offsetMeasBWArray[i].Value;
                        // The negative segment runs from the far offset edge (centre minus stop)
                        // to the near edge, so its start limits are read from the stop arrays and
                        // its stop limits from the start arrays. The positive side reads them
                        // unswapped.
                        op.LimitAbsStart = offsetLimitAbsStopArray[i].Value;
                        op.LimitAbsStop = offsetLimitAbsStartArray[i].Value;
                        op.LimitRelStart = offsetLimitRelStopArray[i].Value;
                        op.LimitRelStop = offsetLimitRelStartArray[i].Value;
                        op.FailMask = (FailMask)offsetLimitFailMaskArray[i].Value;
                        // Sweep points are read at i + 1, so element 0 of the sweep-point array is
                        // not used for offsets, and the array needs one more element than the
                        // offset state array.
                        op.CalcTraceLength = sweepPointsArray[i+1].Value;

                        // When more than one RBW fits in the measurement bandwidth, the segment is
                        // widened by half of the extra RBWs on each side. With MeasBW 3 and ResBW
                        // 30 kHz, rbwAdjust is (3 - 1) * 30 kHz / 2 = 30 kHz. On this side only
                        // the lower edge is clamped to the hardware minimum.
                        if (op.MeasBW > 1)
                        {
                            double rbwAdjust = (op.MeasBW - 1) * op.ResBW / 2;
                            op.StartFreqMultiRbw = Math.Max(op.StartFreq - rbwAdjust, minFrequency);
                            op.StopFreqMultiRbw = op.StopFreq + rbwAdjust;
                        }
                        offsets.Add(op);
                    }

                    if ((OffsetSide)offsetSideArray[i].Value != OffsetSide.Neg)
                    {
                        OffsetParameter op = new OffsetParameter();
                        op.ResultOffsetIndex = i * 2 + 3;
                        op.RefCarrierIndex = 0;
                        op.IsNeg = false;
                        op.IsInner = false;
                        // The start frequency is kept at least START_STOP_FREQ_MIN_OFFSET below
                        // the upper hardware limit, so the positive segment keeps a nonzero width
                        // near the top of the range.
                        op.StartFreq = Math.Min(centerFreq + startFreq, maxFrequency - START_STOP_FREQ_MIN_OFFSET);
                        op.StopFreq = Math.Min(centerFreq + stopFreq, maxFrequency);
                        op.RelAtten = offsetRelativeAttenuationArray[i].Value;
                        op.SweepTime = offsetSweepTimeArray[i].Value;
                        op.SweepTimeState = offsetSweepTimeAutoArray[i].Value;
                        op.ResBW = offsetResolutionBWArray[i].Value;
                        SetAcqTechAndLOMode(ref op, (SemSweepType)offsetSweepTypeArray[i].Value,
                            (ServiceLoModeType)offsetLoModeArray[i].Value, (ServiceLoModeType)offsetLoModeFftArray[i].Value);
                        op.AverageType = ConvertAverageType((SemAverageType)_offsetAverageType.Value);
                        switch((FilterType)offsetRbwFilterType[i].Value)
                        {
                            case FilterType.Gaussian:
                                op.RbwFilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                                op.NoiseBWRatio = GetNbwRatio(FilterType.Gaussian, offsetResolutionBWArray[i].Value);
                                break;
                            case FilterType.Flattop:
                                op.RbwFilterType = BriroDor.MAC.Sem.FilterType.Flattop;
                                op.NoiseBWRatio = GetNbwRatio(FilterType.Flattop, offsetResolutionBWArray[i].Value);
                                break;
                            default:
                                op.RbwFilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                                op.NoiseBWRatio = GetNbwRatio(FilterType.Gaussian, offsetResolutionBWArray[i].Value);
                                break;
                        }

                        op.VideoBW = offsetVideoBWArray[i].Value;
                        op.MeasBW = offsetMeasBWArray[i].Value;
                        op.LimitAbsStart = offsetLimitAbsStartArray[i].Value;
                        op.LimitAbsStop = offsetLimitAbsStopArray[i].Value;
                        op.LimitRelStart = offsetLimitRelStartArray[i].Value;
                        op.LimitRelStop = offsetLimitRelStopArray[i].Value;
                        op.FailMask = (FailMask)offsetLimitFailMaskArray[i].Value;
                        op.CalcTraceLength = sweepPointsArray[i+1].Value;
                        // The positive side widens by the same rbwAdjust. Here only the upper edge
                        // is clamped to the hardware maximum and the lower edge is left unclamped.
                        if (op.MeasBW > 1)
                        {
                            double rbwAdjust = (op.MeasBW - 1) * op.ResBW / 2;
                            op.StartFreqMultiRbw = op.StartFreq - rbwAdjust;
                            op.StopFreqMultiRbw = Math.Min(op.StopFreq + rbwAdjust, maxFrequency);
                        }
                        offsets.Add(op);
                    }
                }
            }
        }
        #endregion

        #region Measurement Outputs
        public virtual double[] ScpiIndex1Results()
        {
            int resultIndex;
            double frequencyOffset = 0.0;

            // Only in WLAN mode is a "Frequency Offset" added, and only to the reference
            // min-margin frequency at index 4. The per-offset frequencies are returned unshifted,
            // and when no such frequency parameter exists the offset stays 0.
            if ((MeasMode)m_measMode.Value == MeasMode.WLAN)
            {
                IFrequencyParameter freqOff = DataDictionary.SafeGet("Frequency Offset") as IFrequencyParameter;
                if (freqOff != null) 
                    frequencyOffset = freqOff.Value; 
            }

            // The layout has 10 reference values, then 12 groups of 5 values at indexes 10 to 69,
            // then 12 margins at 70 to 81. A reference type outside the three cases leaves every
            // element at 0.0.
            double[] measurementResults = new double[82];

            //Total power of reference
            RefType refType = (RefType)m_MeasType.Value;

            // The reference type selects what index 1 reports: channel power for Absolute, channel
            // PSD for Normalized and channel peak for Highest. Unused reference fields are filled
            // with -999.0.
            switch (refType)
            {
                case RefType.Absolute:
                    measurementResults[0] = -999.0;
                    measurementResults[1] = m_ChanPwrRef.Value;
                    measurementResults[2] = -999.0;
                    measurementResults[3] = -999.0;
                    measurementResults[4] = m_OffsetMinMarginFrequency[0].Value + frequencyOffset;
                    measurementResults[5] = -999.0;
                    measurementResults[6] = -999.0;
                    measurementResults[7] = -999.0;
                    measurementResults[8] = -999.0;
                    measurementResults[9] = -999.0;

                    resultIndex = 10;
                    // Result slots 2 to 13 are read here, which is the first six offsets with
                    // their negative and positive sides interleaved. resultIndex moves 5 per slot,
                    // so the 12 slots end at index 70, where the margins begin.
                    for (int i = 2; i < 14; i++)
                    {
                        measurementResults[resultIndex] = m_OffsetIntegRatio[i].Value;
                        measurementResults[resultIndex + 1] = m_OffsetIntegLevel[i].Value;
                        measurementResults[resultIndex + 2] = m_OffsetMinMarginLevelRatio[i].Value;
                        measurementResults[resultIndex + 3] = m_OffsetMinMarginLevel[i].Value;
                        measurementResults[resultIndex + 4] = m_OffsetMinMarginFrequency[i].Value;
                        resultIndex += 5;
                    }

                    // Margin (Tx1-low, Tx1-high, Tx2-low, Tx2-high, Tx3-low, Tx3-high, Tx4-low, Tx4-high, Tx5-low, Tx5-high, Tx6-low, Tx6-high)
                    measurementResults[70] = m_OffsetMinMargin[2].Value;     
                    measurementResults[71] = m_OffsetMinMargin[3].Value;
                    measurementResults[72] = m_OffsetMinMargin[4].Value;
                    measurementResults[73] = m_OffsetMinMargin[5].Value;
                    measurementResults[74] = m_OffsetMinMargin[6].Value;
                    measurementResults[75] = m_OffsetMinMargin[7].Value;
                    measurementResults[76] = m_OffsetMinMargin[8].Value;
                    measurementResults[77] = m_OffsetMinMargin[9].Value;
                    measurementResults[78] = m_OffsetMinMargin[10].Value;
                    measurementResults[79] = m_OffsetMinMargin[11].Value;
                    // Index 80 is taken from slot TOTAL_MARKER_NUM, while every other margin index
                    // reads its slot number directly.
                    measurementResults[80] = m_OffsetMinMargin[TOTAL_MARKER_NUM].Value;
                    measurementResults[81] = m_OffsetMinMargin[13].Value;

                    break;
                case RefType.Normalized:
                    measurementResults[0] = -999.0;
                    measurementResults[1] = m_ChanPSDRef.Value;
                    measurementResults[2] = -999.0;
                    measurementResults[3] = -999.0;
                    measurementResults[4] = m_OffsetMinMarginFrequency[0].Value + frequencyOffset;
                    measurementResults[5] = -999.0;
                    measurementResults[6] = -999.0;
                    measurementResults[7] = -999.0;
                    measurementResults[8] = -999.0;
                    measurementResults[9] = -999.0;

                    resultIndex = 10;
                    // In Normalized mode, the third and fourth values of each group are PSD ratio
                    // and PSD rather than the min-margin level ratio and level used in Absolute
                    // mode.
                    for (int i = 2; i < 14; i++)
                    {
                        measurementResults[resultIndex] = m_OffsetIntegRatio[i].Value;
                        measurementResults[resultIndex + 1] = m_OffsetIntegLevel[i].Value;
                        measurementResults[resultIndex + 2] = m_OffsetPSDRatio[i].Value;
                        measurementResults[resultIndex + 3] = m_OffsetPSD[i].Value;
                        measurementResults[resultIndex + 4] = m_OffsetMinMarginFrequency[i].Value;
                        resultIndex += 5;
                    }

                    // Margin
                    measurementResults[70] = m_OffsetMinMargin[2].Value;
                    measurementResults[71] = m_OffsetMinMargin[3].Value;
                    measurementResults[72] = m_OffsetMinMargin[4].Value;
                    measurementResults[73] = m_OffsetMinMargin[5].Value;
                    measurementResults[74] = m_OffsetMinMargin[6].Value;
                    measurementResults[75] = m_OffsetMinMargin[7].Value;
                    measurementResults[76] = m_OffsetMinMargin[8].Value;
                    measurementResults[77] = m_OffsetMinMargin[9].Value;
                    measurementResults[78] = m_OffsetMinMargin[10].Value;
                    measurementResults[79] = m_OffsetMinMargin[11].Value;
                    measurementResults[80] = m_OffsetMinMargin[TOTAL_MARKER_NUM].Value;
                    measurementResults[81] = m_OffsetMinMargin[13].Value;

                    break;
                case RefType.Highest:
                    measurementResults[0] = -999.0;
                    measurementResults[1] = m_ChanPeakRef.Value;
                    measurementResults[2] = -999.0;
                    measurementResults[3] = -999.0;
                    measurementResults[4] = m_OffsetMinMarginFrequency[0].Value + frequencyOffset;
                    measurementResults[5] = -999.0;
                    measurementResults[6] = -999.0;
                    measurementResults[7] = -999.0;
                    measurementResults[8] = -999.0;
                    measurementResults[9] = -999.0;

                    resultIndex = 10;
                    // In Highest mode the integrated ratio and level are reported as -999.0, and
                    // only the PSD values and min-margin frequency are real.
                    for (int i = 2; i < 14; i++)
                    {
                        measurementResults[resultIndex] = -999.0;
                        measurementResults[resultIndex + 1] = -999.0;
                        measurementResults[resultIndex + 2] = m_OffsetPSDRatio[i].Value;
                        measurementResults[resultIndex + 3] = m_OffsetPSD[i].Value;
                        measurementResults[resultIndex + 4] = m_OffsetMinMarginFrequency[i].Value;
                        resultIndex += 5;
                    }

                    // Margin
                    measurementResults[70] = m_OffsetMinMargin[2].Value;
                    measurementResults[71] = m_OffsetMinMargin[3].Value;
                    measurementResults[72] = m_OffsetMinMargin[4].Value;
                    measurementResults[73] = m_OffsetMinMargin[5].Value;
                    measurementResults[74] = m_OffsetMinMargin[6].Value;
                    measurementResults[75] = m_OffsetMinMargin[7].Value;
                    measurementResults[76] = m_OffsetMinMargin[8].Value;
                    measurementResults[77] = m_OffsetMinMargin[9].Value;
                    measurementResults[78] = m_OffsetMinMargin[10].Value;
                    measurementResults[79] = m_OffsetMinMargin[11].Value;
                    measurementResults[80] = m_OffsetMinMargin[TOTAL_MARKER_NUM].Value;
                    measurementResults[81] = m_OffsetMinMargin[13].Value;

                    break;
            }

            return measurementResults;
        }
        #endregion
        #endregion // Main
        #endregion // Main Methods
    }
}
