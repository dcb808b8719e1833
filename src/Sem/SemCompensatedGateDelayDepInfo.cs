/*
 * Derives the compensated gate delay for a SEM measurement as the largest delay compensation
 * required by the reference channel and any enabled offset. Adjust configures one ISemGateUtility
 * with the gate settings and previews it with the reference channel's RBW and filter type. It then
 * re-previews once per enabled offset with that offset's RBW and filter, and writes the maximum
 * into the time parameter this object drives. The superior list built at construction names the
 * radio device, gate, RBW, filter-type and offset-state dependencies for each offset.
 */
namespace BriroDor.Measurements.Sem
{
    using System.Collections.Generic;
    using Agilent.Physics;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Agilent.SAPhysics.SweptBuckets;
    using Keysight.SA.Data;

    public class SemCompensatedGateDelayDepInfo : CompensatedGateDelayDepInfo
    {
        private ISemGateUtility _semGateUtil;

        /// <summary>
        /// The superior list grows with the offset count: 10 fixed names plus 4 per offset, so 5
        /// offsets give 30 names and 0 offsets give the fixed 10.
        /// </summary>
        public SemCompensatedGateDelayDepInfo(IDataDictionary dict, int numberOfOffsets)
            : this(dict, BuildSuperiors(numberOfOffsets))
        {
        }
        /// <summary>
        /// Lets a derived class supply its own superior list; the name passed on is the base
        /// class's type name, not this class's.
        /// </summary>
        protected SemCompensatedGateDelayDepInfo(IDataDictionary dict, string[] superiors)
            : base(dict, superiors, typeof(CompensatedGateDelayDepInfo).Name)
        {
        }

        private static string[] BuildSuperiors(int numberOfOffsets)
        {
            var superiorList = new List<string>();

            superiorList.Add(typeof(RadioDeviceDepInfo).Name);
            superiorList.Add(typeof(GateDelayDepInfo).Name);
            superiorList.Add(typeof(GateLengthDepInfo).Name);
            superiorList.Add(typeof(GateDelayCompensationDepInfo).Name);
            superiorList.Add("RbwDepInfo_BtsRefCh");
            superiorList.Add("RbwDepInfo_MsRefCh");
            superiorList.Add("OffsetStateDepInfo_BTS");
            superiorList.Add("OffsetStateDepInfo_MS");
            superiorList.Add("ChanRbwFilterTypeDepInfoBTS");
            superiorList.Add("ChanRbwFilterTypeDepInfoMS");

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
        /// Created lazily on first use; the setter lets a different ISemGateUtility be supplied
        /// beforehand. The same instance is reused across Adjust calls, which is why Adjust starts
        /// with ResetRequest.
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
            SemGateUtilObj.ResetRequest();
            SemGateUtilObj.SetGateCompensationMode(_data);
            SemGateUtilObj.SetGateDelay(_data);
            SemGateUtilObj.SetGateLength(_data);
            // Gate compensation mode, delay, length and method are set once here and stay in force
            // for every preview below; only RBW and filter type change per channel.
            SemGateUtilObj.SetGateMethod(GateMethod.Time);
            var radioDeviceValue = SemGateUtilObj.GetRadioDevice(_data);

            var rbwDataObject = _data.SafeGet<IFrequencyParameterArray>("ChanResBW");
            // The radio device value doubles as the index into the per-device channel arrays.
            SemGateUtilObj.SetRbw(rbwDataObject[(int)radioDeviceValue].Value);
            var filterDataObject = _data.SafeGet<IEnumParameterArray>("ChanFilterType");
            SemGateUtilObj.SetFilterType(filterDataObject[(int)radioDeviceValue]);

            var complete = SemGateUtilObj.PreviewSettings();

            var maxGateDelayCompensation = complete.CompensatedGateDelaySec;

            IBooleanParameterArray offsetStateArray;
            IFrequencyParameterArray offsetRbwArray;
            IEnumParameterArray offsetRbwTypeArray;
            GetOffsetDataObjects(radioDeviceValue, out offsetStateArray, out offsetRbwArray, out offsetRbwTypeArray);
            // Disabled offsets are skipped. Example: a reference preview of 1.0e-6 s with enabled
            // offsets at 2.5e-6 s and 0.8e-6 s leaves 2.5e-6 s.
            for (int j = 0; j < offsetStateArray.Size; j++)
            {
                if (offsetStateArray[j].Value)
                {
                    SemGateUtilObj.SetRbw(offsetRbwArray[j].Value);
                    SemGateUtilObj.SetFilterType(offsetRbwTypeArray[j]);
                    complete = SemGateUtilObj.PreviewSettings();
                    if (maxGateDelayCompensation < complete.CompensatedGateDelaySec)
                    {
                        maxGateDelayCompensation = complete.CompensatedGateDelaySec;
                    }
                }
            }
            var paramVsaChanDetCompGateDly = _externalObj as ITimeParameter;
            AssertUtil.DebugAssert(
                "SemCompensatedGateDelayDepInfo.Adjust",
                paramVsaChanDetCompGateDly != null,
                "Couldn't get ExternalObject: Names.CompensatedGateDelay");

            // A maximum of zero or less falls back to the plain GateDelay value.
            if (maxGateDelayCompensation > 0)
            {
                paramVsaChanDetCompGateDly.Value = maxGateDelayCompensation;
            }
            else
            {
                paramVsaChanDetCompGateDly.Value = _data.SafeGet<ITimeParameter>("GateDelay").Value;
            }
        }

        /// <summary>
        /// Virtual so a derived class can take its offset arrays from elsewhere; this version
        /// passes false as the final SemUtilities argument.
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
