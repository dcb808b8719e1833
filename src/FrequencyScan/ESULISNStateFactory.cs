using Agilent.Physics;
using Common.DR;
namespace BriroDor.Measurements.FrequencyScan {
    using System.Text;

    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;

    using global::Common.DR;

    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.Ccl.Api.UI.UIAdapters;
    using Keysight.Dca.Hooks;
    using Keysight.SA.Data;

    using BriroDor.Application.ResourceCatalog.files.Common;

    using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

    /// <summary>
    /// Defines the <see cref="ESULISNStateFactory" /> implementaion.  A single
    /// instance of this object exists per instance of measurement.  It defines
    /// the implementation of the states and scpi for the measurement.  Is is responsible
    /// for creating all of the objects for the state factory.  This implementation defines
    /// LISN specific scpi interfaces.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ESULISNStateFactory : StateFactoryBase {
        #region Fields
        /// <summary>
        /// Posted for every rejected phase or PE change, both for a disabled option and for a
        /// change attempted while a measurement runs.
        /// </summary>
        private const Keysight.Ccl.Api.ScpiStatusNumber SettingsConflictError = (Keysight.Ccl.Api.ScpiStatusNumber)(-221);

        private IDataDictionary             m_data;               // The SATracker data dictionary
        private DependencyResolver          m_depResolver;        // Dependency resolver instance 

        private IEnumParameter  m_lisnType;                       // LISN type selected user measurement
        private IBooleanParameter           m_fmePhaseN;          // Used to Select Phase N for final measurement
        private IBooleanParameter           m_fmePhaseL1;         // Used to Select Phase L1 for final measurement
        private IBooleanParameter           m_fmePhaseL2;         // Used to Select Phase L2 for final measurement
        private IBooleanParameter           m_fmePhaseL3;         // Used to Select Phase L3 for final measurement
        private IBooleanParameter           m_fmePEGRO;           // Used to Select GRO PE for final measurement
        private IBooleanParameter           m_fmePEFLO;           // Used to Select FLO PE for final measurement
        private IBooleanParameter           m_fmeHighPassFilterMode;    // Used to Select High Pass Filtering For final measurement / Remeasurement

        private IMessageService             m_messageService;     // Message Service
        private ISAResourceManagerFactory factory;
        private ISAResourceManager m_resources;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ESULISNStateFactory class
        /// </summary>
        /// <param name="freqScanMeasurement">The <see cref="FreqScanMeasurement"/> instance owning this object</param>
        /// <param name="data">The share data dictionary</param>
        public ESULISNStateFactory(FreqScanMeasurement freqScanMeasurement, IDataDictionary data) {
            m_depResolver = freqScanMeasurement.DependencyResolver;
            m_data = data;

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            string sInvalidDescription = ApplicationResourceHelper.GetMessage(CommonResources.InvalidEMIMeasurementMode);

            // The LISN type parameter comes from the shared dictionary and is only given its SCPI
            // path here; this class does not create it.
            m_lisnType = data.SafeGet<IEnumParameter>("LISNType");
            SetScpiCommand(m_lisnType, "[:SENSe]:FMEasurement:LISN[:TYPE]");
            ////////////////////////////////////////////////////////
            // Final Phase measurment
            /////////////////////////////////////////////////////////
            m_fmePhaseN = new BooleanParameter();
            // Phase N is the only phase selected by default, so a fresh measurement covers N alone
            // until a phase command changes that.
            m_fmePhaseN.Value = m_fmePhaseN.DefaultValue = true;
            m_fmePhaseN.Key = NameStrings.FinalPhaseN;
            // Every final-measurement option starts disabled; the setters check Enabled and post
            // the invalid-mode message instead of changing a disabled option.
            m_fmePhaseN.DefaultEnableState = false;
            m_fmePhaseN.DisabledErrorMessage = sInvalidDescription;
            m_fmePhaseL1 = new BooleanParameter();
            m_fmePhaseL1.Value = m_fmePhaseL1.DefaultValue = false;
            m_fmePhaseL1.Key = NameStrings.FinalPhaseL1;
            m_fmePhaseL1.DefaultEnableState = false;
            m_fmePhaseL1.DisabledErrorMessage = sInvalidDescription;
            m_fmePhaseL2 = new BooleanParameter();
            m_fmePhaseL2.Value = m_fmePhaseL2.DefaultValue = false;
            m_fmePhaseL2.Key = NameStrings.FinalPhaseL2;
            m_fmePhaseL2.DefaultEnableState = false;
            m_fmePhaseL2.DisabledErrorMessage = sInvalidDescription;
            m_fmePhaseL3 = new BooleanParameter();
            m_fmePhaseL3.Value = m_fmePhaseL3.DefaultValue = false;
            m_fmePhaseL3.Key = NameStrings.FinalPhaseL3;
            m_fmePhaseL3.DefaultEnableState = false;
            m_fmePhaseL3.DisabledErrorMessage = sInvalidDescription;
            ////////////////////////////////////////////////////////
            // Final PE measurment
            /////////////////////////////////////////////////////////
            m_fmePEGRO = new BooleanParameter();
            // Neither protective-earth mode is selected by default, so the PE query replies with
            // an empty string until a PE command sets one.
            m_fmePEGRO.Value = m_fmePEGRO.DefaultValue = false;
            m_fmePEGRO.Key = NameStrings.FinalPEGRO;
            m_fmePEGRO.DefaultEnableState = false;
            m_fmePEGRO.DisabledErrorMessage = sInvalidDescription;
            m_fmePEFLO = new BooleanParameter();
            m_fmePEFLO.Value = m_fmePEFLO.DefaultValue = false;
            m_fmePEFLO.Key = NameStrings.FinalPEFLO;
            m_fmePEFLO.DefaultEnableState = false;
            m_fmePEFLO.DisabledErrorMessage = sInvalidDescription;
            m_fmeHighPassFilterMode = new BooleanParameter();
            m_fmeHighPassFilterMode.Value = m_fmeHighPassFilterMode.DefaultValue = false;
            m_fmeHighPassFilterMode.Key = NameStrings.FinalHighPassFilterMode;
            m_fmeHighPassFilterMode.DefaultEnableState = false;
            m_fmeHighPassFilterMode.DisabledErrorMessage = sInvalidDescription;
            // Only the LISN type and the high-pass filter get SCPI paths directly; phases and PE
            // modes are exposed through the custom nodes built in ConnectScpi.
            SetScpiCommand(m_fmeHighPassFilterMode, "[:SENSe]:FMEasurement:LISN:FILTer:HPAS[:STATe]");
        }
        #endregion Constructors

