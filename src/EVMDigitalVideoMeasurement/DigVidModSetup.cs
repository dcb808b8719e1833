/*
 * Declares dependency-info objects for a digital video EVM measurement setup. Each DataObjDepInfo
 * wraps one named parameter fetched from an IDataDictionary and may name the dependency types it
 * depends on as superiors. Its Adjust override rewrites the wrapped parameter's value, range or
 * enabled state from the current values of related parameters. Classes with no Adjust mostly exist
 * so other classes can name them as superiors. EVMRestartDepInfo names many of these types and
 * aborts and restarts the measurement from its Adjust, except while the parent application is
 * presetting. The start and stop carrier number ranges are computed from the FFT Size value.
 */
using System;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.Application;
using Agilent.TMFrameworkInternal;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Dsp;
using BriroDor.Graph;
using Common.DR;
using Keysight.SA.Hooks;
using static BriroDor.Measurements.StateFactoryDigitalVideoModeSetup;
using static BriroDor.Measurements.EVMDigitalVideoMeasurement.DigVidModAnalysis;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    #region Dependencies infomation
    /*************************** from 501 version ***********************************/

    /// <summary>
    /// Dependency when the dependent default value is determined by the superior default
    /// value
    /// </summary>
    public class TransDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Wraps the boolean "Transmission" parameter with no superiors and no Adjust. Several
        /// classes below list this type as a superior and read "Transmission" directly.
        /// </summary>
        public TransDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Transmission"), data)
        {
        }
    }

    // Dependencies info class for Mod Format
    public class ModFomatDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Static, so every ModFomatDepInfo instance passes the same superiors array to the base
        /// constructor.
        /// </summary>
        private static Type[] m_superiors = { typeof(TransDepInfo) };

        public ModFomatDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Mod Format"), data, m_superiors)
        {
            // The E4406A set default to 16QAM, no need to check the version
            m_HierState = data.SafeGet<IBooleanParameter>("Transmission");
            m_ModFormat = data.SafeGet<IEnumParameter>("Mod Format");
        }

        /// <summary>
        /// Points at the same "Transmission" parameter that TransDepInfo wraps; it is read here,
        /// never written.
        /// </summary>
        private IBooleanParameter m_HierState;
        private IEnumParameter m_ModFormat;

        /// <summary>
        /// Only the pair Transmission true with QPSK is rewritten, to QAM16. Any other format, and
        /// every format when Transmission is false, stays unchanged. For example, switching
        /// Transmission on while QPSK is selected leaves Mod Format at QAM16.
        /// </summary>
        public override void Adjust()
        {
            if (m_HierState.Value && m_ModFormat.Value.Equals(enumModFormat.QPSK))
                m_ModFormat.Value = enumModFormat.QAM16;
        }

    }

    // Use this for Alpha ComboBox since it depends on TransDep
    public class AlphaDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Unlike ModFomatDepInfo, the superiors array here is allocated inline for each instance
        /// instead of held in a static field.
        /// </summary>
        public AlphaDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Alpha"), data, new Type[] { typeof(TransDepInfo) })
        {
            m_HierState = data.SafeGet<IBooleanParameter>("Transmission");
            m_Alpha = data.SafeGet<IEnumParameter>("Alpha");
        }
        
        private IBooleanParameter m_HierState;
        private IEnumParameter m_Alpha;

        /// <summary>
        /// With Transmission false, Alpha is forced to Alpha_1 whatever it held. With Transmission
        /// true, the current Alpha is left as it is.
        /// </summary>
        public override void Adjust()
        {
            if (!m_HierState.Value)
                m_Alpha.Value = enumAlpha.Alpha_1;
        }
    }

    /// <summary>
    /// Wraps "TPSAutoDetectorState". DecodingStateAutoStartDepInfo and EVMRestartDepInfo name this
    /// type as a superior.
    /// </summary>
    public class EVMTPSDepInfo : DataObjDepInfo
    {
        public EVMTPSDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("TPSAutoDetectorState"), data)
        { }
    }
    /// <summary>
    /// Use this for InnerInterleaver ComboBox since it doesn't need to know EVMTps
    /// It doesn't set default according to EVMTPS
    /// Remember to add EVMTPSDepInfo to superior												   
    /// </summary>
    public class InnerInterleaverDepInfo : DataObjDepInfo
    {
        public InnerInterleaverDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("InnerInterlvType"), data)
        { }
    }

    /// <summary>
    /// Use this for HPCodeRate ComboBox since it doesn't need to know Transmission
    /// It doesn't set default according to Transmission
    /// Remember to add TransDepInfo to superior
    /// </summary>
    public class HPCodeRateDepInfo : DataObjDepInfo
    {
        public HPCodeRateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("HPCodeRate"), data)
        { }
    }

    /// <summary>
    /// Use this for LPCodeRate ComboBox since it doesn't need to know Transmission
    /// It doesn't set default according to Transmission
    /// Remember to add TransDepInfo to superior
    /// </summary>
    public class LPCodeRateDepInfo : DataObjDepInfo
    {
        public LPCodeRateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("LPCodeRate"), data)
        { }
    }

    /// <summary>
    /// Depends on both the radio standard and Transmission through m_superiors, and limits
    /// BERCountType choices when Transmission is off.
    /// </summary>
    public class BERCountTypeDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = { typeof(RadioStdDepInfo), typeof(TransDepInfo) };

        public BERCountTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("BERCountType"), data, m_superiors)
        {
            m_RadioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_TransState = data.SafeGet<IBooleanParameter>("Transmission");
            m_BERCountType = data.SafeGet<IEnumParameter>("BERCountType");
        }

        private IEnumParameter m_RadioStd;
        private IBooleanParameter m_TransState;
        private IEnumParameter m_BERCountType;

        /// <summary>
        /// Only the two low-band count types, LBViterbi and LBRS, are replaced, and only when
        /// Transmission is false. Both become HBViterbi, so a value of LBRS turns into HBViterbi
        /// when Transmission is switched off. Other count types, and all values while Transmission
        /// is true, are untouched.
        /// </summary>
        public override void Adjust()
        {
            if (!m_TransState.Value)
            {
                if (m_BERCountType.Value.Equals(enumBERCountType.LBViterbi) || m_BERCountType.Value.Equals(enumBERCountType.LBRS))
                    m_BERCountType.Value = enumBERCountType.HBViterbi;
            }
        }

    }

    /// <summary>
    /// Plain wrapper for "BERBitCount" with no superiors or Adjust. It appears in
    /// EVMRestartDepInfo's superior list.
    /// </summary>
    public class BERBitCountDepInfo : DataObjDepInfo
    {
        public BERBitCountDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("BERBitCount"), data)
        { }
    }

    // Remember to add the superiors in the EVMRestartDepInfo
    public class PayloadDepInfo : DataObjDepInfo
    {
        public PayloadDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("PayloadType"), data)
        { }
    }

    // Remember to add the superiors in the EVMRestartDepInfo
    public class EVMRefDepInfo : DataObjDepInfo
    {
        public EVMRefDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("EVMRef"), data)
        { }
    }

    public class DVBIQMismatchEstTypeDepInfo : DataObjDepInfo
    {
        public DVBIQMismatchEstTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("IQMismatchEstType"), data)
        { }
    }

    public class DVBMirrorSpecFlagDepInfo : DataObjDepInfo
    {
        public DVBMirrorSpecFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("DVBMirrorSpecFlag"), data)
        { }
    }

    public class EqualizationFlagDepInfo : DataObjDepInfo
    {
        public EqualizationFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("BlindEqualizationFlag"), data)
        { }
    }

    // Remember to add the superiors in the EVMRestartDepInfo
    public class SampleRateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Wraps the frequency parameter "SampleRate". Its only role here is as one of
        /// EVMRestartDepInfo's superiors.
        /// </summary>
        public SampleRateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("SampleRate"), data)
        { }
    }

    /// <summary>
    /// Ties "SampleRateState" to RadioBWDepInfo so that a change there switches the sample rate
    /// state back on.
    /// </summary>
    public class SampleRateStateDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = { typeof(RadioBWDepInfo) };

        public SampleRateStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("SampleRateState"), data, m_superiors)
        {
            m_sampleRateState = data.SafeGet<IBooleanParameter>("SampleRateState");
        }

        private IBooleanParameter m_sampleRateState;

        /// <summary>
        /// Sets the state to true every time Adjust runs, no matter what value RadioBW took or what
        /// SampleRateState held.
        /// </summary>
        public override void Adjust()
        {
            m_sampleRateState.Value = true;
        }
    }

    /// <summary>
    /// Wraps "NumDemodSymbols". AnalysisSymIndexDepInfo and EVMRestartDepInfo name this type as a
    /// superior.
    /// </summary>
    public class NumDemodSymbolsDepInfo : DataObjDepInfo
    {
        public NumDemodSymbolsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("NumDemodSymbols"), data)
        { }
    }

    // Remember to add the superiors in the EVMRestartDepInfo
    public class OutofBandFilteringDepInfo : DataObjDepInfo
    {
        public OutofBandFilteringDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("OutofBandFilteringFlag"), data)
        { }
    }

    public class FFTStartPosDepInfo : DataObjDepInfo
    {
        public FFTStartPosDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("FFTStartPos"), data)
        { }
    }

    // Remember to add the superiors in the EVMRestartDepInfo
    public class PhNoiseOptDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Like the other plain wrappers around it, this only wraps one parameter ("Phase Noise
        /// Opt") and relies on being listed in EVMRestartDepInfo's superiors.
        /// </summary>
        public PhNoiseOptDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Phase Noise Opt"), data)
        { }
    }

    // Remember to add the superiors in the EVMRestartDepInfo
    //MERvsTime param
    public class DVBMERvsTimeStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Wraps "MERvsTimeState". The three MER gray classes and MERMonitorAutoStartDepInfo name
        /// this type as a superior.
        /// </summary>
        public DVBMERvsTimeStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("MERvsTimeState"), data)
        { }
    }

    // Remember to add the superiors in the EVMRestartDepInfo
    public class DVBMERMonitorTimeDepInfo : DataObjDepInfo
    {
        public DVBMERMonitorTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("MERMonitorTime"), data)
        { }
    }

    // Remember to add the superiors in the EVMRestartDepInfo
    public class DVBMERvsTimePointNumDepInfo : DataObjDepInfo
    {
        public DVBMERvsTimePointNumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("MERvsTimePointNumSetup"), data)
        { }
    }

    // Remember to add the superiors in the EVMRestartDepInfo
    public class DVBMERLimitDepInfo : DataObjDepInfo
    {
        public DVBMERLimitDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("MERvsTimeLimit"), data)
        { }
    }
    
    // Remember to add the superiors in the EVMRestartDepInfo
    public class DVBRawDataFileNumDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Wraps the integer "MaxRawDataFileNum" so changes to it can reach EVMRestartDepInfo.
        /// </summary>
        public DVBRawDataFileNumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("MaxRawDataFileNum"), data)
        { }
    }

    // Remember to add the superiors in the EVMRestartDepInfo
    public class DVBMERvsTimeIntervalDepInfo : DataObjDepInfo
    {
        public DVBMERvsTimeIntervalDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("MERvsTimeInterval"), data)
        { }
    }

    /// <summary>
    /// Keeps the upper bound of "AnalysisSymIndex" in step with the number of demodulated symbols.
    /// </summary>
    public class AnalysisSymIndexDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = { typeof(NumDemodSymbolsDepInfo) };

        public AnalysisSymIndexDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("AnalysisSymIndex"), data, m_superiors)
        {
            m_NumDemodSymbols = data.SafeGet<IIntParameter>("NumDemodSymbols");
            m_AnalysisSymIndex = data.SafeGet<IIntParameter>("AnalysisSymIndex");
        }

        private IIntParameter m_NumDemodSymbols, m_AnalysisSymIndex;

        /// <summary>
        /// Only MaxValue is changed; the current index value is not touched here. With
        /// NumDemodSymbols at 100, MaxValue becomes 99. With NumDemodSymbols at 0, MaxValue becomes
        /// -1.
        /// </summary>
        public override void Adjust()
        {
            m_AnalysisSymIndex.MaxValue = m_NumDemodSymbols.Value - 1;
        }
    }

    #region Restart Dependencies class
    /*************************** from 502 version ***********************************/
    /// <summary>
    ///  This event is for DataObjs which need resolver for marker changes(Inconsistency), which are in 
    ///  analysis subset but their measurement from different state factory subset
    ///  Override the Adjust(), which will abort and restart the measurement
    /// </summary>
    public class EVMRestartDepInfo : DependencyInfo
    {

        /// <summary>
        /// True from the application's Presetting event until its Presetted event. While it is set,
        /// Adjust does nothing.
        /// </summary>
        private bool m_IsPresettingFlag;

        /// <summary>
        /// The measurement that Adjust restarts. The constructor also uses its ParentApplication to
        /// subscribe to the preset events.
        /// </summary>
        private readonly MeasurementBase m_theMeasurement;

        /// <summary>
        /// Static list of every dependency type whose change should restart the measurement. A
        /// newly added setup dependency that must restart the measurement has to be added here, as
        /// the "Remember to add" notes above say.
        /// </summary>
        private static Type[] m_superiors = { typeof(RadioStdDepInfo), typeof(GIDepInfo), typeof(FFTSizeDepInfo),
            typeof(TransDepInfo), typeof(ModFomatDepInfo),
            typeof(AlphaDepInfo), typeof(EVMTPSDepInfo),
            typeof(InnerInterleaverDepInfo), typeof(HPCodeRateDepInfo),
            typeof(LPCodeRateDepInfo), typeof(BERCountTypeDepInfo),
            typeof(BERBitCountDepInfo), typeof(PayloadDepInfo),
            typeof(EVMRefDepInfo), typeof(DVBIQMismatchEstTypeDepInfo),
            typeof(DVBMirrorSpecFlagDepInfo), typeof(EqualizationFlagDepInfo),
            typeof(SampleRateDepInfo), typeof(SampleRateStateDepInfo),
            typeof(NumDemodSymbolsDepInfo), typeof(OutofBandFilteringDepInfo),
            typeof(FFTStartPosDepInfo), typeof(PhNoiseOptDepInfo),
            typeof(DVBMERvsTimeStateDepInfo), typeof(DVBMERMonitorTimeDepInfo),
            typeof(DVBMERvsTimePointNumDepInfo), typeof(DVBMERLimitDepInfo),
            typeof(DVBRawDataFileNumDepInfo),
            typeof(DVBMERvsTimeIntervalDepInfo), typeof(AnalysisSymIndexDepInfo)};

        /// <summary>
        /// Derives from DependencyInfo and passes only the superiors to the base, since no single
        /// data object is wrapped. It keeps the measurement and hooks both preset events so the
        /// flag tracks preset progress.
        /// </summary>
        public EVMRestartDepInfo(MeasurementBase aMeasurement)
            : base(m_superiors)
        {
            m_theMeasurement = aMeasurement;
            m_theMeasurement.ParentApplication.Presetting += app_Presetting;
            m_theMeasurement.ParentApplication.Presetted += app_Presetted;
        }

        /// <summary>
        /// Skipping the restart while the flag is set means parameter changes made during a preset
        /// do not each call AbortAndRestart. Outside a preset, every call to Adjust aborts and
        /// restarts the measurement.
        /// </summary>
        public override void Adjust()
        {
            if (m_IsPresettingFlag)
                return;

            else
                m_theMeasurement.AbortAndRestart();
        }

        /// <summary>
        /// Raised when a preset begins; from here on Adjust returns early.
        /// </summary>
        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        /// <summary>
        /// Raised when the preset finishes; later Adjust calls restart the measurement again.
        /// </summary>
        protected void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }
    }
    #endregion
    /*************************** from 100 version ***********************************/
    /// <summary>
    /// dependeny information of Display View Type
    /// </summary>
    public class DispViewTypeDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// constructr
        /// </summary>
        /// <param name="data"></param>
        public DispViewTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("DispViewType"), data)
        {
        }

        /// <summary>
        /// Overridden with an empty body, so no base FirstChange logic runs when DispViewType
        /// changes.
        /// </summary>
        public override void FirstChange()
        {
        }

    }

    /// <summary>
    /// dependeny information of Display View Type Number
    /// </summary>
    public class DispViewTypeNumDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data"></param>
        public DispViewTypeNumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("DispViewTypeNum"), data)
        {
        }

        /// <summary>
        /// Rejects view number 7 unless MER vs time is on, by restoring PreviousValue. For example,
        /// going from 3 to 7 with MERvsTimeState false puts the value back to 3. Any other number,
        /// or 7 with MERvsTimeState true, is kept. The parameter is looked up by name on each
        /// access instead of cached.
        /// </summary>
        public override void FirstChange()
        {
            if (_data.SafeGet<IIntParameter>("DispViewTypeNum").Value == 7 && !_data.SafeGet<IBooleanParameter>("MERvsTimeState").Value)
                _data.SafeGet<IIntParameter>("DispViewTypeNum").Value = _data.SafeGet<IIntParameter>("DispViewTypeNum").PreviousValue;
        }

    }

    /// <summary>
    /// Wraps "StartCarrNum" so StopMaxMinDepInfo can name it as a superior and recognise it as the
    /// instigator.
    /// </summary>
    public class StartNumDepInfo : DataObjDepInfo
    {
        public StartNumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("StartCarrNum"), data)
        { }
    }

    /// <summary>
    /// Plain wrapper for "StopCarrNum" with no superiors or Adjust.
    /// </summary>
    public class StopNumDepInfo : DataObjDepInfo
    {
        public StopNumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("StopCarrNum"), data)
        { }
    }

    /// <summary>
    /// Sets the start carrier range from FFT Size. It wraps the same "StartCarrNum" parameter as
    /// StartNumDepInfo but names FFTSizeDepInfo as its superior.
    /// </summary>
    public class StartMaxMinDepInfo : DataObjDepInfo
    {

        private static Type[] m_superiors = { typeof(FFTSizeDepInfo) };

        IEnumParameter m_mode;
        IIntParameter m_startNum;

        public StartMaxMinDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("StartCarrNum"), data, m_superiors)
        {
            m_mode = data.SafeGet<IEnumParameter>("FFT Size");
            m_startNum = data.SafeGet<IIntParameter>("StartCarrNum");
        }

        /// <summary>
        /// The enum's underlying integer is multiplied by 213 before the integer division by 256,
        /// and the +1 and -1 cancel, so MaxValue is value*213/256 truncated. An underlying value of
        /// 2048 gives 436224/256 = 1704, and 8192 gives 6816. Value is reset to 0 each time,
        /// discarding the previous start carrier.
        /// </summary>
        public override void Adjust()
        {
            int tmp;

            tmp = (int)(enumFFTSize)m_mode.Value * 213 / 256 + 1;

            m_startNum.MaxValue = tmp - 1;
            m_startNum.Value = 0;
        }
    }

    /// <summary>
    /// Maintains the stop carrier range from both FFT Size and the start carrier, and picks its
    /// action by which superior instigated the change.
    /// </summary>
    public class StopMaxMinDepInfo : DataObjDepInfo
    {

        private static Type[] m_superiors = { typeof(FFTSizeDepInfo), typeof(StartNumDepInfo) };

        IEnumParameter m_mode;
        IIntParameter m_stopNum, m_startCurrent;

        public StopMaxMinDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("StopCarrNum"), data, m_superiors)
        {
            m_mode = data.SafeGet<IEnumParameter>("FFT Size");
            m_stopNum = data.SafeGet<IIntParameter>("StopCarrNum");
            m_startCurrent = data.SafeGet<IIntParameter>("StartCarrNum");
        }

        /// <summary>
        /// Instigator is compared by the simple type name as a string. If an instigator matches
        /// neither name, nothing is changed. With no instigator, the FFT Size branch's work is
        /// repeated.
        /// </summary>
        public override void Adjust()
        {
            int tmp;
            if (_dependencyResolver.Instigator != null)
            {

                if (_dependencyResolver.Instigator.Name == typeof(StartNumDepInfo).Name)
                {
                    // When start moves past stop, stop jumps to MaxValue. This happens before
                    // MinValue is raised, so stop never sits below its new minimum. For example,
                    // start 100, stop 50 and max 1704 give stop 1704 and MinValue 100.
                    if (m_stopNum.Value < m_startCurrent.Value)
                        m_stopNum.Value = m_stopNum.MaxValue;

                    m_stopNum.MinValue = m_startCurrent.Value;
                }

                else if (_dependencyResolver.Instigator.Name == typeof(FFTSizeDepInfo).Name)
                {
                    // Same truncated formula as StartMaxMinDepInfo, so both carrier numbers share
                    // one upper bound for a given FFT Size.
                    tmp = (int)(enumFFTSize)m_mode.Value * 213 / 256 + 1;

                    // MinValue is reset to 0 because the start carrier is reset to 0 on an FFT
                    // Size change, so the old start-based minimum no longer applies.
                    m_stopNum.MinValue = 0;
                    m_stopNum.MaxValue = tmp - 1;
                    // Stop is placed at the new maximum, so after an FFT Size change the range
                    // covers every carrier from 0 to the top.
                    m_stopNum.Value = m_stopNum.MaxValue;
                }
            }
            else
            {
                tmp = (int)(enumFFTSize)m_mode.Value * 213 / 256 + 1;
                m_stopNum.MinValue = 0;
                m_stopNum.MaxValue = tmp - 1;
                m_stopNum.Value = m_stopNum.MaxValue;
            }
        }
    }

    /// <summary>
    /// Enables "MERvsTimeInterval" only while MER vs time is on.
    /// </summary>
    public class MERIntervalGrayDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_MERState;
        IIntParameter m_MERTimeInterval;

        public MERIntervalGrayDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("MERvsTimeInterval"),
            data, new Type[] { typeof(DVBMERvsTimeStateDepInfo) })
        {
            m_MERState = data.SafeGet<IBooleanParameter>("MERvsTimeState");
            m_MERTimeInterval = data.SafeGet<IIntParameter>("MERvsTimeInterval");
        }

        /// <summary>
        /// In the on case the parameter passes through disabled and ends enabled; in the off case
        /// it ends disabled. The same pattern appears in the two gray classes below.
        /// </summary>
        public override void Adjust()
        {
            if (m_MERState.Value)
            {
                m_MERTimeInterval.Enabled = false;
                m_MERTimeInterval.Enabled = true;
            }
            else
            {
                m_MERTimeInterval.Enabled = false;
            }
        }
    }

    public class MERTotalPointsGrayDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_MERState;
        IIntParameter m_MERTotalPoints;

        public MERTotalPointsGrayDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("MERvsTimePointNumSetup"),
            data, new Type[] { typeof(DVBMERvsTimeStateDepInfo) })
        {
            m_MERState = data.SafeGet<IBooleanParameter>("MERvsTimeState");
            m_MERTotalPoints = data.SafeGet<IIntParameter>("MERvsTimePointNumSetup");
        }

        /// <summary>
        /// Same rule as MERIntervalGrayDepInfo, applied to "MERvsTimePointNumSetup": enabled only
        /// while MERvsTimeState is true.
        /// </summary>
        public override void Adjust()
        {
            if (m_MERState.Value)
            {
                m_MERTotalPoints.Enabled = false;
                m_MERTotalPoints.Enabled = true;
            }
            else
            {
                m_MERTotalPoints.Enabled = false;
            }
        }
    }

    public class MERLimitGrayDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_MERState;
        IDoubleParameter m_MERLimit;

        public MERLimitGrayDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("MERvsTimeLimit"),
            data, new Type[] { typeof(DVBMERvsTimeStateDepInfo) })
        {
            m_MERState = data.SafeGet<IBooleanParameter>("MERvsTimeState");
            m_MERLimit = data.SafeGet<IDoubleParameter>("MERvsTimeLimit");
        }

        /// <summary>
        /// Same rule again for the double parameter "MERvsTimeLimit".
        /// </summary>
        public override void Adjust()
        {
            if (m_MERState.Value)
            {
                m_MERLimit.Enabled = false;
                m_MERLimit.Enabled = true;
            }
            else
            {
                m_MERLimit.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Use this for DecodingStateAutoStart to monitor TPSAutoDetectorState change
    /// When TPSAutoDetectorState changes, we set the DecodingStateAutoStart = false
    /// </summary>
    public class DecodingStateAutoStartDepInfo : DataObjDepInfo
    {
        public DecodingStateAutoStartDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("DecodingStateAutoStart"), data, new Type[] { typeof(EVMTPSDepInfo) })
        {
            m_DecodingStateAutoStart = data.SafeGet<IBooleanParameter>("DecodingStateAutoStart");
        }

        private IBooleanParameter m_DecodingStateAutoStart;

        /// <summary>
        /// Clears auto start each time Adjust runs, whichever way TPSAutoDetectorState changed.
        /// </summary>
        public override void Adjust()
        {
            m_DecodingStateAutoStart.Value = false;
        }
    }

    /// <summary>
    /// Use this for InnerInterleaver value, which depends on Radio Std and FFT Size
    /// It sets the value to Native for DVB-T or the 8k FFT size
    /// </summary>
    public class IInterleaverValueDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This is a second dependency object on "InnerInterlvType"; InnerInterleaverDepInfo wraps
        /// the same parameter without superiors.
        /// </summary>
        private static Type[] m_superiors = { typeof(RadioStdDepInfo), typeof(FFTSizeDepInfo) };

        public IInterleaverValueDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("InnerInterlvType"), data, m_superiors)
        {
            m_RadioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_FFTSize = data.SafeGet<IEnumParameter>("FFT Size");
            m_IInterleaver = data.SafeGet<IEnumParameter>("InnerInterlvType");
        }

        private IEnumParameter m_RadioStd, m_FFTSize;
        private IEnumParameter m_IInterleaver;

        /// <summary>
        /// Any other radio standard and FFT size combination keeps the current interleaver value,
        /// so the user's choice is only overridden in the two listed cases.
        /// </summary>
        public override void Adjust()
        {
            if (m_RadioStd.Value.Equals(StateFactoryDigitalVideoModeSetup.enumRadioStd.DVBT) || m_FFTSize.Value.Equals(enumFFTSize.car_num8k))
            {
                m_IInterleaver.Value = enumInnerInterleaver.Native;
            }
        }
    }

    /// <summary>
    /// Ties "MERMonitorAutoStart" to MER vs time state.
    /// </summary>
    public class MERMonitorAutoStartDepInfo : DataObjDepInfo
    {
        public MERMonitorAutoStartDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("MERMonitorAutoStart"), data, new Type[] { typeof(DVBMERvsTimeStateDepInfo) })
        {
            m_MERMonitorAutoStart = data.SafeGet<IBooleanParameter>("MERMonitorAutoStart");
        }

        private IBooleanParameter m_MERMonitorAutoStart;

        /// <summary>
        /// Turns auto start off whenever Adjust runs, whether MER vs time was switched on or off.
        /// </summary>
        public override void Adjust()
        {
            m_MERMonitorAutoStart.Value = false;
        }
    }
    #endregion
}
