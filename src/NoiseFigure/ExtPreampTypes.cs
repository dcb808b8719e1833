/*
 * Supplies the inputs for a noise figure uncertainty calculation on a configurable signal path. A
 * noise-source container follows the selected source model through a change event and forwards
 * ENR-uncertainty and match queries to that model's spec. Two parameter groups are seeded with
 * default values in their constructors; their Update methods then overwrite those values for a
 * given frequency. One group reads them from per-preamp raw tables, and the other from instrument
 * data, ENR and the attenuation chosen by signal path. The preamp data classes build matching
 * frequency, gain, NF and maximum-input-power tables from raw data.
 */
using System;
using System.Collections.Generic;

using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Keeps one spec object per noise-source model and points _currentNsData at the one named by
    /// the shared noise-source parameter, so each query uses the model selected when it is made.
    /// </summary>
    internal class SignalPathNsSpecContainer : INoiseSourceSpecContainer
    {
        IEnumParameter _noiseSourceType;
        /// <summary>
        /// Filled once in the constructor with six entries; a selected model with no entry here
        /// makes the indexer throw KeyNotFoundException when the selection is applied.
        /// </summary>
        Dictionary<NoiseFigureEnums.NoiseSourceModel, INoiseSourceSpec> _nsDataCollection;
        /// <summary>
        /// Stays null until NoiseSourceTypeValueChanged runs, which the constructor guarantees
        /// before any query can be made.
        /// </summary>
        INoiseSourceSpec _currentNsData;

        public SignalPathNsSpecContainer(IDataDictionary data)
        {
            _nsDataCollection = new Dictionary<NoiseFigureEnums.NoiseSourceModel, INoiseSourceSpec>();
            _nsDataCollection.Add(NoiseFigureEnums.NoiseSourceModel.Agilent_346A, new A346A());
            _nsDataCollection.Add(NoiseFigureEnums.NoiseSourceModel.Agilent_346B, new A346B());
            _nsDataCollection.Add(NoiseFigureEnums.NoiseSourceModel.Agilent_346C, new A346C());
            _nsDataCollection.Add(NoiseFigureEnums.NoiseSourceModel.Agilent_N4000A, new N4000A());
            _nsDataCollection.Add(NoiseFigureEnums.NoiseSourceModel.Agilent_N4001A, new N4001A());
            _nsDataCollection.Add(NoiseFigureEnums.NoiseSourceModel.Agilent_N4002A, new N4002A());

            _noiseSourceType = data.SafeGet<IEnumParameter>(NameStrings.SignalPathConfigNoiseSource);
            // Subscribing keeps _currentNsData in step with later changes to the noise-source
            // parameter without any polling.
            _noiseSourceType.ValueChanged += new EventHandler(NoiseSourceTypeValueChanged);
            // Called once directly with null arguments (the handler ignores both) so the current
            // selection is applied straight away; without this, queries before the first change
            // event would dereference null.
            NoiseSourceTypeValueChanged(null, null);
        }

        private void NoiseSourceTypeValueChanged(object sender, EventArgs eventArgs)
        {
            // The parameter's value is cast to the model enum and used as the dictionary key.
            _currentNsData = _nsDataCollection[(NoiseFigureEnums.NoiseSourceModel)_noiseSourceType.Value];
        }


        /// <summary>
        /// Forwards to the currently selected model's spec, so the result changes as soon as the
        /// noise-source parameter changes.
        /// </summary>
        public double GetEnrUncertainty(double freq)
        {
            return _currentNsData.GetEnrUncertainty(freq);
        }


        public double GetMatch(double freq)
        {
            return _currentNsData.GetMatch(freq);
        }
    }


    /// <summary>
    /// Holds the USB preamp's NF, gain and input match for the uncertainty calculation; Update
    /// resamples the raw tables of the selected preamp type at one frequency.
    /// </summary>
    internal class SignalPathUncertCalcUsbPAParamGroup : IUncertCalcExtPreampParameterGroup
    {
        IRelativeAmplitudeParameter _nf;
        IRelativeAmplitudeParameter _gain;
        IDoubleParameter _inputMatch;
        IRelativeAmplitudeParameter _nfeImprv;
        IEnumParameter _inputMatchSpecStyle;
        IEnumParameter _inputMatchDist;
        IEnumParameter _usbPreampType;
        /// <summary>
        /// The three raw data sets are static and read-only, so every instance of this group shares
        /// one copy of each table set.
        /// </summary>
        static readonly UsbPaRawDataBase U7227ARawData = new U7227ARawData();
        static readonly UsbPaRawDataBase U7227CRawData = new U7227CRawData();
        static readonly UsbPaRawDataBase U7227FRawData = new U7227FRawData();
        public IRelativeAmplitudeParameter NF { get { return _nf; } }
        public IRelativeAmplitudeParameter Gain { get { return _gain; } }
        public IDoubleParameter InputMatch { get { return _inputMatch; } }
        public IRelativeAmplitudeParameter NfeImprv { get { return _nfeImprv; } }
        public IEnumParameter InputMatchSpecStyle { get { return _inputMatchSpecStyle; } }
        public IEnumParameter InputMatchDist { get { return _inputMatchDist; } }
        public IEnumParameter ExtPreampType { get { return _usbPreampType; } }


        /// <summary>
        /// NF, gain and input match are seeded with fixed defaults and overwritten by Update. NFE
        /// improvement, match spec style and distribution are never written again in this class.
        /// None of them is saved or recalled.
        /// </summary>
        public SignalPathUncertCalcUsbPAParamGroup(IDataDictionary data)
        {
            _nf = new RelativeAmplitudeParameter();
            _nf.DefaultValue = 5;
            _nf.Value = 5;
            _nf.SaveRecallType = SaveRecallType.None;

            _gain = new RelativeAmplitudeParameter();
            _gain.DefaultValue = 20;
            _gain.Value = 20;
            _gain.SaveRecallType = SaveRecallType.None;

            _inputMatch = new DoubleParameter();
            _inputMatch.DefaultValue = 1.15;
            _inputMatch.Value = 1.15;
            _inputMatch.SaveRecallType = SaveRecallType.None;

            _inputMatchSpecStyle = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>(true, null);
            _inputMatchSpecStyle.DefaultValue = NoiseFigureEnums.UncertCalcSpecStyle.Fixed;
            _inputMatchSpecStyle.Value = NoiseFigureEnums.UncertCalcSpecStyle.Fixed;
            _inputMatchSpecStyle.SaveRecallType = SaveRecallType.None;

            _inputMatchDist = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>(true, null);
            _inputMatchDist.DefaultValue = NoiseFigureEnums.UncertCalcDistribution.Fixed;
            _inputMatchDist.Value = NoiseFigureEnums.UncertCalcDistribution.Fixed;
            _inputMatchDist.SaveRecallType = SaveRecallType.None;

            _nfeImprv = new RelativeAmplitudeParameter();
            _nfeImprv.DefaultValue = 9;
            _nfeImprv.Value = 9;
            _nfeImprv.SaveRecallType = SaveRecallType.None;

            // Only the preamp type comes from the shared data dictionary; all the other parameters
            // are owned by this group.
            _usbPreampType = data.SafeGet<IEnumParameter>(NameStrings.SignalPathConfigUsbPreamp);
        }

        /// <summary>
        /// Must be called for each frequency of interest; all three values are looked up against
        /// the same frequency table, so NF, gain and match stay consistent with one another.
        /// </summary>
        public void Update(double freq)
        {         
            // The preamp type is read on every call rather than cached, so a changed selection
            // takes effect at the next Update.
            UsbPaRawDataBase usbPaData = GetUsbPaData();
            NF.Value = UncertCalcUtils.GetSpecValueFromTable(freq, usbPaData.FreqTable, usbPaData.NFTable);
            Gain.Value = UncertCalcUtils.GetSpecValueFromTable(freq, usbPaData.FreqTable, usbPaData.GainTable);
            InputMatch.Value = UncertCalcUtils.GetSpecValueFromTable(freq, usbPaData.FreqTable, usbPaData.MatchTable);
        }

        /// <summary>
        /// Maps the preamp-type parameter to its shared raw data set.
        /// </summary>
        UsbPaRawDataBase GetUsbPaData()
        {
            switch ((NoiseFigureEnums.UsbPreampType)_usbPreampType.Value)
            {
                case NoiseFigureEnums.UsbPreampType.U7227A:
                    return SignalPathUncertCalcUsbPAParamGroup.U7227ARawData;

                case NoiseFigureEnums.UsbPreampType.U7227C:
                    return SignalPathUncertCalcUsbPAParamGroup.U7227CRawData;

                case NoiseFigureEnums.UsbPreampType.U7227F:
                    return SignalPathUncertCalcUsbPAParamGroup.U7227FRawData;

                // A type value not listed above falls back to the second data set instead of
                // throwing.
                default:
                    return SignalPathUncertCalcUsbPAParamGroup.U7227CRawData;
            }
        }
    }


    /// <summary>
    /// Gathers the instrument's own NF, NF and gain uncertainty, match and NFE improvement for one
    /// measurement setup, taking internal-preamp use and attenuation from the signal path given at
    /// construction.
    /// </summary>
    internal class SignalPathUncertCalcInstParamGroup : IUncertCalcInstParameterGroup
    {
        IInstrumentNoiseFigureData _instNoiseFigureData;
        INoiseFigureENR _enr;

        IBooleanParameter _useCommonTable;
        IBooleanParameter _measValid;
        IListParameter _signalPathAttenResults;
        IBooleanParameter _userDefinedIntPa;
        IRelativeAmplitudeParameter _userDefinedAtten;
        /// <summary>
        /// Fixed for the object's life; GetIntPreamp and GetAttenValue both switch on it.
        /// </summary>
        private NoiseFigureEnums.NfigSignalPath _signalPath;

        /// <summary>
        /// Read once in the constructor, so a later change to the dictionary entry does not alter
        /// whether Update refreshes the NFE improvement.
        /// </summary>
        bool _nfeValid;
        IRelativeAmplitudeParameter _instNF;
        IRelativeAmplitudeParameter _instNFUncertainty;
        IRelativeAmplitudeParameter _instGainUncertainty;
        IDoubleParameter _instMatch;
        IRelativeAmplitudeParameter _instNfeImprv;
        IEnumParameter _instMatchSpecStyle;
        IEnumParameter _instMatchDist;


        public IDoubleParameter InstNF { get { return _instNF; } }
        public IDoubleParameter InstNFUncertainty { get { return _instNFUncertainty; } }
        public IDoubleParameter InstGainUncertainty { get { return _instGainUncertainty; } }
        public IDoubleParameter InstMatch { get { return _instMatch; } }
        public IDoubleParameter InstNfeImprv { get { return _instNfeImprv; } }
        public IEnumParameter InstMatchSpecStyle { get { return _instMatchSpecStyle; } }
        public IEnumParameter InstMatchDist { get { return _instMatchDist; } }


        public IEnumParameter InstrumentType
        {
            get
            {
                // Reading this property fails a debug assertion and returns null, so callers must
                // not expect an instrument-type parameter from this group.
                AssertUtil.DebugAssert("Signal Path Config Instrument Data", false, "Should never access InstrumentType property");
                return null;
            }
        }


        /// <summary>
        /// Reads the shared ENR-table, measurement-valid, attenuation and user-defined path
        /// settings from the dictionary. Its own parameters are seeded with defaults and marked not
        /// to be saved or recalled.
        /// </summary>
        public SignalPathUncertCalcInstParamGroup(IDataDictionary data, IInstrumentNoiseFigureData instData, INoiseFigureENR enr, NoiseFigureEnums.NfigSignalPath signalPath)
        {
            _instNoiseFigureData = instData;
            _enr = enr;
            _signalPath = signalPath;
            // A direct cast of the dictionary entry; the entry must hold a boxed bool or the cast
            // throws.
            _nfeValid = (bool)data[NameStrings.NFEValid];
            
            _useCommonTable = data.SafeGet<IBooleanParameter>(NameStrings.UseCommonENRTable);
            _measValid = data.SafeGet<IBooleanParameter>(NameStrings.MeasValid);
            _signalPathAttenResults = data.SafeGet<IListParameter>(NameStrings.SignalPathConfigAttenResults);
            _userDefinedIntPa = data.SafeGet<IBooleanParameter>(NameStrings.UserDefinedIntPA);
            _userDefinedAtten = data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UserDefinedAtten);

            _instNfeImprv = new RelativeAmplitudeParameter();
            _instNfeImprv.DefaultValue = 9;
            _instNfeImprv.Value = 9;
            _instNfeImprv.SaveRecallType = SaveRecallType.None;

            _instMatchSpecStyle = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>(true, null);
            _instMatchSpecStyle.DefaultValue = NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent;
            _instMatchSpecStyle.Value = NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent;
            _instMatchSpecStyle.SaveRecallType = SaveRecallType.None;

            _instMatchDist = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>(true, null);
            _instMatchDist.DefaultValue = NoiseFigureEnums.UncertCalcDistribution.Rayleigh;
            _instMatchDist.Value = NoiseFigureEnums.UncertCalcDistribution.Rayleigh;
            _instMatchDist.SaveRecallType = SaveRecallType.None;

            _instNF = new RelativeAmplitudeParameter();
            _instNF.DefaultValue = 9;
            _instNF.Value = 9;
            _instNF.SaveRecallType = SaveRecallType.None;

            _instNFUncertainty = new RelativeAmplitudeParameter();
            _instNFUncertainty.DefaultValue = 0.03;
            _instNFUncertainty.Value = 0.03;
            _instNFUncertainty.SaveRecallType = SaveRecallType.None;

            _instGainUncertainty = new RelativeAmplitudeParameter();
            _instGainUncertainty.DefaultValue = 0.07;
            _instGainUncertainty.Value = 0.07;
            _instGainUncertainty.SaveRecallType = SaveRecallType.None;

            _instMatch = new DoubleParameter();
            _instMatch.DefaultValue = 1.75;
            _instMatch.Value = 1.75;
            _instMatch.SaveRecallType = SaveRecallType.None;
        }


        /// <summary>
        /// Instrument values are looked up at instFreq. NF uncertainty is taken as the worse of the
        /// values at the calibration and measurement noise-source frequencies, so both ENR lookups
        /// use the same table choice and validity flag.
        /// </summary>
        public void Update(double nsMeasFreq, double nsCalFreq, double instFreq)
        {
            double attenValue = GetAttenValue();
            bool intPreamp = GetIntPreamp();
            // Attenuation ahead of the instrument is added straight onto its NF; for example, an
            // instrument NF of 7 with an attenuation of 3 gives 10.
            InstNF.Value = _instNoiseFigureData.GetInstNF(instFreq, intPreamp) + attenValue;

            double nsCalEnr = _enr.GetENR(_useCommonTable.Value, nsCalFreq, _measValid.Value);
            double nsMeasEnr = _enr.GetENR(_useCommonTable.Value, nsMeasFreq, _measValid.Value);
            double nsCalNfUncertainty = _instNoiseFigureData.GetInstNFUncertainty(nsCalEnr);
            double nsMeasNfUncertainty = _instNoiseFigureData.GetInstNFUncertainty(nsMeasEnr);
            // Keeps the larger of the two uncertainties: calibration 0.05 and measurement 0.08
            // give 0.08.
            InstNFUncertainty.Value = nsCalNfUncertainty > nsMeasNfUncertainty ? nsCalNfUncertainty : nsMeasNfUncertainty;
            InstGainUncertainty.Value = _instNoiseFigureData.GetInstGainUncertainty(instFreq);
            InstMatch.Value = _instNoiseFigureData.GetInstMatch(instFreq);

            // When NFE is not valid, the NFE improvement keeps its last value, which is the
            // constructor default until a valid Update has run.
            if (_nfeValid)
            {
                InstNfeImprv.Value = _instNoiseFigureData.GetInstNfeImprovement(instFreq);
            }
        }


        /// <summary>
        /// Both paths that include the internal preamp report true; the user-defined path takes the
        /// user's flag, and every other path reports false.
        /// </summary>
        bool GetIntPreamp()
        {
            bool intPreamp;

            switch (_signalPath)
            {
                case NoiseFigureEnums.NfigSignalPath.Both:
                case NoiseFigureEnums.NfigSignalPath.IntPaOnly:
                    intPreamp = true;
                    break;
                case NoiseFigureEnums.NfigSignalPath.UserDefined:
                    intPreamp = _userDefinedIntPa.Value;
                    break;
                default:
                    intPreamp = false;
                    break;
            }

            return intPreamp;
        }


        /// <summary>
        /// Picks the attenuation for the fixed signal path. The four named paths read fixed
        /// positions 0 to 3 of the attenuation results list, so that list must hold at least four
        /// entries in that order.
        /// </summary>
        public double GetAttenValue()
        {
            double result = 0;

            switch (_signalPath)
            {
                case NoiseFigureEnums.NfigSignalPath.Both:
                    result = (double)_signalPathAttenResults.Value[0];
                    break;
                case NoiseFigureEnums.NfigSignalPath.UsbPaOnly:
                    result = (double)_signalPathAttenResults.Value[1];
                    break;
                case NoiseFigureEnums.NfigSignalPath.IntPaOnly:
                    result = (double)_signalPathAttenResults.Value[2];
                    break;
                case NoiseFigureEnums.NfigSignalPath.None:
                    result = (double)_signalPathAttenResults.Value[3];
                    break;
                case NoiseFigureEnums.NfigSignalPath.UserDefined:
                    // The user-defined path ignores the results list and uses the user's
                    // attenuation value.
                    result = _userDefinedAtten.Value;
                    break;
                default:
                    // Any signal path not named above adds no attenuation.
                    result = 0;
                    break;
            }

            return result;
        }
    }


    /// <summary>
    /// Base for USB preamp data: derived constructors set _usbPreampRawData and the frequency, gain
    /// and POut1dB tables, then call InitPInMaxAndNFTables to derive the rest.
    /// </summary>
    public abstract class UsbPreampDataBase
    {
        /// <summary>
        /// Must be assigned before InitFromRawData or InitPInMaxAndNFTables runs, because both read
        /// it.
        /// </summary>
        protected UsbPaRawDataBase _usbPreampRawData;
        /// <summary>
        /// Scales frequency tables written in units of 1e9 to the units used elsewhere; 0.02995
        /// becomes 2.995e7.
        /// </summary>
        protected const double FreqMultiplier = 1e9;

        public double[] FreqTable { get; protected set; }
        public float[] NFTable { get; protected set; }
        public float[] GainTable { get; protected set; }
        /// <summary>
        /// Only readable by derived classes; it feeds the PInMax calculation and is not exposed.
        /// </summary>
        protected float[] POut1dBTable { get; set; }
        public float[] PInMaxTable { get; protected set; }

        /// <summary>
        /// For a preamp whose tables are its raw data: takes FreqTable and GainTable from
        /// _usbPreampRawData (empty when it holds none) and marks POut1dB unknown.
        /// </summary>
        protected void InitFromRawData()
        {
            // Clone gives this object its own array, so later scaling or edits here do not touch
            // the raw data set's arrays; the null check turns a missing raw table into an empty
            // one.
            FreqTable = (double[])_usbPreampRawData.FreqTable?.Clone() ?? new double[0];
            GainTable = (float[])_usbPreampRawData.GainTable?.Clone() ?? new float[0];
            POut1dBTable = new float[FreqTable.Length];
            for (int i = 0; i < POut1dBTable.Length; i++)
            {
                POut1dBTable[i] = float.NaN;
            }
            InitPInMaxAndNFTables();
        }

        /// <summary>
        /// Requires FreqTable, GainTable and POut1dBTable to be set already and to be at least as
        /// long as FreqTable, or indexing throws. With an empty FreqTable, both derived tables end
        /// up empty.
        /// </summary>
        protected void InitPInMaxAndNFTables()
        {
            // build pinMax table
            PInMaxTable = new float[FreqTable.Length];
            NFTable = new float[FreqTable.Length];
            for (int i = 0; i < FreqTable.Length; i++)
            {
                // Maximum input is the 1 dB compression output minus gain minus a shared
                // adjustment; for the first point of the table set in U7227A this is 7.2363224 -
                // 17.470432 = -10.2341 less the adjustment. A NaN POut1dB value makes PInMax NaN.
                PInMaxTable[i] = POut1dBTable[i] - GainTable[i] - NoiseFigureSignalPathConfig.CompressionAdjustment;
                // NF is resampled from the raw data's own frequency and NF tables at each point of
                // FreqTable, so NFTable always lines up index for index with FreqTable even when
                // the raw frequencies differ.
                NFTable[i] = UncertCalcUtils.GetSpecValueFromTable(FreqTable[i], _usbPreampRawData.FreqTable, _usbPreampRawData.NFTable);
            }
        }
    }


    /// <summary>
    /// Uses its own frequency, gain and compression tables rather than the raw ones, taking only NF
    /// from its raw data set.
    /// </summary>
    public class U7227A : UsbPreampDataBase
    {
        public U7227A() : base()
        {
            _usbPreampRawData = new U7227ARawData();

            // Frequencies are listed in units of 1e9 and scaled in place by the loop below; gain
            // and POut1dB hold one value per frequency point in the same order.
            FreqTable = new double[] {0.001,0.02995,0.0499,0.06985,0.0898,0.10975,0.1297,0.14965,0.1696,0.18955,0.2095,0.22945,0.2494,0.26935,0.2893,0.30925,0.3292,0.34915,0.3691,0.38905,0.409,0.42895,0.4489,0.46885,0.4888,0.50875,0.5287,0.54865,0.5686,0.58855,0.6085,0.62845,0.6484,0.66835,0.6883,0.70825,0.7282,0.74815,0.7681,0.78805,0.808,0.82795,0.8479,0.86785,0.8878,0.90775,0.9277,0.94765,0.9676,0.98755,1.0075,1.02745,1.0474,1.06735,1.0873,1.10725,1.1272,1.14715,1.1671,1.18705,1.207,1.22695,1.2469,1.26685,1.2868,1.30675,1.3267,1.34665,1.3666,1.38655,1.4065,1.42645,1.4464,1.46635,1.4863,1.50625,1.5262,1.54615,1.5661,1.58605,1.606,1.62595,1.6459,1.66585,1.6858,1.70575,1.7257,1.74565,1.7656,1.78555,1.8055,1.82545,1.8454,1.86535,1.8853,1.90525,1.9252,1.94515,1.9651,1.98505,2.005,2.02495,2.0449,2.06485,2.0848,2.10475,2.1247,2.14465,2.1646,2.18455,2.2045,2.22445,2.2444,2.26435,2.2843,2.30425,2.3242,2.34415,2.3641,2.38405,2.404,2.42395,2.4439,2.46385,2.4838,2.50375,2.5237,2.54365,2.5636,2.58355,2.6035,2.62345,2.6434,2.66335,2.6833,2.70325,2.7232,2.74315,2.7631,2.78305,2.803,2.82295,2.8429,2.86285,2.8828,2.90275,2.9227,2.94265,2.9626,2.98255,3.0025,3.02245,3.0424,3.06235,3.0823,3.10225,3.1222,3.14215,3.1621,3.18205,3.202,3.22195,3.2419,3.26185,3.2818,3.30175,3.3217,3.34165,3.3616,3.38155,3.4015,3.42145,3.4414,3.46135,3.4813,3.50125,3.5212,3.54115,3.5611,3.58105,3.601,3.62095,3.6409,3.66085,3.6808,3.70075,3.7207,3.74065,3.7606,3.78055,3.8005,3.82045,3.8404,3.86035,3.8803,3.90025,3.9202,3.94015,3.9601,3.98005,4};
            for (int i = 0; i < FreqTable.Length; i++)
            {
                FreqTable[i] *= FreqMultiplier;
            }
            GainTable = new float[]   {17.470432f,18.10116f,18.158499f,18.176235f,18.190342f,18.204407f,18.198729f,18.206264f,18.207596f,18.211405f,18.229506f,18.267557f,18.32448f,18.36351f,18.355759f,18.337519f,18.33782f,18.35362f,18.377813f,18.406239f,18.432762f,18.459316f,18.492094f,18.52545f,18.56046f,18.59104f,18.619778f,18.647003f,18.674604f,18.70818f,18.744366f,18.779024f,18.80734f,18.834688f,18.864658f,18.89768f,18.929539f,18.958487f,18.983585f,19.011946f,19.043251f,19.0766f,19.105564f,19.129663f,19.152742f,19.177027f,19.205164f,19.232779f,19.25634f,19.27604f,19.295527f,19.317842f,19.343876f,19.369423f,19.387566f,19.40609f,19.425734f,19.449663f,19.47504f,19.495432f,19.509634f,19.52276f,19.541294f,19.561731f,19.584312f,19.602938f,19.615597f,19.629076f,19.64483f,19.662878f,19.679394f,19.691856f,19.702734f,19.717867f,19.73794f,19.757864f,19.771626f,19.780369f,19.785385f,19.79746f,19.815414f,19.831202f,19.84526f,19.854084f,19.863966f,19.877796f,19.890778f,19.900072f,19.905523f,19.908728f,19.918509f,19.931786f,19.944447f,19.954498f,19.95902f,19.965727f,19.975182f,19.984035f,19.99215f,19.996635f,19.996178f,20.002188f,20.016056f,20.02914f,20.03605f,20.038166f,20.03983f,20.044342f,20.050554f,20.056227f,20.058502f,20.060558f,20.062975f,20.069733f,20.078917f,20.082855f,20.081972f,20.081861f,20.084661f,20.08997f,20.094902f,20.095646f,20.096945f,20.10185f,20.108023f,20.115797f,20.118351f,20.116581f,20.116783f,20.118963f,20.123468f,20.128235f,20.130503f,20.132069f,20.136698f,20.14392f,20.149149f,20.148405f,20.147505f,20.147028f,20.149769f,20.155025f,20.15754f,20.160673f,20.164759f,20.170872f,20.17714f,20.183485f,20.181847f,20.182291f,20.182648f,20.186861f,20.193018f,20.199669f,20.20558f,20.214275f,20.22522f,20.234818f,20.239689f,20.238716f,20.238245f,20.240044f,20.247158f,20.257515f,20.272408f,20.28466f,20.292976f,20.306675f,20.31542f,20.320496f,20.320467f,20.319506f,20.325235f,20.33941f,20.359768f,20.375486f,20.389715f,20.39836f,20.407507f,20.41925f,20.422308f,20.42265f,20.429295f,20.4445f,20.464052f,20.485497f,20.502817f,20.516401f,20.527733f,20.537966f,20.545927f,20.5575f,20.559685f,20.569471f,20.592403f,20.619978f,20.646791f,20.666014f,20.677387f,20.687387f,20.694572f};
            POut1dBTable = new float[]{7.2363224f,7.8813643f,7.9760294f,7.992601f,7.989591f,7.9712205f,7.9562206f,7.9693065f,7.9490485f,7.924624f,7.9184504f,7.9163566f,7.938431f,7.95713f,7.92193f,7.8894286f,7.867109f,7.864192f,7.8433137f,7.8450303f,7.8467827f,7.8273993f,7.813248f,7.8177543f,7.824976f,7.832153f,7.833599f,7.835569f,7.810877f,7.781246f,7.7711573f,7.782805f,7.7672787f,7.7613835f,7.7548976f,7.7450986f,7.7374253f,7.7570505f,7.736362f,7.7230067f,7.7328734f,7.7357593f,7.729813f,7.7326727f,7.7296944f,7.713866f,7.7239366f,7.7251987f,7.721039f,7.7138996f,7.7236953f,7.7244267f,7.717598f,7.7406325f,7.722937f,7.724049f,7.727239f,7.743966f,7.7379193f,7.7470927f,7.760482f,7.7618136f,7.7632723f,7.7705884f,7.7948084f,7.785016f,7.8016806f,7.7938213f,7.8115f,7.825681f,7.8390093f,7.8363094f,7.8465924f,7.8681555f,7.873075f,7.882432f,7.8762846f,7.9000735f,7.917624f,7.912804f,7.92407f,7.937711f,7.9536176f,7.9604573f,7.9552627f,7.9613304f,7.978149f,7.98079f,7.9887686f,7.9893546f,8.00227f,8.011135f,8.014376f,8.039329f,8.035037f,8.040173f,8.033916f,8.056725f,8.056329f,8.058465f,8.030359f,8.051114f,8.06276f,8.044639f,8.034204f,8.036267f,8.013242f,8.017134f,8.004842f,7.9907427f,7.993433f,7.964422f,7.929272f,7.954539f,7.9475536f,7.9025064f,7.8892274f,7.8679347f,7.8394485f,7.8358955f,7.803853f,7.7693043f,7.760749f,7.677027f,7.6742144f,7.6645317f,7.585359f,7.5803075f,7.5343814f,7.500127f,7.473937f,7.406558f,7.3650246f,7.38731f,7.3628035f,7.279709f,7.3218822f,7.2637725f,7.2240176f,7.2226133f,7.196545f,7.1113267f,7.1799564f,7.1539154f,7.085146f,7.094339f,7.096631f,7.0951962f,7.0341215f,7.0050793f,6.9588203f,6.960334f,6.9249687f,6.9275064f,6.9042807f,6.8498793f,6.865797f,6.8788013f,6.8305116f,6.8233714f,6.7901025f,6.758127f,6.788918f,6.8269444f,6.728544f,6.7479887f,6.7379966f,6.7240567f,6.724449f,6.71149f,6.66773f,6.660525f,6.677467f,6.6487074f,6.652478f,6.6271343f,6.6232247f,6.568906f,6.6022363f,6.5851035f,6.5310993f,6.5421834f,6.503071f,6.499098f,6.5079365f,6.478756f,6.4423175f,6.455849f,6.428988f,6.4014783f,6.403116f,6.338137f,6.372433f,6.3285728f,6.3304768f,6.2742896f,6.2939515f,6.279851f,6.234264f,6.2020464f,6.2026305f};
            // Runs after all three tables are assigned, because it reads the frequency, gain and
            // POut1dB tables to build PInMax and NF.
            InitPInMaxAndNFTables();
        }
    }

    /// <summary>
    /// U7227C: frequency, gain and NF points come from its raw data set. No compression table is
    /// published with the raw data, so POut1dB (and with it PInMax) is unknown (NaN).
    /// </summary>
    public class U7227C : UsbPreampDataBase
    {
        public U7227C() : base()
        {
            // The raw data must be assigned before InitFromRawData, which reads it for every
            // table.
            _usbPreampRawData = new U7227CRawData();
            InitFromRawData();
        }
    }

    /// <summary>
    /// U7227F: built from its raw data set the same way as U7227C.
    /// </summary>
    public class U7227F : UsbPreampDataBase
    {
        public U7227F() : base()
        {
            // As in U7227C, the raw data set must be in place before InitFromRawData reads it.
            _usbPreampRawData = new U7227FRawData();
            InitFromRawData();
        }
    }
}
