/*
 * Keeps the capture interval, measurement offset and measurement interval consistent, so that
 * offset plus interval never exceeds the capture interval. RLCaptureIntervalScpiDepInfo depends on
 * the other two ranges and on the data source and capture buffer. It recomputes its own maximum
 * and then pushes new maxima down to offset and interval. RLMeasIntervalDepInfo and
 * RLMeasOffsetDepInfo each shrink their own value when the sum overflows the capture interval.
 * RLDataSourceDepInfo and RLCaptureBufferDepInfo add no logic and are only listed as superiors.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Common;
using BriroDor.Measurements;
using Keysight.SA.Data;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Application;
using BriroDor.Types;


namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// cascade dependency relationships between captureInterval and meas offset and meas interval
    /// </summary>
    public class RLCaptureIntervalScpiDepInfo :
        global::Common.DR.DataObjDepInfo
    {

        public const int NUM_SLOTS_IN_FRAME = 15;

        private Keysight.SA.Data.IIntParameter _captureIntervalScpi;
        private Keysight.SA.Data.IDoubleParameter _measInterval;
        private Keysight.SA.Data.IDoubleParameter _measOffset;
        private Keysight.SA.Data.IEnumParameter _dataSource;
        private IIQCaptureApplication _application;
        private IDoubleParameter _sampleRate;
        private IBooleanParameter _syncStartSlotEnable;

        /// <summary>
        /// The superior types make this object re-run when measurement interval, offset, data
        /// source or capture buffer changes.
        /// </summary>
        public RLCaptureIntervalScpiDepInfo(Keysight.SA.Data.IIntParameter captureIntervalScpi,
                                            Keysight.SA.Data.IDoubleParameter measInterval,
                                            Keysight.SA.Data.IDoubleParameter measOffset,
                                            Keysight.SA.Data.IEnumParameter dataSource,
                                            IIQCaptureApplication application,
                                            Keysight.SA.Data.IDoubleParameter sampleRate,
                                            Keysight.SA.Data.IBooleanParameter syncStartSlotEnable)
            : base(captureIntervalScpi, typeof(RLMeasIntervalDepInfo), typeof(RLMeasOffsetDepInfo), typeof(RLDataSourceDepInfo), typeof(RLCaptureBufferDepInfo))
        {
            _captureIntervalScpi = captureIntervalScpi;
            _measInterval = measInterval;
            _measOffset = measOffset;
            _dataSource = dataSource;
            _application = application;
            _sampleRate = sampleRate;
            _syncStartSlotEnable = syncStartSlotEnable;
        }

        /// <summary>
        /// Pushes the current capture interval into the offset and interval maxima before any
        /// resolver-driven adjustment.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            AdjustMaxValues();
        }
        public override void Adjust()
        {
            // With no instigator, the method sets the measurement interval maximum to 32 and
            // restores its default, then returns without recomputing capture limits.
            if (_dependencyResolver.Instigator == null)
            {
                _measInterval.MaxValue = 32.0;
                _measInterval.Value = _measInterval.DefaultValue;
                return;
            }

            // Only an analysis waveform source limits the capture interval by the captured data.
            // Other sources fall through to a fixed maximum.
            if ((DataSourceSoapp)_dataSource.Value == DataSourceSoapp.AnalysisWaveForm)
            {
                // Both the capture buffer and a SampleInterval entry are needed; if either is
                // missing the capture maximum is left as it was.
                if (_application.CaptureBuffer != null && _application.IQDataTable["SampleInterval"] != null)
                {
                    double sampleInterval = (double)_application.IQDataTable["SampleInterval"];

                    // The sample rate is the reciprocal of the stored sample interval, e.g. 1e-6 s
                    // gives 1e6.
                    _sampleRate.Value = 1.0 / sampleInterval;
                    // Half the capture buffer length is passed as the sample count, together with
                    // the sample rate and the sync-start-slot flag.
                    double adjustedCaptureInterval = WcdmaCommonUtil.GetAdjustedCaptureInterval(_application.CaptureBuffer.Length / 2, _sampleRate.Value, _syncStartSlotEnable.Value);
                    // The adjusted interval is divided by 0.001666 and truncated. For example,
                    // 0.02 gives 12.0048, which becomes 12, and anything above 32 is capped at 32.
                    int maxCaptureIntervalWrtCaptureLen = (int)(adjustedCaptureInterval / 0.001666);
                    if (maxCaptureIntervalWrtCaptureLen > 32)
                        maxCaptureIntervalWrtCaptureLen = 32;

                    // The value is lowered before the maximum is set, so the current value never
                    // sits above the new maximum.
                    if (_captureIntervalScpi.Value > maxCaptureIntervalWrtCaptureLen)
                    {
                            _captureIntervalScpi.Value = maxCaptureIntervalWrtCaptureLen;
                    }
                    _captureIntervalScpi.MaxValue = maxCaptureIntervalWrtCaptureLen;
                }
            }
            else
            {
                _captureIntervalScpi.MaxValue = 32;   // some non-zero value is OK, since the user parameters are not displayed in DPX 
            }
            AdjustMaxValues();
        }

        /// <summary>
        /// Derives both dependent maxima from the integer capture interval. For example, a capture
        /// of 10 allows an offset up to 9.5 and an interval up to 10.
        /// </summary>
        private void AdjustMaxValues()
        {
            int captureInterval = _captureIntervalScpi.Value;
            _measOffset.MaxValue = captureInterval - 0.5;
            _measInterval.MaxValue = captureInterval;
        }
    }

    /// <summary>
    /// max value of meas interval is: captureInterval - measOffset
    /// </summary>
    public class RLMeasIntervalDepInfo :
        global::Common.DR.DataObjDepInfo
    {

        public const int NUM_SLOTS_IN_FRAME = 15;

        private Keysight.SA.Data.IIntParameter _captureIntervalScpi;
        private Keysight.SA.Data.IDoubleParameter _measInterval;
        private Keysight.SA.Data.IDoubleParameter _measOffset;
        public RLMeasIntervalDepInfo(Keysight.SA.Data.IDoubleParameter measInterval,
                                     Keysight.SA.Data.IDoubleParameter measOffset,
                                     Keysight.SA.Data.IIntParameter captureIntervalScpi)
            : base(measInterval, typeof(RLCaptureIntervalScpiDepInfo), typeof(RLMeasOffsetDepInfo))
        {
            _captureIntervalScpi = captureIntervalScpi;
            _measInterval = measInterval;
            _measOffset = measOffset;
        }

        /// <summary>
        /// Shrinks the measurement interval to fit the capture window left after the offset.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                _measInterval.MaxValue = 32.0;
                _measInterval.Value = _measInterval.DefaultValue;
                return;
            }
            DependencyInfo instigator = _dependencyResolver.Instigator;
            // When the capture-interval info is the instigator it has already set this parameter's
            // maximum, so no value fix is done here.
            if (!(instigator is RLCaptureIntervalScpiDepInfo))
            {
                int captureInterval = _captureIntervalScpi.Value;
                double measOffset = (double)_measOffset.Value;
                double measInterval = (double)_measInterval.Value;

                // Example: capture 10, offset 3 and interval 8 overflow by 1, so the interval
                // becomes 7.
                if (measOffset + measInterval > captureInterval)
                {
                    _measInterval.Value = captureInterval - measOffset;
                }   
            }
        }
    }

    /// <summary>
    /// max value of meas offset is: captureInterval - measInterval
    /// </summary>
    public class RLMeasOffsetDepInfo :
        global::Common.DR.DataObjDepInfo
    {

        public const int NUM_SLOTS_IN_FRAME = 15;

        private Keysight.SA.Data.IIntParameter _captureIntervalScpi;
        private Keysight.SA.Data.IDoubleParameter _measInterval;
        private Keysight.SA.Data.IDoubleParameter _measOffset;
        public RLMeasOffsetDepInfo(Keysight.SA.Data.IDoubleParameter measInterval,
                                   Keysight.SA.Data.IDoubleParameter measOffset,
                                   Keysight.SA.Data.IIntParameter captureIntervalScpi)
            : base(measOffset, typeof(RLCaptureIntervalScpiDepInfo), typeof(RLMeasIntervalDepInfo))
        {
            _captureIntervalScpi = captureIntervalScpi;
            _measInterval = measInterval;
            _measOffset = measOffset;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                _measInterval.MaxValue = 32.0;
                _measInterval.Value = _measInterval.DefaultValue;
                return;
            }
            // Unlike the interval info, this runs for any instigator, shrinking the offset
            // instead. For example, capture 10, interval 8 and offset 3 set the offset to 2.
            int captureInterval = _captureIntervalScpi.Value;
            double measOffset = (double)_measOffset.Value;
            double measInterval = (double)_measInterval.Value;
            if (measOffset + measInterval > captureInterval)
            {
                _measOffset.Value = captureInterval - measInterval;
            }   
        }
    }

    /// <summary>
    /// Wraps the data source parameter with no superiors and no adjustment, so a data source change
    /// can trigger the capture-interval info.
    /// </summary>
    public class RLDataSourceDepInfo :
            global::Common.DR.DataObjDepInfo
    {
        public RLDataSourceDepInfo(Keysight.SA.Data.IEnumParameter dataSource)
            : base(dataSource)
        {
        }
    }

    /// <summary>
    /// handle the dependency relationships between CaptureInterval, MeasOffset and MeasInterval on one hand and capture buffer on the other
    /// </summary>
    public class RLCaptureBufferDepInfo : DependencyInfo
    {
        /// <summary>
        /// Built with no data object; the measurement argument is not stored.
        /// </summary>
        public RLCaptureBufferDepInfo(CdpRL1xEvdoMeasurement cdpMeas)
            : base()
        {
        }
    }
}
