/*
 * Holds the MSR variants of several SEM dependency objects. Each is built on a base class that
 * receives the data dictionary and an array of superior names when it is constructed. The carrier
 * reference frequency object recomputes the CarrierRefFreq parameter from Span, the
 * PlatformDatabase table and the static RF bandwidth center, both on its first change and on every
 * adjustment. The three gate objects differ from their bases in two ways. They list superior names
 * that grow with the number of offsets, and they gather MSR gate parameters or offset arrays from
 * the same dictionary they were built with.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Keysight.Ccl.Api.UI;

using global::Common.DR;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Measurements.Common;
using BriroDor.Measurements.Msr;
using BriroDor.Types;
using BriroDor.GPSA.Rules;
using System.Windows;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Controls;
namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Ties the CarrierRefFreq frequency parameter to its superiors. The constructor fetches the
    /// parameter from the dictionary and hands it to the base, and AdjustCarrierRefFreq later reads
    /// it back as the external object.
    /// </summary>
    class MsrSemCarrierRefFreqDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Builds the two superior names. CenterFreqDepInfo comes from typeof, so it always equals
        /// the simple class name, while TotalSpanDepInfo is a literal string.
        /// </summary>
        static private string [] ConstructSuperiors()
        {
            List<string> theList = new List<string>();        
            theList.Add(typeof(CenterFreqDepInfo).Name);
            theList.Add("TotalSpanDepInfo");
            return theList.ToArray();
        }

        /// <summary>
        /// Passes the parameter cast to IParameter, the dictionary, the superior names and the
        /// literal name under which the base identifies this object.
        /// </summary>
        public MsrSemCarrierRefFreqDepInfo(IDataDictionary dic)
            : base((IParameter)dic.SafeGet<IFrequencyParameter>("CarrierRefFreq"), dic, ConstructSuperiors(), "MsrSemCarrierRefFreqDepInfo")
        { }

        /// <inheritdoc/>
        public override void FirstChange()
        {
            // First change and later adjustments run the identical recomputation, so every
            // evaluation computes CarrierRefFreq the same way.
            AdjustCarrierRefFreq();
        }

        /// <inheritdoc/>
        public override void Adjust()
        {
            AdjustCarrierRefFreq();
        }

        /// <summary>
        /// Reads Span and the PlatformDatabase hashtable from the dictionary at each call rather
        /// than caching them, and takes the RF bandwidth center from the static
        /// MsrEntireCarrierInfo property. It then passes the parameter object itself, not its
        /// value, to FreqAdjUtilitiesMc.AdjustCarrierRefFreq together with those three inputs.
        /// </summary>
        private void AdjustCarrierRefFreq()
        {
            IFrequencyParameter span = _data.SafeGet<IFrequencyParameter>("Span");
            Hashtable allEntireCarrierInfo = _data.SafeGet<Hashtable>("PlatformDatabase");
            double rbwCenterFreq = MsrEntireCarrierInfo.RFBWCenterFrequency;
            // The as-cast yields null rather than throwing if the external object is not a
            // frequency parameter.
            IFrequencyParameter carrierRefFreq = this.ExternalObject as IFrequencyParameter;
            FreqAdjUtilitiesMc.AdjustCarrierRefFreq(carrierRefFreq, rbwCenterFreq, span, allEntireCarrierInfo);
        }
    }

    /// <summary>
    /// Supplies only the superior names and the MSR gate parameter list to its
    /// SemGateHoldoffDepInfo base.
    /// </summary>
    public class MsrSemGateHoldoffDepInfo : SemGateHoldoffDepInfo
    {
        public MsrSemGateHoldoffDepInfo(IDataDictionary dict, int numberOfOffsets) :
            base(dict, BuildSuperiors(numberOfOffsets))
        { }

        /// <summary>
        /// Lists 25 fixed superior names, then 20 per offset, each suffixed with an offset index
        /// from 0 to numberOfOffsets - 1. With 2 offsets the array holds 25 + 40 = 65 names, and a
        /// zero or negative count leaves only the fixed 25.
        /// </summary>
        private static string[] BuildSuperiors(int numberOfOffsets)
        {
            List<string> theList = new List<string>();
            theList.Add("TotalSpanDepInfo");
            theList.Add(typeof(CenterFreqDepInfo).Name);
            theList.Add("SweepPointsDepInfo_BtsRefCh");
            theList.Add("SweepPointsDepInfo_MsRefCh");
            theList.Add("SweepTimeDepInfo_BtsRefCh");
            theList.Add("SweepTimeDepInfo_MsRefCh");
            theList.Add("ChannelDetectorDepInfo");
            theList.Add("OffsetDetectorDepInfo");
            theList.Add("VbwDepInfo_BtsRefCh");
            theList.Add("VbwDepInfo_MsRefCh");
            theList.Add("RbwDepInfo_BtsRefCh");
            theList.Add("RbwDepInfo_MsRefCh");
            theList.Add("ChanRbwFilterTypeDepInfoBTS");
            theList.Add("ChanRbwFilterTypeDepInfoMS");
            theList.Add("OffsetStateDepInfo_BTS");
            theList.Add("OffsetStateDepInfo_MS");
            theList.Add("InnerOffsetStateDepInfo_BTS");
            theList.Add("InnerOffsetStateDepInfo_MS");
            theList.Add(typeof(GateMethodDepInfo).Name);
            theList.Add(typeof(GateControlDepInfo).Name);
            theList.Add(typeof(GateDelayDepInfo).Name);
            theList.Add(typeof(GateLengthDepInfo).Name);
            theList.Add(typeof(GateHoldoffAutoDepInfo).Name);

            theList.Add("CarrierAllocation");
            theList.Add("NonContiguousMeasRegionDepInfo");


            // Each offset contributes outer and Inner names for sweep points, sweep time, VBW, RBW
            // and RBW filter type, on both the Bts and Ms sides. For i = 1 the first entry is
            // SweepPointsDepInfo_BtsOffset1.
            for (int i = 0; i < numberOfOffsets; i++)
            {
                theList.Add("SweepPointsDepInfo_BtsOffset" + i.ToString());
                theList.Add("SweepPointsDepInfo_MsOffset" + i.ToString());
                theList.Add("SweepTimeDepInfo_BtsOffset" + i.ToString());
                theList.Add("SweepTimeDepInfo_MsOffset" + i.ToString());
                theList.Add("VbwDepInfo_BtsOffset" + i.ToString());
                theList.Add("VbwDepInfo_MsOffset" + i.ToString());
                theList.Add("RbwDepInfo_BtsOffset" + i.ToString());
                theList.Add("RbwDepInfo_MsOffset" + i.ToString());
                theList.Add("OffsetRbwFilterTypeDepInfo_BTS" + i.ToString());
                theList.Add("OffsetRbwFilterTypeDepInfo_MS" + i.ToString());

                theList.Add("InnerSweepPointsDepInfo_BtsOffset" + i.ToString());
                theList.Add("InnerSweepPointsDepInfo_MsOffset" + i.ToString());
                theList.Add("InnerSweepTimeDepInfo_BtsOffset" + i.ToString());
                theList.Add("InnerSweepTimeDepInfo_MsOffset" + i.ToString());
                theList.Add("InnerVbwDepInfo_BtsOffset" + i.ToString());
                theList.Add("InnerVbwDepInfo_MsOffset" + i.ToString());
                theList.Add("InnerRbwDepInfo_BtsOffset" + i.ToString());
                theList.Add("InnerRbwDepInfo_MsOffset" + i.ToString());
                theList.Add("InnerOffsetRbwFilterTypeDepInfo_BTS" + i.ToString());
                theList.Add("InnerOffsetRbwFilterTypeDepInfo_MS" + i.ToString());
            }

            return theList.ToArray();

        }

        /// <summary>
        /// Fills a new list with reference-carrier gate parameters first and offset gate parameters
        /// second, both read from the given dictionary through the MSR helpers. Because of the call
        /// order, reference entries always precede offset entries.
        /// </summary>
        protected override List<SemGateUtil.ParametersForGate> CreateParametersForGateList(IDataDictionary dic)
        {
            List<SemGateUtil.ParametersForGate> theList = new List<SemGateUtil.ParametersForGate>();
            SemGateUtil.CreateReferenceCarrierParamsMsr(dic, theList);
            SemGateUtil.CreateOffsetParamsMsr(dic, theList);
            
            return theList;
        }

    }

    /// <summary>
    /// Gate minimum-fast dependency for MSR, built the same way as the holdoff one but with a
    /// shorter superior list.
    /// </summary>
    public class MsrSemGateMinFastDepInfo : SemGateMinFastDepInfo
    {
        public MsrSemGateMinFastDepInfo(IDataDictionary dict, int numberOfOffsets) :
            base(dict, BuildSuperiors(numberOfOffsets))
        { }

        /// <summary>
        /// Lists 15 fixed names, then 12 per offset covering RBW, VBW and RBW filter type in outer
        /// and Inner forms for Bts and Ms. No sweep-point or sweep-time names appear, so with 3
        /// offsets the array has 15 + 36 = 51 entries.
        /// </summary>
        private static string[] BuildSuperiors(int numberOfOffsets)
        {
            List<string> theList = new List<string>();
            theList.Add(typeof(CenterFreqDepInfo).Name);
            theList.Add(typeof(UpperSideMaxSpanDepInfo).Name);
            theList.Add(typeof(RadioDeviceDepInfo).Name);
            theList.Add("RbwDepInfo_BtsRefCh");
            theList.Add("RbwDepInfo_MsRefCh");
            theList.Add("VbwDepInfo_BtsRefCh");
            theList.Add("VbwDepInfo_MsRefCh");
            theList.Add("ChanRbwFilterTypeDepInfoBTS");
            theList.Add("ChanRbwFilterTypeDepInfoMS");
            theList.Add("OffsetStateDepInfo_BTS");
            theList.Add("OffsetStateDepInfo_MS");
            theList.Add("InnerOffsetStateDepInfo_BTS");
            theList.Add("InnerOffsetStateDepInfo_MS");
            theList.Add("CarrierAllocation");
            theList.Add("NonContiguousMeasRegionDepInfo");

            for (int i = 0; i < numberOfOffsets; i++)
            {
                theList.Add("RbwDepInfo_BtsOffset" + i.ToString());
                theList.Add("RbwDepInfo_MsOffset" + i.ToString());
                theList.Add("InnerRbwDepInfo_BtsOffset" + i.ToString());
                theList.Add("InnerRbwDepInfo_MsOffset" + i.ToString());
                theList.Add("VbwDepInfo_BtsOffset" + i.ToString());
                theList.Add("VbwDepInfo_MsOffset" + i.ToString());
                theList.Add("InnerVbwDepInfo_BtsOffset" + i.ToString());
                theList.Add("InnerVbwDepInfo_MsOffset" + i.ToString());
                theList.Add("OffsetRbwFilterTypeDepInfo_BTS" + i.ToString());
                theList.Add("OffsetRbwFilterTypeDepInfo_MS" + i.ToString());
                theList.Add("InnerOffsetRbwFilterTypeDepInfo_BTS" + i.ToString());
                theList.Add("InnerOffsetRbwFilterTypeDepInfo_MS" + i.ToString());
            }

            return theList.ToArray();
        }

        /// <summary>
        /// Same reference-then-offset order as the holdoff list.
        /// </summary>
        protected override List<SemGateUtil.ParametersForGate> CreateParametersForGateList(IDataDictionary dic)
        {
            List<SemGateUtil.ParametersForGate> theList = new List<SemGateUtil.ParametersForGate>();
            SemGateUtil.CreateReferenceCarrierParamsMsr(dic, theList);
            SemGateUtil.CreateOffsetParamsMsr(dic, theList);
            return theList;
        }
    }

    /// <summary>
    /// Gate reference dependency for MSR. Besides its superiors, it overrides how the offset state,
    /// RBW and RBW type arrays are obtained.
    /// </summary>
    public class MsrSemGateReferenceDepInfo : SemGateReferenceDepInfo
    {
        public MsrSemGateReferenceDepInfo(IDataDictionary dict, int numberOfOffsets) :
            base(dict, BuildSuperiors(numberOfOffsets))
        { }

        /// <summary>
        /// Lists 11 fixed names and 8 per offset, covering RBW and RBW filter type only. With 2
        /// offsets the array has 11 + 16 = 27 entries.
        /// </summary>
        private static string[] BuildSuperiors(int numberOfOffsets)
        {
            List<string> theList = new List<string>();
            theList.Add(typeof(RadioDeviceDepInfo).Name);
            theList.Add("RbwDepInfo_BtsRefCh");
            theList.Add("RbwDepInfo_MsRefCh");
            theList.Add("ChanRbwFilterTypeDepInfoBTS");
            theList.Add("ChanRbwFilterTypeDepInfoMS");
            theList.Add("OffsetStateDepInfo_BTS");
            theList.Add("OffsetStateDepInfo_MS");
            theList.Add("InnerOffsetStateDepInfo_BTS");
            theList.Add("InnerOffsetStateDepInfo_MS");
            theList.Add("CarrierAllocation");
            theList.Add("NonContiguousMeasRegionDepInfo");

            for (int i = 0; i < numberOfOffsets; i++)
            {
                theList.Add("RbwDepInfo_BtsOffset" + i.ToString());
                theList.Add("RbwDepInfo_MsOffset" + i.ToString());
                theList.Add("InnerRbwDepInfo_BtsOffset" + i.ToString());
                theList.Add("InnerRbwDepInfo_MsOffset" + i.ToString());
                theList.Add("OffsetRbwFilterTypeDepInfo_BTS" + i.ToString());
                theList.Add("OffsetRbwFilterTypeDepInfo_MS" + i.ToString());
                theList.Add("InnerOffsetRbwFilterTypeDepInfo_BTS" + i.ToString());
                theList.Add("InnerOffsetRbwFilterTypeDepInfo_MS" + i.ToString());
            }

            return theList.ToArray();
        }

        /// <summary>
        /// Delegates to SemUtilities with this object's dictionary and the radio device. The final
        /// flag comes from SemUtilities.IsInnerMsr on that same dictionary, so which arrays come
        /// back depends on that check at call time.
        /// </summary>
        protected override void GetOffsetDataObjects(BriroDor.Types.RadioDevice radioDeviceValue,
                                                    out IBooleanParameterArray offsetStateArray,
                                                    out IFrequencyParameterArray offsetRbwArray,
                                                    out IEnumParameterArray offsetRbwTypeArray)
        {
            SemUtilities.GetOffsetDataObjects(_data, radioDeviceValue, out offsetStateArray,
                out offsetRbwArray, out offsetRbwTypeArray, SemUtilities.IsInnerMsr(_data));
        }
    }
}
