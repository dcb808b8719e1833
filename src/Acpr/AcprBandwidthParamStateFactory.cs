/*
 * Builds the bandwidth parameters for an adjacent channel power measurement and sets their
 * defaults for one measurement mode. The constructor first runs InitializeComponent, which creates
 * the parameters this class owns with fixed ranges and formats. ConfigureComponent then takes the
 * shared resolution bandwidth, video bandwidth, auto flags and filter shape parameters from the
 * data dictionary. It also attaches the platform's RBW table to the hardware RBW, builds the
 * filter bandwidth enum, and applies general defaults. A final switch on the mode overwrites a
 * subset of those values, and modes without a case keep the general defaults.
 */
using System.Collections;

using Keysight.Ccl.Api.UI;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;

namespace BriroDor.Measurements.Acpr
{
    [System.ComponentModel.DesignerCategory("")]
    public class AcprBandwidthParamStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// InitializeComponent must run first: ConfigureComponent writes keys, quantizers and
        /// values on m_resBwHW, m_vbwRbwRatio and m_vbwRbwRatioAuto, which are null until
        /// InitializeComponent creates them.
        /// </summary>
        public AcprBandwidthParamStateFactory(IDataDictionary data, MeasMode measMode)
            : base("AcprBandwidthParamStateFactory")
        {
            InitializeComponent();
            ConfigureComponent(data, measMode);
        }

        /// <summary>
        /// The hardware RBW starts at 100 kHz with a range of 1 Hz to 8 MHz, and the VBW/RBW ratio
        /// starts at 0.1, shown as 1.00000E-01 by the E5 format. The first three parameters get
        /// null SCPI command and query here. On the gate delay, one knob tick is 100 ns and a full
        /// turn of 48 ticks moves it 4.8 µs, while each step is 1 µs within a range of 0 to 5 s.
        /// </summary>
        private void InitializeComponent()
        {
            m_resBwHW = new FrequencyParameter();
            m_vbwRbwRatio = new DoubleParameter();
            m_vbwRbwRatioAuto = new BooleanParameter();
            m_offsetGateDelay = new TimeParameter();
            // 
            // m_resBwHW
            // 
            this.m_resBwHW.CustomerVisible = true;
            this.m_resBwHW.DefaultValue = 100000;
            this.m_resBwHW.DisabledErrorMessage = "";
            this.m_resBwHW.DisplayName = "";
            this.m_resBwHW.DynamicMax = null;
            this.m_resBwHW.DynamicMin = null;
            this.m_resBwHW.EntryQuantizer = null;
            this.m_resBwHW.FormatString = "{0:A2}Hz";
            this.m_resBwHW.FormattedValue = "100 kHz";
            this.m_resBwHW.Key = "m_resBwHw";
            this.m_resBwHW.MaxValue = 8000000;
            this.m_resBwHW.MinValue = 1;
            this.m_resBwHW.NanAllowed = false;
            this.m_resBwHW.SaveRecallType = Keysight.SA.Data.SaveRecallType.ExpandAll;
            this._scpiExtender.SetScpiCommand(this.m_resBwHW, null);
            this._scpiExtender.SetScpiQuery(this.m_resBwHW, null);
            this.m_resBwHW.Value = 100000;
            // 
            // m_vbwRbwRatio
            // 
            this.m_vbwRbwRatio.CustomerVisible = true;
            this.m_vbwRbwRatio.DefaultValue = 0.1;
            this.m_vbwRbwRatio.DisabledErrorMessage = "";
            this.m_vbwRbwRatio.DisplayName = "";
            this.m_vbwRbwRatio.DynamicMax = null;
            this.m_vbwRbwRatio.DynamicMin = null;
            this.m_vbwRbwRatio.EntryQuantizer = null;
            this.m_vbwRbwRatio.FormatString = "{0:E5}";
            this.m_vbwRbwRatio.FormattedValue = "1.00000E-01";
            this.m_vbwRbwRatio.Key = "m_vbwRbwRatio";
            this.m_vbwRbwRatio.NanAllowed = false;
            this.m_vbwRbwRatio.SaveRecallType = Keysight.SA.Data.SaveRecallType.ExpandAll;
            this._scpiExtender.SetScpiCommand(this.m_vbwRbwRatio, null);
            this._scpiExtender.SetScpiQuery(this.m_vbwRbwRatio, null);
            this.m_vbwRbwRatio.Value = 0.1;
            // 
            // m_vbwRbwRatioAuto
            // 
            this.m_vbwRbwRatioAuto.CustomerVisible = true;
            this.m_vbwRbwRatioAuto.DefaultValue = true;
            this.m_vbwRbwRatioAuto.DisabledErrorMessage = "";
            this.m_vbwRbwRatioAuto.DisplayName = "";
            this.m_vbwRbwRatioAuto.FormatProvider = null;
            this.m_vbwRbwRatioAuto.FormattedValue = "On";
            this.m_vbwRbwRatioAuto.Key = "m_vbwRbwRatioAuto";
            this.m_vbwRbwRatioAuto.SaveRecallType = Keysight.SA.Data.SaveRecallType.ExpandAll;
            this._scpiExtender.SetScpiCommand(this.m_vbwRbwRatioAuto, null);
            this._scpiExtender.SetScpiQuery(this.m_vbwRbwRatioAuto, null);
            this.m_vbwRbwRatioAuto.Value = true;
            this.m_vbwRbwRatioAuto.WrapAround = true;
            // 
            // m_offsetGateDelay
            //
            this.m_offsetGateDelay.Key = "CDMA1xEVDO_ACP_OffsetGateDelay";
            this.m_offsetGateDelay.DisplayName = "CDMA1xEVDO_ACP_OffsetGateDelay";
            this.m_offsetGateDelay.FormatString = "{0:A5}s";
            this.m_offsetGateDelay.DefaultValue = 0;
            this.m_offsetGateDelay.MinValue = 0.0;
            this.m_offsetGateDelay.MaxValue = 5.0;
            this.m_offsetGateDelay.Accuracy = AccuracyFactory.Relative(6);
            this.m_offsetGateDelay.RpgProvider = new ConstantStepProvider(100E-9);
            this.m_offsetGateDelay.StepProvider = new ConstantStepProvider(1E-6);
            this.m_offsetGateDelay.RpgTicksPerRevolution = 48;
            SetScpiCommand(this.m_offsetGateDelay, "[:SENSe]:ACPower:GDELay:OFFSet");
        }

