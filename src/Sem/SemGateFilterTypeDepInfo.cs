/*
 * Decides which RBW filter shape the SEM gate view uses. Adjust reads SemRbwShape: Gaussian and
 * Flattop map directly, while AutoSense calls GetCandidateFilterType. That method previews an
 * ISemGateUtility for the reference channel and each enabled offset, and returns the filter type
 * of whichever channel needs the largest reference gate delay. The result is written to
 * SemGateViewRbwShape, the parameter this object drives, with superiors covering the radio device,
 * filter type, RBW and offset-state dependencies.
 */
using System;
using System.Collections.Generic;
using Agilent.Physics;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics.SweptBuckets;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class SemGateFilterTypeDepInfo : DataObjDepInfo
    {
        private ISemGateUtility _semGateUtil;

        /// <summary>
        /// Superiors are 6 fixed names plus 4 per offset, so 5 offsets give 26.
        /// </summary>
        public SemGateFilterTypeDepInfo(IDataDictionary dataDictionary, int numberOfOffsets)
            : this(dataDictionary, BuildSuperiors(numberOfOffsets))
        {
        }
        /// <summary>
        /// Unlike the gate delay and length variants, this registers under its own type name and
        /// fetches its driven parameter from the dictionary itself.
        /// </summary>
        protected SemGateFilterTypeDepInfo(IDataDictionary dataDictionary, string[] superiors)
            : base(dataDictionary.SafeGet<IEnumParameter>("SemGateViewRbwShape"), dataDictionary, superiors, typeof(SemGateFilterTypeDepInfo).Name)
        {
        }

        private static string[] BuildSuperiors(int numberOfOffsets)
        {
            var superiorList = new List<string>();

            superiorList.Add(typeof(RadioDeviceDepInfo).Name);
            superiorList.Add(typeof(FilterTypeDepInfo).Name);
            superiorList.Add("RbwDepInfo_BtsRefCh");
            superiorList.Add("RbwDepInfo_MsRefCh");
            superiorList.Add("OffsetStateDepInfo_BTS");
            superiorList.Add("OffsetStateDepInfo_MS");

            for (int offsetIndex = 0; offsetIndex < numberOfOffsets; offsetIndex++)
            {
                superiorList.Add("OffsetRbwFilterTypeDepInfo_BTS" + offsetIndex);
                superiorList.Add("OffsetRbwFilterTypeDepInfo_MS" + offsetIndex);
                superiorList.Add("RbwDepInfo_BtsOffset" + offsetIndex);
                superiorList.Add("RbwDepInfo_MsOffset" + offsetIndex);
            }

            return superiorList.ToArray();
        }

        /// <summary>
        /// Lazily created and reused across calls; GetCandidateFilterType resets it before each
        /// use.
        /// </summary>
        public ISemGateUtility SemGateUtilObj
        {
            get
            {
                if (_semGateUtil == null)
                {
                    _semGateUtil = new SemGateUtility();
                }

                return _semGateUtil;
            }
            set { _semGateUtil = value; }
        }

        public override void Adjust()
        {
            var paramSemGateViewRbwShape = ExternalObject as IEnumParameter;
            AssertUtil.DebugAssert(
                "SemGateFilterTypeDepInfo.Adjust",
                paramSemGateViewRbwShape != null,
                "Couldn't get ExternalObject: SemNameStrings.SemGateViewRbwShape");
            // Throws NullReferenceException itself when the driven object is not an
            // IEnumParameter, in addition to the debug assertion.
            if (paramSemGateViewRbwShape == null)
            {
                throw new System.NullReferenceException("External Object was null in SemGateFilterTypeDepInfo.");
            }

            var paramSemRbwShape = _data.SafeGet<IEnumParameter>("SemRbwShape");
            // Any SemRbwShape value other than the three handled cases asserts and throws
            // InvalidOperationException, leaving the driven value unchanged.
            switch ((SemFilterType)paramSemRbwShape.Value)
            {
                case SemFilterType.AutoSense:
                    paramSemGateViewRbwShape.Value = GetCandidateFilterType();
                    break;

                case SemFilterType.Gaussian:
                    paramSemGateViewRbwShape.Value = FilterType.Gaussian;
                    break;

                case SemFilterType.Flattop:
                    paramSemGateViewRbwShape.Value = FilterType.Flattop;
                    break;

                default:
                    AssertUtil.DebugAssert(
                        "SemGateFilterTypeDepInfo.Adjust",
                        false,
                        "Unknown Filter Type: " + paramSemRbwShape.Value);
                    throw new InvalidOperationException("Unknown Filter Type: " + paramSemRbwShape.Value);
            }
        }

        /// <summary>
        /// Gate settings are set once and kept for all previews; only RBW and filter type vary per
        /// channel. The reference channel's own filter type is the starting candidate.
        /// </summary>
        private FilterType GetCandidateFilterType()
        {
            SemGateUtilObj.ResetRequest();
            
            SemGateUtilObj.SetGateCompensationMode(_data);
            SemGateUtilObj.SetGateDelay(_data);
            SemGateUtilObj.SetGateLength(_data);
            SemGateUtilObj.SetGateMethod(GateMethod.Time);

            var radioDeviceValue = SemGateUtilObj.GetRadioDevice(_data);

            var rbwDataObject = _data.SafeGet<IFrequencyParameterArray>("ChanResBW");
            SemGateUtilObj.SetRbw(rbwDataObject[(int) radioDeviceValue].Value);
            
            var filterDataObject = _data.SafeGet<IEnumParameterArray>("ChanFilterType");
            SemGateUtilObj.SetFilterType(filterDataObject[(int) radioDeviceValue]);

            var complete = SemGateUtilObj.PreviewSettings();
            var referenceOfGateDelay = complete.ReferenceOfGateDelaySec;
            var candidateType = (FilterType)filterDataObject[(int) radioDeviceValue].Value;

            IBooleanParameterArray offsetStateArray;
            IFrequencyParameterArray offsetRbwArray;
            IEnumParameterArray offsetRbwTypeArray;
            GetOffsetDataObjects(radioDeviceValue, out offsetStateArray, out offsetRbwArray, out offsetRbwTypeArray);
            // The strict comparison means a tie keeps the earlier channel, so the reference wins
            // ties. Example: a reference at 1e-6 s Gaussian, offset 0 at 3e-6 s Flattop and offset
            // 1 at 3e-6 s Gaussian returns Flattop.
            for (int j = 0; j < offsetStateArray.Size; j++)
            {
                if (offsetStateArray[j].Value)
                {
                    SemGateUtilObj.SetRbw(offsetRbwArray[j].Value);
                    SemGateUtilObj.SetFilterType(offsetRbwTypeArray[j]);
                    complete = SemGateUtilObj.PreviewSettings();
                    if (referenceOfGateDelay < complete.ReferenceOfGateDelaySec)
                    {
                        referenceOfGateDelay = complete.ReferenceOfGateDelaySec;
                        candidateType = (FilterType)offsetRbwTypeArray[j].Value;
                    }
                }
            }

            return candidateType;
        }

        /// <summary>
        /// Virtual so a derived class can supply other offset arrays; passes false as the final
        /// SemUtilities argument.
        /// </summary>
        protected virtual void GetOffsetDataObjects(
            RadioDevice radioDeviceValue,
            out IBooleanParameterArray offsetStateArray,
            out IFrequencyParameterArray offsetRbwArray,
            out IEnumParameterArray offsetRbwTypeArray)
        {
            SemUtilities.GetOffsetDataObjects(
                _data,
                radioDeviceValue,
                out offsetStateArray,
                out offsetRbwArray,
                out offsetRbwTypeArray,
                false);
        }
    }
}
