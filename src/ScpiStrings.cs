/*
 * Holds SCPI command paths as shared static strings, grouped by center frequency, trigger sources,
 * RF power, gating, I/Q input and baseband triggers. Measurements can pass these fields to their
 * parameter objects instead of repeating literal paths. In SCPI notation a bracketed node is
 * optional and the uppercase letters give the short form of a keyword. Only the two
 * center-frequency step fields are built from another field, and every other field is a literal.
 */
namespace BriroDor.Measurements
{
    /// <summary>
    /// SCPI command paths shared by the measurements.
    /// </summary>
    public class ScpiStrings
    {
        /// <summary>
        /// This is the root of the two step fields below. Static readonly initializers run in
        /// declaration order, so it must stay above them. If it moved below, SensFreqCentStep would
        /// be built from null and would hold only ":STEP[:INCRement]".
        /// </summary>
        public static readonly string SensFreqCent = "[:SENSe]:FREQuency:CENTer";
        /// <summary>
        /// Builds "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]". Because INCRement is optional, a
        /// command can end at STEP.
        /// </summary>
        public static readonly string SensFreqCentStep = SensFreqCent + ":STEP[:INCRement]";
        /// <summary>
        /// Builds "[:SENSe]:FREQuency:CENTer:STEP:AUTO". The AUTO node sits directly under STEP,
        /// beside the optional INCRement, not beneath it.
        /// </summary>
        public static readonly string SensFreqCentStepAuto = SensFreqCent + ":STEP:AUTO";

