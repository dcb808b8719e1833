/*
 * Builds the bandwidth-related parameters of the spectral flatness measurement and binds some of
 * them to SCPI commands. The parameters are information bandwidth, IF filter type, internal preamp
 * state and band, and IF gain auto and state. The constructor stores the data dictionary first,
 * then InitializeComponent creates and sets the parameters, then ConfigureComponent registers
 * commands on them. That order matters because each step reads what the previous one set. The IF
 * gain parameters get no SCPI command in this class.
 */
using System.Collections;
using System.ComponentModel;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;
using BriroDor.Application;
using BriroDor.Physics;
using ApplicationResourceHelper = BriroDor.Application.ApplicationResourceHelper;
using CommonResources = BriroDor.Application.ResourceCatalog.files.Common.CommonResources;
using resbundle = BriroDor.Application.ResourceCatalog.SoftpanelResources;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Utils;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using Agilent.Vsa.Steps;
using BriroDor.Vsa;
using BriroDor.Vsa.HardwareExtensions.Interfaces;


namespace BriroDor.Measurements.SpectralFlatness
{
    [DesignerCategory("")]
    public class SpectralFlatBandWidthParamStateFactory : StateFactoryBase
    {
        private IDataDictionary m_data;
        #region InfoBW
        private IFrequencyParameter m_infoBW;
        private IEnumParameter m_IFFilterType;

        #endregion
        #region IfEnvPreamp
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;
        #endregion
        #region IFGain

        private IBooleanParameter m_ifGainAuto;
        private IBooleanParameter m_ifGainState;

        #endregion
        public SpectralFlatBandWidthParamStateFactory(IDataDictionary data)
            : base("SpectralFlatBandWidthParamStateFactory")
        {
            // Must be assigned before InitializeComponent, which reads the "PlatformDatabase"
            // hashtable from it.
            this.m_data = data;
            InitializeComponent();
            ConfigureComponent(data);

        }
        /// <summary>
        /// When arbitrary sample rate is off, information bandwidth steps, RPG turns and typed
        /// entries all snap to the flat-top table extended by InfoBwUtils. When it is on, stepping
        /// uses the SixPPD and Rpg24PPD sequences and typed entries are not quantized.
        /// </summary>
        private void InitializeComponent()
        {
            #region InfoBW
            Hashtable hashVrl = m_data.SafeGet<Hashtable>("PlatformDatabase");
            double[] flatTopStep = InfoBwUtils.ExtendSequenceForBBIQ((double[])hashVrl["RbwFlattopTable"], hashVrl, CommonPPDSequence.sixPPD);
            ExplicitSequenceProvider sequenceProvider = new ExplicitSequenceProvider(new ExplicitSequence(flatTopStep));

            this.m_infoBW = new FrequencyParameter();
            this.m_infoBW.Key = NameStrings.InfoBw;
            this.m_infoBW.DisplayName = "InfoBandwidth";
            this.m_infoBW.MaxValue = InfoBwUtils.GetMaxInfoBW(hashVrl, true, false);
            this.m_infoBW.MinValue = 1000;

            this.m_infoBW.DefaultValue = 25000000;
            this.m_infoBW.Value = (double)m_infoBW.DefaultValue;
            this.m_infoBW.FormatString = "{0:A5}Hz";
            this.m_infoBW.DisplayName = "Information BW";
            this.m_infoBW.FormattedValue = "1.0000 kHz";
            this.m_infoBW.RpgTicksPerRevolution = 24;
            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(m_data))
            {
                this.m_infoBW.StepProvider = sequenceProvider;
                this.m_infoBW.RpgProvider = sequenceProvider;
                this.m_infoBW.EntryQuantizer = sequenceProvider;
            }
            else
            {
                this.m_infoBW.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                this.m_infoBW.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                this.m_infoBW.EntryQuantizer = null;
            }

            m_IFFilterType = new EnumParameter<RBWType>(false, null);
            m_IFFilterType.Key = NameStrings.FilterType;
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.FLATtop, resbundle.Flattop, "FLATtop", 0, true, true));
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.GAUSsian, resbundle.Gaussian, "GAUSsian", 1, true, true));
            m_IFFilterType.DefaultValue = RBWType.FLATtop;
            m_IFFilterType.Value = m_IFFilterType.DefaultValue;
            m_IFFilterType.SaveRecallType = (int)SaveRecallTypeEnum.DevicesReview;
            #endregion

            #region IfEnvPreamp
            m_internalPreamp = new BooleanParameter();
            m_internalPreamp.Key = "Internal Preamp";
            m_internalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.InternalPreampDisabled);
            m_internalPreamp.DefaultValue = false;
            m_internalPreamp.Value = m_internalPreamp.DefaultValue;
            m_internalPreamp.SaveRecallType = (int)SaveRecallTypeEnum.DevicesReview;


            this.m_internalPreampBand = new EnumParameter<PreampBand>();
            this.m_internalPreampBand.Key = "Internal Preamp Band";
            this.m_internalPreampBand.DefaultValue = PreampBand.LOW_BAND;
            this.m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            this.m_internalPreampBand.SaveRecallType = (int)SaveRecallTypeEnum.DevicesReview;
            #endregion

            #region IFGain
            m_ifGainAuto = new BooleanParameter();
            m_ifGainAuto.Key = "IFGainAuto";
            m_ifGainAuto.DefaultValue = false;
            m_ifGainAuto.DisplayName = "IF Gain Auto";
            m_ifGainAuto.Value = true;
            m_ifGainAuto.SaveRecallType = (int)SaveRecallTypeEnum.DevicesReview;

            this.m_ifGainState = new BooleanParameter();
            this.m_ifGainState.Key = "IFGain";
            this.m_ifGainState.DefaultValue = false;
            this.m_ifGainState.DisplayName = "IF Gain State";
            this.m_ifGainState.Value = false;
            this.m_ifGainState.SaveRecallType = (int)SaveRecallTypeEnum.DevicesReview;
            #endregion
        }


        private void ConfigureComponent(IDataDictionary data)
        {
            #region InfoBW
            // The alias lets the IFBW form of the command reach the same information bandwidth
            // parameter.
            this.SetScpiCommand(this.m_infoBW,
            				":[SENSe]:FLATness:BANDwidth[:RESolution]");
            this.SetScpiCommandAlias(this.m_infoBW,
                                    ":[SENSe]:FLATness:IFBW");

            this.SetScpiCommand(this.m_IFFilterType,
            				":[SENSe]:FLATness:BANDwidth:TYPE");
            #endregion
            #region IfEnvPreamp
            // Without an internal preamp, the preamp parameters still exist but get no SCPI
            // command.
            if (IoUtils.InternalPreampAvailable)
            {
                this.SetScpiCommand(this.m_internalPreamp,
                            ScpiStrings.SensPowRfGainStat);
                this.SetScpiCommand(this.m_internalPreampBand,
                            ScpiStrings.SensPowRfGainBand);
            }
            #endregion

        }

    }
}
