/*
 * Computes the GateReference time parameter as the largest ReferenceOfGateDelaySec that a
 * swept-bucket preview reports. It checks the reference channel first and then every enabled
 * offset of the selected radio device. Gate compensation, delay, length and method are set once
 * from the dictionary. Between previews, only the RBW and the RBW filter type change. Superiors
 * are seven fixed names plus four for each offset.
 */
using System;
using System.Collections.Generic;
using Common.DR;

using Agilent.Physics;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;

using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class SemGateReferenceDepInfo : GateReferenceDepInfo
    {
        /// <summary>
        /// For example, numberOfOffsets = 3 gives 7 fixed names plus 3 × 4 indexed names, which is
        /// 19.
        /// </summary>
        public SemGateReferenceDepInfo(IDataDictionary dataDictionary, int numberOfOffsets)
            : this(dataDictionary, BuildSuperiors(numberOfOffsets))
        {
        }

        protected SemGateReferenceDepInfo(IDataDictionary dataDictionary, string[] superiors)
            : base(dataDictionary, superiors)
        {
        }

        private static string[] BuildSuperiors(int numberOfOffsets)
        {
            List<string> superiorNames = new List<string>();

            superiorNames.Add(typeof(RadioDeviceDepInfo).Name);

            superiorNames.Add("RbwDepInfo_BtsRefCh");
            superiorNames.Add("RbwDepInfo_MsRefCh");
            superiorNames.Add("ChanRbwFilterTypeDepInfoBTS");
            superiorNames.Add("ChanRbwFilterTypeDepInfoMS");
            superiorNames.Add("OffsetStateDepInfo_BTS");
            superiorNames.Add("OffsetStateDepInfo_MS");

            for (int i = 0; i < numberOfOffsets; i++)
            {
                superiorNames.Add("RbwDepInfo_BtsOffset" + i);
                superiorNames.Add("RbwDepInfo_MsOffset" + i);
                superiorNames.Add("OffsetRbwFilterTypeDepInfo_BTS" + i);
                superiorNames.Add("OffsetRbwFilterTypeDepInfo_MS" + i);
            }

            return superiorNames.ToArray();
        }

        //Internal wrapper of Calc-Noise
        private ISemGateUtility _semGateUtil = null;
        public ISemGateUtility SemGateUtilObj
        {
            get
            {
                if (_semGateUtil == null)
                    _semGateUtil = new SemGateUtility();
                return _semGateUtil;
            }
            set
            {
                _semGateUtil = value;
            }
        }

        public override void Adjust()
        {
            // The reset comes first so the gate settings that follow are applied to a fresh
            // request.
            SemGateUtilObj.ResetRequest();
            SemGateUtilObj.SetGateCompensationMode(_data);
            SemGateUtilObj.SetGateDelay(_data);
            SemGateUtilObj.SetGateLength(_data);
            SemGateUtilObj.SetGateMethod(GateMethod.Sweptbuckets);

            // The radio device's integer value is used as the index into the channel RBW and
            // filter-type arrays. It is BTS unless the measure mode is something other than single
            // carrier.
            RadioDevice devRef = SemGateUtilObj.GetRadioDevice(_data);

            IFrequencyParameterArray chanResBW = _data.SafeGet<IFrequencyParameterArray>("ChanResBW");
            SemGateUtilObj.SetRbw(chanResBW[(int) devRef].Value);

            IEnumParameterArray chanFilterType = _data.SafeGet<IEnumParameterArray>("ChanFilterType");
            SemGateUtilObj.SetFilterType(chanFilterType[(int) devRef]);

            Agilent.SAPhysics.SweptBuckets.CompleteEventArgs args = SemGateUtilObj.PreviewSettings();

            // The reference channel's value seeds the maximum. The result is therefore never below
            // it, and it is the result when no offset is enabled.
            double maxReferenceOfGateDelaySec = args.ReferenceOfGateDelaySec;

            IBooleanParameterArray offsetArray;
            IFrequencyParameterArray offsetRbwArray;
            IEnumParameterArray offsetRbwTypeArray;

            GetOffsetDataObjects(devRef, out offsetArray, out offsetRbwArray, out offsetRbwTypeArray);

            // The loop runs over the offset state array's size, so the RBW and filter-type arrays
            // must be at least that long.
            for (int i = 0; i < offsetArray.Size; i++)
            {
                // Disabled offsets are skipped. An enabled offset changes only the RBW and filter
                // type, so all other request values stay as they were set for the reference
                // preview.
                if (offsetArray[i].Value)
                {
                    SemGateUtilObj.SetRbw(offsetRbwArray[i].Value);
                    SemGateUtilObj.SetFilterType(offsetRbwTypeArray[i]);

                    // choose max of all the offsets and reference channels
                    args = SemGateUtilObj.PreviewSettings();

                    // Only a strictly larger delay replaces the maximum.
                    if (maxReferenceOfGateDelaySec < args.ReferenceOfGateDelaySec)
                        maxReferenceOfGateDelaySec = args.ReferenceOfGateDelaySec;
                }
            }

            // The bound external object must be a time parameter. A debug build asserts first, and
            // every build then throws NullReferenceException.
            ITimeParameter externalObject = _externalObj as ITimeParameter;
            AssertUtil.DebugAssert("SemGateReferenceDepInfo.Adjust", null != externalObject, "Couldn't get ExternalObject: Names.GateReference", string.Empty, null);
            if (externalObject == null)
            {
                throw new System.NullReferenceException("External Object was null in SemGateReferenceDepInfo.");
            }
            externalObject.Value = maxReferenceOfGateDelaySec;
        }

        /// <summary>
        /// This is virtual so a subclass can supply other offset arrays. The default passes the
        /// data dictionary and the radio device to SemUtilities, with false as the final flag.
        /// </summary>
        protected virtual void GetOffsetDataObjects(RadioDevice radioDeviceValue,
                                                    out IBooleanParameterArray offsetStateArray,
                                                    out IFrequencyParameterArray offsetRbwArray,
                                                    out IEnumParameterArray offsetRbwTypeArray)
        {
            SemUtilities.GetOffsetDataObjects(_data, radioDeviceValue, out offsetStateArray, out offsetRbwArray,
                                              out offsetRbwTypeArray, false);
        }
    }
}
