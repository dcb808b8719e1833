using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.PlatformDatabase;
using BriroDor.MacUtilities;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.Vsa.Assets;

namespace BriroDor.Measurements.NoiseFigure
{
    // This class holds all the parameters used for uncertainty calculations
    // These parameters are known as DUT settings and they are organized by
    // 1. DUT parameters- 
    //    Exposes all parameter data related to user entered settings for DUT as
    //    well as data from calibration results
    public class NFUncertCalcDutParamGroup : IUncertCalcDutParameterGroup
    {
        private INoiseFigureResults m_Results;
        private IDoubleParameter m_NF;
        private IDoubleParameter m_Gain;
        private IDoubleParameter m_InputMatch;
        private IDoubleParameter m_OutputMatch;
        private IEnumParameter m_InputMatchSpecStyle;
        private IEnumParameter m_OutputMatchSpecStyle;
        private IEnumParameter m_OutputMatchDist;
        private IEnumParameter m_InputMatchDist;
        private IBooleanParameter m_AutomateSettings;
        private IEnumParameter m_CalStatus;
        private IDataDictionary m_Data;

        #region IUncertCalcDutParameterGroup Members

        public IDoubleParameter NF
        {
            get { return m_NF; }
        }
        public IDoubleParameter Gain
        {
            get { return m_Gain; }
        }
        public IDoubleParameter InputMatch
        {
            get { return m_InputMatch; }
        }
        public IDoubleParameter OutputMatch
        {
            get { return m_OutputMatch; }
        }
        public IEnumParameter InputMatchSpecStyle
        {
            get { return m_InputMatchSpecStyle; }
        }
        public IEnumParameter OutputMatchSpecStyle
        {
            get { return m_OutputMatchSpecStyle; }
        }
        public IEnumParameter OutputMatchDist
        {
            get { return m_OutputMatchDist; }
        }

        public IEnumParameter InputMatchDist
        {
            get { return m_InputMatchDist; }
        }
        #endregion

