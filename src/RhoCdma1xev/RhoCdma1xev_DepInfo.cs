/*
 * Declares dependency-info classes that tie Rho measurement and display parameters to one another.
 * Each wraps one parameter, read from the data dictionary or passed in, and hands its base the
 * superior dep-info types. Their FirstChange and Adjust overrides clamp or reset their own
 * parameter against related ones: the measurement offset stays below the capture interval, the
 * chip offset plus displayed chips stays within 2048, and 64QAM is kept only with subtype 3. The
 * SCPI capture-interval class also recomputes upper limits from a captured external IQ buffer. The
 * SCPI pair skip Adjust when no instigator is set.
 */
using System;
using System.Collections;

using Common.DR;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.GpsaEngine; 
using BriroDor.GpsaTypes;  
using BriroDor.MacUtilities;  
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Application.CDMA1XEVDO;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Utils;
using BriroDor.InstConfiguration;

namespace BriroDor.Measurements.RhoCdma1xev
{
   /// <summary>
   /// Reads the InfoBw parameter and the platform table at construction, with the signal input port
   /// and baseband IQ input dep infos as superiors.
   /// </summary>
   public class IfBwDepInfo : DataObjDepInfo
   {
      private static Type[] m_superiors = {
         typeof(SignalInputPortDepInfo),
         typeof(BbiqSignalInputDepInfo)
      };

      private IFrequencyParameter m_IFBW;
      private double m_MaxIFBW;
      protected bool m_IsPresettingFlag;
      private Hashtable m_Platform;


      public IfBwDepInfo(IDataDictionary data)
         : base(data.SafeGet<IFrequencyParameter>("InfoBw"), data, m_superiors)
      {
         m_IFBW = data.SafeGet<IFrequencyParameter>("InfoBw");
         m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
         m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
      }

      /// <summary>
      /// Lets InfoBwUtils adjust the bandwidth limit for the current platform, then re-reads the
      /// maximum so m_MaxIFBW matches the adjusted limit.
      /// </summary>
      public override void Adjust()
      {
         InfoBwUtils.AdjustMaxValue(m_IFBW, m_Platform);
         m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
      }
      
   }


   /// <summary>
   /// All behaviour lives in the base class. This passes it the Rho dither switch, false, null, the
   /// IF bandwidth and IF gain parameters, the current input port and three superior dep-info
   /// types.
   /// </summary>
   public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
   {
      public AdcDitherStateDepInfo(IDataDictionary data)
         : base(data.SafeGet<IBooleanParameter>("EVDO Rho AdcDitherState"), data, 
            false, null, 
            data.SafeGet<IFrequencyParameter>("InfoBw"),
            data.SafeGet<IBooleanParameter>("IFGain"), 
            BriroDor.Utils.IoUtils.InputPort, 
            typeof(IfBwDepInfo),
            typeof(IfGainStateDepInfo),
            typeof(SignalInputPortDepInfo)
          ) { }
   }
}








namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Capture interval depinfo
    /// </summary>
    public class RhoCdma1xev_Meas_CaptureIntervalDepInfo : DataObjDepInfo
    {
        private IIntParameter m_captureInterval;
        private static Type[] m_superiors = { };


        /// <summary>
        /// Wraps the capture interval with no superiors; the offset dep info below reads the same
        /// parameter from the dictionary.
        /// </summary>
        public RhoCdma1xev_Meas_CaptureIntervalDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Capture Interval"), data, m_superiors)
        {
            m_captureInterval = data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Capture Interval");
        }
    }


    /// <summary>
    /// Meas Offset depinfo
    /// </summary>
    public class RhoCdma1xev_Meas_MeasOffsetDepInfo : DataObjDepInfo
    {
        private IIntParameter m_captureInterval;
        private IIntParameter m_measOffset;


        /// <summary>
        /// Has the capture interval dep info as its superior and keeps its own handle to that
        /// parameter for clamping.
        /// </summary>
        public RhoCdma1xev_Meas_MeasOffsetDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Meas Offset"), data,
            new Type[] { typeof(RhoCdma1xev_Meas_CaptureIntervalDepInfo) })
        {
            m_measOffset = data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Meas Offset");
            m_captureInterval = data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Capture Interval");
        }
        

        public override void FirstChange()
        {
            doChange();
            base.FirstChange();
        }


        public override void Adjust()
        {
            doChange();
            base.Adjust();
        }


        /// <summary>
        /// Keeps the offset strictly below the capture interval, so with interval 5 and offset 7
        /// the offset becomes 4. It runs before the base call in both FirstChange and Adjust.
        /// </summary>
        private void doChange()
        {
            int captureInterval = m_captureInterval.Value;
            int measOffset = m_measOffset.Value;

            if (measOffset >= captureInterval)
            {
                m_measOffset.Value = captureInterval - 1;
            }
        }

    }
}
namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Capture interval depinfo
    /// </summary>
    public class CaptureIntervalScpiDepInfo : DataObjDepInfo
    {
        private IIntParameter m_captureIntervalScpi;
        private IIntParameter m_measOffset;
        private IEnumParameter m_dataSource;
        private IIQCaptureApplication m_application;
        private IDoubleParameter m_sampleRate;
        private IBooleanParameter m_syncStartSlotEnable;


        /// <summary>
        /// Unlike the dictionary-based classes, all parameters are injected, and the base receives
        /// the measurement-offset, data-source and capture-buffer dep-info types.
        /// </summary>
        public CaptureIntervalScpiDepInfo(IIntParameter captureIntervalScpi,
            IIntParameter measOffset, IEnumParameter dataSource, 
            IIQCaptureApplication application, IDoubleParameter sampleRate,
            IBooleanParameter syncStartSlotEnable)
            : base(captureIntervalScpi,
            typeof(MeasOffsetDepInfo),
            typeof(DataSourceDepInfo),
            typeof(CaptureBufferDepInfo))
        {
            m_captureIntervalScpi = captureIntervalScpi;
            m_measOffset = measOffset;
            m_dataSource = dataSource;
            m_application = application;
            m_sampleRate = sampleRate;
            m_syncStartSlotEnable = syncStartSlotEnable;
        }

        /// <summary>
        /// Runs the base first, then sets the offset limit without the instigator check that Adjust
        /// applies.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            AdjustMaxValues();
        }

        public override void Adjust()
        {
            // Skip changing max limits if triggered by internal processing
            if (_dependencyResolver.Instigator == null)
                return;

            // For external IQ data, half the buffer length and the new sample rate give an
            // adjusted capture time. That time is divided by 0.001666, truncated and capped at 16,
            // so 0.01 gives 6. With no buffer or sample interval, the limit is left unchanged.
            if ((DataSourceSoapp)m_dataSource.Value == DataSourceSoapp.ExternalIQ)
            {
                if (m_application.CaptureBuffer != null && m_application.IQDataTable["SampleInterval"] != null)
                {
                    double sampleInterval = (double)m_application.IQDataTable["SampleInterval"];

                    // The sample rate is set first, so that the CaptureInterval max value is calculated from the new rate, not the old one.
                    m_sampleRate.Value = 1 / sampleInterval;
                    double captureInterval = WcdmaCommonUtil.GetAdjustedCaptureInterval(m_application.CaptureBuffer.Length / 2, m_sampleRate.Value, m_syncStartSlotEnable.Value);

                    int captureIntervalMax = (int)(captureInterval / 0.001666);  // Capture interval max limit
                    if (captureIntervalMax > 16)
                    {
                        captureIntervalMax = 16;
                    }

                    // Lowers the value to the new limit before the limit itself is written, so the
                    // value is within MaxValue once both are set.
                    if (m_captureIntervalScpi.Value > captureIntervalMax)
                    {
                        m_captureIntervalScpi.Value = captureIntervalMax;
                    }
                    m_captureIntervalScpi.MaxValue = captureIntervalMax;    // Set max limit to be found in Preset, Fix FP236479
                }
            }
            else
            {
                // Outside external IQ, the limit is the fixed 16 regardless of any buffer.
                m_captureIntervalScpi.MaxValue = 16;    // Continuous measurement mode
            }

            AdjustMaxValues();
        }

        /// <summary>
        /// Sets the offset limit one below the current capture interval, 4 for an interval of 5.
        /// This changes only the limit; MeasOffsetDepInfo clamps the offset value itself.
        /// </summary>
        private void AdjustMaxValues()
        {
            int captureInterval = m_captureIntervalScpi.Value;
            m_measOffset.MaxValue = captureInterval - 1;
        }

    }


}
namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Meas Offset depinfo
    /// </summary>
    public class MeasOffsetDepInfo : DataObjDepInfo
    {
        private IIntParameter m_captureIntervalScpi;
        private IIntParameter m_measOffset;


        public MeasOffsetDepInfo(IIntParameter measOffset, IIntParameter captureIntervalScpi)
            : base((IParameter)measOffset,
            typeof(CaptureIntervalScpiDepInfo))
        {
            m_captureIntervalScpi = captureIntervalScpi;
            m_measOffset = measOffset;
        }


        /// <summary>
        /// Applies the same clamp as the dictionary-based offset class, but is skipped when no
        /// instigator is set.
        /// </summary>
        public override void Adjust()
        {
            // Skip changing max limits if triggered by internal processing
            if (_dependencyResolver.Instigator == null)
                return;

            int captureInterval = m_captureIntervalScpi.Value;
            int measOffset = m_measOffset.Value;

            if (measOffset >= captureInterval)
            {
                m_measOffset.Value = captureInterval - 1;
            }
        }

    }


    /// <summary>
    /// Data source depinfo
    /// </summary>
    public class DataSourceDepInfo : DataObjDepInfo
    {
        public DataSourceDepInfo(IEnumParameter dataSource) : base(dataSource) { }
    }


    /// <summary>
    /// Capture buffer depinfo
    /// </summary>
    public class CaptureBufferDepInfo : DependencyInfo
    {
        /// <summary>
        /// Subscribes OnChanged to the measurement's event so the measurement can trigger this
        /// dependency. The measurement holds a reference to this object while the subscription
        /// lasts.
        /// </summary>
        public CaptureBufferDepInfo(RhoCdma1xevMeasurement rhoMeas)
        {
            rhoMeas.CaptureBufferDepInfoOnChangedEvent += OnChanged;
        }
    }
}
namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// SubType DepInfo
    /// </summary>
    public class RhoCdma1xev_Meas_SubTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_PlSubType;
        private static Type[] m_superiors = { };


        public RhoCdma1xev_Meas_SubTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType"), data, m_superiors)
        {
            m_PlSubType = data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
        }
    }


    /// <summary>
    /// Data Mod Scheme DepInfo
    /// </summary>
    public class RhoCdma1xev_Meas_DataModSchemeDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_PlSubType;
        private IEnumParameter m_dataModScheme;
        private static Type[] m_superiors = { typeof(RhoCdma1xev_Meas_SubTypeDepInfo) };


        public RhoCdma1xev_Meas_DataModSchemeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Data Mod Scheme"), data, m_superiors)
        {
            m_PlSubType = data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
            m_dataModScheme = data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Data Mod Scheme");
        }
        

        public override void FirstChange()
        {
            doDepInfo();
            base.FirstChange();
        }


        public override void Adjust()
        {
            doDepInfo();
            base.Adjust();
        }


        /// <summary>
        /// Keeps 64QAM only for subtype 3: under any other subtype it is reset to Auto, and other
        /// schemes are left as chosen. It runs before the base call in both FirstChange and Adjust.
        /// </summary>
        private void doDepInfo()
        {
            if ((Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value != Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3
                && (Enum_RhoCdma1xev_Meas_DataModScheme)m_dataModScheme.Value == Enum_RhoCdma1xev_Meas_DataModScheme.QAM64)
            {
                m_dataModScheme.Value = Enum_RhoCdma1xev_Meas_DataModScheme.Auto;
            }
        }
    }


    /// <summary>
    /// Preamble Length DepInfo
    /// </summary>
    public class RhoCdma1xev_Meas_PreambleLengthDepInfo : DataObjDepInfo
    {
        private IIntParameter m_preambleLength;
        private static Type[] m_superiors = { };


        public RhoCdma1xev_Meas_PreambleLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Preamble Length"), data, m_superiors)
        {
            m_preambleLength = data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Preamble Length");
        }


        /// <summary>
        /// Snaps the preamble to the nearest of 0, 64, 128, 256, 512 or 1024, with 32, 96, 192, 384
        /// and 768 as cut-offs that round up. So 100 becomes 128, 95 becomes 64, a negative value 0
        /// and anything from 768 upward 1024. Only FirstChange does this; Adjust is inherited.
        /// </summary>
        public override void FirstChange()
        {
            int preamble = m_preambleLength.Value;
            if (preamble < 32)
            {
                m_preambleLength.Value = 0;
            }
            else if (preamble < 96)
            {
                m_preambleLength.Value = 64;
            }
            else if (preamble < 192)
            {
                m_preambleLength.Value = 128;
            }
            else if (preamble < 384)
            {
                m_preambleLength.Value = 256;
            }
            else if (preamble < 768) 
            {
                m_preambleLength.Value = 512;
            }
            else
            {
                m_preambleLength.Value = 1024;
            }
            base.FirstChange();
        }
    }
}
namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// RhoCdma1xev_Disp_IQ Chips DepInfo
    /// </summary>
    public class RhoCdma1xev_Disp_IQChipsDepInfo : DataObjDepInfo
    {
        private IIntParameter m_IQChips;
        private static Type[] m_superiors = { };


        public RhoCdma1xev_Disp_IQChipsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips"), data, m_superiors)
        {
            m_IQChips = data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips");
        }
        
    }


    /// <summary>
    /// RhoCdma1xev_Disp Chip Offset DepInfo
    /// </summary>
    public class RhoCdma1xev_Disp_ChipOffsetDepInfo : DataObjDepInfo
    {
        private IIntParameter m_ChipOffset;
        private IIntParameter m_IQChips;
        /// <summary>
        /// The IQ chips dep info is the superior here because its value bounds the offset.
        /// </summary>
        private static Type[] m_superiors = { typeof(RhoCdma1xev_Disp_IQChipsDepInfo) };


        public RhoCdma1xev_Disp_ChipOffsetDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_Chip Offset"), data, m_superiors)
        {
            m_ChipOffset = data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_Chip Offset");
            m_IQChips = data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips");
        }


        public override void FirstChange()
        {
            doChange();
            base.FirstChange();
        }


        public override void Adjust()
        {
            doChange();
            base.Adjust();
        }


        /// <summary>
        /// Keeps the displayed window within 2048 chips by pulling the offset back, so 500 chips
        /// with offset 1800 moves the offset to 1548. The chip count itself is never changed here.
        /// </summary>
        private void doChange()
        {
            int chipOffset = m_ChipOffset.Value;
            int IQChips = m_IQChips.Value;

            if (chipOffset + IQChips > 2048)
            {
                m_ChipOffset.Value = 2048 - IQChips;
            }
        }
    }


    /// <summary>
    /// RhoCdma1xev_Disp_Interpolation DepInfo
    /// </summary>
    public class RhoCdma1xev_Disp_InterpolationDepInfo : DataObjDepInfo
    {
        private IOnOffParameter m_Interpolation;
        private static Type[] m_superiors = { };


        public RhoCdma1xev_Disp_InterpolationDepInfo(IDataDictionary data)
            : base(data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation"), data, m_superiors)
        {
            m_Interpolation = data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");
        }
    }

}