        #region StateFactoryBase Method
        /// <summary>
        /// This relies on all of the objects declared in this source file.
        /// </summary>
        /// <param name="tree">the SCPI tree to connect to</param>
        public void ConnectScpi(ScpiTree tree) {
            // NOTE: The State Factory supports multiple ScpiTrees, so make sure you are only
            // connecting what you want in this method.

            #region ScpiCommand - set the power line phase for final measurement
            EnumDataElement powerPhaseN = new EnumDataElement(UserPortLine.NONE); ;
            EnumParameter GROPhaseParam = new EnumParameter(powerPhaseN);
            GROPhaseParam.IsOptional = true;

            EnumDataElement powerPhaseL1 = new EnumDataElement(UserPortLine.NONE);
            EnumParameter L1PhaseParam = new EnumParameter(powerPhaseL1);
            L1PhaseParam.IsOptional = true;

            EnumDataElement powerPhaseL2 = new EnumDataElement(UserPortLine.NONE);
            EnumParameter L2PhaseParam = new EnumParameter(powerPhaseL2);
            L2PhaseParam.IsOptional = true;

            EnumDataElement powerPhaseL3 = new EnumDataElement(UserPortLine.NONE);
            EnumParameter L3PhaseParam = new EnumParameter(powerPhaseL3);
            L3PhaseParam.IsOptional = true;

  
            SetFMEPhaseDelegate fMEPhaseDelegate = new SetFMEPhaseDelegate(SetFMEPhase);
            CommandUIAction commandAction = new CommandUIAction(fMEPhaseDelegate, null, powerPhaseN, powerPhaseL1, powerPhaseL2, powerPhaseL3);
            // Parameter order here must match the data elements passed to the action and the
            // setter's argument order.
            ScpiCommand fMEPhaseCommand = new ScpiCommand(new ScpiParameter[] { GROPhaseParam, L1PhaseParam, L2PhaseParam, L3PhaseParam }, commandAction);
            #endregion ScpiCommand

            #region ScpiQuery - query the power line phase
            ArbitraryAsciiResponse phaseArbitraryResponse = new ArbitraryAsciiResponse(new StringDataElement(""));
            UIAction uiActionEMILineImpedanceQuery = new QueryUIAction(new GetFMEPhaseHandler(QueryPhaseDetector), phaseArbitraryResponse.DataElement, null);
            ScpiQuery fMEPhaseQuery = new ScpiQuery(null, uiActionEMILineImpedanceQuery, phaseArbitraryResponse);
            #endregion ScpiQuery

            #region combine scpi elements
            // One node carries both the setter and the query, so the command and its query form
            // share the PHASe path under LISN.
            ScpiNode scpiNodeEMILineStabilization = new ScpiNode("PHASe", fMEPhaseCommand, fMEPhaseQuery);
            #endregion combine scpi elements

            // These lookups assume the tree already contains SENSe, FMEasurement and LISN;
            // ConnectScpi must run after they exist or FindNode/FindChild will not find a parent
            // to attach to.
            ScpiNode sense = tree.FindNode("SENSe");
            ScpiNode fme = sense.FindChild("FMEasurement");
            ScpiNode lisn = fme.FindChild("LISN");
            lisn.AddChild(scpiNodeEMILineStabilization);

            #region ScpiCommand - set the LISN PEARth mode
            // Two optional slots with a NONE default let the PE command take one or two modes.
            EnumDataElement lisnPearth1 = new EnumDataElement(LISNPEarth.NONE); ;
            EnumParameter lisnPE1 = new EnumParameter(lisnPearth1);
            lisnPE1.IsOptional = true;

            EnumDataElement lisnPearth2 = new EnumDataElement(LISNPEarth.NONE); ;
            EnumParameter lisnPE2 = new EnumParameter(lisnPearth2);
            lisnPE2.IsOptional = true;

            SetFMEPEDelegate fMEPEDelegate = new SetFMEPEDelegate(SetFMEPE);
            commandAction = new CommandUIAction(fMEPEDelegate, null, lisnPearth1, lisnPearth2);
            fMEPhaseCommand = new ScpiCommand(new ScpiParameter[] { lisnPE1, lisnPE2 }, commandAction);
            #endregion ScpiCommand

            ScpiTree tree1 = tree;

            #region ScpiQuery - query the LISN PEARth mode
            phaseArbitraryResponse = new ArbitraryAsciiResponse(new StringDataElement(""));
            uiActionEMILineImpedanceQuery = new QueryUIAction(new GetFMEPEHandler(QueryPEDetector), phaseArbitraryResponse.DataElement, null);
            fMEPhaseQuery = new ScpiQuery(null, uiActionEMILineImpedanceQuery, phaseArbitraryResponse);
            #endregion ScpiQuery

            #region combine scpi elements
            // PEARth is attached beside PHASe under the same LISN node.
            ScpiNode scpiNodeEMILISNPEarth = new ScpiNode("PEARth", fMEPhaseCommand, fMEPhaseQuery);
            #endregion combine scpi elements

            ScpiNode sensePE = tree1.FindNode("SENSe");
            ScpiNode fmePE = sensePE.FindChild("FMEasurement");
            ScpiNode lisnPE = fmePE.FindChild("LISN");
            lisnPE.AddChild(scpiNodeEMILISNPEarth);
        }

