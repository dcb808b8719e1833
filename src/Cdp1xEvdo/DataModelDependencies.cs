/*
 * Dependency handlers for the measurement's input and timing settings. IF bandwidth has its
 * maximum reclamped from the platform database. The capture interval caps the measurement interval
 * at its own value and the offset at one less. The interval and offset handlers each shrink their
 * own value when offset plus interval exceeds the capture interval. When the data source is the
 * capture buffer, the capture interval's maximum comes from the buffered length and sample
 * interval, limited to 32. Preamble length is snapped to a fixed set of values on first change.
 */
using System;
using System.Collections;
using Common.DR;
using BriroDor.Utility;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Dca.Hooks;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.SA.InstConfInterfaces;
using BriroDor.BackusDsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.Graph;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.Measurements;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Depends on the signal input port and baseband IQ input handlers. Each Adjust reclamps the
    /// maximum of the "InfoBw" parameter using the platform database table.
    /// </summary>
    public class IfBwDepInfo : DataObjDepInfo
    {
        private static Type[] _superiors =
        {
            typeof (SignalInputPortDepInfo),
            typeof (BbiqSignalInputDepInfo)
        };

        private IFrequencyParameter _ifBw;

        protected bool _isPresettingFlag;

        private Hashtable _platform;

        public IfBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("InfoBw"), data, _superiors)
        {
            _ifBw = data.SafeGet<IFrequencyParameter>("InfoBw");

            _platform = data.SafeGet<Hashtable>("PlatformDatabase");
            InfoBwUtils.GetMaxInfoBW(_platform);
        }

        public override void Adjust()
        {
            InfoBwUtils.AdjustMaxValue(_ifBw, _platform);
            InfoBwUtils.GetMaxInfoBW(_platform);
        }
    }

    /// <summary>
    /// Connects the dither parameter to the base logic together with IF bandwidth, IF gain and
    /// input port. It is constructed with those three handler types as the ones it depends on.
    /// </summary>
    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        public AdcDitherStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("EVDO Cdp AdcDitherState"), data,
                false, null, data.SafeGet<IFrequencyParameter>("InfoBw"), data.SafeGet<IBooleanParameter>("IFGain"),
                IoUtils.InputPort,
                new Type[]
                {
                    typeof (IfBwDepInfo),
                    typeof (IfGainStateDepInfo),
                    typeof (SignalInputPortDepInfo),
                })
        {
        }
    }

    /// <summary>
    /// Owns the capture interval and derives from it the maxima of measurement interval and offset.
    /// </summary>
    public class CaptureIntervalScpiDepInfo : DataObjDepInfo
    {
        public const Int32 NUM_SLOTS_IN_FRAME = 15;

        private IIntParameter _captureIntervalScpi;

        private IIntParameter _measInterval;
        private IIntParameter _measOffset;
        private IEnumParameter _dataSource;

        private IIQCaptureApplication _application;

        private IDoubleParameter _sampleRate;
        private IBooleanParameter _syncStartSlotEnable;


        public CaptureIntervalScpiDepInfo(IIntParameter captureIntervalScpi,
            IIntParameter measInterval, IIntParameter measOffset, IEnumParameter dataSource,
            IIQCaptureApplication application,
            IDoubleParameter sampleRate, IBooleanParameter syncStartSlotEnable
            )
            : base(captureIntervalScpi,
            typeof (MeasIntervalDepInfo),
            typeof (MeasOffsetDepInfo),
            typeof (DataSourceDepInfo),
            typeof (CaptureBufferDepInfo)
            )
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
        /// Reapplies the interval and offset maxima right after the base first-change handling.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            AdjustMaxValues();
        }


        public override void Adjust()
        {
            // Without an instigator, the measurement interval defaults to maximum 32 and value 16,
            // and the rest of Adjust, including AdjustMaxValues, is skipped.
            if (_dependencyResolver.Instigator == null)
            {
                _measInterval.MaxValue = 32;
                _measInterval.Value = 16;
                return;
            }

            if ((DataSourceSoapp)_dataSource.Value == DataSourceSoapp.CaptureBuffer)
            {
                // Needs both a buffer and a SampleInterval entry; otherwise the capture maximum
                // stays as it was.
                if (_application.CaptureBuffer != null && _application.IQDataTable["SampleInterval"] != null)
                {
                    double captureIntervalInSec = (double) _application.IQDataTable["SampleInterval"];
                    // Sample rate is the reciprocal of the sample interval, e.g. 1e-6 s gives 1e6.
                    _sampleRate.Value = 1.0/captureIntervalInSec;

                    double capturedIntervalInSec = WcdmaCommonUtil.GetAdjustedCaptureInterval(
                        _application.CaptureBuffer.Length/2, _sampleRate.Value, _syncStartSlotEnable.Value);
                    // Example: 0.02 s divided by 0.001666 is about 12.005, truncated to 12; 0.1 s
                    // gives 60, which is capped to 32.
                    Int32 upLimit = (Int32) (capturedIntervalInSec/0.001666);
                    if (upLimit > 32)
                    {
                        upLimit = 32;
                    }

                    // Lowers the value before the maximum so that the value is never left above
                    // it.
                    if (_captureIntervalScpi.Value > upLimit)
                    {
                        _captureIntervalScpi.Value = upLimit;
                    }

                    _captureIntervalScpi.MaxValue = upLimit;
                }
            }
            else
            {
                // Other data sources restore the full maximum of 32.
                _captureIntervalScpi.MaxValue = 32;
            }


            AdjustMaxValues();
        }


        /// <summary>
        /// Example: a capture interval of 16 gives offset maximum 15 and interval maximum 16; a
        /// capture interval of 1 gives offset maximum 0.
        /// </summary>
        private void AdjustMaxValues()
        {
            Int32 captureIntervalInSlots = _captureIntervalScpi.Value;

            _measOffset.MaxValue = captureIntervalInSlots - 1;
            _measInterval.MaxValue = captureIntervalInSlots;
        }
    }

    public class MeasIntervalDepInfo : DataObjDepInfo
    {
        public const Int32 NUM_SLOTS_IN_FRAME = 15;

        private IIntParameter _captureIntervalScpi;

        private IIntParameter _measInterval;
        private IIntParameter _measOffset;

        public MeasIntervalDepInfo(IIntParameter measInterval, IIntParameter measOffset,
            IIntParameter captureIntervalScpi)
            : base(measInterval,
                typeof (CaptureIntervalScpiDepInfo),
                typeof (MeasOffsetDepInfo)
                )
        {
            _captureIntervalScpi = captureIntervalScpi;
            _measInterval = measInterval;
            _measOffset = measOffset;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                _measInterval.MaxValue = 32;
                _measInterval.Value = 16;
                return;
            }

            DependencyInfo instigator = _dependencyResolver.Instigator;
            // Changes coming from the capture interval are left to the maxima that
            // CaptureIntervalScpiDepInfo sets.
            if (!(instigator is CaptureIntervalScpiDepInfo))
            {
                Int32 captureIntervalInSlots = _captureIntervalScpi.Value;
                Int32 measOffsetInSlots = _measOffset.Value;
                Int32 measIntervalInSlots = _measInterval.Value;

                if ((measOffsetInSlots + measIntervalInSlots) > captureIntervalInSlots)
                {
                    // Example: capture 16, offset 10, interval 8 gives interval 6.
                    _measInterval.Value = captureIntervalInSlots - measOffsetInSlots;
                }
            }
        }
    }

    public class MeasOffsetDepInfo : DataObjDepInfo
    {
        public const Int32 NUM_SLOTS_IN_FRAME = 15;

        private IIntParameter _captureIntervalScpi;

        private IIntParameter _measInterval;

        private IIntParameter _measOffset;

        public MeasOffsetDepInfo(IIntParameter measInterval, IIntParameter measOffset,
            IIntParameter captureIntervalScpi)
            : base(measOffset,
                typeof (CaptureIntervalScpiDepInfo),
                typeof (MeasIntervalDepInfo)
                )
        {
            _captureIntervalScpi = captureIntervalScpi;
            _measInterval = measInterval;
            _measOffset = measOffset;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                // Uses the same startup defaults as MeasIntervalDepInfo; the offset itself is not
                // touched here.
                _measInterval.MaxValue = 32;
                _measInterval.Value = 16;
                return;
            }

            Int32 captureIntervalInSlots = _captureIntervalScpi.Value;
            Int32 measOffsetInSlots = _measOffset.Value;
            Int32 measIntervalInSlots = _measInterval.Value;

            if ((measOffsetInSlots + measIntervalInSlots) > captureIntervalInSlots)
            {
                // Shrinks the offset instead of the interval, e.g. capture 16, interval 8, offset
                // 10 gives offset 8.
                _measOffset.Value = captureIntervalInSlots - measIntervalInSlots;
            }
        }
    }

    /// <summary>
    /// Has no logic of its own, and only lets the data source be listed as a dependency.
    /// </summary>
    public class DataSourceDepInfo : DataObjDepInfo
    {
        public DataSourceDepInfo(IEnumParameter dataSource)
            : base(dataSource)
        {
        }
    }

    public class CaptureBufferDepInfo : DependencyInfo
    {
        public CaptureBufferDepInfo(Cdp1xEvdoMeasurement cdpMeas)
        {
            // Each time the measurement raises its capture buffer event, OnChanged runs, so the
            // buffer can be listed as a dependency of CaptureIntervalScpiDepInfo.
            cdpMeas.CaptureBufferDepInfoOnChangedEvent += OnChanged;
        }
    }

    public class PreambleLengthDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Empty, so preamble length depends on no other handler.
        /// </summary>
        private static Type[] _superiors =
        {
        };

        private IIntParameter _preambleLength;

        public PreambleLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("PreambleLength"), data, _superiors)
        {
            _preambleLength = data.SafeGet<IIntParameter>("PreambleLength");
        }

        public override void FirstChange()
        {
            // Snaps to 0, 64, 128, 256, 512 or 1024 at the midpoints between them, 32, 96, 192,
            // 384 and 768. For example, 95 gives 64, 96 gives 128 and 2000 gives 1024. The snap
            // happens before base.FirstChange runs.
            Int32 preambleLength = _preambleLength.Value;
            if (preambleLength < (64/2))
            {
                _preambleLength.Value = 0;
            }
            else if (preambleLength < (192/2))
            {
                _preambleLength.Value = 64;
            }
            else if (preambleLength < (384/2))
            {
                _preambleLength.Value = 128;
            }
            else if (preambleLength < (768/2))
            {
                _preambleLength.Value = 256;
            }
            else if (preambleLength < (1536/2))
            {
                _preambleLength.Value = 512;
            }
            else
            {
                _preambleLength.Value = 1024;
            }
            base.FirstChange();
        }
    }
}