        // Constructor
        public NFUncertCalcDutParamGroup(IDataDictionary dic, INoiseFigureResults results)
        {
            m_Data = dic;
            m_Results = results;
            m_CalStatus = dic.SafeGet<IEnumParameter>(NameStrings.CalibrationStatus);
            m_NF = dic.SafeGet<IDoubleParameter>(NameStrings.DUTNoiseFigure);
            m_Gain = dic.SafeGet<IDoubleParameter>(NameStrings.DUTGain);
            m_InputMatch = dic.SafeGet<IDoubleParameter>(NameStrings.DUTInputMatch);
            m_OutputMatch = dic.SafeGet<IDoubleParameter>(NameStrings.DUTOutputMatch);
            m_InputMatchSpecStyle = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcDutInputMatchSpecStyle);
            m_OutputMatchSpecStyle = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcDutOutputMatchSpecStyle);
            m_OutputMatchDist = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcDutOutputMatchDist);
            m_InputMatchDist = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcDutInputMatchDist);
            m_AutomateSettings = dic.SafeGet<IBooleanParameter>(NameStrings.UncertaintyCalcAutomateSettings);
            m_AutomateSettings.ValueChanged += new EventHandler(AutomateSettingsValueChanged);
        }

        /// <summary>
        /// With automatic settings on, NF and Gain are filled by Update, so the user may not edit
        /// them; with it off, they become editable again.
        /// </summary>
        void AutomateSettingsValueChanged(object sender, EventArgs e)
        {
            if (m_AutomateSettings.Value)
            {
                NF.Enabled = false;
                Gain.Enabled = false;
            }
            else
            {
                NF.Enabled = true;
                Gain.Enabled = true;
            }
        }

        // Read Dut Values for current freq and update
        // For NF and gain values, return from results
        //   for freq equal or less than
        // For interpolated uncorrected NF and gain return NaN
        public void Update(double freq)
        {
            // if marker is dirty, set to NaN
            IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            // A dirty marker means the results no longer match the current state, so NF and Gain
            // are set to NaN and the rest of the lookup is skipped.
            if (dirtyMarker.Value)
            {
                // Each write is bracketed by Enabled true and back to false, so the parameter is
                // left read-only for the user while the code can still set it. The same pattern
                // repeats for every NF and Gain write below.
                this.NF.Enabled = true;    // set Enabled to true here to disable the SCPI command so that local call has effect; we don't want this read back to instrument
                this.NF.Value = Double.NaN;
                this.NF.Enabled = false;   // Enable back to false

                this.Gain.Enabled = true;
                this.Gain.Value = Double.NaN;
                this.Gain.Enabled = false;
                return;
            }

            bool corrected = IsCorrected();

            // The NF array follows the calibration state. Gain always comes from the corrected
            // array because uncorrected gain has no meaning; the cases below replace it with NaN
            // when the trace is uncorrected.
            Keysight.Ccl.Api.UI.ListValue nfArray = corrected ? m_Results.GetCorrectedNFIGArray() : m_Results.GetUncorrectedNFIGArray();
            Keysight.Ccl.Api.UI.ListValue gainArray = m_Results.GetCorrectedGAINArray();

            // Single Freq Case:
            if (nfArray.Length == 1)
            {
                // special case for one freq
                this.NF.Enabled = true;    // set Enabled to true here to disable the SCPI command so that local call has effect; we don't want this read back to instrument
                this.NF.Value = (double)nfArray[0];
                this.NF.Enabled = false;    // Enable back to false so scpi can read properly
                this.Gain.Enabled = true;    // set Enabled to true here to disable the SCPI command so that local call has effect; we don't want this read back to instrument
                this.Gain.Value = corrected ? (double)gainArray[0] : Double.NaN;
                this.Gain.Enabled = false;   // Enable back to false so scpi can read properly
                return;
            }

            // Get List Freq
            IListParameter FreqList = NoiseFigureFunctions.GetCurrentFrequencyList(m_Data);
            // nfArray and gainArray are indexed with this list's positions. The lookup depends on
            // the arrays and the list having the same length and order, with frequencies
            // ascending.
            double[] freqArray = (double[])((ListValue)FreqList.Value).ToArray();
            int n = freqArray.Length;

            // Current freq index is at or greater than input freq
            int i = 0; // index to freq array
            int j = 1; // index to freq array
            // Walks j forward while freqArray[j] <= freq, so it stops at the first point above
            // freq, or at n when none is above. Example: list {1,2,3} GHz with freq 2.5 gives j=2
            // and i=1; freq 5 gives j=3=n.
            for (int k = j; k < n; k++)
            {
                if (freqArray[k] > freq)
                    break;
                j++;
            }

            // i is the last point at or below freq, but it is 0 when freq is below the first
            // point. Cases that follow must test i and j together, because i alone does not say
            // which side of the list freq is on.
            i = j - 1;

            // Init below to NaN as default
            double correctedNF = Double.NaN;
            double correctedGain = Double.NaN;

            // special case 1 : requested freq is lower than first freq in cal freq list
            if (j <= 1 && freq < freqArray[i])
            {
                correctedNF = (double)nfArray[0];
                correctedGain = corrected ? (double)gainArray[0] : Double.NaN; 
            }

            // exact freq match, copy it
            else if (freqArray[i] == freq)
            {
                correctedNF = (double)nfArray[i];
                correctedGain = corrected ? (double)gainArray[i] : Double.NaN; 
            }
            // special case 3: freq is higher than last element (array index out of range); return last element
            else if (j >= n)
            {
                correctedNF = (double)nfArray[n-1];
                correctedGain = corrected ? (double)gainArray[n-1] : Double.NaN; 
            }
            else
            {
                // interp
                // j will be greater than i
                if (i != j)
                {
                    double Y1 = (double)nfArray[i];
                    double Y2 = (double)nfArray[j];
                    // interp corrected case; 
                    correctedNF = NoiseFigureFunctions.Interpolate(freqArray[i], Y1, freqArray[j], Y2, freq);

                    Y1 = (double)gainArray[i];
                    Y2 = (double)gainArray[j];
                    // interp gain corrected case; return NaN if it's not a corrected trace
                    correctedGain = corrected ? NoiseFigureFunctions.Interpolate(freqArray[i], Y1, freqArray[j], Y2, freq) : Double.NaN;              
                }
                
            }

            this.NF.Enabled = true; // so the scpi call will take effect & will be read back by remote app
            this.NF.Value = correctedNF;
            this.NF.Enabled = false;
            this.Gain.Enabled = true;    // so the scpi call will take effect & will be read back by remote app
            this.Gain.Value = correctedGain;
            this.Gain.Enabled = false;
        }

        /// <summary>
        /// Returns true if the calibration status is anything other than uncalibrated
        /// </summary>
        /// <returns></returns>
        private bool IsCorrected()
        {
            // Every calibration state other than Uncal counts as corrected, including any partial
            // or stale state the enum may hold.
            return (NoiseFigureEnums.CalStatus)m_CalStatus.Value != NoiseFigureEnums.CalStatus.Uncal;
        }


    }

    // 2. Instrument parameters
    //    Exposes all parameters related to user entered settings for Instrument as
    //    well as data from calibration results
    public class NFUncertCalcInstParamGroup : IUncertCalcInstParameterGroup
    {
        private IInstrumentNoiseFigureData m_InstNoiseFigureData;

        private INoiseFigureENR m_Enr;
        private IBooleanParameter m_UseCommonTable;
        private IBooleanParameter m_MeasValid;
        private IBooleanParameter m_IntPreampOnOff;
        private IDoubleParameter m_MechAtten;

        // local copy of the parameter in dictionary
        private bool m_NfeValid = false;
        private IDoubleParameter m_InstNF;
        private IDoubleParameter m_InstNFUncertainty;
        private IDoubleParameter m_InstGainUncertainty;

        private IDoubleParameter m_InstMatch;
        private IDoubleParameter m_InstNfeImprv;
        private IEnumParameter m_InstMatchSpecStyle;
        private IEnumParameter m_InstMatchDist;
        private IEnumParameter m_InstrumentType;
        private IEnumParameter m_ExtPreampType;

        #region IUncertCalcInstParameterGroup Members

        public IDoubleParameter InstNF
        {
            get { return m_InstNF; }
        }
        public IDoubleParameter InstNFUncertainty
        {
            get { return m_InstNFUncertainty; }
        }
        public IDoubleParameter InstGainUncertainty
        {
            get { return m_InstGainUncertainty; }
        }
        public IDoubleParameter InstMatch
        {
            get { return m_InstMatch; }
        }
        public IDoubleParameter InstNfeImprv
        {
            get { return m_InstNfeImprv; }
        }
        public IEnumParameter InstMatchSpecStyle
        {
            get { return m_InstMatchSpecStyle; }
        }
        public IEnumParameter InstMatchDist
        {
            get { return m_InstMatchDist; }
        }

        public IEnumParameter InstrumentType
        {
            get { return m_InstrumentType; }
        }

        #endregion

        public NFUncertCalcInstParamGroup(IDataDictionary dic, IInstrumentNoiseFigureData instNoiseFigureData, INoiseFigureENR enr)
        {
            m_InstNF = dic.SafeGet<IDoubleParameter>(NameStrings.InstrNoiseFigure);
            m_InstNFUncertainty = dic.SafeGet<IDoubleParameter>(NameStrings.InstrNoiseFigureUncertainty);
            m_InstGainUncertainty = dic.SafeGet<IDoubleParameter>(NameStrings.InstrGainUncertainty);
            m_InstMatch = dic.SafeGet<IDoubleParameter>(NameStrings.InstrInputMatch);
            m_InstNfeImprv = dic.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcInstrNfeImprovement);
            m_InstMatchSpecStyle = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcInstMatchSpecSytle);
            m_InstMatchDist = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcInstMatchDist);
            m_InstrumentType = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcInstrument);
            m_ExtPreampType = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcExtPreamp);
            m_UseCommonTable = dic.SafeGet<IBooleanParameter>(NameStrings.UseCommonENRTable);
            m_MeasValid = dic.SafeGet<IBooleanParameter>(NameStrings.MeasValid);
            m_IntPreampOnOff = dic.SafeGet<IBooleanParameter>("Internal Preamp");

            m_InstNoiseFigureData = instNoiseFigureData;
            m_Enr = enr;

            // This is a plain bool copied once at construction, unlike the other entries, which
            // are live parameter objects.
            m_NfeValid = (bool)dic[NameStrings.NFEValid];
            m_MechAtten = dic.SafeGet<IDoubleParameter>("Mechanical Atten");

            // Enable state depends on both the instrument type and the external preamp, so a
            // change to either one re-evaluates it.
            m_InstrumentType.ValueChanged += new EventHandler(InstrumentTypeValueChanged);
            m_ExtPreampType.ValueChanged += new EventHandler(ExtPreampTypeValueChanged);
        }


        /// <summary>
        /// NFE Improvement and instrument and preamp match paramters change values (& possibly enable state) whenever preamp changes
        /// </summary>
        private void ExtPreampTypeValueChanged(object sender, EventArgs e)
        {
            UpdateNfeAndMatchEnabled();

        }

        /// <summary>
        /// Manual config are always enabled; Date Entry config are only enabled if necessary
        /// </summary>
        private void InstrumentTypeValueChanged(object sender, EventArgs e)
        {
            // In Manual mode the user supplies NF and its uncertainties. Any other mode locks
            // them, because Update fills them in.
            bool manual = (NoiseFigureEnums.UncertaintyCalcInstrument)m_InstrumentType.Value == NoiseFigureEnums.UncertaintyCalcInstrument.Manual;
            m_InstNF.Enabled = manual;
            m_InstNFUncertainty.Enabled = manual;
            m_InstGainUncertainty.Enabled = manual;

            UpdateNfeAndMatchEnabled();
        }

        private void UpdateNfeAndMatchEnabled()
        {
            EnableInstNfeImprv();
            EnableInstMatch();
        }

        private void EnableParameters()
        {
            m_InstNF.Enabled = true;
            m_InstNFUncertainty.Enabled = true;
            m_InstGainUncertainty.Enabled = true;
            m_InstMatch.Enabled = true;
            m_InstNfeImprv.Enabled = true;
            m_InstMatchSpecStyle.Enabled = true;
            m_InstMatchDist.Enabled = true;
        }

        private void EnableInstMatch()
        {
            // The match is user-editable only with no external preamp and a non-Auto instrument.
            // In every other case it is supplied by data.
            bool enabled = (NoiseFigureEnums.UncertaintyCalcExtPreamp)m_ExtPreampType.Value == NoiseFigureEnums.UncertaintyCalcExtPreamp.None
                        && (NoiseFigureEnums.UncertaintyCalcInstrument)m_InstrumentType.Value != NoiseFigureEnums.UncertaintyCalcInstrument.Auto;

            m_InstMatch.Enabled = enabled;

            // When the match is locked, its distribution is forced to Rayleigh and its spec style
            // to 95%. Each enum is briefly enabled so the write is accepted, then both end up with
            // the same enable state as the match.
            if (!enabled && (NoiseFigureEnums.UncertCalcDistribution)m_InstMatchDist.Value != NoiseFigureEnums.UncertCalcDistribution.Rayleigh)
            {
                m_InstMatchDist.Enabled = true;
                m_InstMatchDist.Value = NoiseFigureEnums.UncertCalcDistribution.Rayleigh;
            }

            if (!enabled && (NoiseFigureEnums.UncertCalcSpecStyle)m_InstMatchSpecStyle.Value != NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent)
            {
                m_InstMatchSpecStyle.Enabled = true;
                m_InstMatchSpecStyle.Value = NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent;
            }

            m_InstMatchDist.Enabled = enabled;
            m_InstMatchSpecStyle.Enabled = enabled;

        }

        // don't allow user to change improvement value if there's an ext preamp
        //   or if the instrument's manual config doesn't support it
        private void EnableInstNfeImprv()
        {
            bool noExtPreamp = (NoiseFigureEnums.UncertaintyCalcExtPreamp)m_ExtPreampType.Value == NoiseFigureEnums.UncertaintyCalcExtPreamp.None;
            // The improvement is user-editable only in Manual mode, with no external preamp, and
            // when the device reports NFE as valid.
            if (noExtPreamp && m_NfeValid && (NoiseFigureEnums.UncertaintyCalcInstrument)m_InstrumentType.Value == NoiseFigureEnums.UncertaintyCalcInstrument.Manual)
            {
                this.m_InstNfeImprv.Enabled = true;
            }
            else
            {
                m_InstNfeImprv.Enabled = false;
            }
        }

        private void DisableParameters()
        {
            m_InstNF.Enabled = false;
            m_InstNFUncertainty.Enabled = false;
            m_InstGainUncertainty.Enabled = false;
            m_InstMatch.Enabled = false;
            m_InstNfeImprv.Enabled = false;
            m_InstMatchSpecStyle.Enabled = false;
            m_InstMatchDist.Enabled = false;
        }

        #region IUncertCalcInstrumentParameterGroup Members
        public void Update(double nsMeasFreq, double nsCalFreq, double instFreq)
        {

            // enable/disable parameters first
            EnableParameters();
            // now update the data
            double enrUnc, measENRunc, gainUnc;
            
            // Determine InstNoiseFigure value
            if (!IoUtils.RFInputPowerRangingAvailable)
            {
                // Old design, NF value is dependent on the final state of the atten
                // Subtract out the selected Mechanical Attenuator setting (with ranging, setting of the atten is already known)
                // Note MechAtten is negative for some instruments that attenuate the level going into the input mixer
                double mechAttenSetting = m_MechAtten.Value;      // Element does not exist when all atten are internal
                // Without ranging, the NF reported depends on the attenuator state, so the
                // mechanical attenuation in dB is added to the table NF. Example: a table NF of 12
                // dB with 10 dB attenuation gives 22 dB. The attenuation value may be negative.
                InstNF.Value = m_InstNoiseFigureData.GetInstNF(instFreq, m_IntPreampOnOff.Value) + mechAttenSetting;
            }
            else
            {
                // For instruments with ranging, atten is always zero at safety so we always show the Zero-Atten NF in this dialog
                InstNF.Value = m_InstNoiseFigureData.GetInstNF(instFreq, true);
            }

            // The ENR is looked up at both the calibration and measurement frequencies because
            // they can differ. The larger of the two resulting NF uncertainties is kept, so the
            // estimate stays conservative.
            enrUnc = m_Enr.GetENR(m_UseCommonTable.Value, nsCalFreq, m_MeasValid.Value);   // for cal ENR
            measENRunc = m_Enr.GetENR(m_UseCommonTable.Value, nsMeasFreq, m_MeasValid.Value); // for meas ENR
            // uses the larger uncertainty between the two values
            double instNFUnc1 = m_InstNoiseFigureData.GetInstNFUncertainty(enrUnc);
            double instNFUnc2 = m_InstNoiseFigureData.GetInstNFUncertainty(measENRunc);
            InstNFUncertainty.Value = instNFUnc1 > instNFUnc2 ? instNFUnc1 : instNFUnc2;

            gainUnc = m_InstNoiseFigureData.GetInstGainUncertainty(instFreq);
            InstGainUncertainty.Value = gainUnc;

            InstMatch.Value = m_InstNoiseFigureData.GetInstMatch(instFreq);
            if (m_NfeValid)
            {
                // Only devices whose data dictionary flags NFE as valid get an improvement figure.
                // The flag is read once in the constructor and is not refreshed afterwards.
                InstNfeImprv.Value = m_InstNoiseFigureData.GetInstNfeImprovement(instFreq);
            }
            else
            {
                InstNfeImprv.Value = Double.NaN;
            }
            // preselected front end check
            if (!IsImageFree(instFreq))
            {
                InstNF.Value = Double.NaN;
                InstMatch.Value = Double.NaN;
                InstGainUncertainty.Value = Double.NaN;
                InstNFUncertainty.Value = Double.NaN;
                InstNfeImprv.Value = Double.NaN;
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                                 MessageResource.MsgNFNoPreselection);

            }

            // At the end, disable all parameters before returning
            DisableParameters();
        }

        /// <summary>
        /// Test frequency against image response frequencies and return True if there is no conflict
        /// This is to accomodate Preselected front-ends
        /// </summary>
        /// <param name="freq"> Test freqency in Hz </param>
        /// <returns>bool</returns>
        private bool IsImageFree(double freq)
        {
            // Null or empty ranges mean the instrument has no image-response limits, so every
            // frequency is accepted.
            if (m_InstNoiseFigureData.ImageResponseFreqRanges == null ||
                m_InstNoiseFigureData.ImageResponseFreqRanges.Length == 0)
            {
                return true;
            }

            foreach (FreqRange fr in m_InstNoiseFigureData.ImageResponseFreqRanges)
            {
                // Range ends are inclusive, so a frequency equal to Start or Stop counts as
                // conflicting.
                if (freq >= fr.Start && freq <= fr.Stop)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion


    }

    // Top lelve Un Cert Parameter group (this contains the IUncertCalcParameterGroup)
    // NF uncertainty related parameters are organized into groups
    // 1. DUT Parameters
    // 2. Noise Source Parameters
    // 3. Instrument Parameters
    // 4. External preamp Parameters
    public class NFUncertCalcParameters : IUncertCalcParameters
    {
        #region Private variables
        IUncertCalcDutParameterGroup m_DUT;
        IUncertCalcNSParameterGroup m_NoiseSource;
        IUncertCalcInstParameterGroup m_Instrument;
        IUncertCalcExtPreampParameterGroup m_ExtPreamp;
        IDataDictionary m_Data;
        IBooleanParameter m_AutomateSettings;
        IFrequencyParameter m_NSFreq;
        IFrequencyParameter m_InstFreq;
        IEnumParameter m_NoiseSourceType;
        IEnumParameter m_InstrumentType;
        IEnumParameter m_ExtPreampType;
        double m_CurrentFreq;
        #endregion

        public event EventHandler ParameterChanged;

        #region Constructor


        public NFUncertCalcParameters(IDataDictionary dataDictionary,
            IUncertCalcDutParameterGroup dutParams, IUncertCalcNSParameterGroup nsParams,
            IUncertCalcInstParameterGroup instParams, IUncertCalcExtPreampParameterGroup extPreamp)
        {

            m_DUT = dutParams;
            m_NoiseSource = nsParams;
            m_Instrument = instParams;
            m_ExtPreamp = extPreamp;

            m_Data = dataDictionary;
            m_AutomateSettings = m_Data.SafeGet<IBooleanParameter>(NameStrings.UncertaintyCalcAutomateSettings);

            m_NSFreq = m_Data.SafeGet<IFrequencyParameter>(NameStrings.UncertaintyCalcNoiseSourceFreq);
            m_InstFreq = m_Data.SafeGet<IFrequencyParameter>(NameStrings.UncertaintyCalcInstrumentFreq);
            m_NoiseSourceType = m_Data.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcNoiseSource);
            m_InstrumentType = m_Data.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcInstrument);
            m_ExtPreampType = m_Data.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcExtPreamp);

            ConnectEvents();
        }

        /// <summary>
        /// Here we listen to changes to the various parameters within the parameter groups. If any of the parameters are
        /// updated anywhere (even if doesn't touch GUI), somewhere in the measurement code there will be a change to the dictionary,
        /// and what this method does is pass on the event and notify interested party.
        /// </summary>
        void ConnectEvents()
        {
            // non-automatic setting or unknown cal values
            m_NSFreq.ValueChanged += NSFreqValueChanged;
            m_InstFreq.ValueChanged += InstFreqValueChanged;
            m_NoiseSourceType.ValueChanged += NoiseSourceTypeValueChanged;
            m_InstrumentType.ValueChanged += InstrumentTypeValueChanged;
            m_ExtPreampType.ValueChanged += ExtPreampTypeValueChanged;
            // These two entries may be absent from the dictionary, for example when all
            // attenuators are internal, so they are subscribed only if found.
            IBooleanParameter intPreampParam = m_Data["Internal Preamp"] as IBooleanParameter;
            if (intPreampParam != null)
            {
                intPreampParam.ValueChanged += IntPreampValueChanged;
            }
            IDoubleParameter mechAttenParam = m_Data["Mechanical Atten"] as IDoubleParameter;
            if (mechAttenParam != null)
            {
                mechAttenParam.ValueChanged += MechAttenValueChanged;
            }

            // A single shared handler forwards any group parameter change as ParameterChanged. A
            // null group is simply not watched.
            EventHandler valueChangedHandler = (sender, args) => OnParameterChanged();

            if (m_NoiseSource != null)
            {
                m_NoiseSource.EnrUncertainty.ValueChanged += valueChangedHandler;
                m_NoiseSource.Match.ValueChanged += valueChangedHandler;
                m_NoiseSource.MatchDist.ValueChanged += valueChangedHandler;
                m_NoiseSource.MatchSpecStyle.ValueChanged += valueChangedHandler;
            }

            if (m_DUT != null)
            {
                m_DUT.NF.ValueChanged += valueChangedHandler;
                m_DUT.Gain.ValueChanged += valueChangedHandler;
                m_DUT.InputMatch.ValueChanged += valueChangedHandler;
                m_DUT.InputMatchDist.ValueChanged += valueChangedHandler;
                m_DUT.InputMatchSpecStyle.ValueChanged += valueChangedHandler;
                m_DUT.OutputMatch.ValueChanged += valueChangedHandler;
                m_DUT.OutputMatchDist.ValueChanged += valueChangedHandler;
                m_DUT.OutputMatchSpecStyle.ValueChanged += valueChangedHandler;
            }

            if (m_Instrument != null)
            {
                m_Instrument.InstNF.ValueChanged += valueChangedHandler;
                m_Instrument.InstNFUncertainty.ValueChanged += valueChangedHandler;
                m_Instrument.InstGainUncertainty.ValueChanged += valueChangedHandler;
                m_Instrument.InstMatch.ValueChanged += valueChangedHandler;
                m_Instrument.InstMatchDist.ValueChanged += valueChangedHandler;
                m_Instrument.InstMatchSpecStyle.ValueChanged += valueChangedHandler;
                m_Instrument.InstNfeImprv.ValueChanged += valueChangedHandler;
            }

            if (m_ExtPreamp != null)
            {
                m_ExtPreamp.NF.ValueChanged += valueChangedHandler;
                m_ExtPreamp.Gain.ValueChanged += valueChangedHandler;
                m_ExtPreamp.InputMatch.ValueChanged += valueChangedHandler;
                m_ExtPreamp.InputMatchDist.ValueChanged += valueChangedHandler;
                m_ExtPreamp.InputMatchSpecStyle.ValueChanged += valueChangedHandler;
                m_ExtPreamp.NfeImprv.ValueChanged += valueChangedHandler;
            }
        }

        void ExtPreampTypeValueChanged(object sender, EventArgs e)
        {
            UpdateExtPreampParams();
        }

        void InstrumentTypeValueChanged(object sender, EventArgs e)
        {
            UpdateInstrumentParams();
        }

        void IntPreampValueChanged(object sender, EventArgs e)
        {
            UpdateInstrumentParams();
        }

        void MechAttenValueChanged(object sender, EventArgs e)
        {
            UpdateInstrumentParams();
        }


        void InstFreqValueChanged(object sender, EventArgs e)
        {
            // A change of instrument frequency can affect every group. The DUT is not refreshed
            // here because it follows the analysis frequency given to Update.
            UpdateNoiseSourceParams();
            UpdateInstrumentParams();
            UpdateExtPreampParams();
        }

        void NSFreqValueChanged(object sender, EventArgs e)
        {
            // The external preamp depends only on the instrument frequency, so it is not refreshed
            // when only the noise source frequency changes.
            UpdateNoiseSourceParams();
            UpdateInstrumentParams();
        }

        void NoiseSourceTypeValueChanged(object sender, EventArgs e)
        {
            UpdateNoiseSourceParams();
        }

        protected virtual void OnParameterChanged()
        {
            if (ParameterChanged != null) ParameterChanged(this, EventArgs.Empty);
        }

        #endregion
        #region IUncertCalcParameters Members
        public IUncertCalcDutParameterGroup DUT
        {
            get { return m_DUT; }
        }

        public IUncertCalcNSParameterGroup NoiseSource
        {
            get { return m_NoiseSource; }
        }

        public IUncertCalcInstParameterGroup Instrument
        {
            get { return m_Instrument; }
        }

        public IUncertCalcExtPreampParameterGroup ExtPreamp
        {
            get { return m_ExtPreamp; }
        }

        // Initialize with minimum parameters required
        // ie: freq to use for Inst params.
        public void Initialize()
        {
            // only update the Instrument Parameters
            m_Instrument.Update(this.m_NSFreq.Value, this.m_NSFreq.Value, this.m_InstFreq.Value);
        }

        // Update all the FULLY DYNAMIC parameter groups w/	the specified freq
        public void Update(double freq)
        {
            // always update DUT params
            m_DUT.Update(freq);
            // m_CurrentFreq must be stored before the group updates, because GetNSCalFreq reads it
            // when automatic settings are on. Until the first Update it is 0.
            m_CurrentFreq = freq;

            // Update the Dynamic Groups
            UpdateNoiseSourceParams();
            UpdateInstrumentParams();
            UpdateExtPreampParams();
        }

        // if instrument configuration is Auto, fill params automatically
        // Else leave the params in taken from last manual setting
        private void UpdateInstrumentParams()
        {
            // only update if configuration is Auto
            if ((NoiseFigureEnums.UncertaintyCalcInstrument)m_InstrumentType.Value != NoiseFigureEnums.UncertaintyCalcInstrument.Auto)
            {
                return;
            }


            double calFreq = GetNSCalFreq();
            m_Instrument.Update(this.m_NSFreq.Value, calFreq, this.m_InstFreq.Value);
        }


        private void UpdateNoiseSourceParams()
        {
            // only update if configuration is not Manual
            if ((NoiseFigureEnums.UncertaintyCalcNoiseSource)m_NoiseSourceType.Value == NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual)
            {
                return;
            }

            // cal freq, it depends on whether we are auto or not.
            double calFreq = GetNSCalFreq();

            m_NoiseSource.Update(this.m_NSFreq.Value, calFreq);
        }


        private double GetNSCalFreq()
        {
            double calFreq = this.m_NSFreq.Value;
            // With automatic settings, the calibration frequency is derived from the current
            // analysis frequency. Otherwise the noise source frequency itself is used for
            // calibration.
            if(m_AutomateSettings.Value)
            {
                calFreq = UncertCalcUtils.GetNSCalFreq(this.m_CurrentFreq, m_Data);
            }
            return calFreq;
        }


      
        private void UpdateExtPreampParams()
        {
            // only update if configuration is Auto
            if ((NoiseFigureEnums.UncertaintyCalcExtPreamp)m_ExtPreampType.Value != NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto)
            {
                return;
            }


            m_ExtPreamp.Update(this.m_InstFreq.Value);
        }

        #endregion
    }
}