        /// <summary>
        /// Trigger paths start at :TRIGger with the optional [:SEQuence] node, then name a source
        /// and a setting such as level, slope or delay. Every trigger DELay path here has a
        /// matching DELay:STATe sibling.
        /// </summary>
        public static readonly string TrigSeqVidLev = ":TRIGger[:SEQuence]:VIDeo:LEVel";
        public static readonly string TrigSeqVidSlop = ":TRIGger[:SEQuence]:VIDeo:SLOPe";
        public static readonly string TrigSeqVidDel = ":TRIGger[:SEQuence]:VIDeo:DELay";
        public static readonly string TrigSeqVidDelStat = ":TRIGger[:SEQuence]:VIDeo:DELay:STATe";
        public static readonly string TrigSeqLineSlop = ":TRIGger[:SEQuence]:LINE:SLOPe";
        public static readonly string TrigSeqLineDel = ":TRIGger[:SEQuence]:LINE:DELay";
        public static readonly string TrigSeqLineDelStat = ":TRIGger[:SEQuence]:LINE:DELay:STATe";
        /// <summary>
        /// The &lt;1,4&gt; text is kept literally in these external-trigger strings, and nothing in
        /// this class picks a numbered input out of it.
        /// </summary>
        public static readonly string TrigSeqExtLev = ":TRIGger[:SEQuence]:EXTernal<1,4>:LEVel";
        public static readonly string TrigSeqExtSlop = ":TRIGger[:SEQuence]:EXTernal<1,4>:SLOPe";
        public static readonly string TrigSeqExtDel = ":TRIGger[:SEQuence]:EXTernal<1,4>:DELay";
        public static readonly string TrigSeqExtDelStat = ":TRIGger[:SEQuence]:EXTernal<1,4>:DELay:STATe";
        public static readonly string TrigSeqExtDelComp = ":TRIGger[:SEQuence]:EXTernal<1,4>:DELay:COMPensation";
        /// <summary>
        /// RF burst triggering has both an ABSolute and a RELative level path, with a TYPE path
        /// beside them under LEVel.
        /// </summary>
        public static readonly string TrigSeqRfbLevAbs = ":TRIGger[:SEQuence]:RFBurst:LEVel:ABSolute";
        public static readonly string TrigSeqRfbLevType = ":TRIGger[:SEQuence]:RFBurst:LEVel:TYPE";
        public static readonly string TrigSeqRfbLevRel = ":TRIGger[:SEQuence]:RFBurst:LEVel:RELative";
        public static readonly string TrigSeqRfbSlop = ":TRIGger[:SEQuence]:RFBurst:SLOPe";
        public static readonly string TrigSeqRfbDel = ":TRIGger[:SEQuence]:RFBurst:DELay";
        public static readonly string TrigSeqRfbDelStat = ":TRIGger[:SEQuence]:RFBurst:DELay:STATe";
        public static readonly string TrigSeqRfbDelComp = ":TRIGger[:SEQuence]:RFBurst:DELay:COMPensation";
        public static readonly string TrigSeqRfbFselStat = ":TRIGger[:SEQuence]:RFBurst:FSELectivity[:STATe]";
        public static readonly string TrigSeqRfbPath = ":TRIGger[:SEQuence]:RFBurst:PATH";
        public static readonly string TrigSeqRfbPathAuto = ":TRIGger[:SEQuence]:RFBurst:PATH:AUTO";
        /// <summary>
        /// Frame trigger paths cover period, adjust, offset and sync. Their PATH and PATH:AUTO pair
        /// mirrors the RFBurst pair above.
        /// </summary>
        public static readonly string TrigSeqFramPer = ":TRIGger[:SEQuence]:FRAMe:PERiod";
        public static readonly string TrigSeqFramAdj = ":TRIGger[:SEQuence]:FRAMe:ADJust";
        public static readonly string TrigSeqFramOffs = ":TRIGger[:SEQuence]:FRAMe:OFFSet";
        public static readonly string TrigSeqFramOffsDispRes = ":TRIGger[:SEQuence]:FRAMe:OFFSet:DISPlay:RESet";
        public static readonly string TrigSeqFramSync = ":TRIGger[:SEQuence]:FRAMe:SYNC";
        public static readonly string TrigSeqFramSyncHold = "TRIGger[:SEQuence]:FRAMe:SYNC:HOLDoff";
        public static readonly string TrigSeqFramSyncHoldStat = "TRIGger[:SEQuence]:FRAMe:SYNC:HOLDoff:STATe";
        public static readonly string TrigSeqFramDel = ":TRIGger[:SEQuence]:FRAMe:DELay";
        public static readonly string TrigSeqFramDelStat = ":TRIGger[:SEQuence]:FRAMe:DELay:STATe";
        public static readonly string TrigSeqFramPath = ":TRIGger[:SEQuence]:FRAMe:PATH";
        public static readonly string TrigSeqFramPathAuto = ":TRIGger[:SEQuence]:FRAMe:PATH:AUTO";
        public static readonly string TrigSeqAtrTime = "TRIGger[:SEQuence]:ATRigger[:TIME]";
        public static readonly string TrigSeqAtrStat = ":TRIGger[:SEQuence]:ATRigger:STATe";
        public static readonly string TrigSeqHold = "TRIGger[:SEQuence]:HOLDoff";
        public static readonly string TrigSeqHoldStat = ":TRIGger[:SEQuence]:HOLDoff:STATe";
        public static readonly string TrigSeqHoldType = ":TRIGger[:SEQuence]:HOLDoff:TYPE";
        /// <summary>
        /// The PRTEvent, PRTChandet and PRTFrame sources are used as written. Each has only a delay
        /// path and its STATe.
        /// </summary>
        public static readonly string TrigSeqProtEvtDel = ":TRIGger[:SEQuence]:PRTEvent:DELay";
        public static readonly string TrigSeqProtEvtDelStat = ":TRIGger[:SEQuence]:PRTEvent:DELay:STATe";
        public static readonly string TrigSeqProtChDetDel = ":TRIGger[:SEQuence]:PRTChandet:DELay";
        public static readonly string TrigSeqProtChDetDelStat = ":TRIGger[:SEQuence]:PRTChandet:DELay:STATe";
        public static readonly string TrigSeqProtFrameDel = ":TRIGger[:SEQuence]:PRTFrame:DELay";
        public static readonly string TrigSeqProtFrameDelStat = ":TRIGger[:SEQuence]:PRTFrame:DELay:STATe";

