/*
 * Keeps related NB-IoT demodulation parameters consistent with one another, mostly uplink PUSCH
 * and PRACH settings plus the reference component carrier and its RB offset. Each class wraps one
 * parameter, or one parameter array, looked up by key. It lists by name the dependency objects it
 * follows and registers under its own name with the caller's suffix appended. Names only match
 * when every object is built with the same suffix; for example, NPuschBaseSeqIndexArrayDepInfo
 * lists "NPuschBaseSeqStateArrayDepInfo" + suffix, which is the name that class registers. The
 * FirstChange and Adjust overrides read sibling parameters from the shared _data dictionary and
 * then rewrite the wrapped value, its range or its enabled members. Array variants walk the target
 * array by index and often touch only ChangedIndex.
 */
using Common.DR;
using System;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvmCommon
{
    /// <summary>
    /// This class is for NBIoT SCS Array, RU tone type array and NPUSCH SubCarrier Offset array, the three arrays are same size, and the polices between these three are consistent.
    /// </summary>
    public class NPuschSubCarIndFieldArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Per-user RU tone type, cast to NBIoTRUTonesType before being handed to the helper;
        /// indexed with the same x as the target array.
        /// </summary>
        private IEnumParameterArray _toneSelArray;
        private IIntParameterArray _subCarOffsetArray;
        private IIntParameterArray _targetArray;
        private IEnumParameterArray _subCarSpacingArray;
        /// <summary>
        /// The target array comes from the base's external object through an "as" cast, so it must
        /// be an int parameter array or _targetArray is null and both loops throw. The three
        /// sibling arrays are indexed up to _targetArray.Size, so each must hold at least that many
        /// entries.
        /// </summary>
        public NPuschSubCarIndFieldArrayDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic, "DemodNBIoT_UL_U_Pusch_SubCarrier_IndicationField_Array",
            new string[] { "NUlSubCarrierSpacingArrayDepInfo" + suffixStr, "NUlRUTonesTypeArrayDepInfo" + suffixStr }, "NPuschSubCarrierIndFieldArrayDepInfo" + suffixStr)
        {
            _toneSelArray = _data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_RUTones_Type_Array");
            _subCarOffsetArray = _data.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_Pusch_SubCarrier_Offset_Array");
            _subCarSpacingArray = _data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_SubCar_Spacing_Array");
            _targetArray = _externalObj as IIntParameterArray;
        }

        /// <summary>
        /// Unlike Adjust, this walks every index and passes each user's tone type, indication
        /// field, subcarrier offset and spacing element to adjustSubCarOffset, so all users are
        /// reworked whenever this runs.
        /// </summary>
        public override void FirstChange()
        {
            for (int x = 0; x < _targetArray.Size; x++)
            {
                NBIoTParamsDepInfoHelper.adjustSubCarOffset((NBIoTRUTonesType)_toneSelArray[x].Value, _targetArray[x], _subCarOffsetArray[x], _subCarSpacingArray[x]);
            }
        }

        /// <summary>
        /// Only the element at ChangedIndex is reinitialised from its tone type; if ChangedIndex is
        /// outside 0..Size-1 the loop finds no match and nothing changes. For example, with Size 3
        /// and ChangedIndex 1, only element 1 is touched.
        /// </summary>
        public override void Adjust()
        {
            for (int x = 0; x < _targetArray.Size; x++)
            {
                if (x == this.ChangedIndex)
                {
                    NBIoTParamsDepInfoHelper.initializeSubCarIndication((NBIoTRUTonesType)_toneSelArray[x].Value, _targetArray[x]);
                }
            }
        }
    }

    /// <summary>
    /// Single-value counterpart of NPuschBaseSeqIndexArrayDepInfo for the auto-detected user 1,
    /// following that user's base-sequence state, cell ID and tone type.
    /// </summary>
    public class NAutoPuschBaseSeqIndexDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _baseSeqState;
        private IEnumParameter _toneSel;
        private IIntParameter _cellId;
        public NAutoPuschBaseSeqIndexDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_Pusch_BaseSeq_Index"), dic,
            new string[] { "NAutoPuschBaseSeqStateDepInfo"+ suffixStr, "NAutoUlCellIdDepInfo"+suffixStr, "NAutoUlRUTonesTypeDepInfo" + suffixStr }, "NAutoPuschBaseSeqIndexDepInfo"+ suffixStr)
        {
            _baseSeqState = _data.SafeGet<IBooleanParameter>("DemodNBIoT_Auto_UL_U1_Pusch_BaseSeq_State");
            _toneSel = _data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_RUTones_Type");
            _cellId = _data.SafeGet<IIntParameter>("DemodNBIoT_Auto_UL_U1_CellID");
        }

        /// <summary>
        /// The state flag is cleared before the range check, so a later Adjust takes the
        /// changeBaseSeqIndexinRange branch and keeps this index instead of recomputing it from the
        /// cell ID.
        /// </summary>
        public override void FirstChange()
        {
            _baseSeqState.Value = false;
            NBIoTParamsDepInfoHelper.checkBaseSeqIndexRange((NBIoTRUTonesType)_toneSel.Value, (Keysight.SA.Data.IIntParameter)_externalObj);
        }

        /// <summary>
        /// With the state flag set, the index is derived from the cell ID for the current tone
        /// type; otherwise the existing index is only brought within the range for that tone type.
        /// </summary>
        public override void Adjust()
        {
            if (_baseSeqState.Value)
            {
                NBIoTParamsDepInfoHelper.adjustBaseSeqIndex((NBIoTRUTonesType)_toneSel.Value, _cellId, (Keysight.SA.Data.IIntParameter)_externalObj);
            }
            else
            {
                NBIoTParamsDepInfoHelper.changeBaseSeqIndexinRange((NBIoTRUTonesType)_toneSel.Value, (Keysight.SA.Data.IIntParameter)_externalObj);
            }
        }
    }

    /// <summary>
    /// Has no dependencies and no overrides; it exists so that its registered name can appear in
    /// the dependency list of NPuschBaseSeqIndexArrayDepInfo.
    /// </summary>
    public class NPuschBaseSeqStateArrayDepInfo : ParameterArrayDepInfo
    {
        public NPuschBaseSeqStateArrayDepInfo(IDataDictionary dic, String suffixStr)
            : base(dic, "DemodNBIoT_UL_U_Pusch_BaseSeq_State_Array", null, "NPuschBaseSeqStateArrayDepInfo" + suffixStr)
        {
        }
    }

    /// <summary>
    /// This class is for Auto Detected UL User Cell Id Array.
    /// </summary>
    public class NUlUserCellIdArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Has no dependencies and no overrides; NPuschBaseSeqIndexArrayDepInfo lists its name so
        /// that changes to per-user cell IDs reach that class.
        /// </summary>
        public NUlUserCellIdArrayDepInfo(IDataDictionary dic, String suffixStr)
            : base(dic, "DemodNBIoT_UL_U_CellID_Array", null, "NUlUserCellIdArrayDepInfo" + suffixStr)
        {
        }
    }

    public class NPuschBaseSeqIndexArrayDepInfo : ParameterArrayDepInfo
    {
        private IEnumParameterArray _toneSelArray;
        private IBooleanParameterArray _baseSeqStateArray;
        private IIntParameterArray _targetArray;
        private IIntParameterArray _cellIdArray;

        /// <summary>
        /// All four arrays are indexed together by user, so the state, cell ID and tone type arrays
        /// must be at least as long as the target array.
        /// </summary>
        public NPuschBaseSeqIndexArrayDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic, "DemodNBIoT_UL_U_Pusch_BaseSeq_Index_Array",
            new string[] { "NPuschBaseSeqStateArrayDepInfo" + suffixStr, "NUlUserCellIdArrayDepInfo" + suffixStr, "NUlRUTonesTypeArrayDepInfo" + suffixStr }, "NPuschBaseSeqIndexArrayDepInfo" + suffixStr)
        {
            _toneSelArray = _data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_RUTones_Type_Array");
            _baseSeqStateArray = _data.SafeGet<IBooleanParameterArray>("DemodNBIoT_UL_U_Pusch_BaseSeq_State_Array");
            _cellIdArray = _data.SafeGet<IIntParameterArray>("DemodNBIoT_UL_U_CellID_Array");
            _targetArray = _externalObj as IIntParameterArray;
        }

        /// <summary>
        /// Only the user at ChangedIndex loses its base-sequence state flag and has its index
        /// range-checked; the other users keep their flags.
        /// </summary>
        public override void FirstChange()
        {
             for (int x = 0; x < _targetArray.Size; x++)
             {
                if (x == this.ChangedIndex)
                {
                    _baseSeqStateArray[x].Value = false;
                    NBIoTParamsDepInfoHelper.checkBaseSeqIndexRange((NBIoTRUTonesType)_toneSelArray[x].Value, _targetArray[x]);
                }
             }
        }

        /// <summary>
        /// Every user is processed, and each one picks its branch from its own state flag. With
        /// states [true, false], user 0 gets an index derived from its cell ID, while user 1 only
        /// has its index kept within the tone-type range.
        /// </summary>
        public override void Adjust()
        {
             for (int x = 0; x < _targetArray.Size; x++)
             {
                if (_baseSeqStateArray[x].Value)
                {
                     NBIoTParamsDepInfoHelper.adjustBaseSeqIndex((NBIoTRUTonesType)_toneSelArray[x].Value, _cellIdArray[x], _targetArray[x]);
                }
                else
                {
                    NBIoTParamsDepInfoHelper.changeBaseSeqIndexinRange((NBIoTRUTonesType)_toneSelArray[x].Value, _targetArray[x]);
                }
             }
        }
    }

    /// <summary>
    /// For the auto-detected user 1, Format 2 forces the T1 modulation type to BPSK; with any other
    /// format the current value is left alone.
    /// </summary>
    public class NAutoPuschT1ModTypeDepInfo : DataObjDepInfo
    {
        public NAutoPuschT1ModTypeDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_Pusch_T1_ModType"), dic, new string[] { "NAutoPuschFormatDepInfo" + suffixStr }, "NAutoPuschT1ModTypeDepInfo" + suffixStr)
        {
        }
        /// <summary>
        /// FirstChange and Adjust share DoAdjust, so editing the modulation type directly while
        /// Format 2 is selected snaps it back to BPSK.
        /// </summary>
        public override void FirstChange()
        {
            this.DoAdjust();
        }

        public override void Adjust()
        {
            this.DoAdjust();
        }

        private void DoAdjust()
        {
            // The format parameter is fetched from _data on each call rather than cached in a
            // field.
            IEnumParameter formatPara = _data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_Pusch_Format");
            if ((NBIoTPuschFormat)formatPara.Value == NBIoTPuschFormat.Fmt2)
            {
                _externalObj.Value = NBIoTPuschModType.BPSK;
            }
        }
    }

    /// <summary>
    /// Has no dependencies; its registered name is what the T1 modulation-type and RU-count array
    /// classes list.
    /// </summary>
    public class NPuschFormatArrayDepInfo : ParameterArrayDepInfo
    {
        public NPuschFormatArrayDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic, "DemodNBIoT_UL_U_Pusch_Format_Array", null, "NPuschFormatArrayDepInfo" + suffixStr)
        {
        }
    }

    public class NPuschT1ModTypeArrayDepInfo : ParameterArrayDepInfo
    {
        public NPuschT1ModTypeArrayDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic, "DemodNBIoT_UL_U_Pusch_T1_ModType_Array", new string[] { "NPuschFormatArrayDepInfo" + suffixStr }, "NPuschT1ModTypeArrayDepInfo" + suffixStr)
        {
        }
        public override void FirstChange()
        {
            this.DoAdjust();
        }

        public override void Adjust()
        {
            this.DoAdjust();
        }

        /// <summary>
        /// Only the user at ChangedIndex is checked: if that user's format is Fmt2, its modulation
        /// type becomes BPSK, and other users are untouched.
        /// </summary>
        private void DoAdjust()
        {
            IEnumParameterArray formatArray = _data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_Pusch_Format_Array");
            for (int i = 0; i < _externalObj.Size; i++)
            {
                if (i == this.ChangedIndex)
                {
                    if ((NBIoTPuschFormat)formatArray[i].Value == NBIoTPuschFormat.Fmt2)
                    {
                        _externalObj[i].Value = NBIoTPuschModType.BPSK;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Registers as "NAutoPuschRUCountDepInfo" + suffix. Through DoAdjust, Format 2 forces the RU
    /// count to C1 and other formats keep the current count.
    /// </summary>
    public class NAutoPuschT1RUCountDepInfo : DataObjDepInfo
    {
        public NAutoPuschT1RUCountDepInfo(IDataDictionary dic, string suffixStr)
            :base(dic.SafeGet<IParameter>("DemodNBIoT_UL_U1_PUSCH_RU_Count"), dic, new string[] { "NAutoPuschFormatDepInfo" + suffixStr }, "NAutoPuschRUCountDepInfo" + suffixStr)
        {
        }

        public override void FirstChange()
        {
            this.DoAdjust();
        }

        public override void Adjust()
        {
            this.DoAdjust();
        }

        private void DoAdjust()
        {
            // The format is read from the auto user 1 format key, which is the same key the T1
            // modulation-type class reads.
            IEnumParameter formatPara = _data.SafeGet<IEnumParameter>("DemodNBIoT_Auto_UL_U1_Pusch_Format");
            if ((NBIoTPuschFormat)formatPara.Value == NBIoTPuschFormat.Fmt2)
            {
                _externalObj.Value = NBIoTPuschRUCount.C1;
            }

        }
    }

    public class NPuschT1RUCountArrayDepInfo : ParameterArrayDepInfo
    {
        public NPuschT1RUCountArrayDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic, "DemodNBIoT_UL_U_PUSCH_RU_Count_Array", new string[] { "NPuschFormatArrayDepInfo" + suffixStr }, "NPuschRUCountArrayDepInfo" + suffixStr)
        {
        }
        public override void FirstChange()
        {
            this.DoAdjust();
        }

        public override void Adjust()
        {
            this.DoAdjust();
        }

        /// <summary>
        /// As in the modulation-type array, only ChangedIndex is considered; for example, if user 2
        /// changes to Fmt2, its RU count becomes C1.
        /// </summary>
        private void DoAdjust()
        {
            IEnumParameterArray formatArray = _data.SafeGet<IEnumParameterArray>("DemodNBIoT_UL_U_Pusch_Format_Array");
            for (int i = 0; i < _externalObj.Size; i++)
            {
                if (i == this.ChangedIndex)
                {
                    if ((NBIoTPuschFormat)formatArray[i].Value == NBIoTPuschFormat.Fmt2)
                    {
                        _externalObj[i].Value = NBIoTPuschRUCount.C1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The reference-carrier parameter lives in the per-carrier dictionary, while the carrier count
    /// is read from the separate dictionary passed as dict. The dependency on
    /// NumberOfComponentCarriersDepInfo uses the bare type name, with no suffix.
    /// </summary>
    public class NReferenceCCDepInfo : DataObjDepInfo
    {
        IIntParameter _numComponentCarriers;
        public NReferenceCCDepInfo(IDataDictionary dict, IDataDictionary dictCC, string suffixStr)
            : base(dictCC.SafeGet<IEnumParameter>("DemodNBIoT_ReferenceCC"), dictCC, new string[] { typeof(NumberOfComponentCarriersDepInfo).Name }, "NReferenceCCDepInfo"+suffixStr)
        {
            _numComponentCarriers = dict.SafeGet<IIntParameter>("NumComponentCarriers");
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            LimitCheck();
        }

        /// <summary>
        /// Nothing is changed while ResolveType is RestoreState, so a restored reference carrier is
        /// kept as it was.
        /// </summary>
        public override void Adjust()
        {
            if (ResolveType != DependencyResolveType.RestoreState)
            {
                LimitCheck();
                // The enum's integer value is compared with the highest valid index. With
                // NumComponentCarriers 2, a reference whose integer value is 3 exceeds 1 and is
                // reset to CC0.
                if ((int)_externalObj.Value > _numComponentCarriers.Value - 1)
                    _externalObj.Value = LteAdvComponentCarrier.CC0;
            }
        }

        /// <summary>
        /// FirstChange and Adjust both call this, passing the current carrier count and false to
        /// ComponentCarrierCommonDepInfo.SetCarrierState for the reference-carrier enum.
        /// </summary>
        private void LimitCheck()
        {
            ComponentCarrierCommonDepInfo.SetCarrierState((Keysight.SA.Data.IEnumParameter)this.ExternalObject, _numComponentCarriers.Value, false);
        }
    }

    public class NRBOffsetInCCDepInfo : DataObjDepInfo
    {
        private IDataDictionary _dict;
        /// <summary>
        /// The bandwidth array is read from dict, and the reference carrier and RB offset from
        /// dictCC, so both dictionaries must be supplied.
        /// </summary>
        public NRBOffsetInCCDepInfo(IDataDictionary dict, IDataDictionary dictCC, string suffixStr)
            : base(dictCC.SafeGet<IIntParameter>("DemodNBIoT_RBOffsetInCC"), dictCC, new string[] { "NReferenceCCDepInfo" + suffixStr, typeof(ModeDemodLteBwArrayDepInfo).Name }, "NRBOffsetInCCDepInfo"+suffixStr)
        {
            _dict = dict;
        }

        public override void Adjust()
        {
            // The reference carrier's integer value indexes the bandwidth array, so that value
            // must be a valid position in the array.
            IEnumParameterArray bwArray = _dict.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
            IEnumParameter refCC = _data.SafeGet<IEnumParameter>("DemodNBIoT_ReferenceCC");
            IIntParameter rbOffsetInCC = _externalObj as IIntParameter;
            LteBWType bw = (LteBWType)bwArray[(int)refCC.Value].Value;
            switch (bw)
            {
                // This bandwidth only sets the maximum to 99; unlike the other cases, it never
                // resets the current value.
                case LteBWType.Bw200k:
                    rbOffsetInCC.MaxValue = 99;
                    break;
                case LteBWType.Bw200p2k:
                    // An out-of-range offset is reset to 0, not clamped to the new maximum. For
                    // example, an offset of 60 here becomes 0 and the maximum becomes 49.
                    if (rbOffsetInCC.Value > 74)
                    {
                        rbOffsetInCC.Value = 0;
                    }
                    rbOffsetInCC.MaxValue = 74;
                    break;
                case LteBWType.Bw200p4k:
                    if (rbOffsetInCC.Value > 49)
                    {
                        rbOffsetInCC.Value = 0;
                    }
                    rbOffsetInCC.MaxValue = 49;
                    break;
                case LteBWType.Bw200p8k:
                // Any bandwidth not listed elsewhere falls into this case and gets the 24 maximum.
                default:
                    if (rbOffsetInCC.Value > 24)
                    {
                        rbOffsetInCC.Value = 0;
                    }
                    rbOffsetInCC.MaxValue = 24;
                    break;
                case LteBWType.Bw200p16k:
                    if (rbOffsetInCC.Value > 14)
                    {
                        rbOffsetInCC.Value = 0;
                    }
                    rbOffsetInCC.MaxValue = 14;
                    break;
                case LteBWType.Bw200p32k:
                    if (rbOffsetInCC.Value > 5)
                    {
                        rbOffsetInCC.Value = 0;
                    }
                    rbOffsetInCC.MaxValue = 5;
                    break;
                // With no bandwidth, both the value and the maximum are forced to 0.
                case LteBWType.Null:
                    rbOffsetInCC.Value = 0;
                    rbOffsetInCC.MaxValue = 0;
                    break;
            }
        }
    }

    /// <summary>
    /// Has no dependencies and no overrides; it only registers the auto-calculation flag under its
    /// suffixed name.
    /// </summary>
    public class NCarrierFreqOffsetAutoCalcDepInfo : DataObjDepInfo
    {
        public NCarrierFreqOffsetAutoCalcDepInfo(IDataDictionary dict, string suffixStr)
            : base(dict.SafeGet<IBooleanParameter>("DemodNBIoT_CarrierFreqOffset_AutoCalc"), dict, null, "NCarrierFreqOffsetAutoCalcDepInfo"+suffixStr)
        { 
        
        }
    }

    /// <summary>
    /// Keeps PRACH and PUSCH from being active together: switching PRACH on deactivates PUSCH, and
    /// an active PUSCH forces PRACH off.
    /// </summary>
    public class NPrachActiveDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _autoDetectedEnabled;
        private IBooleanParameter _nAutoPuschActive;
        private IIntParameter _ulUserCount;
        private IBooleanParameterArray _nPuschActiveArray;
        public NPrachActiveDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("DemodNBIoT_PRACH_Active"), dic, new string[] { "NPuschActiveArrayDepInfo" + suffixStr, "NAutoPuschActiveDepInfo" + suffixStr, "RbAutoDetectEnabledDepInfo" + suffixStr }, "NPrachActiveDepInfo" + suffixStr)
        {
            _autoDetectedEnabled = _data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled");
            _nAutoPuschActive = _data.SafeGet<IBooleanParameter>("DemodNBIoT_UL_U1_PUSCH_Active");
            _ulUserCount = _data.SafeGet<IIntParameter>("DemodNBIoT_UL_Count");
            _nPuschActiveArray = _data.SafeGet<IBooleanParameterArray>("DemodNBIoT_UL_U_PUSCH_Active_Array");
        }
        /// <summary>
        /// When PRACH turns on, auto-detect mode clears only the auto user's PUSCH flag; otherwise
        /// the first _ulUserCount entries of the manual array are cleared, so that count must not
        /// exceed the array size. Turning PRACH off changes nothing.
        /// </summary>
        public override void FirstChange()
        {
            IBooleanParameter target = _externalObj as IBooleanParameter;
            if (target.Value)
            {
                if (_autoDetectedEnabled.Value)
                {
                    _nAutoPuschActive.Value = false;
                }
                else
                {
                    for (int i = 0; i < _ulUserCount.Value; i++)
                    {
                        _nPuschActiveArray[i].Value = false;
                    }
                }
            }
        }
        /// <summary>
        /// This never turns PRACH on; it can only switch it off.
        /// </summary>
        public override void Adjust()
        {
            IBooleanParameter target = _externalObj as IBooleanParameter;
            // If auto-detect is enabled but the auto user's PUSCH is inactive, execution falls
            // through to the manual-array scan below.
            if (_autoDetectedEnabled.Value && _nAutoPuschActive.Value)
            {
                target.Value = false;
                return;
            }
            bool anyActived = false;
            // Only the first _ulUserCount users are scanned. For example, with count 2 and flags
            // [false, true, true], user 1 is found active and PRACH is switched off.
            for (int i = 0; i < _ulUserCount.Value; i++)
            {
                if (_nPuschActiveArray[i].Value)
                {
                    anyActived = true;
                    break;
                }
            }
            if (anyActived)
            {
                target.Value = false;
            }
        }
    }

    public class NPrachNumSubcarriersDepInfo : DataObjDepInfo
    {
        public NPrachNumSubcarriersDepInfo(IDataDictionary dict, string suffixStr)
            : base(dict.SafeGet<IEnumParameter>("DemodNBIoT_PRACH_Number_Subcarriers"), dict, null, "NPRACHNumSubcarriersDepInfo" + suffixStr)
        {

        }
        /// <summary>
        /// The helper checks the number-of-subcarriers and subcarrier-offset pair as a combination.
        /// If it rejects the pair, this parameter reverts to PreviousValue and the offset is left
        /// as it is.
        /// </summary>
        public override void FirstChange()
        {
            IEnumParameter subCarOffsetPara = _data.SafeGet<IEnumParameter>("DemodNBIoT_PRACH_Subcarrier_Offset");
            IEnumParameter numbSubCarPara = _data.SafeGet<IEnumParameter>("DemodNBIoT_PRACH_Number_Subcarriers");
            bool res = NBIoTParamsDepInfoHelper.CheckNprachSubCarOffsetAndNumbSubCar(subCarOffsetPara, numbSubCarPara);
            if (!res)
                numbSubCarPara.Value = numbSubCarPara.PreviousValue;

            return;
        }
    }

    public class NPrachSubcarrierOffsetDepInfo : DataObjDepInfo
    {
        public NPrachSubcarrierOffsetDepInfo(IDataDictionary dict, string suffixStr)
            : base(dict.SafeGet<IEnumParameter>("DemodNBIoT_PRACH_Subcarrier_Offset"), dict, null, "NPRACHSubcarrierOffsetDepInfo" + suffixStr)
        {

        }
        /// <summary>
        /// Mirror of NPrachNumSubcarriersDepInfo: when the pair is rejected, only the offset
        /// reverts to its previous value.
        /// </summary>
        public override void FirstChange()
        {
            IEnumParameter subCarOffsetPara = _data.SafeGet<IEnumParameter>("DemodNBIoT_PRACH_Subcarrier_Offset");
            IEnumParameter numbSubCarPara = _data.SafeGet<IEnumParameter>("DemodNBIoT_PRACH_Number_Subcarriers");
            bool res = NBIoTParamsDepInfoHelper.CheckNprachSubCarOffsetAndNumbSubCar(subCarOffsetPara, numbSubCarPara);
            if (!res)
                subCarOffsetPara.Value = subCarOffsetPara.PreviousValue;

            return;
        }
    }

    /// <summary>
    /// Has no dependencies; registers as "NAutoPuschActiveDepInfo" + suffix, which is the name
    /// NPrachActiveDepInfo lists.
    /// </summary>
    public class NAutoPuschActiveDepInfoDepInfo : DataObjDepInfo
    {
        public NAutoPuschActiveDepInfoDepInfo(IDataDictionary dict, string suffixStr)
            : base(dict.SafeGet<IBooleanParameter>("DemodNBIoT_UL_U1_PUSCH_Active"), dict, null, "NAutoPuschActiveDepInfo"+suffixStr)
        { 
        }
    }

    /// <summary>
    /// Has no dependencies; NPrachActiveDepInfo lists its name to follow changes to per-user PUSCH
    /// activation.
    /// </summary>
    public class NPuschActiveArrayDepInfo : ParameterArrayDepInfo
    {
        public NPuschActiveArrayDepInfo(IDataDictionary dic, String suffixStr)
            : base(dic, "DemodNBIoT_UL_U_PUSCH_Active_Array", null, "NPuschActiveArrayDepInfo" + suffixStr)
        {
        }
    }

    public class NUlSyncTypeDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _nPrachActive;
        public NUlSyncTypeDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IParameter>("DemodNBIoT_UL_Sync_Type"), dic, new string[] {"NPrachActiveDepInfo"+suffixStr}, "NUlSyncTypeDepInfo"+suffixStr)
        {
            _nPrachActive = dic.SafeGet<IBooleanParameter>("DemodNBIoT_PRACH_Active");
        }

        /// <summary>
        /// PRACH active selects NPRACH as the only allowed sync type and inactive selects NRS. The
        /// chosen member is enabled before it becomes the default and the value, and the other
        /// member is disabled only after the value has moved off it.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            IEnumParameter targetEnum = (IEnumParameter)_externalObj;
            if (_nPrachActive.Value)
            {
                targetEnum.GetEnumMemberInfo(NBIoTSyncType.NPRACH).Enabled = true;
                targetEnum.DefaultValue = NBIoTSyncType.NPRACH;
                targetEnum.Value = NBIoTSyncType.NPRACH;
                targetEnum.GetEnumMemberInfo(NBIoTSyncType.NRS).Enabled = false;
            }
            else
            {
                targetEnum.GetEnumMemberInfo(NBIoTSyncType.NRS).Enabled = true;
                targetEnum.DefaultValue = NBIoTSyncType.NRS;
                targetEnum.Value = NBIoTSyncType.NRS;
                targetEnum.GetEnumMemberInfo(NBIoTSyncType.NPRACH).Enabled = false;
            }

        }
    }
}
