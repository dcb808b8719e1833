/*
 * Builds the parameter set for a multi-antenna WLAN EVM measurement. The constructor gives each
 * parameter object a key, limits, a default and a matching starting value, plus a save/recall
 * kind, and passes most of them to SetScpiCommand with a command path. All of this happens once in
 * the constructor, which fills the private fields, and nothing else in the class reassigns them.
 * The only runtime path is through two immediate actions: each runs a private callback bound at
 * construction, which forwards to a public delegate field that other code can assign at any time.
 * Several four-element integer arrays hold per-trace stream, channel and segment defaults which,
 * read index by index, cover every stream/channel pair of a 2x2 set.
 */
using System;
using System.IO;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Measurements.WlanEvm;
using BriroDor.InstInterfaces;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.WlanEvmMimo
{
    /// <summary>
    /// An empty DesignerCategory is the usual System.ComponentModel way to keep Visual Studio from
    /// opening the class in its component designer.
    /// </summary>
    [DesignerCategory("")]
    public class EvmMimoParameterStateFactory : StateFactoryBase
    {
       #region ValueDataObject

       /// <summary>
       /// Upper bound for the result stream, channel and segment indices. The constructor copies
       /// the int into each MaxValue, so changing this public static later does not alter
       /// parameters that were already built.
       /// </summary>
       public static int MAX_WLAN_EVM_MIMO = 8;
       /// <summary>
       /// Every field below is private and is assigned only in the constructor. Each one holds a
       /// single parameter object for the lifetime of the factory.
       /// </summary>
       private IEnumParameter _mimoType;
       private IEnumParameter _mimoMatrixType;
       /// <summary>
       /// The two immediate actions differ only in their command path and in which public delegate
       /// their callback forwards to.
       /// </summary>
       private ImmediateAction _saveRawDataImm;
       private ImmediateAction _saveRawDataImmNoChange;
       private IBooleanParameter _doHwAbort;
       private ITimeParameter _mimoTriggerTimeout;
       private IIntParameter _mimoWaitLoopCount;
       private IBooleanParameter _mimoSavePhyReq;
       private IBooleanParameter _mimoSaveRawData;
       private IBooleanParameter _mimoSaveVsaData;
       private IEnumParameter _mimoSaveVsaDataType;
       private IBooleanParameter _mimoSavePhyRawData;
       private IBooleanParameter _mimoFFTSemMBurstDetect;
       private IBooleanParameter _mimoEvmMBurstDetect;
       private IBooleanParameter _mimoEvmMBurstFilterShort;
       private IIntParameter _mimoResultStreamIndex;
       private IIntParameter _mimoResultChannelIndex;
       private IIntParameter _mimoResultSegmentIndex;
       private IIntParameterArray _mimoCurrentMarkerTraceIndexArray;
       private IIntParameterArray _mimoFreqResStrmArray;
       private IIntParameterArray _mimoFreqResChanArray;
       private IIntParameterArray _mimoFreqResSegArray;
       private IIntParameterArray _mimoEqImpulseStrmArray;
       private IIntParameterArray _mimoEqImpulseChanArray;
       private IIntParameterArray _mimoEqImpulseSegArray;
       private IntParameter _mimoCurrentSelectedTrace;
       private IntParameterArray _currViewStreamArray;
       private IntParameterArray _currViewChanArray;
       private IntParameterArray _currViewSegArray;
       private IntParameter _mimoViewPageNumber;
       private EnumParameter _evsViewSelect;
       private DoubleParameter _mimoActAntThreshHold;
       private IIntParameter _mimoActiveWindow;

       /// <summary>
       /// Fourteen trace identifiers, each tagged with a ScpiName that is identical to the member
       /// name. They form groups of two (IQP, EVC, EVS) and four (FR, EIR), and the four-member
       /// groups match the size of the four-element FreqRes and EqImpulse arrays.
       /// </summary>
       public enum MarkerTraceOfView
       {
           [ScpiName("IQPMimo1")]
           IQPMimo1,
           [ScpiName("IQPMimo2")]
           IQPMimo2,
           [ScpiName("FRMimo1")]
           FRMimo1,
           [ScpiName("FRMimo2")]
           FRMimo2,
           [ScpiName("FRMimo3")]
           FRMimo3,
           [ScpiName("FRMimo4")]
           FRMimo4,
           [ScpiName("EVCMimo1")]
           EVCMimo1,
           [ScpiName("EVCMimo2")]
           EVCMimo2,
           [ScpiName("EVSMimo1")]
           EVSMimo1,
           [ScpiName("EVSMimo2")]
           EVSMimo2,
           [ScpiName("EIRMimo1")]
           EIRMimo1,
           [ScpiName("EIRMimo2")]
           EIRMimo2,
           [ScpiName("EIRMimo3")]
           EIRMimo3,
           [ScpiName("EIRMimo4")]
           EIRMimo4
       }


        /// <summary>
        /// Each parameter is built in the same order: create, set the key, set the limits, set
        /// DefaultValue and then Value to the same value so it starts at its default, set
        /// SaveRecallType, and call SetScpiCommand. The measurement-setup parameters use
        /// SaveRecallKind.Mode, while the save switches, the diagnostic switches and most of the
        /// view arrays use None.
        /// </summary>
        public EvmMimoParameterStateFactory(IDataDictionary data)
            : base("EvmMimoParameterStateFactory")
        {

            _mimoType = new EnumParameter<WlanMimoType>();
            _mimoType.Key = NameStrings.MimoType;

            // The two-segment SISO member is added only when the static capability flag is set,
            // and it is then listed ahead of Mimo2X2. The default is set to Mimo2X2 regardless, so
            // the starting type does not depend on the flag.
            if (WlanEvmMimo.SisoTwo80Capability)
            {
                _mimoType.Members.Add(new EnumMemberInfo(WlanMimoType.SisoTwo80, "Two Seg 1x1", "M1M1", 1,true,true));//Add Two segment of SISO 
            }

            // The fourth constructor argument follows the NxN in each label: 2, 3, 4, 6, 8, with 1
            // for the single-antenna entry above.
            _mimoType.Members.Add(new EnumMemberInfo(WlanMimoType.Mimo2X2, "MIMO 2x2", "M2M2", 2, true, true));
            _mimoType.Members.Add(new EnumMemberInfo(WlanMimoType.Mimo3X3, "MIMO 3x3", "M3M3", 3, true, true));
            _mimoType.Members.Add(new EnumMemberInfo(WlanMimoType.Mimo4X4, "MIMO 4x4", "M4M4", 4, true, true));
            _mimoType.Members.Add(new EnumMemberInfo(WlanMimoType.Mimo6X6, "MIMO 6x6", "M6M6", 6, true, true));
            _mimoType.Members.Add(new EnumMemberInfo(WlanMimoType.Mimo8X8, "MIMO 8x8", "M8M8", 8, true, true));

            _mimoType.DefaultValue = WlanMimoType.Mimo2X2;
            _mimoType.Value = WlanMimoType.Mimo2X2;
            _mimoType.SaveRecallType = SaveRecallKind.Mode;
            SetScpiCommand(_mimoType, "[:SENSe]:EVMMimo:TYPE");

            // Three matrix choices with indices 0 to 2. DirectMap is both the first member and the
            // default.
            _mimoMatrixType = new EnumParameter<MimoMatrixType>();
            _mimoMatrixType.Key = BriroDor.Measurements.WlanEvm.NameStrings.MimoMatrixType;

            _mimoMatrixType.Members.Add(new EnumMemberInfo(MimoMatrixType.DirectMap, "Direct Mapping", "DMAP", 0, true, true));
            _mimoMatrixType.Members.Add(new EnumMemberInfo(MimoMatrixType.Fourier, "Fourier", "FOURier", 1, true, true));
            _mimoMatrixType.Members.Add(new EnumMemberInfo(MimoMatrixType.AutoDetect, "Auto Detect", "AUTO", 2, true, true));
            
            _mimoMatrixType.DefaultValue = MimoMatrixType.DirectMap;
            _mimoMatrixType.Value = MimoMatrixType.DirectMap;
            _mimoMatrixType.SaveRecallType = SaveRecallKind.Mode;
            SetScpiCommand(_mimoMatrixType, "[:SENSe]:EVMMimo:MTYPe");


            // IsArray false marks this as a single action, not a per-index one. The callback is
            // bound to the private method rather than to DoSaveRawDataImm itself, so a handler
            // assigned to that field after construction is still picked up when the action fires.
            _saveRawDataImm = new ImmediateAction();
            _saveRawDataImm.IsArray = false;
            _saveRawDataImm.CustomerVisible = true;
            _saveRawDataImm.CallbackDelegate = new VoidVoidDelegate(SaveRawDataImmediately);
            SetScpiCommand(_saveRawDataImm, "[:SENSe]:EVMMimo:SRIMm");

            // Built the same way as the action above, under its own NOCHange command path. Its
            // callback forwards to DoSaveRawDataImmNoChange instead.
            _saveRawDataImmNoChange = new ImmediateAction();
            _saveRawDataImmNoChange.IsArray = false;
            _saveRawDataImmNoChange.CustomerVisible = true;
            _saveRawDataImmNoChange.CallbackDelegate = new VoidVoidDelegate(SaveRawDataImmediatelyNoChange);
            SetScpiCommand(_saveRawDataImmNoChange, "[:SENSe]:EVMMimo:SRIMm:NOCHange");


            // The range is 0 to 999, and both the default and the starting value are 0.001.
            // SaveRecallKind.None keeps the value out of the recall state, so it starts at 0.001
            // in each new factory.
            _mimoTriggerTimeout = new TimeParameter();
            _mimoTriggerTimeout.Key = BriroDor.Measurements.WlanEvm.NameStrings.MimoTriggerTimeOut;
            _mimoTriggerTimeout.MaxValue = 999;
            _mimoTriggerTimeout.MinValue = 0;
            _mimoTriggerTimeout.DefaultValue = 0.001;
            _mimoTriggerTimeout.Value = 0.001;
            _mimoTriggerTimeout.SaveRecallType = SaveRecallKind.None;
            SetScpiCommand(_mimoTriggerTimeout, "[:SENSe]:EVMMimo:TTIMeout");

            // The count may run from 0 to 9999 and starts at 100.
            _mimoWaitLoopCount = new IntParameter();
            _mimoWaitLoopCount.Key = BriroDor.Measurements.WlanEvm.NameStrings.MimoWaitLoopCount;
            _mimoWaitLoopCount.MaxValue = 9999;
            _mimoWaitLoopCount.MinValue = 0;
            _mimoWaitLoopCount.DefaultValue = 100;
            _mimoWaitLoopCount.Value = 100;
            _mimoWaitLoopCount.SaveRecallType = SaveRecallKind.None;
            SetScpiCommand(_mimoWaitLoopCount, "[:SENSe]:EVMMimo:WLCount");

            // Four boolean switches follow with the same pattern: false by default, and excluded
            // from save/recall.
            _mimoSavePhyReq = new BooleanParameter();
            _mimoSavePhyReq.Key = BriroDor.Measurements.WlanEvm.NameStrings.MimoSavePhyReq;
            _mimoSavePhyReq.DefaultValue = false;
            _mimoSavePhyReq.Value = false;
            _mimoSavePhyReq.SaveRecallType = SaveRecallKind.None;
            SetScpiCommand(_mimoSavePhyReq, "[:SENSe]:EVMMimo:SPReq");

            _mimoSaveRawData = new BooleanParameter();
            _mimoSaveRawData.Key = BriroDor.Measurements.WlanEvm.NameStrings.MimoSaveRawData;
            _mimoSaveRawData.DefaultValue = false;
            _mimoSaveRawData.Value = false;
            _mimoSaveRawData.SaveRecallType = SaveRecallKind.None;
            SetScpiCommand(_mimoSaveRawData, "[:SENSe]:EVMMimo:SRAW");

            _doHwAbort = new BooleanParameter();
            _doHwAbort.Key = BriroDor.Measurements.WlanEvm.NameStrings.DoHWAbort;
            _doHwAbort.DefaultValue = false;
            _doHwAbort.Value = false;
            _doHwAbort.SaveRecallType = SaveRecallKind.None;
            SetScpiCommand(_doHwAbort, "[:SENSe]:EVMMimo:HWABort");


            // The VSA data switch and its format choice sit under a SERVice command root instead
            // of SENSe.
            _mimoSaveVsaData = new BooleanParameter();
            _mimoSaveVsaData.Key = BriroDor.Measurements.WlanEvm.NameStrings.MimoSaveVsaData;
            _mimoSaveVsaData.DefaultValue = false;
            _mimoSaveVsaData.Value = false;
            _mimoSaveVsaData.SaveRecallType = SaveRecallKind.None;
            SetScpiCommand(_mimoSaveVsaData, "SERVice[:PRODuction]:EVMMimo:VSAData[:STATe]");

            // The format enum has two members with indices 0 and 1. The default is VSAcompatible,
            // and like the matching switch it is not saved or recalled.
            _mimoSaveVsaDataType = new EnumParameter<MimoVsaDataType>();
            _mimoSaveVsaDataType.Key = BriroDor.Measurements.WlanEvm.NameStrings.MimoSaveVsaDataType;
            _mimoSaveVsaDataType.Members.Add(new EnumMemberInfo(MimoVsaDataType.VSAcompatible, "VSA Compatible", "VSACompatible", 0, true, true));
            _mimoSaveVsaDataType.Members.Add(new EnumMemberInfo(MimoVsaDataType.Binary, "Binary", "BINary", 1, true, true));
           
            _mimoSaveVsaDataType.DefaultValue = MimoVsaDataType.VSAcompatible;
            _mimoSaveVsaDataType.Value = MimoVsaDataType.VSAcompatible;
            _mimoSaveVsaDataType.SaveRecallType = SaveRecallKind.None;
            SetScpiCommand(_mimoSaveVsaDataType, "SERVice[:PRODuction]:EVMMimo:VSAData:TYPE");

            // This raw-data switch uses a DIAGnostic command root and is never saved or recalled.
            _mimoSavePhyRawData = new BooleanParameter();
            _mimoSavePhyRawData.Key = BriroDor.Measurements.WlanEvm.NameStrings.MimoSavePhyRawData;
            _mimoSavePhyRawData.DefaultValue =false;
            _mimoSavePhyRawData.Value = false;
            _mimoSavePhyRawData.SaveRecallType = SaveRecallKind.None;
            SetScpiCommand(_mimoSavePhyRawData, "DIAGnostic:EVMMimo:RAWData[:STATe]");

            // The three burst-detection flags below are the only booleans here with
            // SaveRecallKind.Mode, so they are kept with the measurement setup. All three start
            // false.
            _mimoFFTSemMBurstDetect = new BooleanParameter();
            _mimoFFTSemMBurstDetect.Key = NameStrings.MimoFFTSemMBurstDetect;
            _mimoFFTSemMBurstDetect.DefaultValue = false;
            _mimoFFTSemMBurstDetect.Value = false;
            _mimoFFTSemMBurstDetect.SaveRecallType = SaveRecallKind.Mode;           
            SetScpiCommand(_mimoFFTSemMBurstDetect, "[:SENSe]:EVMMimo:SEMask:MBURst");


            _mimoEvmMBurstDetect = new BooleanParameter();
            _mimoEvmMBurstDetect.Key = NameStrings.MimoEvmMBurstDetect;
            _mimoEvmMBurstDetect.DefaultValue = false;
            _mimoEvmMBurstDetect.Value = false;
            _mimoEvmMBurstDetect.SaveRecallType = SaveRecallKind.Mode;
            SetScpiCommand(_mimoEvmMBurstDetect, "[:SENSe]:EVMMimo:EVM:MBURst");


            _mimoEvmMBurstFilterShort = new BooleanParameter();
            _mimoEvmMBurstFilterShort.Key = NameStrings.MimoEvmMBurstFilterShort;
            _mimoEvmMBurstFilterShort.DefaultValue = false;
            _mimoEvmMBurstFilterShort.Value = false;
            _mimoEvmMBurstFilterShort.SaveRecallType = SaveRecallKind.Mode;
            SetScpiCommand(_mimoEvmMBurstFilterShort, "[:SENSe]:EVMMimo:EVM:MBURst:FILTer");


            // Stream, channel and segment result indices are 1-based. Each takes MAX_WLAN_EVM_MIMO
            // as its upper bound at construction, which gives 1 to 8 with the current value of 8.
            _mimoResultStreamIndex = new IntParameter();
            _mimoResultStreamIndex.Key = "WLAN_EVM_Mimo_ResultStreamIndex";
            _mimoResultStreamIndex.MaxValue = MAX_WLAN_EVM_MIMO;
            _mimoResultStreamIndex.MinValue = 1;
            _mimoResultStreamIndex.DefaultValue = 1;
            _mimoResultStreamIndex.Value = 1;
            _mimoResultStreamIndex.SaveRecallType = SaveRecallKind.Mode;
            SetScpiCommand(_mimoResultStreamIndex, "[:SENSe]:EVMMimo:RESult:STReam");

            _mimoResultChannelIndex = new IntParameter();
            _mimoResultChannelIndex.Key = "WLAN_EVM_Mimo_ResultChannelIndex";
            _mimoResultChannelIndex.MaxValue = MAX_WLAN_EVM_MIMO;
            _mimoResultChannelIndex.MinValue = 1;
            _mimoResultChannelIndex.DefaultValue = 1;
            _mimoResultChannelIndex.Value = 1;
            _mimoResultChannelIndex.SaveRecallType = SaveRecallKind.Mode;
            SetScpiCommand(_mimoResultChannelIndex, "[:SENSe]:EVMMimo:RESult:CHANnel");

            _mimoResultSegmentIndex = new IntParameter();
            _mimoResultSegmentIndex.Key = "WLAN_EVM_Mimo_ResultSegmentIndex";
            _mimoResultSegmentIndex.MaxValue = MAX_WLAN_EVM_MIMO;
            _mimoResultSegmentIndex.MinValue = 1;
            _mimoResultSegmentIndex.DefaultValue = 1;
            _mimoResultSegmentIndex.Value = 1;
            _mimoResultSegmentIndex.SaveRecallType = SaveRecallKind.Mode;
            SetScpiCommand(_mimoResultSegmentIndex, "[:SENSe]:EVMMimo:RESult:SEGMent");

            // One element per marker, so the array length follows
            // WlanEVMMarkerDataHandler.MARKER_NUM. Each element must stay within 1 to 4.
            _mimoCurrentMarkerTraceIndexArray = new IntParameterArray();
            _mimoCurrentMarkerTraceIndexArray.Key = "WLAN_EVM_Mimo_CurrentMarkerTraceIndexArray";
            _mimoCurrentMarkerTraceIndexArray.MaximumValue = 4;
            _mimoCurrentMarkerTraceIndexArray.MinimumValue = 1;
            _mimoCurrentMarkerTraceIndexArray.DefaultValue = 1;
            _mimoCurrentMarkerTraceIndexArray.Size = WlanEVMMarkerDataHandler.MARKER_NUM;
            _mimoCurrentMarkerTraceIndexArray.SaveRecallType = SaveRecallKind.None;
            // The command path is built from MARKER_NUM, so with n markers it reads MARKer<n>. The
            // false argument is passed here and to the other array paths.
            SetScpiCommand(_mimoCurrentMarkerTraceIndexArray, ":CALCulate:EVMMimo:MARKer<" + WlanEVMMarkerDataHandler.MARKER_NUM.ToString() + ">:TRACe:INDex", false);
            // Each element gets its own DefaultValue and Value of 1, matching the array-wide
            // default set above.
            for (int i = 0; i < WlanEVMMarkerDataHandler.MARKER_NUM; i++)
            {
                _mimoCurrentMarkerTraceIndexArray[i].DefaultValue = 1;
                _mimoCurrentMarkerTraceIndexArray[i].Value = 1;
            }

            // This array and the channel array below are read together by index: stream {1,1,2,2}
            // with channel {1,2,1,2} gives the pairs (1,1), (1,2), (2,1) and (2,2). Each element
            // therefore starts on a different stream/channel combination.
            _mimoFreqResStrmArray = new IntParameterArray();
            _mimoFreqResStrmArray.Key = "WLAN_EVM_Mimo_FreqResStrmArray";
            _mimoFreqResStrmArray.MaximumValue = 2;
            _mimoFreqResStrmArray.MinimumValue = 1;
            _mimoFreqResStrmArray.Size = 4;
            _mimoFreqResStrmArray.Enabled = true;
            _mimoFreqResStrmArray.SaveRecallType = SaveRecallKind.None;
            _mimoFreqResStrmArray[0].DefaultValue = 1;
            _mimoFreqResStrmArray[1].DefaultValue = 1;
            _mimoFreqResStrmArray[2].DefaultValue = 2;
            _mimoFreqResStrmArray[3].DefaultValue = 2;
            // Value is copied from each element's own DefaultValue, so the per-element defaults
            // above must be set before this loop. Both step providers are fixed at 1.0, so each
            // step moves an element by one.
            for (int i = 0; i < 4; i++)
            {
                _mimoFreqResStrmArray[i].Value = _mimoFreqResStrmArray[i].DefaultValue;
                _mimoFreqResStrmArray[i].StepProvider = new ConstantStepProvider(1.0);
                _mimoFreqResStrmArray[i].RpgProvider = new ConstantStepProvider(1.0);
            }

            _mimoFreqResChanArray = new IntParameterArray();
            _mimoFreqResChanArray.Key = "WLAN_EVM_Mimo_FreqResChanArray";
            _mimoFreqResChanArray.MaximumValue = 2;
            _mimoFreqResChanArray.MinimumValue = 1;
            _mimoFreqResChanArray.Size = 4;
            _mimoFreqResChanArray.Enabled = true;
            _mimoFreqResChanArray.SaveRecallType = SaveRecallKind.None;
            _mimoFreqResChanArray[0].DefaultValue = 1;
            _mimoFreqResChanArray[1].DefaultValue = 2;
            _mimoFreqResChanArray[2].DefaultValue = 1;
            _mimoFreqResChanArray[3].DefaultValue = 2;
            for (int i = 0; i < 4; i++)
            {
                _mimoFreqResChanArray[i].Value = _mimoFreqResChanArray[i].DefaultValue;
                _mimoFreqResChanArray[i].StepProvider = new ConstantStepProvider(1.0);
                _mimoFreqResChanArray[i].RpgProvider = new ConstantStepProvider(1.0);
            }

            // With both the minimum and the maximum at 1, every segment element stays at 1. Unlike
            // the stream and channel arrays, the per-element defaults are assigned inside the
            // loop.
            _mimoFreqResSegArray = new IntParameterArray();
            _mimoFreqResSegArray.Key = "WLAN_EVM_Mimo_FreqResSegArray";
            _mimoFreqResSegArray.MaximumValue = 1;
            _mimoFreqResSegArray.MinimumValue = 1;
            _mimoFreqResSegArray.Size = 4;
            _mimoFreqResSegArray.Enabled = true;
            _mimoFreqResSegArray.SaveRecallType = SaveRecallKind.None;
            for (int i = 0; i < 4; i++)
            {
                _mimoFreqResSegArray[i].DefaultValue = 1;
                _mimoFreqResSegArray[i].Value = _mimoFreqResSegArray[i].DefaultValue;
                _mimoFreqResSegArray[i].StepProvider = new ConstantStepProvider(1.0);
                _mimoFreqResSegArray[i].RpgProvider = new ConstantStepProvider(1.0);
            }

            // The equalizer impulse arrays repeat the FreqRes layout exactly: stream {1,1,2,2}
            // against channel {1,2,1,2}, with every segment at 1.
            _mimoEqImpulseStrmArray = new IntParameterArray();
            _mimoEqImpulseStrmArray.Key = "WLAN_EVM_Mimo_EqImpulseStrmArray";
            _mimoEqImpulseStrmArray.MaximumValue = 2;
            _mimoEqImpulseStrmArray.MinimumValue = 1;
            _mimoEqImpulseStrmArray.Size = 4;
            _mimoEqImpulseStrmArray.Enabled = true;
            _mimoEqImpulseStrmArray.SaveRecallType = SaveRecallKind.None;
            _mimoEqImpulseStrmArray[0].DefaultValue = 1;
            _mimoEqImpulseStrmArray[1].DefaultValue = 1;
            _mimoEqImpulseStrmArray[2].DefaultValue = 2;
            _mimoEqImpulseStrmArray[3].DefaultValue = 2;
            for (int i = 0; i < 4; i++)
            {
                _mimoEqImpulseStrmArray[i].Value = _mimoEqImpulseStrmArray[i].DefaultValue;
                _mimoEqImpulseStrmArray[i].StepProvider = new ConstantStepProvider(1.0);
                _mimoEqImpulseStrmArray[i].RpgProvider = new ConstantStepProvider(1.0);
            }

            _mimoEqImpulseChanArray = new IntParameterArray();
            _mimoEqImpulseChanArray.Key = "WLAN_EVM_Mimo_EqImpulseChanArray";
            _mimoEqImpulseChanArray.MaximumValue = 2;
            _mimoEqImpulseChanArray.MinimumValue = 1;
            _mimoEqImpulseChanArray.Size = 4;
            _mimoEqImpulseChanArray.Enabled = true;
            _mimoEqImpulseChanArray.SaveRecallType = SaveRecallKind.None;
            _mimoEqImpulseChanArray[0].DefaultValue = 1;
            _mimoEqImpulseChanArray[1].DefaultValue = 2;
            _mimoEqImpulseChanArray[2].DefaultValue = 1;
            _mimoEqImpulseChanArray[3].DefaultValue = 2;
            for (int i = 0; i < 4; i++)
            {
                _mimoEqImpulseChanArray[i].Value = _mimoEqImpulseChanArray[i].DefaultValue;
                _mimoEqImpulseChanArray[i].StepProvider = new ConstantStepProvider(1.0);
                _mimoEqImpulseChanArray[i].RpgProvider = new ConstantStepProvider(1.0);
            }

            _mimoEqImpulseSegArray = new IntParameterArray();
            _mimoEqImpulseSegArray.Key = "WLAN_EVM_Mimo_EqImpulseSegArray";
            _mimoEqImpulseSegArray.MaximumValue = 1;
            _mimoEqImpulseSegArray.MinimumValue = 1;
            _mimoEqImpulseSegArray.Size = 4;
            _mimoEqImpulseSegArray.Enabled = true;
            _mimoEqImpulseSegArray.SaveRecallType = SaveRecallKind.None;
            for (int i = 0; i < 4; i++)
            {
                _mimoEqImpulseSegArray[i].DefaultValue = 1;
                _mimoEqImpulseSegArray[i].Value = _mimoEqImpulseSegArray[i].DefaultValue;
                _mimoEqImpulseSegArray[i].StepProvider = new ConstantStepProvider(1.0);
                _mimoEqImpulseSegArray[i].RpgProvider = new ConstantStepProvider(1.0);
            }

            // The window number runs from 1 to 4 and starts at 1, the same range as the selected
            // trace below.
            _mimoActiveWindow = new IntParameter();
            _mimoActiveWindow.Key = "WLAN_EVM_Mimo_CurrentSelectedWindow";
            _mimoActiveWindow.DefaultValue = 1;
            _mimoActiveWindow.Value = 1;
            _mimoActiveWindow.MaxValue = 4;
            _mimoActiveWindow.MinValue = 1;
            _mimoActiveWindow.SaveRecallType = SaveRecallKind.None;

            // The selected trace is limited to 1 to 4, which matches the four elements of the
            // per-trace view arrays.
            _mimoCurrentSelectedTrace = new IntParameter();
            _mimoCurrentSelectedTrace.Key = "WLAN_EVM_Mimo_CurrentSelectedTrace";
            _mimoCurrentSelectedTrace.MaxValue = 4;
            _mimoCurrentSelectedTrace.MinValue = 1;
            _mimoCurrentSelectedTrace.DefaultValue = 1;
            _mimoCurrentSelectedTrace.Value = 1;
            _mimoCurrentSelectedTrace.SaveRecallType = SaveRecallKind.None;
            SetScpiCommand(_mimoCurrentSelectedTrace, ":DISPlay:EVMMimo:SELect:TRACe");

            // The current-view pairing is transposed relative to the FreqRes arrays. Here stream
            // {1,2,1,2} goes with channel {1,1,2,2}, so index 1 starts at stream 2, channel 1
            // instead of stream 1, channel 2.
            _currViewStreamArray = new IntParameterArray();
            _currViewStreamArray.Key = "WLAN_EVM_Mimo_CurrViewStrmArray";
            _currViewStreamArray.MaximumValue = 2;
            _currViewStreamArray.MinimumValue = 1;
            _currViewStreamArray.Size = 4;
            _currViewStreamArray.Enabled = true;
            _currViewStreamArray.SaveRecallType = SaveRecallKind.None;
            _currViewStreamArray[0].DefaultValue = 1;
            _currViewStreamArray[1].DefaultValue = 2;
            _currViewStreamArray[2].DefaultValue = 1;
            _currViewStreamArray[3].DefaultValue = 2;
            for (int i = 0; i < 4; i++)
            {
                _currViewStreamArray[i].Value = _currViewStreamArray[i].DefaultValue;
            }
            // The TRACe<4> path matches the array Size of 4 and uses the same false argument as
            // the marker array.
            SetScpiCommand(_currViewStreamArray, ":DISPlay:EVMMimo:TRACe<4>:STReam", false);

            _currViewChanArray = new IntParameterArray();
            _currViewChanArray.Key = "WLAN_EVM_Mimo_CurrViewChanArray";
            _currViewChanArray.MaximumValue = 2;
            _currViewChanArray.MinimumValue = 1;
            _currViewChanArray.Size = 4;
            _currViewChanArray.Enabled = true;
            _currViewChanArray.SaveRecallType = SaveRecallKind.None;
            _currViewChanArray[0].DefaultValue = 1;
            _currViewChanArray[1].DefaultValue = 1;
            _currViewChanArray[2].DefaultValue = 2;
            _currViewChanArray[3].DefaultValue = 2;
            for (int i = 0; i < 4; i++)
            {
                _currViewChanArray[i].Value = _currViewChanArray[i].DefaultValue;
            }
            SetScpiCommand(_currViewChanArray, ":DISPlay:EVMMimo:TRACe<4>:CHANnel", false);

            // The segment range is fixed at 1 to 1, so all four view segments stay at 1 whatever
            // is written.
            _currViewSegArray = new IntParameterArray();
            _currViewSegArray.Key = "WLAN_EVM_Mimo_CurrViewSegArray";
            _currViewSegArray.MaximumValue = 1;
            _currViewSegArray.MinimumValue = 1;
            _currViewSegArray.Size = 4;
            _currViewSegArray.Enabled = true;
            _currViewSegArray.SaveRecallType = SaveRecallKind.None;
            _currViewSegArray[0].DefaultValue = 1;
            _currViewSegArray[1].DefaultValue = 1;
            _currViewSegArray[2].DefaultValue = 1;
            _currViewSegArray[3].DefaultValue = 1;
            for (int i = 0; i < 4; i++)
            {
                _currViewSegArray[i].DefaultValue = 1;
                _currViewSegArray[i].Value = _currViewSegArray[i].DefaultValue;
            }
            SetScpiCommand(_currViewSegArray, ":DISPlay:EVMMimo:TRACe<4>:SEGMent", false);

            // Only the range of 1 to 2 and Enabled are set for the page number. No default or
            // starting value is assigned in this constructor.
            _mimoViewPageNumber = new IntParameter();
            _mimoViewPageNumber.Key = "MimoViewPageNumber";
            _mimoViewPageNumber.MaxValue = 2;
            _mimoViewPageNumber.MinValue = 1;
            _mimoViewPageNumber.Enabled = true;
            _mimoViewPageNumber.SaveRecallType = SaveRecallKind.None;

            // This is built with the non-generic EnumParameter and a Type argument, unlike the
            // generic ones above. Channel is listed first with index 0, but Stream is the default
            // and starting value.
            _evsViewSelect = new EnumParameter(typeof(EvmVsSymbolViewType));
            _evsViewSelect.Key = "MimoEvmVsSymbolViewType";
            _evsViewSelect.Members.Add(new EnumMemberInfo(EvmVsSymbolViewType.Channel, "Channel", "CHANnel", 0, true, true));
            _evsViewSelect.Members.Add(new EnumMemberInfo(EvmVsSymbolViewType.Stream, "Stream", "STReam", 1, true, true));
            _evsViewSelect.DefaultValue = EvmVsSymbolViewType.Stream;
            _evsViewSelect.Value = EvmVsSymbolViewType.Stream;
            _evsViewSelect.SaveRecallType = SaveRecallKind.Mode;

            // The threshold starts at -40.0 and is displayed with a "dB" suffix. No minimum or
            // maximum is set here, and the value is kept with the measurement setup.
            _mimoActAntThreshHold = new DoubleParameter();
            _mimoActAntThreshHold.Key = "MimoActAntThreshHold";
            _mimoActAntThreshHold.DefaultValue = -40.0;
            _mimoActAntThreshHold.Value = -40.0;
            _mimoActAntThreshHold.FormattedValueSuffix = "dB";
            _mimoActAntThreshHold.SaveRecallType = SaveRecallKind.Mode;
            SetScpiCommand(_mimoActAntThreshHold, "[:SENSe]:EVMMimo:ACTive:ANTenna:THReshold");            
        }

        /// <summary>
        /// The delegate type and two public hook fields are declared here. The immediate-action
        /// callbacks read these fields each time they run, and a null field turns the action into a
        /// no-op.
        /// </summary>
        public delegate void VoidVoidDelegate(); public VoidVoidDelegate DoSaveRawDataImm;
        public VoidVoidDelegate DoSaveRawDataImmNoChange;
        #endregion

        #region Action

       /// <summary>
       /// Runs when the save-raw-data immediate action fires. It calls whatever handler is in
       /// DoSaveRawDataImm at that moment, and any exception the handler throws is caught and
       /// discarded, so the action callback always returns normally.
       /// </summary>
       private void SaveRawDataImmediately()
       {
           try
           {
               // The field is read once for the null check and again for the call. If it is not
               // set, nothing happens.
               if (DoSaveRawDataImm != null)
               {
                   DoSaveRawDataImm();
               }

           } catch (Exception) { }
       }

       /// <summary>
       /// This is the counterpart of SaveRawDataImmediately for the NOCHange action. It forwards to
       /// DoSaveRawDataImmNoChange with the same null check and catch-all.
       /// </summary>
       private void SaveRawDataImmediatelyNoChange()
       {
           try
           {
               // If no handler has been assigned, the NOCHange action completes without doing
               // anything.
               if (DoSaveRawDataImmNoChange != null)
               {
                   DoSaveRawDataImmNoChange();
               }

           }
           catch (Exception) { }
       }

       #endregion
    }
}
