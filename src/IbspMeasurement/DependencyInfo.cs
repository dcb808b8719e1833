/*
 * Keeps derived measurement parameters in a shared data dictionary consistent with the settings
 * they rest on, and collects the numeric constants those rules use. Each dependency class wraps
 * one dictionary parameter and recomputes it in Adjust from others. Channel number and geography
 * give the transmit frequency, center frequency and span give the start frequency, span and
 * measurement method give the set-point count, and sweep time gives the sweep points. Most Adjust
 * overrides fetch their inputs, call base.Adjust, then write the result. Several FirstChange
 * overrides call the base and then run Adjust, so the same rule also applies on the first change.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Instrument;
using BriroDor.Types;

namespace BriroDor.Measurements.IbspMeasurement
{
    //Constants
    public class Constants
    {
        public const string SCPI_ROOT = "IBSPurious";//scpi root is used in this solution

        /// <summary>
        /// Declared static readonly rather than const, so callers read the value at run time
        /// instead of having it copied in when they are compiled.
        /// </summary>
        public static readonly int TRACE_NUM = 2;
        // Maximum acquisition number of points permissible by the platform database is 
        // abs(span / rbw) * 4096.  With Span = 500 MHz and RBW = 1 MHz, the max
        // number of points allowed is 2048000.  So, we arbitrarily chose a max
        // value of 2^22 (roughly 4000000) for the purpose of defining the max measurement record array capacity.
        public const int MaxAcqPoints = 4194304;

        // this is to allow limited frequency list settings. 1 is the default value.
        public const int MAX_NUM_OF_FREQUENCY_STEPS = 1;

        /// <summary>
        /// Because this is NaN, an equality test against it is false even for NaN itself, so
        /// invalid results must be detected with double.IsNaN.
        /// </summary>
        public const double INVALID_RESULT_VALUE = Double.NaN;
        /// <summary>
        /// Integer counterpart of the invalid-result marker, for results that cannot hold NaN.
        /// </summary>
        public const int INVALID_RESULT_INT_VALUE = -1;
        public const int NUM_MARKERS = 12; // x axis max/min and y axis max/min power and freq(6 pars but 12 outputs back to back)
        public const int NUM_SCPI_RESULTS = 3;
        public const int MAX_CHANNEL_NUM = 79;

        /// <summary>
        /// In this file it serves as the 1 MHz step between channel numbers, the divisor for
        /// set-point counts and the unit the span is checked against.
        /// </summary>
        public const double SPAN_SPACE = 1.0e+6;        // Frame span = attrib->centerFreq +/- SPAN_SPACE 

        public const double RELATIVE_TRIGGER_RESET_THRESHOLD = 0.5;

        public const double VOLTS_SQ_TO_0DBM_FOR_50OHM = 10.0; // 1v^2 = 50 ohm [10W] = 10 dbm 

        public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 5.0e-3;

        public const double RFENVELOPE_RBW = 3.0e+6;            // ** RF_ENVELOPE Spectrogram: 3MHz = 30*100KHz 
        /// <summary>
        /// Half of INTEGRATION_BW. StartFrequencyDepInfo adds it so the first start frequency lies
        /// half an integration bandwidth inside the lower edge of the span.
        /// </summary>
        public const double HALF_INTEGRATION_BW = 50.0e+3;
        public const double INTEGRATION_BW = 100.0e+3;
        public const double INTEGRATION_SPAN = 1.0e+6;
        /// <summary>
        /// Equals the 79 MHz span that SpanDepInfo picks for any geography other than 0.
        /// </summary>
        public const double Max_Span = 79.0e+6;
        public const double START_FREQ_OFFSET = 550000.0;
        public const double RESUDAL_START_FREQ_OFFSET = 450000.0;
        /// <summary>
        /// SweepPointsDepInfo divides sweep time by this interval. For example, 1 ms / 3.5 µs =
        /// 285.7, which truncates to 285 and gives 286 points.
        /// </summary>
        public const double SWEEP_SAMPLE_INTERVAL = 3.5e-6;
    }
    public class DemodPointsDepInfo : DataObjDepInfo
    {
        public DemodPointsDepInfo(IDataDictionary dd) : base((IParameter)dd["DemodPoints"], dd) { }
    }
    public class DecimationRateDepInfo : DataObjDepInfo
    {
        public DecimationRateDepInfo(IDataDictionary dd) : base((IParameter)dd["DecimationRate"], dd) { }
    }
    public class TxFrequencyDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The static sups array is passed to the base constructor. The channel number and
        /// geography read in Adjust correspond to the two types it lists.
        /// </summary>
        public TxFrequencyDepInfo(IDataDictionary dd) : base(dd["TxFrequency"] as IFrequencyParameter, dd, sups) { }
        public override void FirstChange()
        {
            base.FirstChange();
            Adjust();
        }

        public override void Adjust()
        {
            IFrequencyParameter Freq = _data.SafeGet<IFrequencyParameter>("TxFrequency");
            IDoubleParameter CHNum = _data.SafeGet<IDoubleParameter>("ChannelNum");
            IEnumParameter geography = _data["Geography"] as IEnumParameter;
            // Rounds the channel number half up without Math.Round. For 3.6, Floor gives 3 and the
            // fraction 0.6 is at least 0.5, so the channel becomes 4; 3.4 stays 3.
            int ChNum = (int)(System.Math.Floor(CHNum.Value));
            if ((CHNum.Value - ChNum) >= 0.5)
                ChNum++;
            // The inputs are fetched before base.Adjust runs, and the frequency is written only
            // after it.
            base.Adjust();
            // Each channel adds 1 MHz to a base that depends on geography. Channel 4 gives 2.406
            // GHz under Others and 2.458 GHz otherwise.
            if ((BtModeStateFactory.Geography)geography.Value == BtModeStateFactory.Geography.Others)
                Freq.Value = (ChNum * Constants.SPAN_SPACE) + 2.402e+9; // GFSK Ch 0
            else
                Freq.Value = (ChNum * Constants.SPAN_SPACE) + 2.454e+9; // GFSK Ch 0
        }

        static private Type[] sups = new Type[] { typeof(BTChannelNumberDepInfo), typeof(BTGeographyDepInfo) };
    }

    public class ViewDisplayDepInfo : DataObjDepInfo
    {
        public ViewDisplayDepInfo(IDataDictionary dd) : base((IParameter)(IEnumParameter)dd["ViewSelect"], dd, sups) { }

        public override void FirstChange()
        {
            base.FirstChange();
            // Adjust is not overridden here, so the base Adjust is what runs on the first change.
            this.Adjust();
        }

        static private Type[] sups = new Type[] { typeof(MeasMethodDepInfo) };
    }

    public class SweepTypeMeasMethodDepInfo : DataObjDepInfo
    {
        public SweepTypeMeasMethodDepInfo(IDataDictionary dd) : base((IParameter)(IEnumParameter)dd["MeasSweepTypeUI"], dd, sups) { }

        public override void FirstChange()
        {
            base.FirstChange();
            Adjust();
        }

        public override void Adjust()
        {
            IEnumParameter meassweeptypeui = _data.SafeGet<IEnumParameter>("MeasSweepTypeUI");
            IEnumParameter measMethod = _data.SafeGet<IEnumParameter>("MeasMethod");
            IBooleanParameter gateView = _data.SafeGet<IBooleanParameter>("GateView");
            base.Adjust();
            // A Sweep method selects swept acquisition. Any other method selects FFT acquisition
            // and also switches the gate view off.
            if (((BluetoothEnums.MeasureMethod)measMethod.Value) == BluetoothEnums.MeasureMethod.Sweep)
            {
                meassweeptypeui.Value = AcquisitionTech.Swept;
            }
            else
            {
                meassweeptypeui.Value = AcquisitionTech.Fft;
                gateView.Value = false;
            }
        }

        static private Type[] sups = new Type[] { typeof(MeasMethodDepInfo) };
    }
    public class StartFrequencyDepInfo : DataObjDepInfo
    {
        public StartFrequencyDepInfo(IDataDictionary dd) : base(dd["StartFrequency"] as IFrequencyParameter, dd, sups) { }
        public override void FirstChange()
        {
            base.FirstChange();
            Adjust();
        }

        public override void Adjust()
        {
            IFrequencyParameter StartFreq = _data.SafeGet<IFrequencyParameter>("StartFrequency");
            IFrequencyParameter centerFreq = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _data.SafeGet<IFrequencyParameter>("Span");
            base.Adjust();
            // Places the start half an integration bandwidth above the lower span edge. With a
            // center of 2.441 GHz and a span of 79 MHz, the start is 2441 - 39.5 + 0.05 = 2401.55
            // MHz.
            StartFreq.Value = centerFreq.Value - span.Value / 2 + Constants.HALF_INTEGRATION_BW;
        }

        static private Type[] sups = new Type[] { typeof(BTCenterFrequencyDepInfo), typeof(SpanDepInfo) };
    }
    public class NumSetPointDepInfo : DataObjDepInfo
    {
        public NumSetPointDepInfo(IDataDictionary dd) : base(dd["Number of Set Points"] as IIntParameter, dd, sups) { }
        public override void FirstChange()
        {
            base.FirstChange();
            Adjust();
        }

        public override void Adjust()
        {
            IIntParameter NumSetPoints = _data.SafeGet<IIntParameter>("Number of Set Points");
            IFrequencyParameter span = _data.SafeGet<IFrequencyParameter>("Span");
            IEnumParameter MeasMethod = _data.SafeGet<IEnumParameter>("MeasMethod");
            base.Adjust();
            // FFT needs a single set point. Otherwise there is one set point per started megahertz
            // of span: 79 MHz gives 79 and 22.5 MHz gives 23.
            if ((int)((BluetoothEnums.MeasureMethod)MeasMethod.Value) == (int)BluetoothEnums.MeasureMethod.FFT)
                NumSetPoints.Value = 0x1;
            else
                NumSetPoints.Value = (int)System.Math.Ceiling(span.Value / Constants.SPAN_SPACE);
        }

        static private Type[] sups = new Type[] { typeof(SpanDepInfo), typeof(MeasMethodDepInfo) };
    }

    public class AcquisitionTimeDepInfo : DataObjDepInfo
    {
        public AcquisitionTimeDepInfo(IDataDictionary dd) : base((IParameter)dd["BTModeAcqTime"], dd) { }
    }

    /// <summary>
    /// This is used to update ":SWEep:TIME" parameter
    /// </summary>
    public class SweepTimeRestartDepInfo : DataObjDepInfo
    {
        public SweepTimeRestartDepInfo(IDataDictionary dd) : base((IParameter)dd["Sweep Time"], dd) { }
    }

    public class CenterOfAcquisitionTimeDefInfo : DataObjDepInfo
    {
        ITimeParameter m_acquisitionTime;
        ITimeParameter m_sweepTime;
        IEnumParameter m_measMethod;
        /// <summary>
        /// The three source parameters are looked up once here and held as references, so they must
        /// already exist in the dictionary when this object is built.
        /// </summary>
        public CenterOfAcquisitionTimeDefInfo(IDataDictionary dd)
            : base((IParameter)dd.SafeGet<ITimeParameter>("CenterOfAcquisition"), dd, sups)
        {
            m_acquisitionTime = _data.SafeGet<ITimeParameter>("BTModeAcqTime");
            m_sweepTime = _data.SafeGet<ITimeParameter>("Sweep Time");
            m_measMethod = _data.SafeGet<IEnumParameter>("MeasMethod");
        }
        public override void Adjust()
        {
            base.Adjust();
            // The center is half of whichever time governs the method. A 5 ms acquisition time
            // under FFT gives 2.5 ms, and a sweep time is halved the same way for other methods.
            if ((int)((BluetoothEnums.MeasureMethod)m_measMethod.Value) == (int)BluetoothEnums.MeasureMethod.FFT)
                this._externalObj.Value = m_acquisitionTime.Value / 2;
            else
                this._externalObj.Value = m_sweepTime.Value / 2;
        }
        static private Type[] sups = new Type[] { typeof(AcquisitionTimeDepInfo), typeof(SweepTimeRestartDepInfo), typeof(MeasMethodDepInfo) };
    }
    public class SpanDepInfo : DataObjDepInfo
    {
        IFrequencyParameter m_Span;
        IEnumParameter m_Geography;
        IFrequencyParameter m_IFBW;
        IMessageService m_messageService;
        /// <summary>
        /// Holds the message service so that span checks can post advisory messages to the user.
        /// </summary>
        public SpanDepInfo(IDataDictionary dd, IMessageService messageService) : base((IParameter)dd["Span"], dd, sups) 
        {
            m_messageService = messageService;
            m_Span = _data.SafeGet<IFrequencyParameter>("Span");
            m_Geography = _data["Geography"] as IEnumParameter;
            m_IFBW = _data.SafeGet<IFrequencyParameter>("InfoBw");
        }
        public override void FirstChange()
        {
            base.FirstChange();
            AdjustSpanToOddMHz();
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)   // Because of the consistency between Span and Geography quantities, we need to set geo. first ...
                return;
            // Geography value 0 gives a 23 MHz span, and any other value gives 79 MHz.
            if ((int)(BtModeStateFactory.Geography)this.m_Geography.Value == 0)
                this.m_Span.Value = 23.0e+6;
            else
                this.m_Span.Value = 79.0e+6;

            AdjustSpanToOddMHz();
        }

        private void AdjustSpanToOddMHz()
        {
            // An advisory is posted when the span is not a whole number of megahertz or is an even
            // number of megahertz. A span of 23 MHz gives temp 23.0, which is whole and odd, so
            // nothing is posted; 22 MHz posts the message.
            double temp = ((double)m_Span.Value / Constants.SPAN_SPACE);
            int value = (int)temp;
            if ((temp - value) != 0)
            {
                m_messageService.PostAdvisoryMsg("Span has to be odd MHz");
                if (value % 2 == 0)
                    value++;
            }
            else
            {
                if (value % 2 == 0)
                {
                    m_messageService.PostAdvisoryMsg("Span has to be odd MHz");
                    value++;
                }
            }
        }

        static private Type[] sups = new Type[] { typeof(BTGeographyDepInfo) };
    }

    public class SweepTimeDepInfo : DataObjDepInfo
    {
        public SweepTimeDepInfo(IDataDictionary dd) : base((IParameter)dd["Sweep Time"]) { }
    }

    public class SweepPointsDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_sweepPointsAuto;
        IIntParameter m_sweepPoints;
        ITimeParameter m_sweepTime;
        IEnumParameter m_meaMethod;
        public SweepPointsDepInfo(IDataDictionary dd) : base((IParameter)dd["Sweep Points"], dd, sups) 
        {
            m_sweepPointsAuto = dd.SafeGet<IBooleanParameter>("SweepPointsAuto");
            m_sweepPoints = dd.SafeGet<IIntParameter>("Sweep Points");
            m_sweepTime = dd.SafeGet<ITimeParameter>("Sweep Time");
            m_meaMethod = dd.SafeGet<IEnumParameter>("MeasMethod");
            // Subscribing to Presetted recomputes the enabled state and the point count after a
            // preset, not only during dependency resolution.
            dd.Presetted += new EventHandler(OnPresetted);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Automatic point count starts off, so the first change keeps whatever point count is
            // already set.
            m_sweepPointsAuto.Value = false;
        }
        public override void Adjust()
        {
            base.Adjust();
            CheckEnabled();
            // Only in auto mode is the point count derived from sweep time. Otherwise the existing
            // count is kept.
            if (m_sweepPointsAuto.Value)
            {
                m_sweepPoints.Value = (int)(m_sweepTime.Value / Constants.SWEEP_SAMPLE_INTERVAL) + 1;
            }
        }

        /// <summary>
        /// Repeats the Adjust logic for the preset path, so any change to the point rule must be
        /// made in both places.
        /// </summary>
        void OnPresetted(object sender, EventArgs e)
        {
            CheckEnabled();
            if (m_sweepPointsAuto.Value)
            {
                m_sweepPoints.Value = (int)(m_sweepTime.Value / Constants.SWEEP_SAMPLE_INTERVAL) + 1;
            }
        }

        void CheckEnabled()
        {
            // Point count and its auto flag can be edited only under the Sweep method. Every other
            // method disables both.
            if (((BluetoothEnums.MeasureMethod)m_meaMethod.Value) != (BluetoothEnums.MeasureMethod.Sweep))
            {
                m_sweepPoints.Enabled = false;
                m_sweepPointsAuto.Enabled = false;
            }
            else
            {
                m_sweepPoints.Enabled = true;
                m_sweepPointsAuto.Enabled = true;
            }

        }

        static private Type[] sups = new Type[] { typeof(SweepPointsAutoDepInfo), typeof(SweepTimeDepInfo), typeof(MeasMethodDepInfo) };
    }

    public class SweepPointsAutoDepInfo : DataObjDepInfo
    {
        public SweepPointsAutoDepInfo(IDataDictionary dd) : base((IParameter)dd["SweepPointsAuto"]) { }
    }

    public class SampleRateDepInfo : DataObjDepInfo
    {
        public SampleRateDepInfo(IDataDictionary dd) : base((IParameter)dd["SampleRate"], dd) { }
    }
}
