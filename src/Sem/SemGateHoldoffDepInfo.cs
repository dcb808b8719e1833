/*
 * Computes the automatic gate holdoff for a SEM measurement by previewing a swept request for the
 * reference carrier and the offsets, keeping the largest auto holdoff. Adjust does nothing unless
 * GateHoldoffAuto is on. When it is on, Adjust applies the gate method, control, delay and length
 * values, forces a cold LO mode on the shared m_request, and asks CalculateGateHoldOff for the
 * value. CreateParametersForGateList gathers the per-channel ParametersForGate entries via
 * SemGateUtil, and GetMaxOfGateHoldOff loads each one into the request in turn.
 */
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Agilent.SAPhysics.SweptBuckets;
using Agilent.Physics;
using Common.DR;
using Keysight.SA.Data;
using ParametersForGate = BriroDor.Measurements.Sem.SemGateUtil.ParametersForGate;

namespace BriroDor.Measurements.Sem
{
    public class SemGateHoldoffDepInfo : GateHoldoffDepInfo
    {
        /// <summary>
        /// Superiors are 21 fixed names plus 10 per offset, covering sweep points, sweep time, VBW,
        /// RBW and filter type for each device; 5 offsets give 71.
        /// </summary>
        public SemGateHoldoffDepInfo(IDataDictionary dict, int numberOfOffsets)
            : this(dict, BuildSuperiors(numberOfOffsets))
        {
        }
        protected SemGateHoldoffDepInfo(IDataDictionary dict, string[] superiors)
            : base(dict, superiors)
        {
            // Set after the base constructor has run, so this object is known by the base class's
            // type name.
            _name = typeof(GateHoldoffDepInfo).Name;
        }

        private static string[] BuildSuperiors(int numberOfOffsets)
        {
            var superiorList = new List<string>();

            superiorList.Add("TotalSpanDepInfo");
            superiorList.Add(typeof(CenterFreqDepInfo).Name);
            superiorList.Add("SweepPointsDepInfo_BtsRefCh");
            superiorList.Add("SweepPointsDepInfo_MsRefCh");
            superiorList.Add("SweepTimeDepInfo_BtsRefCh");
            superiorList.Add("SweepTimeDepInfo_MsRefCh");
            superiorList.Add("ChannelDetectorDepInfo");
            superiorList.Add("OffsetDetectorDepInfo");
            superiorList.Add("VbwDepInfo_BtsRefCh");
            superiorList.Add("VbwDepInfo_MsRefCh");
            superiorList.Add("RbwDepInfo_BtsRefCh");
            superiorList.Add("RbwDepInfo_MsRefCh");
            superiorList.Add("ChanRbwFilterTypeDepInfoBTS");
            superiorList.Add("ChanRbwFilterTypeDepInfoMS");
            superiorList.Add("OffsetStateDepInfo_BTS");
            superiorList.Add("OffsetStateDepInfo_MS");
            superiorList.Add(typeof(GateMethodDepInfo).Name);
            superiorList.Add(typeof(GateControlDepInfo).Name);
            superiorList.Add(typeof(GateDelayDepInfo).Name);
            superiorList.Add(typeof(GateLengthDepInfo).Name);
            superiorList.Add(typeof(GateHoldoffAutoDepInfo).Name);

            for (int offsetIndex = 0; offsetIndex < numberOfOffsets; offsetIndex++)
            {
                superiorList.Add("SweepPointsDepInfo_BtsOffset" + offsetIndex);
                superiorList.Add("SweepPointsDepInfo_MsOffset" + offsetIndex);
                superiorList.Add("SweepTimeDepInfo_BtsOffset" + offsetIndex);
                superiorList.Add("SweepTimeDepInfo_MsOffset" + offsetIndex);
                superiorList.Add("VbwDepInfo_BtsOffset" + offsetIndex);
                superiorList.Add("VbwDepInfo_MsOffset" + offsetIndex);
                superiorList.Add("RbwDepInfo_BtsOffset" + offsetIndex);
                superiorList.Add("RbwDepInfo_MsOffset" + offsetIndex);
                superiorList.Add("OffsetRbwFilterTypeDepInfo_BTS" + offsetIndex);
                superiorList.Add("OffsetRbwFilterTypeDepInfo_MS" + offsetIndex);
            }

            return superiorList.ToArray();
        }