        /// <summary>
        /// RF power paths sit under [:SENSe]:POWer[:RF]. Because SENSe and RF are both optional,
        /// the same setting can be sent as :POWer:ATTenuation.
        /// </summary>
        public static readonly string SensPowRfAtt = "[:SENSe]:POWer[:RF]:ATTenuation";
        public static readonly string SensPowRfAttAuto = "[:SENSe]:POWer[:RF]:ATTenuation:AUTO";
        public static readonly string SensPowRfEatt = "[:SENSe]:POWer[:RF]:EATTenuation";
        public static readonly string SensPowRfEattStat = "[:SENSe]:POWer[:RF]:EATTenuation:STATe";
        public static readonly string SensPowRfRangOptAtt = "[:SENSe]:POWer[:RF]:RANGe:OPTimize:ATTenuation";
        public static readonly string SensPowRfRangAuto = "[:SENSe]:POWer[:RF]:RANGe:AUTO";
        public static readonly string SensPowRfAttStep = "[:SENSe]:POWer[:RF]:ATTenuation:STEP[:INCRement]";
        public static readonly string SensPowRfMixRangUpp = "[:SENSe]:POWer[:RF]:MIXer:RANGe[:UPPer]";
        public static readonly string SensPowRfMixOffset = "[:SENSe]:POWer[:RF]:MIXer:OFFS";
        public static readonly string SensPowRfGainStat = "[:SENSe]:POWer[:RF]:GAIN[:STATe]";
        public static readonly string SensPowRfGainBand = "[:SENSe]:POWer[:RF]:GAIN:BAND";
        public static readonly string SensPowRfPadj = "[:SENSe]:POWer[:RF]:PADJust";
        public static readonly string SensPowRfPcen = "[:SENSe]:POWer[:RF]:PCENter";
        public static readonly string SensPowRfFrat = "[:SENSe]:POWer[:RF]:FRATten";
        public static readonly string SensPowRfSwPr = "[:SENSe]:POWer[:RF]:SWPResel";
        public static readonly string SensPowRfSwPrState = "[:SENSe]:POWer[:RF]:SWPResel:STATe";
        public static readonly string SensPowRfRange = "[:SENSe]:POWer[:RF]:RANGe";
        /// <summary>
        /// Shares the RANGe node with SensPowRfRange below and adds PARatio beneath it.
        /// </summary>
        public static readonly string PeakToAverage = "[:SENSe]:POWer[:RF]:RANGe:PARatio";
        public static readonly string SensPowRfRangeMixOffset = "[:SENSe]:POWer[:RF]:RANGe:MIXer:OFFSet";
        /// <summary>
        /// The two front-end gain paths are the only ones in this class rooted at :SERVice rather
        /// than at [:SENSe] or :TRIGger.
        /// </summary>
        public static readonly string ServPowFeGain = ":SERVice[:PRODuction]:POWer[:RF]:FEND:GAIN";
        public static readonly string ServPowFeGainMode = ":SERVice[:PRODuction]:POWer[:RF]:FEND:GAIN:MODE";

        /// <summary>
        /// Gate paths sit under [:SENSe]:SWEep:EGATe. The optional [:STATe] node means the bare
        /// EGATe header reaches the state setting.
        /// </summary>
        public static readonly string SensSweEgatStat = "[:SENSe]:SWEep:EGATe[:STATe]";
        public static readonly string SensSweEgatView = "[:SENSe]:SWEep:EGATe:VIEW";
        public static readonly string SensSweEgatDel = "[:SENSe]:SWEep:EGATe:DELay";
        public static readonly string SensSweEgatLeng = "[:SENSe]:SWEep:EGATe:LENGth";
        public static readonly string SensSweEgatMeth = "[:SENSe]:SWEep:EGATe:METHod";
        public static readonly string SensSweEgatSour = "[:SENSe]:SWEep:EGATe:SOURce";
        public static readonly string SensSweEgatCont = "[:SENSe]:SWEep:EGATe:CONTrol";
        public static readonly string SensSweEgatPol = "[:SENSe]:SWEep:EGATe:POLarity";
        /// <summary>
        /// These gate paths carry SWEep&lt;&gt;, which is stored as written; this class substitutes
        /// nothing into it.
        /// </summary>
        public static readonly string SensSweEgatTime = "[:SENSe]:SWEep<>:EGATe:TIME";
        public static readonly string SensSweEgatMinf = "[:SENSe]:SWEep<>:EGATe:MINFast";
        public static readonly string SensSweEgatHold = "[:SENSe]:SWEep<>:EGATe:HOLDoff";
        public static readonly string SensSweEgatHoldAuto = "[:SENSe]:SWEep<>:EGATe:HOLDoff:AUTO";
        public static readonly string SensSweEgateDelCompType = "[:SENSe]:SWEep<>:EGATe:DELay:COMPensation:TYPE";