        /// <summary>
        /// Direct casts on the platform database and RBW table throw InvalidCastException if those
        /// entries have another type. The 'as' casts instead yield null, and the first member
        /// access on that null then throws NullReferenceException.
        /// </summary>
        private void ConfigureComponent(IDataDictionary data, MeasMode measMode)
        {
            // Configure resolution BW
            Hashtable platformDatabase = (Hashtable)data["PlatformDatabase"];
            // The RBW table becomes an explicit sequence and is set as the entry quantizer of
            // m_resBwHW only, not of the shared UI parameter.
            double[] rbwSetArray = (double[])platformDatabase["RbwSetTenPercent"];
            ExplicitSequence<double> rbwSet = new ExplicitSequence<double>(rbwSetArray);
            ExplicitSequenceProvider<double> rbwSetProvider = new ExplicitSequenceProvider<double>(rbwSet);
            // m_resBwUI is the dictionary's own object, so the format, default and value written
            // here are seen by every other holder of that entry.
            m_resBwUI = data["Resolution Band Width"] as IFrequencyParameter;
            m_resBwUI.FormatString = "{0:A2}Hz";
            m_resBwUI.DefaultValue = 100000;
            m_resBwUI.Value = 100000;
            m_resBwHW.EntryQuantizer = rbwSetProvider;
            // This replaces the key "m_resBwHw" set in InitializeComponent, so save and recall use
            // "AcpResolutionBandwidthHW".
            m_resBwHW.Key = "AcpResolutionBandwidthHW";
            m_resBwHW.StepProvider = new RbwStepProvider(data);
            // General defaults before the mode switch: RBW auto off, VBW 1 MHz with auto on. The
            // mode methods below rely on these when they leave a parameter untouched.
            m_resBwMode = data["Resolution Bandwidth Auto"] as IBooleanParameter;
            m_resBwMode.DefaultValue = false;
            m_resBwMode.Value = false;
            // Configure Video BW   
            m_videoBw = data["Video Bandwidth"] as IFrequencyParameter;
            m_videoBw.DefaultValue = 1000000;
            m_videoBw.Value = 1000000;
            m_videoBwMode = data["Video Bandwidth Auto"] as IBooleanParameter;
            m_videoBwMode.DefaultValue = true;
            m_videoBwMode.Value = true;
            // Configure filter type 
            m_filterType = data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            // Only Value is set here, and the shape's DefaultValue is left as it was. The CDMA2000
            // branch sets both to Flattop.
            m_filterType.Value = FilterType.Gaussian;
            // Configure filter BW 
            m_filterBw = new EnumParameter<FilterBW>(false);
            m_filterBw.CustomerVisible = true;
            m_filterBw.DefaultValue = FilterBW.Minus3dB;
            m_filterBw.DisabledErrorMessage = "";
            m_filterBw.FormatProvider = null;
            m_filterBw.Members.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(FilterBW.Minus3dB, 1));
            m_filterBw.Members.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(FilterBW.Minus6dB, 2));
            m_filterBw.Key = "AcpFilterBandwidth";
            m_filterBw.SaveRecallType = Keysight.SA.Data.SaveRecallType.CheckWithinRange;
            m_filterBw.Value = FilterBW.Minus3dB;
            m_filterBw.WrapAround = true;
            SetScpiCommand(m_filterBw, "[:SENSe]:ACPower:BANDwidth:TYPE");
            SetScpiCommandAlias(m_filterBw, "[:SENSe]:ACPower:BWIDth:TYPE");
            // As with the hardware RBW, these keys replace the ones given in InitializeComponent.
            m_vbwRbwRatio.Key = "AcpVbwRbwRatio";
            m_vbwRbwRatio.SaveRecallType = Keysight.SA.Data.SaveRecallType.ExpandAll;
            m_vbwRbwRatioAuto.Key = "AcpVbwRbwRatioAuto";
            m_vbwRbwRatioAuto.SaveRecallType = Keysight.SA.Data.SaveRecallType.ExpandAll;
            // MSR shares the FDD LTE setup, and NR5G reuses the TDD LTE setup. Any mode not listed
            // hits default and keeps the general values set above.
            switch (measMode)
            {
                case MeasMode.SAMS:
                    {
                        ConfigureDataObjectsSAMS();
                        break;
                    }
                case MeasMode.WCDMA:
                    {
                        ConfigureDataObjectsWCDMA();
                        break;
                    }
                case MeasMode.TDSCDMA:
                    {
                        ConfigureDataObjectsTDSCDMA();
                        break;
                    }
                case MeasMode.WiMAXOFDMA:
                    {
                        ConfigureDataObjectsWiMAXOFDMA();
                        break;
                    }
                case MeasMode.CDMA2K:
                    {
                        ConfigureDataObjectsCdma2k();
                        break;
                    }
                case MeasMode.CDMA1XEVDO:
                    {
                        ConfigureDataObjectsCdma1xEVDO();
                        break;
                    }
                case MeasMode.DigitalVideo:
                    {
                        ConfigureDataObjectsDigitalVideo();
                        break;
                    }
                case MeasMode.DTMB:
                    {
                        ConfigureDataObjectsDTMB();
                        break;
                    }

                case MeasMode.ISDBT:
                    {
                        ConfigureDataObjectsISDBT();
                        break;
                    }
                case MeasMode.CMMB:
                    {
                        ConfigureDataObjectsCMMB();
                        break;
                    }
                case MeasMode.DigitalCATV:
                    {
                        ConfigureDataObjectsDigitalCATV();
                        break;
                    }
                case MeasMode.MSR:
                case MeasMode.FDDLTEADV:
                    {
                        ConfigureDataObjectsFddLte();
                        break;
                    }
                case MeasMode.TDDLTEADV:
                    {
                        ConfigureDataObjectsTddLte();
                        break;
                    }
                case MeasMode.ZigBee:
                    {
                        ConfigureDataObjectsZigBee();
                        break;
                    }
                case MeasMode.Vma:
                    {
                        ConfigureDataObjectsVma();
                        break;
                    }
                case MeasMode.NR5G:
                    {
                        ConfigureDataObjectsTddLte();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// RBW is 220 kHz and VBW 22 kHz, one tenth of RBW. VBW auto stays on from the general
        /// defaults.
        /// </summary>
        private void ConfigureDataObjectsSAMS()
        {
            m_resBwUI.DefaultValue = 220000;
            m_resBwUI.Value = 220000;
            m_resBwHW.DefaultValue = 220000;
            m_resBwHW.Value = 220000;
            m_videoBw.DefaultValue = 22000;
            m_videoBw.Value = 22000;
        }

        /// <summary>
        /// RBW is 100 kHz and VBW 1 MHz, ten times RBW, with VBW auto turned off. Value is copied
        /// from DefaultValue so the two match.
        /// </summary>
        private void ConfigureDataObjectsWCDMA()
        {
            m_resBwUI.DefaultValue = 100000;
            m_resBwUI.Value = 100000;
            m_resBwHW.DefaultValue = 100000;
            m_resBwHW.Value = 100000;
            m_videoBw.DefaultValue = 1000000;
            m_videoBw.Value = m_videoBw.DefaultValue;
            m_videoBwMode.DefaultValue = false;
            m_videoBwMode.Value = m_videoBwMode.DefaultValue;
        }
        /// <summary>
        /// RBW is 30 kHz and VBW 300 kHz. The VBW/RBW ratio default changes from 0.1 to 10,
        /// matching 300 kHz / 30 kHz, and VBW auto is off.
        /// </summary>
        private void ConfigureDataObjectsTDSCDMA()
        {
            m_resBwUI.DefaultValue = 30000;
            m_resBwUI.Value = m_resBwUI.DefaultValue;
            m_resBwHW.DefaultValue = 30000;
            m_resBwHW.Value = m_resBwHW.DefaultValue;
            m_videoBw.DefaultValue = 300000;
            m_videoBw.Value = m_videoBw.DefaultValue;
            m_vbwRbwRatio.DefaultValue = 10;
            m_vbwRbwRatio.Value = m_vbwRbwRatio.DefaultValue;
            m_videoBwMode.DefaultValue = false;
            m_videoBwMode.Value = m_videoBwMode.DefaultValue;
        }
        /// <summary>
        /// RBW is 40 kHz, VBW 400 kHz and the ratio 10, with VBW auto off.
        /// </summary>
        private void ConfigureDataObjectsDigitalVideo()
        {
            m_resBwUI.DefaultValue = 40000;
            m_resBwUI.Value = m_resBwUI.DefaultValue;
            m_resBwHW.DefaultValue = 40000;
            m_resBwHW.Value = m_resBwHW.DefaultValue;
            m_videoBw.DefaultValue = 400000;
            m_videoBw.Value = m_videoBw.DefaultValue;
            m_videoBwMode.DefaultValue = false;
            m_videoBwMode.Value = m_videoBwMode.DefaultValue;
            m_vbwRbwRatio.DefaultValue = 10;
            m_vbwRbwRatio.Value = m_vbwRbwRatio.DefaultValue;
        }
        /// <summary>
        /// This sets the same values as the digital video branch: 40 kHz RBW, 400 kHz VBW, ratio
        /// 10, VBW auto off.
        /// </summary>
        private void ConfigureDataObjectsDTMB()
        {
            m_resBwUI.DefaultValue = 40000;
            m_resBwUI.Value = m_resBwUI.DefaultValue;
            m_resBwHW.DefaultValue = 40000;
            m_resBwHW.Value = m_resBwHW.DefaultValue;
            m_videoBw.DefaultValue = 400000;
            m_videoBw.Value = m_videoBw.DefaultValue;
            m_videoBwMode.DefaultValue = false;
            m_videoBwMode.Value = m_videoBwMode.DefaultValue;
            m_vbwRbwRatio.DefaultValue = 10;
            m_vbwRbwRatio.Value = m_vbwRbwRatio.DefaultValue;
        }
        /// <summary>
        /// RBW is 39 kHz and VBW 390 kHz, keeping the factor of ten, with ratio 10 and VBW auto
        /// off.
        /// </summary>
        private void ConfigureDataObjectsISDBT()
        {
            m_resBwUI.DefaultValue = 39000;
            m_resBwUI.Value = m_resBwUI.DefaultValue;
            m_resBwHW.DefaultValue = 39000;
            m_resBwHW.Value = m_resBwHW.DefaultValue;
            m_videoBw.DefaultValue = 390000;
            m_videoBw.Value = m_videoBw.DefaultValue;
            m_videoBwMode.DefaultValue = false;
            m_videoBwMode.Value = m_videoBwMode.DefaultValue;
            m_vbwRbwRatio.DefaultValue = 10;
            m_vbwRbwRatio.Value = m_vbwRbwRatio.DefaultValue;
        }
        /// <summary>
        /// This uses the same 39 kHz / 390 kHz pair, ratio 10 and VBW auto off as ISDB-T.
        /// </summary>
        private void ConfigureDataObjectsCMMB()
        {
            m_resBwUI.DefaultValue = 39000;
            m_resBwUI.Value = m_resBwUI.DefaultValue;
            m_resBwHW.DefaultValue = 39000;
            m_resBwHW.Value = m_resBwHW.DefaultValue;
            m_videoBw.DefaultValue = 390000;
            m_videoBw.Value = m_videoBw.DefaultValue;
            m_videoBwMode.DefaultValue = false;
            m_videoBwMode.Value = m_videoBwMode.DefaultValue;
            m_vbwRbwRatio.DefaultValue = 10;
            m_vbwRbwRatio.Value = m_vbwRbwRatio.DefaultValue;
        }
        /// <summary>
        /// This uses the same 39 kHz / 390 kHz pair, ratio 10 and VBW auto off as ISDB-T.
        /// </summary>
        private void ConfigureDataObjectsDigitalCATV()
        {
            m_resBwUI.DefaultValue = 39000;
            m_resBwUI.Value = m_resBwUI.DefaultValue;
            m_resBwHW.DefaultValue = 39000;
            m_resBwHW.Value = m_resBwHW.DefaultValue;
            m_videoBw.DefaultValue = 390000;
            m_videoBw.Value = m_videoBw.DefaultValue;
            m_videoBwMode.DefaultValue = false;
            m_videoBwMode.Value = m_videoBwMode.DefaultValue;
            m_vbwRbwRatio.DefaultValue = 10;
            m_vbwRbwRatio.Value = m_vbwRbwRatio.DefaultValue;
        }
        /// <summary>
        /// RBW is 100 kHz and VBW 1 MHz with VBW auto off. The ratio stays at its 0.1 default.
        /// </summary>
        private void ConfigureDataObjectsWiMAXOFDMA()
        {
            m_resBwUI.DefaultValue = 100000;
            m_resBwUI.Value = 100000;
            m_resBwHW.DefaultValue = 100000;
            m_resBwHW.Value = 100000;
            m_videoBw.DefaultValue = 1000000;
            m_videoBw.Value = 1000000;
            m_videoBwMode.DefaultValue = false;
            m_videoBwMode.Value = false;
        }
        /// <summary>
        /// RBW is 15 kHz and VBW 150 kHz. This is the only branch that changes the filter shape,
        /// setting both default and value to Flattop in place of Gaussian.
        /// </summary>
        private void ConfigureDataObjectsCdma2k()
        {
            m_resBwUI.DefaultValue = 15000;
            m_resBwUI.Value = 15000;
            m_resBwHW.DefaultValue = 15000;
            m_resBwHW.Value = 15000;
            m_filterType.DefaultValue = FilterType.Flattop;
            m_filterType.Value = FilterType.Flattop;
            m_videoBw.DefaultValue = 150000;
            m_videoBw.Value = m_videoBw.DefaultValue;
            m_videoBwMode.DefaultValue = false;
            m_videoBwMode.Value = m_videoBwMode.DefaultValue;
        }
        /// <summary>
        /// RBW is 30 kHz and VBW 300 kHz as in TD-SCDMA, but the VBW/RBW ratio keeps its 0.1
        /// default.
        /// </summary>
        private void ConfigureDataObjectsCdma1xEVDO()
        {
            m_resBwUI.DefaultValue = 30000;
            m_resBwUI.Value = 30000;
            m_resBwHW.DefaultValue = 30000;
            m_resBwHW.Value = 30000;
            m_videoBw.DefaultValue = 300000;
            m_videoBw.Value = m_videoBw.DefaultValue;
            m_videoBwMode.DefaultValue = false;
            m_videoBwMode.Value = m_videoBwMode.DefaultValue;
        }
        /// <summary>
        /// RBW and VBW values are not touched, so they stay at 100 kHz and 1 MHz. The ratio becomes
        /// 10 with its auto flag off. The two auto modes are set to the same values the general
        /// defaults already gave them.
        /// </summary>
        private void ConfigureDataObjectsFddLte()
        {
            m_vbwRbwRatio.DefaultValue = 10;
            m_vbwRbwRatio.Value = m_vbwRbwRatio.DefaultValue;
            m_vbwRbwRatioAuto.DefaultValue = false;
            m_vbwRbwRatioAuto.Value = m_vbwRbwRatioAuto.DefaultValue;
            m_resBwMode.Value = false;
            m_resBwMode.DefaultValue = false;
            m_videoBwMode.Value = true;
            m_videoBwMode.DefaultValue = true;
        }
        /// <summary>
        /// This body is identical to the FDD LTE setup and is also used for NR5G.
        /// </summary>
        private void ConfigureDataObjectsTddLte()
        {
            m_vbwRbwRatio.DefaultValue = 10;
            m_vbwRbwRatio.Value = m_vbwRbwRatio.DefaultValue;
            m_vbwRbwRatioAuto.DefaultValue = false;
            m_vbwRbwRatioAuto.Value = m_vbwRbwRatioAuto.DefaultValue;
            m_resBwMode.Value = false;
            m_resBwMode.DefaultValue = false;
            m_videoBwMode.Value = true;
            m_videoBwMode.DefaultValue = true;
        }
        /// <summary>
        /// RBW is 100 kHz and VBW 1 MHz with VBW auto off, the same as the WiMAX branch.
        /// </summary>
        private void ConfigureDataObjectsZigBee()
        {
            m_resBwUI.DefaultValue = 100000;
            m_resBwUI.Value = 100000;
            m_resBwHW.DefaultValue = 100000;
            m_resBwHW.Value = 100000;
            m_videoBw.DefaultValue = 1000000;
            m_videoBw.Value = 1000000;
            m_videoBwMode.DefaultValue = false;
            m_videoBwMode.Value = false;
        }
        /// <summary>
        /// RBW is 100 kHz and VBW 1 MHz with VBW auto off, the same as the WiMAX and ZigBee
        /// branches.
        /// </summary>
        private void ConfigureDataObjectsVma()
        {
            m_resBwUI.DefaultValue = 100000;
            m_resBwUI.Value = 100000;
            m_resBwHW.DefaultValue = 100000;
            m_resBwHW.Value = 100000;
            m_videoBw.DefaultValue = 1000000;
            m_videoBw.Value = 1000000;
            m_videoBwMode.DefaultValue = false;
            m_videoBwMode.Value = false;
        }

        #region Private Fields
        /// <summary>
        /// Shared entry taken from the data dictionary. It holds the RBW shown to the user, while
        /// m_resBwHW is the separate hardware copy this class creates.
        /// </summary>
        private IFrequencyParameter m_resBwUI;
        /// <summary>
        /// Created in InitializeComponent. Its range is 1 Hz to 8 MHz, and entries are quantized by
        /// the platform RBW table.
        /// </summary>
        private IFrequencyParameter m_resBwHW;
        private IBooleanParameter m_resBwMode;
        private IFrequencyParameter m_videoBw;
        private IBooleanParameter m_videoBwMode;
        /// <summary>
        /// Taken from the dictionary with SafeGet, unlike the other shared entries, which use an
        /// 'as' cast.
        /// </summary>
        private IEnumParameter m_filterType;
        /// <summary>
        /// Created in ConfigureComponent instead of InitializeComponent, so it has no key or SCPI
        /// mapping until that method runs.
        /// </summary>
        private IEnumParameter m_filterBw;
        private IDoubleParameter m_vbwRbwRatio;
        private IBooleanParameter m_vbwRbwRatioAuto;
        /// <summary>
        /// Has a SCPI command but no key-independent defaults from the mode switch. No branch
        /// changes it.
        /// </summary>
        private ITimeParameter m_offsetGateDelay;
        #endregion
    }
}