        #endregion StateFactoryBase Method

        #region Private Metheds
        /// <summary>
        /// This method is the handler for the SCPI query for the phase detector
        /// </summary>
        /// <returns>A string representing the selected phase info</returns>
        private string QueryPhaseDetector() {
            // Builds a comma-separated list in fixed order N, L1, L2, L3, whatever order the
            // command used; for example N and L2 selected gives "N,L2". With no phase selected the
            // reply is an empty string.
            StringBuilder strb = new StringBuilder();
            IBooleanParameter fmePhaseN = m_data[NameStrings.FinalPhaseN] as IBooleanParameter;
            IBooleanParameter fmePhaseL1 = m_data[NameStrings.FinalPhaseL1] as IBooleanParameter;
            IBooleanParameter fmePhaseL2 = m_data[NameStrings.FinalPhaseL2] as IBooleanParameter;
            IBooleanParameter fmePhaseL3 = m_data[NameStrings.FinalPhaseL3] as IBooleanParameter;
            if (fmePhaseN.Value) {
                strb.Append("N");
            }
            if (fmePhaseL1.Value) {
                // A comma is written only when an earlier phase was already appended, so the list
                // never starts with a comma.
                if (fmePhaseN.Value) {
                    strb.Append(",");
                    strb.Append("L1");
                }
                else {
                    strb.Append("L1");
                }
            }
            if (fmePhaseL2.Value) {
                if (fmePhaseN.Value || fmePhaseL1.Value) {
                    strb.Append(",");
                    strb.Append("L2");
                }
                else {
                    strb.Append("L2");
                }
            }
            if (fmePhaseL3.Value) {
                if (fmePhaseN.Value || fmePhaseL1.Value || fmePhaseL2.Value) {
                    strb.Append(",");
                    strb.Append("L3");
                }
                else {
                    strb.Append("L3");
                }
            }
            return strb.ToString();
        }

