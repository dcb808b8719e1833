/*
 * Keeps LTE-Advanced and NB-IoT demodulation parameters consistent with each other. Each class is
 * built around one parameter or parameter array from a shared data dictionary, called the external
 * object. Most classes also list the superior dependencies whose changes trigger them. In
 * FirstChange and Adjust, a class reads related values from the dictionary and then enables or
 * disables enum members, rewrites values and defaults, or posts advisory messages. Dependency
 * names are built by appending a carrier or user suffix, so Instigator name checks and superior
 * lists only match instances created with the same suffix.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.Lte;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.GpsaEngine;
using BriroDor.Measurements.LteAdv;
using System.ComponentModel;
using BriroDor.Vsa.Interfaces;
using BriroDor.Measurements.LteAdvEvm;
using BriroDor.Measurements.LteAdvCommon;
using Agilent.Common.Data;
using BriroDor.Measurements.VSA;
using BriroDor.Application;

namespace BriroDor.Measurements.LteAdvEvmCommon
{
    /// <summary>
    /// Drives the external boolean from the two BER enables, the uncoded one and the coded one.
    /// </summary>
    public class BerDecoderEnableDepInfo : DataObjDepInfo
    {
        public BerDecoderEnableDepInfo(IDataDictionary data, string key)
            : base(data.SafeGet<IParameter>(key), data)
        {
        }
        public override void FirstChange()
        {
            DoAdjustment();
        }

        public override void Adjust()
        {
            DoAdjustment();
        }

        /// <summary>
        /// Does nothing when both BER enables are off. Otherwise it makes sure the external
        /// parameter is enabled. It then pushes the value toward the one BER kind that is on: with
        /// only uncoded on, a true value becomes false; with only coded on, a false value becomes
        /// true; with both on, the value is left as it is. For example, uncoded on, coded off and
        /// the value true gives a value of false and a default of false.
        /// </summary>
        private void DoAdjustment()
        {
            bool unCodedBEREnable = _data.SafeGet<IBooleanParameter>(NameStringApp.CevmUlUncodedBerEnable).Value;
            bool codedBEREnable = _data.SafeGet<IBooleanParameter>(NameStringApp.CevmUlCodedBerEnable).Value;
            bool useBitInfo = unCodedBEREnable || codedBEREnable;
            // The external object is assumed to be a boolean parameter; the body dereferences it
            // without a check.
            IBooleanParameter enableBitInfo = _externalObj as IBooleanParameter;
            if (useBitInfo)
            {
                if (!enableBitInfo.Enabled)
                {
                    enableBitInfo.Enabled = true;
                    enableBitInfo.DefaultEnableState = true;
                }
                if (enableBitInfo.Value && !codedBEREnable)
                {
                    enableBitInfo.Value = false;// cut off the Decode Bits
                }
                else if (!enableBitInfo.Value && !unCodedBEREnable)
                {
                    enableBitInfo.Value = true;
                }

            }
            else
            {
                // Leaves enabled state, value and default untouched when neither BER measurement
                // needs bit information.
                return;
            }
            // Only reached when at least one BER enable is on. The default follows the coded BER
            // enable alone.
            if (codedBEREnable)
            {
                enableBitInfo.DefaultValue = true;
            }
            else
            {
                enableBitInfo.DefaultValue = false;
            }
        }
    }

    /// <summary>
    /// One instance exists per component carrier index, named with that index. It reacts to the
    /// number-of-carriers and mode-of-operations dependencies by switching the multicarrier filter
    /// on or off and posting an advisory.
    /// </summary>
    public class MultiCarrierFilterDepInfo : DataObjDepInfo
    {
        IMeasurement _meas;
        private int m_ccIndex;
        /// <summary>
        /// Index 0 is posted when the CC0 filter is turned off; index 1 is posted when a filter is
        /// turned on.
        /// </summary>
        string[] _msges = new string[] {"MC Filter for CC0 is OFF.",
                                        "MC Filter for all CC are ON."};
        public MultiCarrierFilterDepInfo(IMeasurement meas, IDataDictionary ccDict, IDataDictionary dict, int ccIndex)
            : base(ccDict.SafeGet<IBooleanParameter>(NameStringApp.DemodLTEUseMulticarrierFilter),
                            dict,
                    new string[] { "NumberOfComponentCarriersDepInfo", typeof(ModeOfOperationsDepInfo).Name },
                    "MultiCarrierFilterDepInfo" + ccIndex.ToString())
        {
            _meas = meas;
            m_ccIndex = ccIndex;
        }

        public override void Adjust()
        {
            // Illegal resolve directions are skipped, so no filter value is changed or message
            // posted for them.
            if(ResolveType == DependencyResolveType.IllegalIn || ResolveType == DependencyResolveType.IllegalOut)
            {
                return;
            }
            IIntParameter NumCC = _data.SafeGet<IIntParameter>("NumComponentCarriers");
            // With more than one carrier, the filter is only touched on a transition from exactly
            // one carrier. The method returns early in either case, so the in-band checks below
            // only run when one carrier is configured.
            if (NumCC.Value > 1)  // MCCC on
            {
                if (NumCC.PreviousValue == 1)  // enable the MC Filter when change from 1 to more number
                {
                    // This fetches this carrier's own parameter sub-dictionary, keyed by
                    // m_ccIndex, rather than CC0's.
                    IBooleanParameter mcFilter = (IBooleanParameter)_data.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[m_ccIndex])
                                                        .SafeGet<IBooleanParameter>(NameStringApp.DemodLTEUseMulticarrierFilter);

                    mcFilter.Value = true;
                    PostMCFilterMessage(false);
                }
                return;
            }

            // MCCC off
            IEnumParameterArray modeOfOpArray = _data.SafeGet<IEnumParameterArray>(NameStrings.ModeOfOperationsArray);
            // In-band means either same-PCI or different-PCI in-band mode, as read from the mode
            // array slot for this instance's carrier.
            bool isInband = ((ModeOfOperationsType)(modeOfOpArray[m_ccIndex]).Value) == ModeOfOperationsType.InBandDifPci
                || ((ModeOfOperationsType)(modeOfOpArray[m_ccIndex]).Value) == ModeOfOperationsType.InBandSamePci;
            IBooleanParameter mcFilterCC0 = _data.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[0])
                                                        .SafeGet<IBooleanParameter>(NameStringApp.DemodLTEUseMulticarrierFilter);
            // Only the CC0 instance turns the filter off. It does so on a drop from several
            // carriers to one when that carrier is not in-band. For example, going from 2 carriers
            // to 1 with an inter-band mode turns the CC0 filter off and posts message 0.
            if (NumCC.PreviousValue > 1 && m_ccIndex == 0 && !isInband
                && mcFilterCC0.Value) // switch to 1CC from more and the selected carrier type is inter-band
            {
                mcFilterCC0.Value = false;// disable MC Filter for CC0.
                PostMCFilterMessage(); // post Advisory info
            }

            // Any instance whose carrier mode is in-band forces CC0's filter on, whatever
            // m_ccIndex is. This check follows the one above, so in-band always ends with the
            // filter on.
            if(isInband && !mcFilterCC0.Value)//inband and filter for CC0 is off
            {
                mcFilterCC0.Value = true;//automatically enable Mc Filter for CC0.
                PostMCFilterMessage(false);
            }


        }

        /// <summary>
        /// The default argument posts the CC0-off message; passing false posts the filter-on
        /// message.
        /// </summary>
        private void PostMCFilterMessage(bool oneCC = true)
        {
            IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
            if (oneCC)
            {
                msg.PostAdvisoryMsg(_msges[0]);
            }
            else
            {
                msg.PostAdvisoryMsg(_msges[1]);
            }
        }
    }

    /// <summary>
    /// Sets the external boolean to true exactly when the component carrier count is above one.
    /// </summary>
    public class CrossCCCategoryEnableDepInfo : DataObjDepInfo
    {
        private static Type[] superiors = new Type[]{
            typeof(NumberOfComponentCarriersDepInfo)
        };

        public CrossCCCategoryEnableDepInfo(IDataDictionary dic, string key)
            : base((IParameter)dic[key],
                     dic,
                    superiors)
        {
        }
        public override void Adjust()
        {

			int numberOfCC = _data.SafeGetValue<int>("NumComponentCarriers");
            IBooleanParameter external = _externalObj as IBooleanParameter;
            // If the external object is not a boolean parameter, the adjustment silently does
            // nothing.
            if (external != null)
            {
                if (numberOfCC > 1)
                {    
                    external.Value = true;
                }
                else
                {
                    external.Value = false;
                }
            }           
        }
    }

    /// <summary>
    /// Keeps the enum cell-id mode, the cell id, the saved manual cell id and the local boolean
    /// mode flag in step. The suffix is used both as the dependency-name suffix and as the carrier
    /// number, so in ETM mode suffix 0 gives cell id 1 and suffix 2 gives cell id 3.
    /// </summary>
    public class NewCellIdModeDepInfo : DataObjDepInfo
    {
        private IIntParameter _cellId;

        private IIntParameter _manualCellId;

        private int _numCC;

        private IEnumParameter _syncType;

        private IBooleanParameter _cellIdMode;

        public NewCellIdModeDepInfo(IDataDictionary dic, int suffix)
            : base(dic.SafeGet<IParameter>(NameStringApp.DemodLTECellIdMode),
                        dic,
                        new string[] { "CellIdDepInfo"+suffix.ToString(), "DLSyncTypeDepInfo" + suffix.ToString(), "CellIdModeDepInfo" + suffix.ToString() },
                        "NewCellIdModeDepInfo" + suffix.ToString())
        {
            _cellId = dic.SafeGet<IIntParameter>(NameStringApp.DemodLTECellId);
            _manualCellId = dic.SafeGet<IIntParameter>("ManualCellId");
            _syncType = dic.SafeGet<IEnumParameter>("DLSyncType");
            _cellIdMode = dic.SafeGet<IBooleanParameter>(NameStrings.CellIdModeLocal);
            // Despite its name, _numCC holds the suffix, not a carrier count.
            _numCC = suffix;
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// On entering ETM, the current cell id is saved as the manual one before being overwritten
        /// with suffix+1. Entering Man restores that saved id and clears the flag. Any other mode
        /// sets the flag.
        /// </summary>
        public override void FirstChange()
        {
            var local = _externalObj as IEnumParameter;
            if (((LteCellIdMode)local.Value) == LteCellIdMode.ETM)
            {
                _manualCellId.Value = _cellId.Value;
                _cellId.Value = _numCC + 1;
            }
            else if (((LteCellIdMode)local.Value) == LteCellIdMode.Man)
            {
                _cellId.Value = _manualCellId.Value;
                _cellIdMode.Value = false;
            }
            else
            {
                _cellIdMode.Value = true;
            }
        }

        /// <summary>
        /// With no instigator, the mode itself changed. Man then copies the cell id into the manual
        /// slot, the opposite direction from FirstChange, and ETM overwrites the cell id without
        /// saving it first.
        /// </summary>
        public override void Adjust()
        {
            var local = _externalObj as IEnumParameter;
            if (Instigator == null)
            {
                if (((LteCellIdMode)local.Value) == LteCellIdMode.ETM)
                {
                    _cellId.Value = _numCC + 1;
                }
                else if (((LteCellIdMode)local.Value) == LteCellIdMode.Man)
                {
                    _manualCellId.Value = _cellId.Value;
                    _cellIdMode.Value = false;
                }
                else
                {
                    _cellIdMode.Value = true;
                }
            }
            else
            {
                // Editing the cell id of the matching carrier forces Man mode. The three
                // instigator checks are separate ifs, but the names differ, so at most one
                // matches.
                if (Instigator.Name == "CellIdDepInfo" + _numCC.ToString())
                {
                    local.Value = LteCellIdMode.Man;
                }
                // A sync type change only forces Man when the new sync type is RS; other sync
                // types leave the mode unchanged.
                if (Instigator.Name == "DLSyncTypeDepInfo" + _numCC.ToString()
                    && (LteSyncType)_syncType.Value == LteSyncType.RS)
                {
                    local.Value = LteCellIdMode.Man;
                }
                if (Instigator.Name == "CellIdModeDepInfo" + _numCC.ToString())
                {
                    // The local flag maps true to Auto and false to Man; ETM cannot be reached
                    // through this path.
                    local.Value = _cellIdMode.Value ? LteCellIdMode.Auto : LteCellIdMode.Man;
                }

                // If the mode is still ETM after an instigator-driven change, such as a non-RS
                // sync change, the cell id is reset to suffix+1.
                if (((LteCellIdMode)local.Value) == LteCellIdMode.ETM)
                {
                    _cellId.Value = _numCC + 1;
                }
            }
        }
    }

    /// <summary>
    /// Offers the Slot analysis boundary only for non-downlink links. Both its current and its
    /// default enabled state are updated, but the current boundary value is not changed.
    /// </summary>
    public class AnalysisStartBoundaryDepInfo : DataObjDepInfo
    {
         public AnalysisStartBoundaryDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>(NameStrings.DemodLTEAnalysisBoundary),
                        dic,
                            new string[] { "LinkTypeDepInfo" },
                            "AnalysisBoundaryDepInfo" + suffixStr)
        {
        }

        public override void Adjust()
        {
            IEnumParameter link = _data.SafeGet<IEnumParameter>(NameStringApp.DemodLTELinkType);
            // linkType is true for downlink, so the Slot member is enabled exactly when this flag
            // is false.
            bool linkType = (LteLinkType)link.Value == LteLinkType.Downlink;
            EnumMemberInfo em = ((IEnumParameter)_externalObj).GetEnumMemberInfo(LteAnalysisBound.Slot);
            em.DefaultEnableState = !linkType;
            em.Enabled = !linkType;
        }
    }

    /// <summary>
    /// With RS sync, the pilot/PRS type is forced to Gpp and Custom is disabled. Any other sync
    /// type re-enables Custom without changing the current value.
    /// </summary>
    public class DlPilotPRSTypeDepInfo : DataObjDepInfo
    {
        public DlPilotPRSTypeDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>(NameStringApp.DemodLTEPilotPRS),
                        dic,
                            new string[] {"DLSyncTypeDepInfo"+suffixStr},
                            "DlPilotPRSTypeDepInfo" + suffixStr)
        {
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            OptionsEnabledChecking();
        }

        public override void Adjust()
        {
            OptionsEnabledChecking();
        }

        public void OptionsEnabledChecking()
        {
            IEnumParameter syncType = _data.SafeGet<IEnumParameter>(NameStrings.DLSyncType);
            IEnumParameter data = _data.SafeGet<IEnumParameter>(NameStrings.DemodLTEPilotPRS);
            if (((LteCevmDlSyncType)syncType.Value) == LteCevmDlSyncType.RS)
            {
                // The value is moved off Custom before the Custom member is disabled.
                data.Value = LtePilotPRSType.Gpp;
                EnumMemberInfo info = data.GetEnumMemberInfo(LtePilotPRSType.Custom);
                info.Enabled = false;
            }
            else
            {
                EnumMemberInfo info = data.GetEnumMemberInfo(LtePilotPRSType.Custom);
                info.Enabled = true;
            }
        }
    }

    #region HOM
    /// <summary>
    /// Only FirstChange is overridden here, so the QAM256 gating below runs when the HOM enable
    /// itself changes.
    /// </summary>
    public class HOMEnabledDepInfo : DataObjDepInfo
    {
        ///<summary>
        ///1-D, disable all related enums
        ///2-D, disable related items in 2-D array
        ///</summary>
        public HOMEnabledDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IBooleanParameter>(NameStringApp.DemodLTEHOMEnabled),
                        dic,
                        null,
                        "HOMEnabledDepInfo" + suffixStr)      
        {
            ConnectDataTouchedEvent();
        }
        public override void FirstChange()
        {
            OptionsEnabledChecking();
        }

        public void OptionsEnabledChecking()
        {
            // The external parameter's value is unboxed directly as a bool.
            bool homEnabled = (bool)_externalObj.Value;
            IListParameterArray dlAllocModArray = _data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_ModType_Array");
            IListParameterArray dlAllocCW1ModArray = _data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_CW1_ModType_Array");
            IEnumParameterArray dlSSDModArray = _data.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_ModType_Array");
            IEnumParameterArray dlSSDCW1ModArray = _data.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_CW1_ModType_Array");

            // The CW1 allocation array is indexed with the same user index, so it is expected to
            // be at least as large as the codeword-0 array.
            for (int i = 0; i < dlAllocModArray.Size; i++)
            {
               ListValue lv = dlAllocModArray[i].Value;
               Array arr = lv.ToArray();
               SetListElement("DemodLTE_DL_U_Alloc_ModType_Array", i, homEnabled);
               SetListElement("DemodLTE_DL_U_Alloc_CW1_ModType_Array", i, homEnabled);
            }

            // Single-value enum arrays only get their QAM256 member enabled or disabled. Unlike
            // the list arrays, their current value is not rewritten here. The CW1 array is indexed
            // with the same i.
            for (int i = 0; i < dlSSDModArray.Size; i++)
            {
                IEnumParameter e = dlSSDModArray[i];
                e.GetEnumMemberInfo(LteModFmt.QAM256).Enabled = homEnabled;

                e = dlSSDCW1ModArray[i];
                e.GetEnumMemberInfo(LteModFmt.QAM256).Enabled = homEnabled;
            }

            IEnumParameterArray ulPuschArray = _data.SafeGet<IEnumParameterArray>(NameStrings.DemodLTE_UL_U_PUSCH_ModType_Array);
            IListParameterArray ulSlot = _data.SafeGet<IListParameterArray>(NameStrings.DemodLTE_UL_U_Slot_PUSCH_ModType_Array);
            for (int i = 0; i < ulPuschArray.Size; i++)
            {
                IEnumParameter e = ulPuschArray[i];
                e.GetEnumMemberInfo(LteModFmt.QAM256).Enabled = homEnabled;
            }

            // Uplink slot lists get the same QAM256-to-QPSK rewrite as the downlink allocation
            // lists.
            for (int i = 0; i < ulSlot.Size; i++)
            {
                SetListElement(NameStrings.DemodLTE_UL_U_Slot_PUSCH_ModType_Array, i, homEnabled);
            }
        }

        /// <summary>
        /// Fetches the named list array again, copies one user's list into an Array, and replaces
        /// each QAM256 entry with QPSK when HOM is off. For example, [QAM64, QAM256] becomes
        /// [QAM64, QPSK]. When HOM is on, nothing is replaced, but a new ListValue is still written
        /// back.
        /// </summary>
        private void SetListElement(string name, int userIndex, bool homEnabled)
        {
            IListParameterArray dlAllocModArray = _data.SafeGet<IListParameterArray>(name);
            ListValue lv = dlAllocModArray[userIndex].Value;
            Array arr = lv.ToArray();
            for (int j = 0; j < arr.Length; j++)
            {
                if (homEnabled == false && (LteModFmt)arr.GetValue(j) == LteModFmt.QAM256)//can't select hightest mod
                {
                    arr.SetValue(LteModFmt.QPSK, j);
                }
            }
            dlAllocModArray[userIndex].Value = new ListValue(arr);            
        }
    }
    #endregion

    /// <summary>
    /// Array dependency under LinkTypeDepInfo. On adjustment it hands its boolean array to the
    /// result helper, which refreshes the NB-IoT result selection list.
    /// </summary>
    public class NBIoTSammGeneralMeasEnableDepInfo : ParameterArrayDepInfo
    {
        private static Type[] superiors = new Type[]{
            typeof(LinkTypeDepInfo)
        };
        private ResultHelper m_ResultHelper;

        public NBIoTSammGeneralMeasEnableDepInfo(IDataDictionary dic, ResultHelper resultHelper, string key)
            : base((IParameterArray)dic[key],
                     dic,
                    superiors)
        {
            m_ResultHelper = resultHelper;
        }
        public override void Adjust()
        {
            // only the array parameters are dependent on this dependency info (HUMPHRE-85)
            IBooleanParameterArray external = _externalObj as IBooleanParameterArray;
            m_ResultHelper.UpdateNBIoTResultSelList(external);
        }
    }

    /// <summary>
    /// Keeps the NB-IoT analysis boundary legal for the link direction. Uplink allows only Slot;
    /// other directions allow every member except Slot.
    /// </summary>
    public class NAnalysisStartBoundaryDepInfo : DataObjDepInfo
    {
        public NAnalysisStartBoundaryDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>(NameStringApp.DemodNBIoTAnalysisBoundary),
                        dic,
                            new string[] { "LinkTypeDepInfo" },
                            "NAnalysisBoundaryDepInfo" + suffixStr)
        {
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            OptionsEnabledChecking();
        }

        public override void Adjust()
        {
            OptionsEnabledChecking();
        }

        public void OptionsEnabledChecking()
        {
            IEnumParameter link = _data.SafeGet<IEnumParameter>(NameStringApp.DemodLTELinkType);
            IEnumParameter data = _externalObj as IEnumParameter;
            // Slot is enabled before it becomes the default and the value, and the other members
            // are disabled only after the value has moved to Slot.
            if ((LteLinkType)(link.Value) == LteLinkType.Uplink)
            {
                data.GetEnumMemberInfo(NBIoTAnalysisBound.Slot).Enabled = true;
                data.DefaultValue = NBIoTAnalysisBound.Slot;
                data.Value = NBIoTAnalysisBound.Slot;
                data.GetEnumMemberInfo(NBIoTAnalysisBound.Frame).Enabled = false;
                data.GetEnumMemberInfo(NBIoTAnalysisBound.HalfFrame).Enabled = false;
                data.GetEnumMemberInfo(NBIoTAnalysisBound.SubFrame).Enabled = false;
                data.GetEnumMemberInfo(NBIoTAnalysisBound.TwoFrames).Enabled = false;
            }
            else
            {
                // The other members are re-enabled and a Slot value is moved to TwoFrames before
                // Slot is disabled. For example, a downlink with boundary Slot ends on TwoFrames,
                // while a value of Frame is kept.
                data.GetEnumMemberInfo(NBIoTAnalysisBound.TwoFrames).Enabled = true;
                data.GetEnumMemberInfo(NBIoTAnalysisBound.Frame).Enabled = true;
                data.GetEnumMemberInfo(NBIoTAnalysisBound.HalfFrame).Enabled = true;
                data.GetEnumMemberInfo(NBIoTAnalysisBound.SubFrame).Enabled = true;
                data.DefaultValue = NBIoTAnalysisBound.TwoFrames;
                if (((NBIoTAnalysisBound)data.Value) == NBIoTAnalysisBound.Slot)
                {
					data.Value = NBIoTAnalysisBound.TwoFrames;
                }
                data.GetEnumMemberInfo(NBIoTAnalysisBound.Slot).Enabled = false;
            }
        }
    }

    /// <summary>
    /// Rejects any change to subframes 0, 5, 9, 10 or 15 of the per-subframe channel type array.
    /// The advisory is posted and the element is reset to Other whatever value was chosen,
    /// including Other itself. Other indexes are accepted unchanged.
    /// </summary>
    public class NChanTypePerSubframeArrayDepInfo : ParameterArrayDepInfo
    {
        public NChanTypePerSubframeArrayDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic,
                            NameStringApp.DemodNBIoTChanTypePerSubframe,
                            null,
                            "NChanTypePerSubframeArrayDepInfo" + suffixStr)
        {
        }

        public override void FirstChange()
        {
            IEnumParameterArray trigger = _externalObj as IEnumParameterArray;
            if (ChangedIndex == 0 || ChangedIndex == 5 || ChangedIndex == 9 || ChangedIndex == 10 || ChangedIndex == 15)
            {
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostAdvisoryMsg("SubFrame 0/5/9/10/15 can not be set as NPDCCH or NPDSCH");                
                trigger[ChangedIndex].Value = NBIoTDLChannelType.Other;
            }
        }
    }

    #region NBIoT Param DepInfo
    /// <summary>
    /// Auto-detect user-1 uplink subcarrier offset. It depends on the indication-field dependency
    /// registered with the same suffix.
    /// </summary>
    public class NAutoPuschSubCarOffsetDepInfo : DataObjDepInfo
    {

        private IEnumParameter _toneSel;
        private IIntParameter _target;
        private IEnumParameter _subCarSpacing;
        private IIntParameter _subCarIndication;
        public NAutoPuschSubCarOffsetDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_Pusch_SubCarrier_Offset"),
                        dic,
                            new string[] { "NAutoPuschSubCarrierIndFieldDepInfo" + suffixStr },
                            "NAutoPuschSubCarrierOffsetDepInfo" + suffixStr)
        {
            _toneSel = _data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_RUTones_Type");
            _subCarSpacing = _data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_SubCar_Spacing");
            _subCarIndication = _data.SafeGet<IIntParameter>("DemodNBIoT_Auto_UL_U1_Pusch_SubCarrier_IndicationField");
            // All four parameters are captured once at construction, so later calls always work on
            // these instances.
            _target = _externalObj as IIntParameter;
        }
        /// <summary>
        /// A direct change to the offset is passed to CheckSubCarOffset together with the tones
        /// type, spacing and indication field.
        /// </summary>
        public override void FirstChange()
        {
            NBIoTParamsDepInfoHelper.CheckSubCarOffset((NBIoTRUTonesType)_toneSel.Value, _target, _subCarSpacing, _subCarIndication);
        }

        /// <summary>
        /// When the indication field changes, adjustSubCarOffset is called. Note the argument order
        /// here: indication field before offset.
        /// </summary>
        public override void Adjust()
        {
            NBIoTParamsDepInfoHelper.adjustSubCarOffset((NBIoTRUTonesType)_toneSel.Value, _subCarIndication, _target, _subCarSpacing);
        }
    }

    /// <summary>
    /// Auto-detect user-1 indication field. It depends on the tones-type and subcarrier-spacing
    /// dependencies with the same suffix.
    /// </summary>
    public class NAutoPuschSubCarIndFieldDepInfo : DataObjDepInfo
    {

        private IEnumParameter _toneSel;
        private IIntParameter _subCarOffset;
        private IIntParameter _target;
        private IEnumParameter _subCarSpacing;
        public NAutoPuschSubCarIndFieldDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_Pusch_SubCarrier_IndicationField"),
                        dic,
                            new string[] { "NAutoUlRUTonesTypeDepInfo" + suffixStr, "NAutoUlSubCarrierSpacingDepInfo" + suffixStr},
                            "NAutoPuschSubCarrierIndFieldDepInfo" + suffixStr)
        {
            _toneSel = _data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_RUTones_Type");
            _subCarOffset = _data.SafeGet<IIntParameter>("DemodNBIoT_Auto_UL_U1_Pusch_SubCarrier_Offset");
            _subCarSpacing = _data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_SubCar_Spacing");
            _target = _externalObj as IIntParameter;
        }
        /// <summary>
        /// A direct edit of the indication field goes through adjustSubCarOffset with the same
        /// argument order the offset class uses in Adjust: tones type, indication field, offset,
        /// spacing.
        /// </summary>
        public override void FirstChange()
        {
            NBIoTParamsDepInfoHelper.adjustSubCarOffset((NBIoTRUTonesType)_toneSel.Value, _target, _subCarOffset, _subCarSpacing);
        }

        /// <summary>
        /// When the tones type or spacing changes, the indication field is reinitialised from the
        /// tones type alone.
        /// </summary>
        public override void Adjust()
        {
            NBIoTParamsDepInfoHelper.initializeSubCarIndication((NBIoTRUTonesType)_toneSel.Value, _target);
        }
    }

    #endregion
    #region NBIoT UE UL RU DepInfo
    /// <summary>
    /// Registers the per-user RU tones type array under a suffixed dependency name. It has no
    /// superiors and no overrides.
    /// </summary>
    public class NUlRUTonesTypeArrayDepInfo : ParameterArrayDepInfo
    {
        public NUlRUTonesTypeArrayDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic,
                            NameStringApp.DemodNBIoT_UL_U_RUTones_Type_Array,
                            null,
                            "NUlRUTonesTypeArrayDepInfo" + suffixStr)
        {
        }
    }

    /// <summary>
    /// The registered name spells out SubCarrier, unlike the class name. Superior lists and
    /// Instigator checks must use that registered string.
    /// </summary>
    public class NUlSubCarSpacingArrayDepInfo : ParameterArrayDepInfo
    {
        public NUlSubCarSpacingArrayDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic,
                            NameStringApp.DemodNBIoT_UL_U_SubCar_Spacing_Array,
                            null,
                            "NUlSubCarrierSpacingArrayDepInfo" + suffixStr)
        {
        }
    }

    /// <summary>
    /// Per-user array form of the auto subcarrier offset dependency. Element i of each array is
    /// combined with element i of the others.
    /// </summary>
    public class NPuschSubCarOffsetArrayDepInfo : ParameterArrayDepInfo
    {
        private IEnumParameterArray _toneSelArray;
        private IEnumParameterArray _subCarSpacingArray;
        private IIntParameterArray _targetArray;
        private IIntParameterArray _subCarIndicationArray;
        public NPuschSubCarOffsetArrayDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic,
                            NameStringApp.DemodNBIoT_UL_U_Pusch_SubCarrier_Offset_Array,
                            new string[] { "NPuschSubCarrierIndFieldArrayDepInfo" + suffixStr },
                            "NPuschSubCarrierOffsetArrayDepInfo" + suffixStr)
        {
            _toneSelArray = _data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_RUTones_Type_Array");
            _subCarSpacingArray = _data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_SubCar_Spacing_Array");
            _subCarIndicationArray = _data.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_Pusch_SubCarrier_IndicationField_Array");
            _targetArray = _externalObj as IIntParameterArray;
        }
        /// <summary>
        /// Every user index is rechecked on each change, not only the changed index, so the other
        /// arrays must be at least as long as the offset array.
        /// </summary>
        public override void FirstChange()
        {
            for (int i = 0; i < _targetArray.Size; i++)
            {
                NBIoTParamsDepInfoHelper.CheckSubCarOffset((NBIoTRUTonesType)_toneSelArray[i].Value, _targetArray[i], _subCarSpacingArray[i], _subCarIndicationArray[i]);

            }
        }

        /// <summary>
        /// Same per-index call order as the single-user Adjust: tones type, indication field,
        /// offset, spacing.
        /// </summary>
        public override void Adjust()
        {
            for (int i = 0; i < _targetArray.Size; i++)
            {
                NBIoTParamsDepInfoHelper.adjustSubCarOffset((NBIoTRUTonesType)_toneSelArray[i].Value, _subCarIndicationArray[i], _targetArray[i], _subCarSpacingArray[i]);            
            }
        }
    }
    #endregion
}
