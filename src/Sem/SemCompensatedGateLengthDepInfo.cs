/*
 * Works out the compensated gate length for a SEM measurement and raises or clears a settings
 * alert when the compensation cannot be fully applied. CalculateCompensatedGateLength previews one
 * ISemGateUtility for the reference channel and then for each enabled offset, changing only RBW
 * and filter type between previews. It keeps the shortest compensated gate duration and records
 * whether any preview reported clipping. The result goes into the time parameter this object
 * drives, and InSettingAlertCondition tracks the alert so the status bit changes only when the
 * condition does.
 */
namespace BriroDor.Measurements.Sem
{
    using System.Collections.Generic;
    using Agilent.Physics;
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Agilent.SAPhysics.SweptBuckets;
    using Keysight.SA.Data;
    using IMessageService = InstInterfaces.IMessageService;

    public class SemCompensatedGateLengthDepInfo : CompensatedGateLengthDepInfo
    {
        private ISemGateUtility _semGateUtil;

        /// <summary>
        /// Same superior pattern as the gate delay variant plus GateStateDepInfo, whose value
        /// decides the alert below: 11 fixed names plus 4 per offset, so 3 offsets give 23.
        /// </summary>
        public SemCompensatedGateLengthDepInfo(IMeasurement measurement, int numberOfOffsets)
            : this(measurement, BuildSuperiors(numberOfOffsets))
        {
        }
        /// <summary>
        /// The name passed to the base is the base class's type name, so this object is registered
        /// under that name.
        /// </summary>
        protected SemCompensatedGateLengthDepInfo(IMeasurement measurement, string[] superiors)
            : base(measurement, superiors, typeof(CompensatedGateLengthDepInfo).Name)
        {
        }

        private static string[] BuildSuperiors(int numberOfOffsets)
        {
            var superiorList = new List<string>();

            superiorList.Add(typeof(RadioDeviceDepInfo).Name);
            superiorList.Add(typeof(GateStateDepInfo).Name);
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
        /// Created lazily and then reused, which is why each calculation begins with ResetRequest;
        /// the setter allows another ISemGateUtility to be supplied first.
        /// </summary>
        public ISemGateUtility SemGateUtilObj
        {
            get {
                if (_semGateUtil == null)
                {
                    _semGateUtil = new SemGateUtility();
                }

                return _semGateUtil;
            }
            set { _semGateUtil = value; }
        }

        public override void CalculateCompensatedGateLength()
        {
            SemGateUtilObj.ResetRequest();
            SemGateUtilObj.SetGateCompensationMode(_data);
            SemGateUtilObj.SetGateDelay(_data);
            SemGateUtilObj.SetGateLength(_data);
            SemGateUtilObj.SetGateMethod(GateMethod.Time);
            var radioDeviceValue = SemGateUtilObj.GetRadioDevice(_data);
            var rbwDataObject = _data.SafeGet<IFrequencyParameterArray>("ChanResBW");

            SemGateUtilObj.SetRbw(rbwDataObject[(int)radioDeviceValue].Value);
            var filterDataObject = _data.SafeGet<IEnumParameterArray>("ChanFilterType");
            SemGateUtilObj.SetFilterType(filterDataObject[(int)radioDeviceValue]);

            var complete = SemGateUtilObj.PreviewSettings();

            // Holds the smallest duration seen, not the largest; the reference channel's result
            // seeds both it and the clipped flag.
            var maxGateLength = complete.CompensatedGateDurationSec;
            var clipped = complete.ClippedCompensatedGateDuration;

            IBooleanParameterArray offsetStateArray;
            IFrequencyParameterArray offsetRbwArray;
            IEnumParameterArray offsetRbwTypeArray;
            GetOffsetDataObjects(radioDeviceValue, out offsetStateArray, out offsetRbwArray, out offsetRbwTypeArray);
            // Example: a reference of 4e-3 s with enabled offsets at 3e-3 s and 5e-3 s leaves 3e-3
            // s. Clipping on any enabled channel sets clipped to true, and nothing in the loop
            // sets it back.
            for (int j = 0; j < offsetStateArray.Size; j++)
            {
                if (offsetStateArray[j].Value)
                {
                    SemGateUtilObj.SetRbw(offsetRbwArray[j].Value);
                    SemGateUtilObj.SetFilterType(offsetRbwTypeArray[j]);
                    complete = SemGateUtilObj.PreviewSettings();
                    if (maxGateLength > complete.CompensatedGateDurationSec)
                    {
                        maxGateLength = complete.CompensatedGateDurationSec;
                    }

                    if (complete.ClippedCompensatedGateDuration)
                    {
                        clipped = true;
                    }
                }
            }

            var paramVsaChanDetCompGateLen = _externalObj as ITimeParameter;
            AssertUtil.DebugAssert(
                "SemCompensatedGateLengthDepInfo.Adjust",
                paramVsaChanDetCompGateLen != null,
                "Couldn't get ExternalObject: Names.CompensatedGateLength");
            
            // A non-positive result falls back to the uncompensated GateLength value.
            if (maxGateLength > 0)
            {
                paramVsaChanDetCompGateLen.Value = maxGateLength;
            }
            else
            {
                paramVsaChanDetCompGateLen.Value = _data.SafeGet<ITimeParameter>("GateLength").Value;
            }

            var paramVsaGateState = _data.SafeGet<IBooleanParameter>("GateState");
            // The alert applies only while gating is on; with gating off, a clipped result clears
            // any alert set earlier.
            if (clipped == true && paramVsaGateState.Value)
            {
                // The flag makes SetStatusBit fire once on entering the condition rather than on
                // every recalculation.
                if (!InSettingAlertCondition)
                {
                    MessageService.SetStatusBit(StatusQuestionableIntegrity.SettingsAlert, "can't apply full Delay Comp");
                    InSettingAlertCondition = true;
                }
            }
            else
            {
                // ClearStatusBit is called only when this object had set the alert, so the bit is
                // otherwise left alone.
                if (InSettingAlertCondition)
                {
                    MessageService.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);
                    InSettingAlertCondition = false;
                }
            }
        }

        /// <summary>
        /// Virtual hook for the offset arrays; passes false as the final SemUtilities argument, as
        /// the delay variant does.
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