        public static readonly string SensVoltIqRangAuto = "[:SENSe]:VOLTage:IQ:RANGe:AUTO";
        public static readonly string SensPowIqRangAuto = "[:SENSe]:POWer:IQ:RANGe:AUTO";
        public static readonly string SensVoltIqMirr = "[:SENSe]:VOLTage:IQ:MIRRored";
        public static readonly string SensPowIqMirr = "[:SENSe]:POWer:IQ:MIRRored";
        public static readonly string SensVoltIqIRangLev = "[:SENSe]:VOLTage:IQ:I:RANGe:LEVel";
        public static readonly string SensVoltIqQRangLev = "[:SENSe]:VOLTage:IQ:Q:RANGe:LEVel";

        /// <summary>
        /// Each baseband trigger source (IQMag, IDEMod, QDEMod, IINPut, QINPut, AIQMag) has the
        /// same four paths: LEVel, SLOPe, DELay and DELay:STATe.
        /// </summary>
        public static readonly string TrigSeqIqmLev = ":TRIGger[:SEQuence]:IQMag:LEVel";
        public static readonly string TrigSeqIqmSlop = ":TRIGger[:SEQuence]:IQMag:SLOPe";
        public static readonly string TrigSeqIqmDel = ":TRIGger[:SEQuence]:IQMag:DELay";
        public static readonly string TrigSeqIqmDelStat = ":TRIGger[:SEQuence]:IQMag:DELay:STATe";
        public static readonly string TrigSeqIdemLev = ":TRIGger[:SEQuence]:IDEMod:LEVel";
        public static readonly string TrigSeqIdemSlop = ":TRIGger[:SEQuence]:IDEMod:SLOPe";
        public static readonly string TrigSeqIdemDel = ":TRIGger[:SEQuence]:IDEMod:DELay";
        public static readonly string TrigSeqIdemDelStat = ":TRIGger[:SEQuence]:IDEMod:DELay:STATe";
        public static readonly string TrigSeqQdemLev = ":TRIGger[:SEQuence]:QDEMod:LEVel";
        public static readonly string TrigSeqQdemSlop = ":TRIGger[:SEQuence]:QDEMod:SLOPe";
        public static readonly string TrigSeqQdemDel = ":TRIGger[:SEQuence]:QDEMod:DELay";
        public static readonly string TrigSeqQdemDelStat = ":TRIGger[:SEQuence]:QDEMod:DELay:STATe";
        public static readonly string TrigSeqIinpLev = ":TRIGger[:SEQuence]:IINPut:LEVel";
        public static readonly string TrigSeqIinpSlop = ":TRIGger[:SEQuence]:IINPut:SLOPe";
        public static readonly string TrigSeqIinpDel = ":TRIGger[:SEQuence]:IINPut:DELay";
        public static readonly string TrigSeqIinpDelStat = ":TRIGger[:SEQuence]:IINPut:DELay:STATe";
        public static readonly string TrigSeqQinpLev = ":TRIGger[:SEQuence]:QINPut:LEVel";
        public static readonly string TrigSeqQinpSlop = ":TRIGger[:SEQuence]:QINPut:SLOPe";
        public static readonly string TrigSeqQinpDel = ":TRIGger[:SEQuence]:QINPut:DELay";
        public static readonly string TrigSeqQinpDelStat = ":TRIGger[:SEQuence]:QINPut:DELay:STATe";
        public static readonly string TrigSeqAiqmLev = ":TRIGger[:SEQuence]:AIQMag:LEVel";
        public static readonly string TrigSeqAiqmSlop = ":TRIGger[:SEQuence]:AIQMag:SLOPe";
        public static readonly string TrigSeqAiqmDel = ":TRIGger[:SEQuence]:AIQMag:DELay";
        public static readonly string TrigSeqAiqmDelStat = ":TRIGger[:SEQuence]:AIQMag:DELay:STATe";
        /// <summary>
        /// AIQMag is the only source that adds CENTer and BANDwidth paths beyond the four shared
        /// ones.
        /// </summary>
        public static readonly string TrigSeqAiqmCent = ":TRIGger[:SEQuence]:AIQMag:CENTer";
        public static readonly string TrigSeqAiqmBand = ":TRIGger[:SEQuence]:AIQMag:BANDwidth";
    }
}