        /// <summary>
        /// Virtual so a derived class can point at a different center-frequency parameter.
        /// </summary>
        protected virtual IFrequencyParameter CenterFrequencyDataObject
        {
            get { return _data.SafeGet<IFrequencyParameter>("Center Frequency"); }
        }
       
        /// <summary>
        /// Updates this DataObject.
        /// </summary>
        public override void Adjust()
        {
            var paramGateHoldoff = _externalObj as ITimeParameter;
            AssertUtil.DebugAssert(
                "SemGateHoldoffDepInfo.Adjust",
                paramGateHoldoff != null,
                "Couldn't get ExternalObject, Names.GateHoldoff");

            var paramGateHoldoffAutoOn = _data.SafeGet<IBooleanParameter>("GateHoldoffAuto");
            // With auto holdoff off, the existing holdoff value is left untouched.
            if (paramGateHoldoffAutoOn.Value)
            {
                SetGateMethodValue();
                SetGateControlValue();
                SetGateDelayValue();
                SetGateLengthValue();
                // The LO mode set here stays on m_request for every per-channel preview, since the
                // loop below changes only frequency, span, sweep, detector, bandwidth and filter
                // fields.
                m_request.LOMode = LOMode.Cold;

                paramGateHoldoff.Value = CalculateGateHoldOff(_data);
            }
        }

        private double CalculateGateHoldOff(IDataDictionary dic)
        {
            var list = CreateParametersForGateList(dic);
            return GetMaxOfGateHoldOff(list, m_request);
        }

        /// <summary>
        /// Reference carrier entries come before offset entries; virtual so a derived class can
        /// build the list differently.
        /// </summary>
        protected virtual List<ParametersForGate> CreateParametersForGateList(IDataDictionary dic)
        {
            var list = new List<ParametersForGate>();
            SemGateUtil.CreateReferenceCarrierParams(dic, list);
            SemGateUtil.CreateOffsetParams(dic, list);
            return list;
        }

        private double GetMaxOfGateHoldOff(IList<ParametersForGate> list, SweptBucketsRequest request)
        {
            // Starting at double.MinValue means any preview result replaces it; an empty list
            // returns double.MinValue unchanged, and Adjust writes that value.
            var ret = double.MinValue;
            foreach (var param in list)
            {
                // The same request object is overwritten for each entry, so after the loop it
                // holds the last entry's settings.
                request.CenterFrequency = param.CenterFrequency;
                request.Span = param.Span;
                request.DataAmount = param.DataAmount;
                request.SweepTime = param.SweepTime;
                request.NumDetectors = 1;
                request.DetectorMode1 = SemGateUtil.ConvertDetectorType(param.DetectorMode1);
                request.VideoBW1 = param.VideoBW1;
                request.ResolutionBW = param.ResolutionBW;
                request.RBWType = SemGateUtil.ConvertFilterType(param.RBWType);
                CompleteEventArgs complete;
                // When preview is disabled, a default-constructed CompleteEventArgs is used
                // instead, and its AutoGateHoldOffValueSec is compared like any other.
                if (IoUtils.IsSwappedBucketsPreviewDisabled)
                {
                    complete = new CompleteEventArgs();
                }
                else
                {
                    complete = request.PreviewSettings();
                }

                // Example: entries giving 2e-6, 5e-6 and 3e-6 s return 5e-6 s.
                if (ret < complete.AutoGateHoldOffValueSec)
                {
                    ret = complete.AutoGateHoldOffValueSec;
                }
            }
            return ret;
        }
    }
}
