/*
 * Computes the GateMinFast time parameter as the largest minimum fast-gated LO time that a
 * swept-bucket preview reports across the reference channels and offsets. The constructor
 * registers the settings this value depends on. These are eleven fixed names plus six for each
 * offset. Adjust resets one shared gate utility and sets the gate-wide values once. For each
 * channel it loads that channel's frequency, bandwidth, detector and LO settings, previews them
 * and keeps the maximum. The gate utility is created lazily and can be replaced through its
 * setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Common.DR;

using Agilent.Physics;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.MAC.PhysicsEnums;

using Keysight.SA.Data;
using LOMode = Agilent.Physics.LOMode;

namespace BriroDor.Measurements.Sem
{
    public class SemGateMinFastDepInfo : DataObjDepInfo
    {
        #region Constructors
        /// <summary>
        /// The superiors depend only on the offset count. For example, numberOfOffsets = 2 gives
        /// the 11 fixed names plus 2 × 6 indexed names, which is 23.
        /// </summary>
        public SemGateMinFastDepInfo(IDataDictionary dict, int numberOfOffsets)
            : this(dict, BuildSuperiors(numberOfOffsets))
        {
        }

        /// <summary>
        /// The base is bound to the dictionary's "GateMinFast" time parameter and registered under
        /// the GateMinFastDepInfo type name, not under this class's own name.
        /// </summary>
        protected SemGateMinFastDepInfo(IDataDictionary dict, string[] superiors)
            : base((IParameter)dict.SafeGet<ITimeParameter>("GateMinFast"), dict, superiors,
                   typeof(GateMinFastDepInfo).Name)
        {
        }

        private static string[] BuildSuperiors(int numberOfOffsets)
        {
            List<string> superiorNames = new List<string>();
            superiorNames.Add(typeof(CenterFreqDepInfo).Name);
            superiorNames.Add(typeof(UpperSideMaxSpanDepInfo).Name);

            superiorNames.Add(typeof(RadioDeviceDepInfo).Name);

            superiorNames.Add("RbwDepInfo_BtsRefCh");
            superiorNames.Add("RbwDepInfo_MsRefCh");
            superiorNames.Add("VbwDepInfo_BtsRefCh");
            superiorNames.Add("VbwDepInfo_MsRefCh");

            superiorNames.Add("ChanRbwFilterTypeDepInfoBTS");
            superiorNames.Add("ChanRbwFilterTypeDepInfoMS");
            superiorNames.Add("OffsetStateDepInfo_BTS");
            superiorNames.Add("OffsetStateDepInfo_MS");

            // Offsets are numbered from 0 to numberOfOffsets − 1, so a count of zero or less adds
            // no indexed names.
            for (int i = 0; i < numberOfOffsets; i++)
            {
                superiorNames.Add("RbwDepInfo_BtsOffset" + i);
                superiorNames.Add("RbwDepInfo_MsOffset" + i);
                superiorNames.Add("VbwDepInfo_BtsOffset" + i);
                superiorNames.Add("VbwDepInfo_MsOffset" + i);

                superiorNames.Add("OffsetRbwFilterTypeDepInfo_BTS" + i);
                superiorNames.Add("OffsetRbwFilterTypeDepInfo_MS" + i);
            }

            return superiorNames.ToArray();
        }
        #endregion Constructors

        private ISemGateUtility _semGateUtil = null;
        public ISemGateUtility SemGateUtilObj
        {
            get
            {
                // The first read creates a default SemGateUtility. Setting null makes the next
                // read create a fresh one.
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
            // find the data objects in our data dictionary and adjust them to varying values
            ITimeParameter externalObject = _data.SafeGet<ITimeParameter>("GateMinFast");

            externalObject.Value = CalculateGateMinFast(_data, SemGateUtilObj);
        }

        private double CalculateGateMinFast(IDataDictionary dic, ISemGateUtility semGateUtilObj)
        {
            // The request is reset before anything is set, so every value set below starts from a
            // reset request.
            semGateUtilObj.ResetRequest();

            semGateUtilObj.SetFrameTrigSync(dic.SafeGet<IEnumParameter>("Periodic Timer Sync Source"));
            semGateUtilObj.SetGateMethod(GateMethod.Sweptbuckets);

            // The gate source is compared by its text. For PXI, the backplane trigger line number
            // is passed instead, because the enum overload of SetGateSource has no PXI case.
            if (dic.SafeGet<IEnumParameter>("GateSource").ToString() ==
                TriggerSource.PXI.ToString())
            {
                semGateUtilObj.SetGateSource(dic.SafeGet<IIntParameter>("Pxi Backplane Trigger Line"));
            }
            else
            {
                semGateUtilObj.SetGateSource(dic.SafeGet<IEnumParameter>("GateSource"));
            }
            semGateUtilObj.SetGateType(dic.SafeGet<IEnumParameter>("GateControl"));

            List<SemGateUtil.ParametersForGate> list = CreateParametersForGateList(dic);
            
            // With an empty list, no preview runs and the result is double.MinValue.
            double gmf= GetMaxOfMinFastGatedLOSec(list, semGateUtilObj,
                                                  dic.SafeGet<Hashtable>("PlatformDatabase"));
            return gmf;
        }

        ///<summary> External object is replaced for Calc-Noise, hence internal object
        /// is passed around with modification </summary>
        protected virtual List<SemGateUtil.ParametersForGate> CreateParametersForGateList(IDataDictionary dic)
        {
            List<SemGateUtil.ParametersForGate> list = new List<SemGateUtil.ParametersForGate>();
            SemGateUtil.CreateReferenceCarrierParams(dic, list);
            SemGateUtil.CreateOffsetParams(dic, list);
            return list;
        }

        private double GetMaxOfMinFastGatedLOSec(IList<SemGateUtil.ParametersForGate> list, 
                                                 ISemGateUtility semGateUtilObj, 
                                                 Hashtable platformDatabase)
        {
            // Starting at double.MinValue means the first preview's value replaces it.
            double gateLength = double.MinValue;
            
            foreach (SemGateUtil.ParametersForGate parms in list)
            {
                semGateUtilObj.SetCenterFrequency(parms.CenterFrequency);
                semGateUtilObj.SetDataAmount(parms.DataAmount);
                semGateUtilObj.SetDetectorMode1(parms.DetectorMode1);

                //The LO mode must be wrapped for SAPhysics.
                semGateUtilObj.SetLOMode(GetLoMode(parms.CenterFrequency, 
                                                    parms.Span, parms.ResolutionBW,
                                                    platformDatabase));

                semGateUtilObj.SetFilterType(parms.RBWType);
                semGateUtilObj.SetRbw(parms.ResolutionBW);
                semGateUtilObj.SetSpan(parms.Span);
                semGateUtilObj.SetSweepTime(parms.SweepTime);
                // The TG state is forced to false for every entry, whatever the dictionary holds.
                semGateUtilObj.SetTGState(false);
                semGateUtilObj.SetVideoBW1(parms.VideoBW1);

                // choose max of all the offsets and reference channels
                Agilent.SAPhysics.SweptBuckets.CompleteEventArgs args = semGateUtilObj.PreviewSettings();

                // Only a strictly larger value replaces the running maximum, so equal values leave
                // it unchanged.
                if (gateLength < args.MinFastGatedLOSec) 
                    gateLength = args.MinFastGatedLOSec;
            }

            return gateLength;
        }

        /// <summary>
        /// The LO mode comes from the platform database's "LOMapping" entry. If that entry is
        /// missing or is not an ILoMapping, the call fails before any mapping happens.
        /// </summary>
        public static LOMode GetLoMode(double centerFrequency, double span, double rbw, Hashtable platformDB)
    	{
            ILoMapping loMap = (ILoMapping)platformDB["LOMapping"];
            int rule = loMap.AutoRule(centerFrequency, span, rbw);
            // This isn't a gate for Autorange0 only Range1 and Range2
            // this is because Autorange0 can not be used for calcNoise. 
            // We just view as range2.
            // modified to have this override physics mapping in code.
            if (rule == (int)AutoRange.AutoRange0)
                rule = (int)AutoRange.AutoRange2;
            // SweptBucketRequestWrapper will need this to be Defined Techs 
            // to match what we used to tell Physics.
            return loMap.Mapping(rule, AcquisitionTech.BandLimitedTech, span, Double.NaN, PNOMappingTable.Table2);
    	}
    }
}
