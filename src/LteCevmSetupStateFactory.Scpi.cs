/*
 * Builds SCPI command paths for an LTE setup and binds each one to the matching parameter field of
 * the state factory, with one SetScpiCommand or SetScpiCommandAlias call per path. SetScpi takes a
 * root keyword and derives three prefixes from it: a general one, a downlink profile one and an
 * uplink profile one. It then appends a fixed suffix for each parameter. Scalar parameters get a
 * plain path, while per-user, per-channel and per-subframe arrays get an index text in angle
 * brackets plus extra boolean arguments. Several groups are registered only when flags on
 * _settings are set, so which fields receive a path depends on those flags at the moment SetScpi
 * runs.
 */
namespace BriroDor.Measurements
{
  #region Using Directives

  using System;
  using System.Diagnostics.CodeAnalysis;
  using Keysight.SA.Data;
  using BriroDor.Application;

  #endregion

  public partial class LteCevmSetupStateFactory : StateFactoryBase
  {
    /// <summary>
    /// SetScpi reads _settings while it runs, so every flag it checks must already hold its final
    /// value. A flag changed after this call neither adds nor removes any registration made here.
    /// The root is concatenated without any check. A null scpiRoot concatenates as an empty string
    /// in C#, so the first prefix would become "[:SENSe]:" and the IFBW path "[:SENSe]::IFBW".
    /// </summary>
    private void SetScpi(string scpiRoot)
    {
      // "[:SENSe]" uses the SCPI bracket notation for an optional node, so the SENSe keyword may
      // be left off. For example, a root of "EVM" gives "[:SENSe]:EVM", and the IFBW call just
      // below then registers "[:SENSe]:EVM:IFBW". This prefix has no trailing colon, so every
      // suffix appended to it starts with one.
      String scpiRootSensLte = "[:SENSe]:" + scpiRoot;
      // The downlink profile prefix ends in a colon, so the suffixes appended to it carry no
      // leading colon. With a root of "EVM", "PSS" becomes "[:SENSe]:EVM:DLINk:PROFile:PSS".
      // Appending a colon-led suffix here, or a bare one to scpiRootSensLte, would give a doubled
      // or missing separator.
      String scpiRootSensLteDl = scpiRootSensLte + ":DLINk:PROFile:";
      // The uplink prefix follows the same trailing-colon rule as the downlink one. With a root of
      // "EVM", "AUTO:PUSCh" becomes "[:SENSe]:EVM:ULINk:PROFile:AUTO:PUSCh".
      String scpiRootSensLteUl = scpiRootSensLte + ":ULINk:PROFile:";

      // The value and its auto-mode switch share the ":IFBW" node, and the auto field only adds
      // ":AUTO". This pairing of a value with a ":AUTO" child recurs for the antenna port and for
      // the sync slot settings further down.
      this.SetScpiCommand(this.m_InfoBw, scpiRootSensLte + ":IFBW");
      this.SetScpiCommand(this.m_InfoBwMode, scpiRootSensLte + ":IFBW:AUTO");

      // Only when IncludeBandWidth is set does m_DemodLTEBW get a path. Otherwise this method
      // leaves it without one.
      if (_settings.IncludeBandWidth)
      {
        this.SetScpiCommand(m_DemodLTEBW, scpiRootSensLte + ":BANDwidth");
      }

      // The eMTC block covers the uplink and downlink eMTC parameters. It also covers two downlink
      // profile items, the MPDCch include and PBCH repetition, so all of them are skipped together
      // when IncludeeMtc is false.
      if (_settings.IncludeeMtc)
      {
        // Uplink eMTC settings hang off ":ULINk:EMTC" under the general prefix, not the uplink
        // profile prefix, so they produce paths like "[:SENSe]:EVM:ULINk:EMTC:CEMode".
        this.SetScpiCommand(_eMtcConsecutiveSubFrameNum, scpiRootSensLte + ":ULINk:EMTC:SUBFrame:COUNt");
        this.SetScpiCommand(_eMtcPuschTxSpan, scpiRootSensLte + ":ULINk:EMTC:PUSCh:TRANsmission:SPAN");
        this.SetScpiCommand(_eMtcCeModeUplink, scpiRootSensLte + ":ULINk:EMTC:CEMode");
        // "AUTO[:DETect]" again uses the optional-node brackets, so one string describes both the
        // short "AUTO" form and the longer form that includes DETect.
        this.SetScpiCommand(_eMtcGpAutoDetectMode, scpiRootSensLte + ":ULINk:EMTC:GPERiod:AUTO[:DETect]:MODE");
        this.SetScpiCommand(_eMtcPuschAbsSubFrameNum, scpiRootSensLte + ":ULINk:EMTC:PUSCh:ASNumber");
        // These two use the downlink profile prefix, giving for example
        // "...:DLINk:PROFile:MPDCch". That node is different from the ":DLINk:EMTC:MPDCch:" paths
        // registered below.
        this.SetScpiCommand(_mpdcchInclude, scpiRootSensLteDl + "MPDCch");
        this.SetScpiCommand(_pbchRepetitionActive, scpiRootSensLteDl + "PBCH:REPetition:ACTive");

        // A local downlink eMTC prefix that ends in a colon, so the suffixes below are written
        // without one.
        string scpiDownlink = scpiRootSensLte + ":DLINk:EMTC:";

        // These three calls must run before the prefix is extended on the next change. Otherwise
        // their paths would also pick up the "MPDCch:" node.
        this.SetScpiCommand(_eMtcCeModeDownlink, scpiDownlink + "CEMode");
        this.SetScpiCommand(_eMtcPdschTxSpan, scpiDownlink + "PDSCh:TRANsmission:SPAN");
        this.SetScpiCommand(_eMtcPdschAbsSubFrameNum, scpiDownlink + "PDSCh:ASNumber");

        // The prefix is extended in place. Every registration from here to the end of the block
        // therefore lands under "...:DLINk:EMTC:MPDCch:", for example
        // "...:DLINk:EMTC:MPDCch:SSNumber".
        scpiDownlink += "MPDCch:";
        this.SetScpiCommand(_eMtcMpdcchStartSymbolNum, scpiDownlink + "SSNumber");
        this.SetScpiCommand(_mpdcchCount, scpiDownlink + "COUNt");
        // "CHANnel<" + 12.ToString() + ">" yields the literal text "CHANnel<12>", giving
        // "...:EMTC:MPDCch:CHANnel<12>:ACTive". Like the other array fields in this method, the
        // per-channel registrations pass a trailing false that the scalar calls omit.
        this.SetScpiCommand(_mpdcchActiveArray, scpiDownlink + "CHANnel<" + 12.ToString() + ">:ACTive", false);
        // The set 0 group and the set 1 group from the SET1 number-index call onward use the same
        // suffixes and differ only in the SET0 or SET1 node. Set 1 alone also has an ENABle path,
        // which closes the block.
        this.SetScpiCommand(_mpdcchSet0NbIdxArray, scpiDownlink + "CHANnel<" + 12.ToString() + ">:SET0:NB:INDex", false);
        this.SetScpiCommand(_mpdcchSet0RbIdxArray, scpiDownlink + "CHANnel<" + 12.ToString() + ">:SET0:RBPair:ALLocation", false);
        this.SetScpiCommand(_mpdcchSet0PrbNumArray, scpiDownlink + "CHANnel<" + 12.ToString() + ">:SET0:RBPair:NUMBer", false);
        this.SetScpiCommand(_mpdcchSet0TxTypeArray, scpiDownlink + "CHANnel<" + 12.ToString() + ">:SET0:TXTYpe", false);
        this.SetScpiCommand(_mpdcchSet0ScramblingSeqArray, scpiDownlink + "CHANnel<" + 12.ToString() + ">:SET0:SCRambling", false);
        this.SetScpiCommand(_mpdcchSet1NbIdxArray, scpiDownlink + "CHANnel<" + 12.ToString() + ">:SET1:NB:INDex", false);
        this.SetScpiCommand(_mpdcchSet1RbIdxArray, scpiDownlink + "CHANnel<" + 12.ToString() + ">:SET1:RBPair:ALLocation", false);
        this.SetScpiCommand(_mpdcchSet1PrbNumArray, scpiDownlink + "CHANnel<" + 12.ToString() + ">:SET1:RBPair:NUMBer", false);
        this.SetScpiCommand(_mpdcchSet1TxTypeArray, scpiDownlink + "CHANnel<" + 12.ToString() + ">:SET1:TXTYpe", false);
        this.SetScpiCommand(_mpdcchSet1ScramblingSeqArray, scpiDownlink + "CHANnel<" + 12.ToString() + ">:SET1:SCRambling", false);
        this.SetScpiCommand(_mpdcchSet1EnableArray, scpiDownlink + "CHANnel<" + 12.ToString() + ">:SET1:ENABle", false);
      }

      // Frame Boundary
      this.SetScpiCommand(m_AnalysisBoundary, scpiRootSensLte + ":TIME:ASBoundary");

      // Downlink sync parameters
      this.SetScpiCommand(m_DLSyncType, scpiRootSensLte + ":DLINk:SYNC:TYPE");
      // Most downlink sync settings hang off ":DLINk:SYNC". The cell-specific ratio is the
      // exception, using ":DLINk:PDSCh:CSRatio" instead.
      this.SetScpiCommand(m_PilotPRS, scpiRootSensLte + ":DLINk:SYNC:RSPRs");
      this.SetScpiCommand(m_NewCellIdMode, scpiRootSensLte + ":DLINk:SYNC:CID:Mode");
      this.SetScpiCommand(m_NumTxAntenna, scpiRootSensLte + ":DLINk:SYNC:ANTenna:NUMBer");
      this.SetScpiCommand(m_AntennaPort, scpiRootSensLte + ":DLINk:SYNC:ANTenna:PORT");
      // The antenna port and its auto switch share the ":DLINk:SYNC:ANTenna:PORT" node. The
      // sync-signal antenna port on the next line sits under a separate "SS" node.
      this.SetScpiCommand(m_AntennaPortAuto, scpiRootSensLte + ":DLINk:SYNC:ANTenna:PORT:AUTO");
      this.SetScpiCommand(m_SyncSigAntennaPort, scpiRootSensLte + ":DLINk:SYNC:SS:ANTenna:PORT");
      this.SetScpiCommand(m_PdschCellSpecificRatio, scpiRootSensLte + ":DLINk:PDSCh:CSRatio");
      this.SetScpiCommand(m_MimoDecoding, scpiRootSensLte + ":DLINk:SYNC:MIMO:DECoding");
      this.SetScpiCommand(m_IncludeInactivePaths, scpiRootSensLte + ":DLINk:SYNC:ANTenna:INACtive:PATHs");
      this.SetScpiCommand(m_DlSyncStartSlot, scpiRootSensLte + ":DLINk:SYNC:SLOT");


      // Uplink sync parameters
      this.SetScpiCommand(m_ULSyncType, scpiRootSensLte + ":ULINk:SYNC:TYPE");
      // The uplink sync settings sit beside ":ULINk:SYNC:TYPE" under the general prefix.
      this.SetScpiCommand(m_ULHalfSubcarShift, scpiRootSensLte + ":ULINk:SYNC:HSSHift");
      this.SetScpiCommand(m_PuschDftSwap, scpiRootSensLte + ":ULINk:SYNC:PDSWap");
      // This path is built on the general prefix plus ":PROFile", not on either direction's
      // profile prefix. The result is "[:SENSe]:EVM:PROFile:NALLocation" for a root of "EVM".
      this.SetScpiCommand(m_NonAllocInclude, scpiRootSensLte + ":PROFile:NALLocation");

      // Channels to include in measurement

      // Auto detect all 
      this.SetScpiCommand(m_DlRbAutoDetectMode, scpiRootSensLteDl + "AUTO[:DETect]:MODE");//DL RB configuration autodetect
      // The four auto-detect paths share the "AUTO[:DETect]" node and differ only in what follows
      // it: MODE, POWer, POWer:PMODe or CCPower. The power rounding flag registered later extends
      // the same POWer node.
      this.SetScpiCommand(m_DlRbAutoDetectPowerLevels, scpiRootSensLteDl + "AUTO[:DETect]:POWer");//DL RB configuration power autodetect
      this.SetScpiCommand(m_DlRbAutoDetectPowerLevelsInPowerMode, scpiRootSensLteDl + "AUTO[:DETect]:POWer:PMODe");//DL RB configuration power autodetect in power mode IQ Sig style
      this.SetScpiCommand(m_DlAutoDetectControlChannelLevels, scpiRootSensLteDl + "AUTO[:DETect]:CCPower");//DL RB configuration CC power autodetect
      // The user count for the eUsers node sits directly under the downlink profile prefix, not
      // under any USER<...> index.
      this.SetScpiCommand(m_DlAutoDecodeUserCount, scpiRootSensLteDl + "EUSers:COUNt");

      // Channels for obw signal estimation
      this.SetScpiCommand(m_PSSInclude, scpiRootSensLteDl + "PSS");
      // Each channel include flag is the bare channel keyword under the downlink profile prefix.
      // The same keywords return later with ":PWRBoost" for the scale factors, so "SSS" is the
      // include path and "SSS:PWRBoost" the scale path.
      this.SetScpiCommand(m_SSSInclude, scpiRootSensLteDl + "SSS");
      this.SetScpiCommand(m_PBCHInclude, scpiRootSensLteDl + "PBCH");
      this.SetScpiCommand(m_PCFICHInclude, scpiRootSensLteDl + "PCFich");
      this.SetScpiCommand(m_PHICHInclude, scpiRootSensLteDl + "PHICh");
      this.SetScpiCommand(m_RSInclude, scpiRootSensLteDl + "RS");
      this.SetScpiCommand(m_PDCCHInclude, scpiRootSensLteDl + "PDCCh");

      // Downlink user parameters
      this.SetScpiCommand(m_DlUserIncludeArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh", false);
      // "USER<" + 50.ToString() + ">" yields the text "USER<50>", which every per-user array in
      // both directions uses. The decoded variant inserts "DECoded" before "PDSCh" under the same
      // USER node, for example "...:DLINk:PROFile:USER<50>:DECoded:PDSCh".
      this.SetScpiCommand(m_DlAutoDecodeIncludeArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:DECoded:PDSCh", false);

      // Auto Detect Parameters
      this.SetScpiCommand(m_QPSKInclude, scpiRootSensLteDl + "QPSK");
      // The modulation include flags are bare keywords under the downlink profile prefix, such as
      // "QAM16". The same keywords are reused below as parent nodes for the RNTI and UERS
      // settings.
      this.SetScpiCommand(m_QAM16Include, scpiRootSensLteDl + "QAM16");
      this.SetScpiCommand(m_QAM64Include, scpiRootSensLteDl + "QAM64");
      this.SetScpiCommand(m_QAM256Include, scpiRootSensLteDl + "QAM256");
      // The PRS and MBSFn include flags here are separate from their ":ACTive" paths registered
      // later.
      this.SetScpiCommand(m_PRSInclude, scpiRootSensLteDl + "PRS");
      this.SetScpiCommand(m_MBSFNRSInclude, scpiRootSensLteDl + "MBSFn");
      this.SetScpiCommand(m_PMCHInclude, scpiRootSensLteDl + "PMCH");
      // The rounding flag extends the "AUTO[:DETect]:POWer" node used by the power auto-detect
      // path above.
      this.SetScpiCommand(m_DlPowerBoostRoundingFlag, scpiRootSensLteDl + "AUTO[:DETect]:POWer:ROUNd");
      // Per-antenna EPRE at the profile level uses the "EPRE:PANTenna" node. The per-user and
      // per-modulation EPRE paths below use a plain "EPRE" keyword instead.
      this.SetScpiCommand(m_UsePerAntennaEpre, scpiRootSensLteDl + "EPRE:PANTenna");
      this.SetScpiCommand(m_PssScaleFactor, scpiRootSensLteDl + "PSS:PWRBoost");
      this.SetScpiCommand(m_SssScaleFactor, scpiRootSensLteDl + "SSS:PWRBoost");
      this.SetScpiCommand(m_PbchScaleFactor, scpiRootSensLteDl + "PBCH:PWRBoost");
      this.SetScpiCommand(m_PcfichScaleFactor, scpiRootSensLteDl + "PCFich:PWRBoost");
      this.SetScpiCommand(m_RsScaleFactor, scpiRootSensLteDl + "RS:PWRBoost");
      this.SetScpiCommand(m_PdcchScaleFactor, scpiRootSensLteDl + "PDCCh:PWRBoost");
      // The PDCCH scale factor and its STEP share the "PDCCh:PWRBoost" node, and PHICH uses the
      // same pairing further on.
      this.SetScpiCommand(m_PdcchScaleFactorIncr, scpiRootSensLteDl + "PDCCh:PWRBoost:STEP");
      // The PDCCH allocation has three paths: an auto-detect switch, a constant value and a
      // per-subframe array. All three share the "PDCCh:ALLocation" node.
      this.SetScpiCommand(m_PdcchAllocAutoDetect, scpiRootSensLteDl + "PDCCh:ALLocation:AUTO[:DETect]");
      this.SetScpiCommand(m_PdcchAllocConst, scpiRootSensLteDl + "PDCCh:ALLocation:CONStant");
      // "SUBFrame<0," + 9.ToString() + ">" builds the text "SUBFrame<0,9>". This two-number index
      // form is unlike the single-number USER<50> and CHANnel<12> forms, but it takes the same
      // trailing false as the other array registrations.
      this.SetScpiCommand(m_PdcchAlloc, scpiRootSensLteDl + "PDCCh:ALLocation:SUBFrame<0," + 9.ToString() + ">:SYMBols", false);
      this.SetScpiCommand(m_PhichScaleFactor, scpiRootSensLteDl + "PHICh:PWRBoost");
      this.SetScpiCommand(m_PhichScaleFactorIncr, scpiRootSensLteDl + "PHICh:PWRBoost:STEP");
      // The PHICH settings all sit under "PHICh:", with allocation under "ALLocation:RATio" rather
      // than a per-subframe index like PDCCH.
      this.SetScpiCommand(m_PhichDespread, scpiRootSensLteDl + "PHICh:DESPread");
      this.SetScpiCommand(m_PhichAlloc, scpiRootSensLteDl + "PHICh:ALLocation:RATio");
      this.SetScpiCommand(m_PhichDuration, scpiRootSensLteDl + "PHICh:DURation");
      // The PRS configuration paths all sit under "PRS:", and the include flag registered earlier
      // uses the bare "PRS" node.
      this.SetScpiCommand(m_PrsActive, scpiRootSensLteDl + "PRS:ACTive");
      this.SetScpiCommand(m_PrsBandwidth, scpiRootSensLteDl + "PRS:BANDwidth");
      this.SetScpiCommand(m_PrsScaleFactor, scpiRootSensLteDl + "PRS:PWRBoost");
      this.SetScpiCommand(m_PrsConfigIndex, scpiRootSensLteDl + "PRS:INDex");
      this.SetScpiCommand(m_PrsNprs, scpiRootSensLteDl + "PRS:SUBFrame:NUMBer");
      // The MBSFn configuration likewise sits under "MBSFn:", next to the bare include path
      // registered with the other channel flags.
      this.SetScpiCommand(m_MbsfnActive, scpiRootSensLteDl + "MBSFn:ACTive");
      this.SetScpiCommand(m_MbsfnAreaId, scpiRootSensLteDl + "MBSFn:AID");
      this.SetScpiCommand(m_MbsfnRegionLength, scpiRootSensLteDl + "MBSFn:NMRLength");
      this.SetScpiCommand(m_MbsfnScaleFactor, scpiRootSensLteDl + "MBSFn:PWRBoost");

      // User Cumulative Parameters
      this.SetScpiCommand(m_DlUserCount, scpiRootSensLteDl + "COUNt", false, true);
      // The count registrations pass more than one trailing flag. The user count passes (false,
      // true), and the per-user allocation count adds a third false. The uplink count calls repeat
      // both forms exactly.
      this.SetScpiCommand(m_DlAllocCountArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:COUNt", false, true, false);
      // Codeword 0 paths here have no codeword node, while codeword 1 paths insert "CWONe". For
      // example, "USER<50>:PDSCh:MODulation:TYPE" is codeword 0 and
      // "USER<50>:PDSCh:CWONe:MODulation:TYPE" is codeword 1.
      this.SetScpiCommand(m_DlUserCW0ModTypeArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:MODulation:TYPE", false);
      this.SetScpiCommand(m_DlUserCW1ModTypeArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:CWONe:MODulation:TYPE", false);
      // Each ":COUPle" path is bound to its own array field, separate from the value array it sits
      // beside. The modulation type, power boost and EPRE arrays each have such a twin.
      this.SetScpiCommand(m_DlUserCW0ModTypeCoupleArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:MODulation:TYPE:COUPle", false);
      this.SetScpiCommand(m_DlUserCW1ModTypeCoupleArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:CWONe:MODulation:TYPE:COUPle", false);
      this.SetScpiCommand(m_DlUserCW0PowerBoostArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:PWRBoost", false);
      this.SetScpiCommand(m_DlUserCW1PowerBoostArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:CWONe:PWRBoost", false);
      this.SetScpiCommand(m_DlUserPerAntennaEpreArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:EPRE", false);
      this.SetScpiCommand(m_DlUserCW0PowerBoostCoupleArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:PWRBoost:COUPle", false);
      this.SetScpiCommand(m_DlUserCW1PowerBoostCoupleArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:CWONe:PWRBoost:COUPle", false);
      this.SetScpiCommand(m_DlUserPerAntennaEpreCoupleArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:EPRE:COUPle", false);

      // ADParams
      this.SetScpiCommand(m_QPSKCW0PowerBoost, scpiRootSensLteDl + "AUTO:PDSCh:QPSK:PWRBoost");
      // The per-modulation auto PDSCH paths are keyed by modulation rather than by user, under
      // "AUTO:PDSCh:<modulation>". Only QPSK, QAM16 and QAM64 are handled here, and QAM256 gets
      // the same suffixes in its own block further down.
      this.SetScpiCommand(m_QAM16CW0PowerBoost, scpiRootSensLteDl + "AUTO:PDSCh:QAM16:PWRBoost");
      this.SetScpiCommand(m_QAM64CW0PowerBoost, scpiRootSensLteDl + "AUTO:PDSCh:QAM64:PWRBoost");
      this.SetScpiCommand(m_QPSKCW1PowerBoost, scpiRootSensLteDl + "AUTO:PDSCh:QPSK:CWONe:PWRBoost");
      this.SetScpiCommand(m_QAM16CW1PowerBoost, scpiRootSensLteDl + "AUTO:PDSCh:QAM16:CWONe:PWRBoost");
      this.SetScpiCommand(m_QAM64CW1PowerBoost, scpiRootSensLteDl + "AUTO:PDSCh:QAM64:CWONe:PWRBoost");
      this.SetScpiCommand(m_QPSKPerAntennaEpre, scpiRootSensLteDl + "AUTO:PDSCh:QPSK:EPRE");
      this.SetScpiCommand(m_QAM16PerAntennaEpre, scpiRootSensLteDl + "AUTO:PDSCh:QAM16:EPRE");
      this.SetScpiCommand(m_QAM64PerAntennaEpre, scpiRootSensLteDl + "AUTO:PDSCh:QAM64:EPRE");
      // Unlike the modulation and power paths above, the enable paths name codeword 0 explicitly
      // as "CWZero", so the two codewords are "CWZero:ENABle" and "CWONe:ENABle".
      this.SetScpiCommand(m_DlUserCW0EnabledArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:CWZero:ENABle", false);
      this.SetScpiCommand(m_DlUserCW1EnabledArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:CWONe:ENABle", false);
      this.SetScpiCommand(m_QPSKCW0Enabled, scpiRootSensLteDl + "AUTO:PDSCh:QPSK:CWZero:ENABle");
      this.SetScpiCommand(m_QAM16CW0Enabled, scpiRootSensLteDl + "AUTO:PDSCh:QAM16:CWZero:ENABle");
      this.SetScpiCommand(m_QAM64CW0Enabled, scpiRootSensLteDl + "AUTO:PDSCh:QAM64:CWZero:ENABle");
      this.SetScpiCommand(m_QPSKCW1Enabled, scpiRootSensLteDl + "AUTO:PDSCh:QPSK:CWONe:ENABle");
      this.SetScpiCommand(m_QAM16CW1Enabled, scpiRootSensLteDl + "AUTO:PDSCh:QAM16:CWONe:ENABle");
      this.SetScpiCommand(m_QAM64CW1Enabled, scpiRootSensLteDl + "AUTO:PDSCh:QAM64:CWONe:ENABle");

      // Autodecode Params
      this.SetScpiCommand(m_DlAutoDecodeCW0EnabledArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:DECoded:PDSCh:CWZero:ENABle", false);
      // The auto-decoded per-user paths all sit under "USER<50>:DECoded:PDSCh". Here both
      // codewords are named explicitly for enable and power boost, while EPRE has no codeword
      // node.
      this.SetScpiCommand(m_DlAutoDecodeCW1EnabledArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:DECoded:PDSCh:CWONe:ENABle", false);
      this.SetScpiCommand(m_DlAutoDecodeCW0PowerBoostArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:DECoded:PDSCh:CWZero:PWRBoost", false);
      this.SetScpiCommand(m_DlAutoDecodeCW1PowerBoostArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:DECoded:PDSCh:CWONe:PWRBoost", false);
      this.SetScpiCommand(m_DlAutoDecodeEpreArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:DECoded:PDSCh:EPRE", false);

      // Release 9 auto decode
      this.SetScpiCommand(m_DlAutoPrecoding, scpiRootSensLteDl + "AUTO:PDSCh:PRECoding");
      // These Release 9 auto parameters are single values under "AUTO:PDSCh", one each for
      // precoding, layer count, codeword count, CDD and codebook index.
      this.SetScpiCommand(m_DlAutoNumLayers, scpiRootSensLteDl + "AUTO:PDSCh:NLAYers");
      this.SetScpiCommand(m_DlAutoNumCodeWords, scpiRootSensLteDl + "AUTO:PDSCh:NCODewords");
      this.SetScpiCommand(m_DlAutoCyclicDelayDiversity, scpiRootSensLteDl + "AUTO:PDSCh:CDD");
      this.SetScpiCommand(m_DlAutoCodeBookIndex, scpiRootSensLteDl + "AUTO:PDSCh:CBINdex");

      // Manual parameters
      this.SetScpiCommand(m_DlUserPrecodingTypeArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:PRECoding", false);
      // These are the per-user counterparts of the Release 9 auto values just above. They use the
      // same suffixes under "USER<50>:PDSCh" instead of "AUTO:PDSCh".
      this.SetScpiCommand(m_DlUserNumLayersArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:NLAYers", false);
      this.SetScpiCommand(m_DlUserNumCodeWordsArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:NCODewords", false);
      this.SetScpiCommand(m_DlUserCDDArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:CDD", false);
      this.SetScpiCommand(m_DlUserCodeBookIndexArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:PDSCh:CBINdex", false);

      // These per-modulation paths are not under the AUTO node. Each modulation follows one
      // pattern: "<mod>:RNTI", the bare "<mod>:UERS" include, and ":PWRBoost", ":ACTive", ":PORT"
      // and ":SCID" under the UERS node.
      this.SetScpiCommand(m_QPSKRNTI, scpiRootSensLteDl + "QPSK:RNTI");
      this.SetScpiCommand(m_QAM16RNTI, scpiRootSensLteDl + "QAM16:RNTI");
      this.SetScpiCommand(m_QAM64RNTI, scpiRootSensLteDl + "QAM64:RNTI");
      this.SetScpiCommand(m_QPSKUERSPowerBoost, scpiRootSensLteDl + "QPSK:UERS:PWRBoost");
      this.SetScpiCommand(m_QAM16UERSPowerBoost, scpiRootSensLteDl + "QAM16:UERS:PWRBoost");
      this.SetScpiCommand(m_QAM64UERSPowerBoost, scpiRootSensLteDl + "QAM64:UERS:PWRBoost");
      this.SetScpiCommand(m_QPSKUERSInclude, scpiRootSensLteDl + "QPSK:UERS");
      this.SetScpiCommand(m_QAM16UERSInclude, scpiRootSensLteDl + "QAM16:UERS");
      this.SetScpiCommand(m_QAM64UERSInclude, scpiRootSensLteDl + "QAM64:UERS");
      this.SetScpiCommand(m_QPSKUERSActive, scpiRootSensLteDl + "QPSK:UERS:ACTive");
      this.SetScpiCommand(m_QAM16UERSActive, scpiRootSensLteDl + "QAM16:UERS:ACTive");
      this.SetScpiCommand(m_QAM64UERSActive, scpiRootSensLteDl + "QAM64:UERS:ACTive");
      this.SetScpiCommand(m_QPSKUERSTxPortNumber, scpiRootSensLteDl + "QPSK:UERS:PORT");
      this.SetScpiCommand(m_QAM16UERSTxPortNumber, scpiRootSensLteDl + "QAM16:UERS:PORT");
      this.SetScpiCommand(m_QAM64UERSTxPortNumber, scpiRootSensLteDl + "QAM64:UERS:PORT");
      this.SetScpiCommand(m_QPSKUERSNScId, scpiRootSensLteDl + "QPSK:UERS:SCID");
      this.SetScpiCommand(m_QAM16UERSNScId, scpiRootSensLteDl + "QAM16:UERS:SCID");
      this.SetScpiCommand(m_QAM64UERSNScId, scpiRootSensLteDl + "QAM64:UERS:SCID");

      // The QAM256 group repeats every per-modulation suffix used above for QPSK, QAM16 and QAM64.
      // It is kept in one block instead of being interleaved with them.
      this.SetScpiCommand(m_QAM256CW0PowerBoost, scpiRootSensLteDl + "AUTO:PDSCh:QAM256:PWRBoost");
      this.SetScpiCommand(m_QAM256CW1PowerBoost, scpiRootSensLteDl + "AUTO:PDSCh:QAM256:CWONe:PWRBoost");
      this.SetScpiCommand(m_QAM256PerAntennaEpre, scpiRootSensLteDl + "AUTO:PDSCh:QAM256:EPRE");
      this.SetScpiCommand(m_QAM256CW0Enabled, scpiRootSensLteDl + "AUTO:PDSCh:QAM256:CWZero:ENABle");
      this.SetScpiCommand(m_QAM256CW1Enabled, scpiRootSensLteDl + "AUTO:PDSCh:QAM256:CWONe:ENABle");
      this.SetScpiCommand(m_QAM256RNTI, scpiRootSensLteDl + "QAM256:RNTI");
      this.SetScpiCommand(m_QAM256UERSPowerBoost, scpiRootSensLteDl + "QAM256:UERS:PWRBoost");
      this.SetScpiCommand(m_QAM256UERSInclude, scpiRootSensLteDl + "QAM256:UERS");
      this.SetScpiCommand(m_QAM256UERSActive, scpiRootSensLteDl + "QAM256:UERS:ACTive");
      this.SetScpiCommand(m_QAM256UERSTxPortNumber, scpiRootSensLteDl + "QAM256:UERS:PORT");
      this.SetScpiCommand(m_QAM256UERSNScId, scpiRootSensLteDl + "QAM256:UERS:SCID");

      // The per-user RNTI and UERS paths sit directly under "USER<50>" with no "PDSCh" node,
      // unlike the per-user PDSCH arrays.
      this.SetScpiCommand(m_DlUserRNTIArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:RNTI", false);
      this.SetScpiCommand(m_DlUserUERSIncludeArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:UERS", false);
      this.SetScpiCommand(m_DlUserUERSActiveArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:UERS:ACTive", false);
      this.SetScpiCommand(m_DlUserUERSPowerBoostArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:UERS:PWRBoost", false);
      this.SetScpiCommand(m_DlUserUERSTxPortArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:UERS:PORT", false);
      this.SetScpiCommand(m_DlUserUERSNScIdArray, scpiRootSensLteDl + "USER<" + 50.ToString() + ">:UERS:SCID", false);
      // This path uses the general prefix with ":DLINk:UERS", so it lies outside the profile
      // subtree.
      this.SetScpiCommand(m_UersWeightsCompensateChannelResponse, scpiRootSensLte + ":DLINk:UERS:CFRCompen");

      // Antenna configuration
      this.SetScpiCommand(m_AntennaElementSpacing, scpiRootSensLte + ":DLINk:AESPacing");
      // The antenna element spacing and element count are two direct children of ":DLINk" under
      // the general prefix.
      this.SetScpiCommand(m_NumElementsPerAntennaGroup, scpiRootSensLte + ":DLINk:AENumber");

      // The same IsPucchExtFormatEnabled flag gates this downlink block, the LTE Advanced PUSCH
      // block, the auto PUCCH N3 path and the per-user N3 pair. Clearing it drops all four groups
      // at once.
      if (_settings.IsPucchExtFormatEnabled)
      {
        // Release 10 parameters
        this.SetScpiCommand(m_CsiRsInclude, scpiRootSensLte + ":DLINk:PROFile:CSIRs");
        // Writing out ":DLINk:PROFile:" on the general prefix produces the same text as
        // scpiRootSensLteDl + "CSIRs:ACTive", so either spelling registers the same path.
        this.SetScpiCommand(m_CsiRsActive, scpiRootSensLte + ":DLINk:PROFile:CSIRs:ACTive");
        this.SetScpiCommand(m_CsiRsPortNumber, scpiRootSensLte + ":DLINk:PROFile:CSIRs:PORTs:NUMBer");
        this.SetScpiCommand(m_CsiRsConfigIndex, scpiRootSensLte + ":DLINk:PROFile:CSIRs:INDex");
        this.SetScpiCommand(m_CsiRsSubframeConfigIndex, scpiRootSensLte + ":DLINk:PROFile:CSIRs:SUBFrame:INDex");
        this.SetScpiCommand(m_CsiRsScaleFactor, scpiRootSensLte + ":DLINk:PROFile:CSIRs:PWRBoost");
        this.SetScpiCommand(m_CrossCarrierSchedulingEnabled, scpiRootSensLte + ":DLINk:PROFile:PDCCh:CCSCheduling");
        this.SetScpiCommand(m_CIFPresent, scpiRootSensLte + ":DLINk:PROFile:PDCCh:CIFPresence");
        // Unlike its neighbours, the carrier allocation flag lives under the direction-neutral
        // ":PROFile:CARRier" node, not under ":DLINk".
        this.SetScpiCommand(m_IsCarrierAllocated, scpiRootSensLte + ":PROFile:CARRier:ALLocated");
        this.SetScpiCommand(m_SchedulingCellId, scpiRootSensLte + ":DLINk:PROFile:PDCCh:SCID");
        this.SetScpiCommand(m_PdschStartSymbol, scpiRootSensLte + ":DLINk:PROFile:PDCCh:PSOSymbol");
        this.SetScpiCommand(m_ServingCellId, scpiRootSensLte + ":DLINk:PROFile:SCINdex");
      }

      // Uplink user parameters
      this.SetScpiCommand(m_PUSCHAutoInclude, scpiRootSensLteUl + "AUTO:PUSCh");
      // Each uplink channel has an auto include path of the form "AUTO:<channel>" and a per-user
      // array of the form "USER<50>:<channel>". PUSCH and PUCCH also have a ":DMRS" variant of
      // each.
      this.SetScpiCommand(m_PUSCHAutoDmrsInclude, scpiRootSensLteUl + "AUTO:PUSCh:DMRS");
      this.SetScpiCommand(m_PUCCHAutoInclude, scpiRootSensLteUl + "AUTO:PUCCh");
      this.SetScpiCommand(m_PUCCHAutoDmrsInclude, scpiRootSensLteUl + "AUTO:PUCCh:DMRS");
      this.SetScpiCommand(m_PRACHAutoInclude, scpiRootSensLteUl + "AUTO:PRACh");
      this.SetScpiCommand(m_SRSAutoInclude, scpiRootSensLteUl + "AUTO:SRS");
      // The per-user include arrays mirror the six auto include paths above in the same order.
      this.SetScpiCommand(m_PUSCHUserIncludeArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh", false);
      this.SetScpiCommand(m_PUSCHUserDmrsIncludeArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DMRS", false);
      this.SetScpiCommand(m_PUCCHUserIncludeArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh", false);
      this.SetScpiCommand(m_PUCCHUserDmrsIncludeArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:DMRS", false);
      this.SetScpiCommand(m_PRACHUserIncludeArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PRACh", false);
      this.SetScpiCommand(m_SRSUserIncludeArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS", false);

      // Auto Params
      this.SetScpiCommand(m_UlAutoCellId, scpiRootSensLteUl + "AUTO:CID");
      // The auto cell ID, RNTI, system frame number and hopping flags are single values under
      // "AUTO:". Their per-user arrays follow with the same suffixes under "USER<50>:".
      this.SetScpiCommand(m_UlAutoRNTI, scpiRootSensLteUl + "AUTO:RNTI");
      this.SetScpiCommand(m_UlAutoSysFrameNo, scpiRootSensLteUl + "AUTO:SFNumber");
      this.SetScpiCommand(m_UlAutoGroupHopping, scpiRootSensLteUl + "AUTO:HOPPing:GROup");
      this.SetScpiCommand(m_UlAutoSeqHopping, scpiRootSensLteUl + "AUTO:HOPPing:SEQuence");
      this.SetScpiCommand(m_UlAutoDetectPowerLevels, scpiRootSensLteUl + "AUTO[:DETect]:POWer");

      this.SetScpiCommand(m_UlUserCellIdArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:CID", false);
      this.SetScpiCommand(m_UlUserRNTIArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:RNTI", false);
      this.SetScpiCommand(m_UlUserSysFrameNoArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SFNumber", false);
      this.SetScpiCommand(m_UlUserGroupHoppingArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:HOPPing:GROup", false);
      this.SetScpiCommand(m_UlUserSeqHoppingArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:HOPPing:SEQuence", false);

      // Allocations
      this.SetScpiCommand(m_UlUserCount, scpiRootSensLteUl + "COUNt", false, true);
      // The slot counts use the same (false, true, false) argument form as the downlink allocation
      // count. The user count uses (false, true), matching the downlink user count.
      this.SetScpiCommand(m_UlPuschSlotCountArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:COUNt", false, true, false);
      this.SetScpiCommand(m_UlPucchSlotCountArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:COUNt", false, true, false);

      // PUSCH Auto Params
      this.SetScpiCommand(m_UlAutoPuschActive, scpiRootSensLteUl + "AUTO:PUSCh:ACTive");
      // The PUSCH auto parameters sit under "AUTO:PUSCh:". The DMRS-related ones sit under a
      // further "DMRS:" node, for example "AUTO:PUSCh:DMRS:CSHift".
      this.SetScpiCommand(m_UlAutoPuschUseChParams, scpiRootSensLteUl + "AUTO:PUSCh:DMRS:PARams");
      this.SetScpiCommand(m_UlAutoPuschNDmrs1, scpiRootSensLteUl + "AUTO:PUSCh:DMRS:ONE");
      this.SetScpiCommand(m_UlAutoPuschNDmrs2, scpiRootSensLteUl + "AUTO:PUSCh:DMRS:TWO");
      this.SetScpiCommand(m_UlAutoPuschDeltaSS, scpiRootSensLteUl + "AUTO:PUSCh:DSS");
      this.SetScpiCommand(m_UlAutoPuschFreqHopping, scpiRootSensLteUl + "AUTO:PUSCh:FHOPping");
      this.SetScpiCommand(m_UlAutoPuschFreqHopOffset, scpiRootSensLteUl + "AUTO:PUSCh:NRBHo");
      this.SetScpiCommand(m_UlAutoPuschFreqHopNsb, scpiRootSensLteUl + "AUTO:PUSCh:NSB");
      this.SetScpiCommand(m_UlAutoPuschSyncSlot, scpiRootSensLteUl + "AUTO:PUSCh:SSLot");
      // The sync slot and its auto switch share the "AUTO:PUSCh:SSLot" node, and the same pairing
      // appears for PUCCH and SRS.
      this.SetScpiCommand(m_UlAutoPuschAutoSync, scpiRootSensLteUl + "AUTO:PUSCh:SSLot:AUTO");
      // The resource block start and end are two separate paths under "AUTO:PUSCh:RB:".
      this.SetScpiCommand(m_UlAutoPuschRBStart, scpiRootSensLteUl + "AUTO:PUSCh:RB:STARt");
      this.SetScpiCommand(m_UlAutoPuschRBEnd, scpiRootSensLteUl + "AUTO:PUSCh:RB:END");
      this.SetScpiCommand(m_UlAutoPuschPowerBoost, scpiRootSensLteUl + "AUTO:PUSCh:PWRBoost");
      this.SetScpiCommand(m_UlAutoPuschDmrsGroup, scpiRootSensLteUl + "AUTO:PUSCh:DMRS:GROup");
      this.SetScpiCommand(m_UlAutoPuschDmrsSeq, scpiRootSensLteUl + "AUTO:PUSCh:DMRS:SEQuence");
      this.SetScpiCommand(m_UlAutoPuschDmrsCyclicShift, scpiRootSensLteUl + "AUTO:PUSCh:DMRS:CSHift");
      this.SetScpiCommand(m_UlAutoPuschDmrsPowerBoost, scpiRootSensLteUl + "AUTO:PUSCh:DMRS:PWRBoost");
      this.SetScpiCommand(m_UlAutoPuschModulationType, scpiRootSensLteUl + "AUTO:PUSCh:MODulation:TYPE");

      if (_settings.IsPucchExtFormatEnabled)
      {
        // LTE Advanced
        this.SetScpiCommand(m_UlAutoPuschCSFromDci, scpiRootSensLteUl + "AUTO:PUSCh:CSFDci");
        // In this LTE Advanced block, each auto PUSCH path is matched by a per-user array with the
        // same suffix.
        this.SetScpiCommand(m_UlAutoPuschCSField, scpiRootSensLteUl + "AUTO:PUSCh:CSField");
        this.SetScpiCommand(m_UlAutoPuschLayerIndex, scpiRootSensLteUl + "AUTO:PUSCh:LINDex");
        this.SetScpiCommand(m_UlAutoPuschOcc, scpiRootSensLteUl + "AUTO:PUSCh:OCCode");
        this.SetScpiCommand(m_UlUserPuschCSFromDciArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:CSFDci", false);
        this.SetScpiCommand(m_UlUserPuschCSFieldArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:CSField", false);
        this.SetScpiCommand(m_UlUserPuschLayerIndexArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:LINDex", false);
        this.SetScpiCommand(m_UlUserPuschOccArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:OCCode", false);
      }

      // PUSCH User Params
      this.SetScpiCommand(m_UlUserPuschActiveArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:ACTive", false);
      // From the active flag through the auto sync flag, the per-user PUSCH arrays have no
      // ":COUPle" twin.
      this.SetScpiCommand(m_UlUserPuschUseChParamsArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DMRS:PARams", false);
      this.SetScpiCommand(m_UlUserPuschNDmrs1Array, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DMRS:ONE", false);
      this.SetScpiCommand(m_UlUserPuschNDmrs2Array, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DMRS:TWO", false);
      this.SetScpiCommand(m_UlUserPuschDeltaSSArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DSS", false);
      this.SetScpiCommand(m_UlUserPuschFreqHoppingArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:FHOPping", false);
      this.SetScpiCommand(m_UlUserPuschFreqHopOffsetArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:NRBHo", false);
      this.SetScpiCommand(m_UlUserPuschFreqHopNsbArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:NSB", false);
      this.SetScpiCommand(m_UlUserPuschSyncSlotArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:SSLot", false);
      this.SetScpiCommand(m_UlUserPuschAutoSyncArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:SSLot:AUTO", false);
      // From the RB start onward, each per-user PUSCH value path is followed by a ":COUPle" twin
      // bound to a separate field. This runs through the mirroring pair.
      this.SetScpiCommand(m_UlUserPuschRBStartArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:RB:STARt", false);
      this.SetScpiCommand(m_UlUserPuschRBStartCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:RB:STARt:COUPle", false);
      this.SetScpiCommand(m_UlUserPuschRBEndArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:RB:END", false);
      this.SetScpiCommand(m_UlUserPuschRBEndCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:RB:END:COUPle", false);
      this.SetScpiCommand(m_UlUserPuschModTypeArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:MODulation:TYPE", false);
      this.SetScpiCommand(m_UlUserPuschModTypeCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:MODulation:TYPE:COUPle", false);
      this.SetScpiCommand(m_UlUserPuschPowerBoostArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:PWRBoost", false);
      this.SetScpiCommand(m_UlUserPuschPowerBoostCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:PWRBoost:COUPle", false);
      this.SetScpiCommand(m_UlUserPuschDmrsGroupArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DMRS:GROup", false);
      this.SetScpiCommand(m_UlUserPuschDmrsGroupCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DMRS:GROup:COUPle", false);
      this.SetScpiCommand(m_UlUserPuschDmrsSeqArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DMRS:SEQuence", false);
      this.SetScpiCommand(m_UlUserPuschDmrsSeqCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DMRS:SEQuence:COUPle", false);
      this.SetScpiCommand(m_UlUserPuschDmrsCyclicShiftArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DMRS:CSHift", false);
      this.SetScpiCommand(m_UlUserPuschDmrsCyclicShiftCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DMRS:CSHift:COUPle", false);
      this.SetScpiCommand(m_UlUserPuschDmrsPowerBoostArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DMRS:PWRBoost", false);
      this.SetScpiCommand(m_UlUserPuschDmrsPowerBoostCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:DMRS:PWRBoost:COUPle", false);
      // The mirroring arrays use the "CTNB" keyword, so their paths are "USER<50>:PUSCh:CTNB" and
      // "USER<50>:PUSCh:CTNB:COUPle".
      this.SetScpiCommand(m_UlUserPuschMirroringArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:CTNB", false);
      this.SetScpiCommand(m_UlUserPuschMirroringCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUSCh:CTNB:COUPle", false);

      // PUCCH Params
      this.SetScpiCommand(m_UlAutoPucchActive, scpiRootSensLteUl + "AUTO:PUCCh:ACTive");
      // The PUCCH auto parameters use the same "AUTO:<channel>:" layout as PUSCH.
      this.SetScpiCommand(m_UlAutoPucchUseChParams, scpiRootSensLteUl + "AUTO:PUCCh:DMRS:PARams");
      this.SetScpiCommand(m_UlAutoPucchNRB2, scpiRootSensLteUl + "AUTO:PUCCh:NRB:TWO");
      this.SetScpiCommand(m_UlAutoPucchNCS1, scpiRootSensLteUl + "AUTO:PUCCh:NCS:ONE");
      this.SetScpiCommand(m_UlAutoPucchN1, scpiRootSensLteUl + "AUTO:PUCCh:N:ONE");
      this.SetScpiCommand(m_UlAutoPucchN2, scpiRootSensLteUl + "AUTO:PUCCh:N:TWO");
      if (_settings.IsPucchExtFormatEnabled)
      {
        // N3 is added to the auto PUCCH set only under the extended format flag. N1 and N2 are
        // always registered.
        this.SetScpiCommand(m_UlAutoPucchN3, scpiRootSensLteUl + "AUTO:PUCCh:N:THRee");
      }
      this.SetScpiCommand(m_UlAutoPucchDeltaShift, scpiRootSensLteUl + "AUTO:PUCCh:SHIFt");
      this.SetScpiCommand(m_UlAutoPucchSyncSlot, scpiRootSensLteUl + "AUTO:PUCCh:SSLot");
      this.SetScpiCommand(m_UlAutoPucchAutoSync, scpiRootSensLteUl + "AUTO:PUCCh:SSLot:AUTO");
      this.SetScpiCommand(m_UlAutoPucchFirstRB, scpiRootSensLteUl + "AUTO:PUCCh:RB");
      this.SetScpiCommand(m_UlAutoPucchFormat, scpiRootSensLteUl + "AUTO:PUCCh:FORMat");
      this.SetScpiCommand(m_UlAutoPucchCyclicShift, scpiRootSensLteUl + "AUTO:PUCCh:CSHift");
      this.SetScpiCommand(m_UlAutoPucchOS, scpiRootSensLteUl + "AUTO:PUCCh:OS");
      this.SetScpiCommand(m_UlAutoPucchPowerBoost, scpiRootSensLteUl + "AUTO:PUCCh:PWRBoost");
      this.SetScpiCommand(m_UlAutoPucchDmrsGroup, scpiRootSensLteUl + "AUTO:PUCCh:DMRS:GROup");
      this.SetScpiCommand(m_UlAutoPucchDmrsPowerBoost, scpiRootSensLteUl + "AUTO:PUCCh:DMRS:PWRBoost");
      // The auto-detect switch sits under "FNPucch:AUTO", not under the "AUTO[:DETect]" form used
      // by the downlink and uplink power paths.
      this.SetScpiCommand(m_UlAutoPucchAutoDetect, scpiRootSensLteUl + "AUTO:PUCCh:FNPucch:AUTO");

      // The active, DMRS parameter, NRB2, NCS1, N2, shift and sync slot arrays have no ":COUPle"
      // twin. N1, first RB, format, cyclic shift, OS, power boost and both DMRS value arrays each
      // do.
      this.SetScpiCommand(m_UlUserPucchActiveArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:ACTive", false);
      this.SetScpiCommand(m_UlUserPucchUseChParamsArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:DMRS:PARams", false);
      this.SetScpiCommand(m_UlUserPucchNRB2Array, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:NRB:TWO", false);
      this.SetScpiCommand(m_UlUserPucchNCS1Array, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:NCS:ONE", false);
      this.SetScpiCommand(m_UlUserPucchN1Array, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:N:ONE", false);
      this.SetScpiCommand(m_UlUserPucchN1CoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:N:ONE:COUPle", false);
      this.SetScpiCommand(m_UlUserPucchN2Array, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:N:TWO", false);
      this.SetScpiCommand(m_UlUserPucchDeltaShiftArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:SHIFt", false);
      this.SetScpiCommand(m_UlUserPucchSyncSlotArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:SSLot", false);
      this.SetScpiCommand(m_UlUserPucchAutoSyncArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:SSLot:AUTO", false);
      this.SetScpiCommand(m_UlUserPucchFirstRBArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:RB", false);
      this.SetScpiCommand(m_UlUserPucchFirstRBCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:RB:COUPle", false);
      this.SetScpiCommand(m_UlUserPucchFormatArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:FORMat", false);
      this.SetScpiCommand(m_UlUserPucchFormatCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:FORMat:COUPle", false);
      this.SetScpiCommand(m_UlUserPucchCyclicShiftArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:CSHift", false);
      this.SetScpiCommand(m_UlUserPucchCyclicShiftCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:CSHift:COUPle", false);
      this.SetScpiCommand(m_UlUserPucchOSArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:OS", false);
      this.SetScpiCommand(m_UlUserPucchOSCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:OS:COUPle", false);
      this.SetScpiCommand(m_UlUserPucchPowerBoostArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:PWRBoost", false);
      this.SetScpiCommand(m_UlUserPucchPowerBoostCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:PWRBoost:COUPle", false);
      this.SetScpiCommand(m_UlUserPucchDmrsGroupArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:DMRS:GROup", false);
      this.SetScpiCommand(m_UlUserPucchDmrsGroupCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:DMRS:GROup:COUPle", false);
      this.SetScpiCommand(m_UlUserPucchDmrsPowerBoostArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:DMRS:PWRBoost", false);
      this.SetScpiCommand(m_UlUserPucchDmrsPowerBoostCoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:DMRS:PWRBoost:COUPle", false);
      if (_settings.IsPucchExtFormatEnabled)
      {
        // The per-user N3 value and its ":COUPle" twin are gated by the same flag as the auto N3
        // path, so the auto and per-user N3 registrations appear or vanish together.
        this.SetScpiCommand(m_UlUserPucchN3Array, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:N:THRee", false);
        this.SetScpiCommand(m_UlUserPucchN3CoupleArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PUCCh:N:THRee:COUPle", false);
      }

      // PRACH Auto Params
      this.SetScpiCommand(m_UlAutoPrachActive, scpiRootSensLteUl + "AUTO:PRACh:ACTive");
      // The PRACH auto parameters sit under "AUTO:PRACh:". The per-user arrays after them repeat
      // the same eight suffixes under "USER<50>:PRACh:" with no ":COUPle" twins.
      this.SetScpiCommand(m_UlAutoPrachNRAprb, scpiRootSensLteUl + "AUTO:PRACh:NRAPrb");
      this.SetScpiCommand(m_UlAutoPrachConfigIdx, scpiRootSensLteUl + "AUTO:PRACh:CINDex");
      this.SetScpiCommand(m_UlAutoPrachRootSeqIdx, scpiRootSensLteUl + "AUTO:PRACh:LRSindex");
      this.SetScpiCommand(m_UlAutoPrachCSSet, scpiRootSensLteUl + "AUTO:PRACh:CSSet");
      this.SetScpiCommand(m_UlAutoPrachCSConfig, scpiRootSensLteUl + "AUTO:PRACh:NCSConfig");
      this.SetScpiCommand(m_UlAutoPrachPreambleID, scpiRootSensLteUl + "AUTO:PRACh:PINDex");
      this.SetScpiCommand(m_UlAutoPrachPowerBoost, scpiRootSensLteUl + "AUTO:PRACh:PWRBoost");

      // PRACH User Params
      this.SetScpiCommand(m_UlUserPrachActiveArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PRACh:ACTive", false);
      // The per-user PRACH arrays keep the auto order, from active through power boost.
      this.SetScpiCommand(m_UlUserPrachNRAprbArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PRACh:NRAPrb", false);
      this.SetScpiCommand(m_UlUserPrachConfigIdxArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PRACh:CINDex", false);
      this.SetScpiCommand(m_UlUserPrachRootSeqIdxArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PRACh:LRSindex", false);
      this.SetScpiCommand(m_UlUserPrachCSSetArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PRACh:CSSet", false);
      this.SetScpiCommand(m_UlUserPrachCSConfigArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PRACh:NCSConfig", false);
      this.SetScpiCommand(m_UlUserPrachPreambleIDArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PRACh:PINDex", false);
      this.SetScpiCommand(m_UlUserPrachPowerBoostArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:PRACh:PWRBoost", false);

      // SRS Auto Params
      this.SetScpiCommand(m_UlAutoSRSActive, scpiRootSensLteUl + "AUTO:SRS:ACTive");
      // The SRS auto parameters sit under "AUTO:SRS:" and pair the sync slot with its ":AUTO"
      // switch, as the PUSCH and PUCCH groups do.
      this.SetScpiCommand(m_UlAutoSRSSyncSlot, scpiRootSensLteUl + "AUTO:SRS:SSLot");
      this.SetScpiCommand(m_UlAutoSRSAutoSync, scpiRootSensLteUl + "AUTO:SRS:SSLot:AUTO");
      this.SetScpiCommand(m_UlAutoSRSCyclicShift, scpiRootSensLteUl + "AUTO:SRS:CSHift");
      this.SetScpiCommand(m_UlAutoSRSBWConfig, scpiRootSensLteUl + "AUTO:SRS:BCONfig");
      this.SetScpiCommand(m_UlAutoSRSBandwidth, scpiRootSensLteUl + "AUTO:SRS:BWIDth");
      this.SetScpiCommand(m_UlAutoSRSSubCarrierOffset, scpiRootSensLteUl + "AUTO:SRS:TCOMb");
      this.SetScpiCommand(m_UlAutoSRSHoppingBW, scpiRootSensLteUl + "AUTO:SRS:HBWidth");
      this.SetScpiCommand(m_UlAutoSRSFreqDomainPosition, scpiRootSensLteUl + "AUTO:SRS:FDPosition");
      this.SetScpiCommand(m_UlAutoSRSSubFrameConfig, scpiRootSensLteUl + "AUTO:SRS:SFConfig");
      this.SetScpiCommand(m_UlAutoSRSPowerBoost, scpiRootSensLteUl + "AUTO:SRS:PWRBoost");
      this.SetScpiCommand(m_UlAutoSRSConfigIdx, scpiRootSensLteUl + "AUTO:SRS:CINDex");

      // SRS User Params
      this.SetScpiCommand(m_UlUserSRSActiveArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS:ACTive", false);
      // The per-user SRS arrays mirror the twelve auto SRS suffixes in the same order under
      // "USER<50>:SRS:".
      this.SetScpiCommand(m_UlUserSRSSyncSlotArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS:SSLot", false);
      this.SetScpiCommand(m_UlUserSRSAutoSyncArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS:SSLot:AUTO", false);
      this.SetScpiCommand(m_UlUserSRSCyclicShiftArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS:CSHift", false);
      this.SetScpiCommand(m_UlUserSRSBWConfigArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS:BCONfig", false);
      this.SetScpiCommand(m_UlUserSRSBandwidthArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS:BWIDth", false);
      this.SetScpiCommand(m_UlUserSRSSubCarrierOffsetArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS:TCOMb", false);
      this.SetScpiCommand(m_UlUserSRSHoppingBWArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS:HBWidth", false);
      this.SetScpiCommand(m_UlUserSRSFreqDomainPositionArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS:FDPosition", false);
      this.SetScpiCommand(m_UlUserSRSSubFrameConfigArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS:SFConfig", false);
      this.SetScpiCommand(m_UlUserSRSPowerBoostArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS:PWRBoost", false);
      this.SetScpiCommand(m_UlUserSRSConfigIdxArray, scpiRootSensLteUl + "USER<" + 50.ToString() + ">:SRS:CINDex", false);

      // Advanced Parameters
      // Signal Conditions
      this.SetScpiCommand(m_CpLengthMode, scpiRootSensLte + ":DLINk:SYNC:CPLength");
      // One field, m_CpLengthMode, gets its downlink sync path from SetScpiCommand on the line
      // above and an uplink sync path here through SetScpiCommandAlias. One setting is therefore
      // reachable under both directions.
      this.SetScpiCommandAlias(m_CpLengthMode, scpiRootSensLte + ":ULINk:SYNC:CPLength");
      this.SetScpiCommand(m_EqTrainingMovingAvg, scpiRootSensLte + ":EQUalizer:TRAining:MAFilter");
      // The moving-average filter switch and its length share the ":EQUalizer:TRAining:MAFilter"
      // node, and the training mode sits beside them.
      this.SetScpiCommand(m_EqTrainingMovingAvgLength, scpiRootSensLte + ":EQUalizer:TRAining:MAFilter:LENGth");
      // This field is registered only through the alias call, with an uplink sync path, and is not
      // paired with a SetScpiCommand call in this method.
      this.SetScpiCommandAlias(m_EvmMinimizationIqOffset, scpiRootSensLte + ":ULINk:SYNC:IQOComp");
      this.SetScpiCommand(m_ULEqTrainingMode, scpiRootSensLte + ":EQUalizer:TRAining:MODE");
      this.SetScpiCommand(m_EvmWindowLengthMode, scpiRootSensLte + ":WINDow:LENGth");
      // The window length mode and its custom sample count share the ":WINDow:LENGth" node. The
      // count extends it with ":CUSTom".
      this.SetScpiCommand(m_EvmWindowLengthSamp, scpiRootSensLte + ":WINDow:LENGth:CUSTom");

      // EVM Minimization
      this.SetScpiCommandAlias(m_EvmMinimizationTiming, scpiRootSensLte + ":PILot:TRACk:TIMing");
      // The timing, phase and amplitude tracking fields are all registered through the alias call
      // under ":PILot:TRACk:".
      this.SetScpiCommandAlias(m_EvmMinimizationFrequency, scpiRootSensLte + ":PILot:TRACk:PHASe");
      this.SetScpiCommandAlias(m_EvmMinimizationAmplitude, scpiRootSensLte + ":PILot:TRACk:AMPLitude");

      // IQ Impairment Removal
      this.SetScpiCommand(m_IQImbalanceFreqComp, scpiRootSensLte + ":IQIMbalance:FCOMpen");

      // Advanced Parameters  
      this.SetScpiCommand(m_EvmExcludeTranTime, scpiRootSensLte + ":EETTime");
      // These advanced uplink paths use the general prefix with ":ULINk:". The frequency center,
      // low and high values are three siblings under ":ULINk:FREQuency:".
      this.SetScpiCommand(m_ChannelCondition, scpiRootSensLte + ":ULINk:FLATness:CHANnel:CONDition");
      this.SetScpiCommand(m_FreqUlCenter, scpiRootSensLte + ":ULINk:FREQuency:CENTer");
      this.SetScpiCommand(m_FreqUlLow, scpiRootSensLte + ":ULINk:FREQuency:LOW");
      this.SetScpiCommand(m_FreqUlHigh, scpiRootSensLte + ":ULINk:FREQuency:HIGH");
      // The HOModulation state path is registered only when IncludeHOM is set.
      if (_settings.IncludeHOM)
      {
        this.SetScpiCommand(m_HOMEnabled, scpiRootSensLte + ":HOModulation:STATe");
      }

      //PDSCH IQ Reference Generator
      this.SetScpiCommand(m_PdschIqRefGenMode, scpiRootSensLte + ":DLINk:PDSCh:IQ:REFerence");

      // The RNTI decode ranges come as minimum and maximum pairs for RA and TPC. All four are
      // registered or skipped together on IncludeDecodeRnti.
      if (_settings.IncludeDecodeRnti)
      {
        this.SetScpiCommand(m_DLDecRaRntiRangeMinVal, scpiRootSensLte + ":DLINk:DECode:RNTI:MINimum:RA");
        this.SetScpiCommand(m_DLDecRaRntiRangeMaxVal, scpiRootSensLte + ":DLINk:DECode:RNTI:MAXimum:RA");
        this.SetScpiCommand(m_DLDecTpcRntiRangeMinVal, scpiRootSensLte + ":DLINk:DECode:RNTI:MINimum:TPC");
        this.SetScpiCommand(m_DLDecTpcRntiRangeMaxVal, scpiRootSensLte + ":DLINk:DECode:RNTI:MAXimum:TPC");
      }

      // The DCI format include path is registered only when IncludeDecodeDciFormat is set.
      if (_settings.IncludeDecodeDciFormat)
      {
        this.SetScpiCommand(m_DLDCIFormatDetectInclude, scpiRootSensLte + ":DLINk:DECode:DFINclude");
      }

      // UL PUSCH Decode Type
      if (_settings.IncludePuschDecodeType)
      {
        // The PUSCH decode type is the last registration, and it exists only when
        // IncludePuschDecodeType is set. Each _settings flag in this method guards only its own
        // block, so these flags can be combined freely.
        this.SetScpiCommand(m_ULPUSCHDecodeType, scpiRootSensLte + ":ULINk:DECode:PUSCh");
      }
    }
  }   //  end class LteCevmSetupStateFactory
}