        /// <summary>
        /// The handler for the arguments for the SetFMEPhase SCPI
        /// </summary>
        /// <param name="inp1">input1 for N line</param>
        /// <param name="inp2">input2 for L1 line</param>
        /// <param name="inp3">input3 for L2 line</param>
        /// <param name="inp4">input4 for L3 line</param>
        private void SetFMEPhase(UserPortLine inp1, UserPortLine inp2, UserPortLine inp3, UserPortLine inp4) {
            IBooleanParameter isRemeasStopped = m_data[NameStrings.IsRemeasStopped] as IBooleanParameter;
            IBooleanParameter isFMStopped = m_data[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter isScanStopped = m_data[NameStrings.IsScanStopped] as IBooleanParameter;
            // Changes are accepted only when scan, remeasurement and final measurement all report
            // stopped; otherwise nothing is set and a settings-conflict error naming the running
            // measurement is posted.
            if (isScanStopped.Value && isRemeasStopped.Value && isFMStopped.Value)  {
                // The four phase flags are cleared only once the change is accepted; deferring
                // resolution makes the four clears settle as one change instead of four.
                m_depResolver.DeferResolve();
                m_fmePhaseN.Value = false;
                m_fmePhaseL1.Value = false;
                m_fmePhaseL2.Value = false;
                m_fmePhaseL3.Value = false;
                m_depResolver.Resolve();
                // Argument order does not matter: each phase is set if any of the four arguments
                // names it, so "L1,N" and "N,L1" give the same result, and a repeated value just
                // sets the same flag twice. The N phase is selected by the GROUND value, not by a
                // value named N.
                if (inp1 == UserPortLine.GROUND || inp2 == UserPortLine.GROUND || inp3 == UserPortLine.GROUND || inp4 == UserPortLine.GROUND)  {
                        // A disabled phase is left false and reports an error, but the other
                        // requested phases are still applied, so one command can both set some
                        // phases and post errors for others.
                        if (m_fmePhaseN.Enabled) { //To check if Not available due to smoothing or limit disable setting.
                            m_fmePhaseN.Value = true;
                        }
                        else {
                            m_messageService.PostErrorMsg(SettingsConflictError, ApplicationResourceHelper.GetMessage(CommonResources.InvalidEMIMeasurementMode));
                        }
                }
                if (inp1 == UserPortLine.L1 || inp2 == UserPortLine.L1 || inp3 == UserPortLine.L1 || inp4 == UserPortLine.L1) {
                        if (m_fmePhaseL1.Enabled) { //To check if Not available due to smoothing or limit disable setting.
                            m_fmePhaseL1.Value = true;
                        }else{
                            m_messageService.PostErrorMsg(SettingsConflictError, ApplicationResourceHelper.GetMessage(CommonResources.InvalidEMIMeasurementMode));
                        }
                }
                if (inp1 == UserPortLine.L2 || inp2 == UserPortLine.L2 || inp3 == UserPortLine.L2 || inp4 == UserPortLine.L2) {
                        if (m_fmePhaseL2.Enabled) { //To check if Not available due to smoothing or limit disable setting.
                            m_fmePhaseL2.Value = true;
                        }else{
                            m_messageService.PostErrorMsg(SettingsConflictError, ApplicationResourceHelper.GetMessage(CommonResources.InvalidEMIMeasurementMode));
                        }
                }
                if (inp1 == UserPortLine.L3 || inp2 == UserPortLine.L3 || inp3 == UserPortLine.L3 || inp4 == UserPortLine.L3) {
                        if (m_fmePhaseL3.Enabled) { //To check if Not available due to smoothing or limit disable setting.
                            m_fmePhaseL3.Value = true;
                        }else{
                            m_messageService.PostErrorMsg(SettingsConflictError, ApplicationResourceHelper.GetMessage(CommonResources.InvalidEMIMeasurementMode));
                        }
                }
            }
            else {
                m_messageService.PostErrorMsg(SettingsConflictError, m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }   
        }

        /// <summary>
        /// This method is the handler for the SCPI query for the PE detector
        /// </summary>
        /// <returns>A string representing the selected PE info</returns>
        private string QueryPEDetector() {
            // Reply lists GRO before FLO, for example "GRO,FLO" when both are selected, and is
            // empty when neither is.
            StringBuilder strb = new StringBuilder();
            // These locals hold the GRO and FLO flags despite their phase names. The lookups
            // assume the dictionary holds boolean parameters under these keys; a missing key or
            // other type would fail on the first Value read.
            IBooleanParameter fmePhaseN = m_data[NameStrings.FinalPEGRO] as IBooleanParameter;
            IBooleanParameter fmePhaseL1 = m_data[NameStrings.FinalPEFLO] as IBooleanParameter;

            if (fmePhaseN.Value) {
                strb.Append("GRO");
            }
            if (fmePhaseL1.Value) {
                if (fmePhaseN.Value) {
                    strb.Append(",");
                    strb.Append("FLO");
                }
                else {
                    strb.Append("FLO");
                }
            }
            return strb.ToString();
        }
        /// <summary>
        /// The handler for the arguments for the SetFMEPE SCPI
        /// </summary>
        /// <param name="inpPE1">input1 for PE GRO mode</param>
        /// <param name="inpPE2">input2 for PE FLO mode</param>
        private void SetFMEPE(LISNPEarth inpPE1, LISNPEarth inpPE2) {
            IBooleanParameter isRemeasStopped = m_data[NameStrings.IsRemeasStopped] as IBooleanParameter;
            IBooleanParameter isFMStopped = m_data[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter isScanStopped = m_data[NameStrings.IsScanStopped] as IBooleanParameter;

            if (isScanStopped.Value && isRemeasStopped.Value && isFMStopped.Value){
                // As in the phase setter, both PE flags are cleared only once the change is
                // accepted, so a command rejected while a measurement runs leaves them as they were.
                m_depResolver.DeferResolve();
                m_fmePEGRO.Value = false;
                m_fmePEFLO.Value = false;
                m_depResolver.Resolve() ;
                // Either argument may name either mode, so GRO and FLO can be given in any order
                // and both can be selected together.
                if (inpPE1 == LISNPEarth.GRO || inpPE2 == LISNPEarth.GRO) {
                        if (m_fmePEGRO.Enabled) { //To check if Not available due to smoothing or limit disable setting.
                            m_fmePEGRO.Value = true;
                        }
                        else {
                            m_messageService.PostErrorMsg(SettingsConflictError, ApplicationResourceHelper.GetMessage(CommonResources.InvalidEMIMeasurementMode));
                        }
                }
                if (inpPE2 == LISNPEarth.FLO || inpPE1 == LISNPEarth.FLO) {
                        if (m_fmePEFLO.Enabled) { //To check if Not available due to smoothing or limit disable setting.
                            m_fmePEFLO.Value = true;
                        }else{
                            m_messageService.PostErrorMsg(SettingsConflictError, ApplicationResourceHelper.GetMessage(CommonResources.InvalidEMIMeasurementMode));
                        }
                }
            }
            else {
                m_messageService.PostErrorMsg(SettingsConflictError, m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }   
        }

        /// <summary>
        /// The definition of the method to handler a SCPI query request for FMEPhase.
        /// </summary>
        private delegate string GetFMEPhaseHandler();

        /// <summary>
        /// The definition of the method to handler a SCPI query request for FMEPE.
        /// </summary>
        private delegate string GetFMEPEHandler();

        /// <summary>
        /// The definition of the handler to receive scpi commands for setting FMEPhase
        /// </summary>
        /// <param name="N">input for N line</param>
        /// <param name="L1">input for L1 line</param>
        /// <param name="L2">input for L2 line</param>
        /// <param name="L3">input for L3 line</param>
        private delegate void SetFMEPhaseDelegate(UserPortLine N, UserPortLine L1, UserPortLine L2, UserPortLine L3);

        /// <summary>
        /// The definition of the handler to receive scpi commands for setting FMEPE
        /// </summary>
        /// <param name="GRO">input1 for PE GRO mode</param>
        /// <param name="FLO">input2 for PE FLO mode</param>
        private delegate void SetFMEPEDelegate(LISNPEarth GRO, LISNPEarth FLO);
        #endregion Private Metheds
    }
}
