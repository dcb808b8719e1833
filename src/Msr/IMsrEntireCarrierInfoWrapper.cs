using System.Collections.Generic;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Wrapper represents entire carrier information of Msr measurement.
    /// </summary>
    public interface IMsrEntireCarrierInfoWrapper
    {
        /// <summary>
        /// Information list for each carrier.
        /// </summary>
        IList<MsrSingleCarrierInfo> MsrCarrierInfoList { get; }

        /// <summary>
        /// Carrier index list that is reordered to ascending order of carrier frequency
        /// </summary>
        List<int> MsrAscendingOrderCarrierIndexList { get; set; }

        /// <summary>
        /// The status of data retrieval.
        /// </summary>
        IDataDictionary DataDictionary { get; set; }

        /// <summary>
        /// The number of carriers.
        /// </summary>
        int NumberOfCarriers { get; }

        /// <summary>
        /// The selector for the Adjacent reference.
        /// </summary>
        int UpperCarrierIndex { get; }

        /// <summary>
        /// The upper active carrier index.
        /// </summary>
        int UpperActiveCarrierIndex { get; }

        /// <summary>
        /// The selector for the Alternate reference.
        /// </summary>
        int LowerCarrierIndex { get; }

        /// <summary>
        /// The lower active carrier index.
        /// </summary>
        int LowerActiveCarrierIndex { get; }

        /// <summary>
        /// Reports whether the interference exists or not.
        /// </summary>
        bool InterferencePresent { get; }

        /// <summary>
        /// Reports the starting point in frequency of the interference.
        /// </summary>
        double InterferenceStartFrequency { get; }

        /// <summary>
        /// Reports the ending point in frequency of the interference.
        /// </summary>
        double InterferenceStopFrequency { get; }

        /// <summary>
        /// Reports center frequency in Carrier LO X.
        /// </summary>
        double CarrierRefFrequency { get; }

        /// <summary>
        /// Reports center frequency in RF X.
        /// </summary>
        double CenterFrequency { get; }

        /// <summary>
        /// RF bandwidth selected from the all the carriers.
        /// </summary>
        double RFBW { get; }

        /// <summary>
        /// Center frequency of carrier which selected in RFBW.
        /// It is Carrier LO X.
        /// </summary>
        double RFBWCenterFrequency { get; }

        /// <summary>
        /// Channel bandwidth assigned to each format.
        /// </summary>
        double[] ChannelBWPerFormat { get; }

        /// <summary>
        /// Channel bandwidth assigned to CHP.
        /// </summary>
        double ChpSpan { get; }

        /// <summary>
        /// Center frequency in which measurement range is located in CHP.
        /// It is frequency of Carrier LO X.
        /// </summary>
        double ChpCenterFrequency { get; }

        /// <summary>
        /// Whether narrow carrier is inculuded or not.
        /// </summary>
        bool NarrowCarriersIncluded { get; }

        /// <summary>
        /// Whether carrier which is GSM type is included or not.
        /// </summary>
        bool GsmCarrierIncluded { get; }

        /// <summary>
        /// Whether narrow carrier is located in the most upper location or not.
        /// </summary>
        bool NarrowCarrierUppermost { get; }

        /// <summary>
        /// Whether narrow carrier is located in the most lower location or not.
        /// </summary>
        bool NarrowCarrierLowermost { get; }

        /// <summary>
        /// Create internal instance variables which are all carrier informations.
        /// </summary>
        /// <param name="app"></param>
        /// <param name="maxNumCarriers"></param>
        void CreateMsrEntireCarrierInfo(IApplication app, int maxNumCarriers);

        /// <summary>
        /// Create entire carrier informations that is sorted by ascending order of carrier frequency.
        /// </summary>
        void CreateMsrAscendingOrderEntireCarrierInfo();

        /// <summary>
        /// Get the carrier information list for given subblock.
        /// </summary>
        /// <param name="subblockIndex">Subblock index.</param>
        /// <returns>The carrier information list for given index.</returns>
        IList<MsrSingleCarrierInfo> GetSubblockCarrierInfos(int subblockIndex);

        /// <summary>
        /// Get the carrier whose frequency is the lowest in given subblock.
        /// </summary>
        /// <param name="subblockIndex">Subblock index.</param>
        /// <returns>The carrier information whose frequency is the lowest in input subblock index.</returns>
        MsrSingleCarrierInfo GetSubblockLowestCarrierInfo(int subblockIndex);

        /// <summary>
        /// Get the carrier whose frequency is the highest in given subblock.
        /// </summary>
        /// <param name="subblockIndex">Subblock index.</param>
        /// <returns>The carrier information whose frequency is the highest in input subblock index.</returns>
        MsrSingleCarrierInfo GetSubblockHighestCarrierInfo(int subblockIndex);
    }
}
