/*
 * Declares the operations measurement code uses to query and adjust IF path state. Capability
 * flags are read-only properties. Most checks take an IDataDictionary, while some WBDIF checks
 * take a Hashtable platform database and IsHwDbFsAvailable takes an ActiveIFDatabase. Other
 * members enable or disable IFPathMode members, register IF path selection dependencies with a
 * DependencyResolver, and choose an IF automation type. Error members either return message text
 * as strings or post messages and return nothing.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Instrument.Shared;

using Common.DR;
using DecayTime = BriroDor.Types.Decay<BriroDor.Types.Time_switched, BriroDor.Types.Time_switched>;
using BriroDor.Application;
using MiscEnums = BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements
{

    public interface IIFPathStateHelpersWrapper
    {
        bool IsArbitrarySampleRateAvailable { get; }
        bool IsChannelFilterAvailable { get; }
        bool IsHWPowerAccumulationAvailable { get; }
        bool IsHWVectorAverageAvailable { get; }
        bool IsHWVectorAverageAvailableForUpgrade { get; }
        bool IsIFGainOffsetAvailable { get; }

        bool IsArbitrarySampleRateActive(IDataDictionary data);
        /// <summary>
        /// IsWBDIF255MHz is overloaded: this form takes an IDataDictionary, and the other takes a
        /// Hashtable platform database, as the 85 and 125 MHz checks do.
        /// </summary>
        bool IsWBDIF255MHz(IDataDictionary data);
        bool IsWBDIF85MHz(Hashtable platformDatabase);
        bool IsWBDIF125MHz(Hashtable platformDatabase);
        bool IsWBDIF255MHz(Hashtable platformDatabase);
        void AddIFPathSelectionDepInfos(IDataDictionary data, DependencyResolver dr, IFrequencyParameter ifBw,
            Type ifBwDepInfo, IApplication app, string measName);
        bool Is40MHzPathOrWBPathAvailable(IDataDictionary data);
        bool IsMaxPath(IDataDictionary data, IFPathMode evalPath);
        bool IsNarrowBandDIF40(IDataDictionary data);
        IFPathMode GetNextWidestAvailablePath(IDataDictionary data, IFPathMode inputIFPathMode);
        /// <summary>
        /// DisableIFPathModeMembers and EnableAllIFPathModeMembers both act on the IFPathMode
        /// members through the given IDataDictionary and return nothing.
        /// </summary>
        void DisableIFPathModeMembers(IDataDictionary data);
        void EnableAllIFPathModeMembers(IDataDictionary data);
        bool IsChannelFilterActive(IDataDictionary data);
        void ChannelFilterCheckEnabled(IParameter extObj, IDataDictionary data, string channelFilterKey, string ifBwKey);
        string GetChannelFilterFeatureDisabledMessage(IDataDictionary data, IEnumParameter channelFilterType, IFrequencyParameter ifBw);
        bool IsHWVectorAverageAvailableForCurPath(IDataDictionary data);
        bool IsIFGainOffsetActive(IDataDictionary data);
        /// <summary>
        /// Two overloads: this one omits the isFilterControled flag and takes only
        /// isFlattopOptimized. Both return a MiscEnums.IFAutomationType even though the name begins
        /// with Set.
        /// </summary>
        MiscEnums.IFAutomationType SetIfAutomationType(IDataDictionary data, bool isFlattopOptimized);
        MiscEnums.IFAutomationType SetIfAutomationType(IDataDictionary data, bool isFilterControled,
            bool isFlattopOptimized);
        /// <summary>
        /// The GetErrorMsg members return message text for the caller to use, while the
        /// PostErrorMsg members below return void.
        /// </summary>
        string GetErrorMsg_NotAvailableWithIFPath10and25MHz();
        string GetErrorMsg_NotAvailableWIthFlattop();
        string GetErrorMsg_NotAvailableWithDualDif();
        string GetErrorMsg_NotAvailableWithH1G();
        string GetErrorMsg_FilterBwAlphaNotAvailableWithFlattop();
        void PostErrorMsg_ChannelFilterFeature(IDataDictionary data, IEnumParameter channelFilterType,
            IFrequencyParameter ifBw);
        void PostErrorMsg_SettingConflict_FeatureNotAvailInNarrowBand();
        void PostErrorMsg_SettingConflict_UseWiderBandwidthSelection();
        void PostErrorMsg_IllegalParam_FeatureNotAvailInNarrowBand();
        void PostErrorMsg_HwMissingOptionNotInstalled();
        void SetRecallingState(IDataDictionary data, bool recallState);
        bool IsWBPathExtended(IDataDictionary data);
        bool IsHwDbFsAvailable(ActiveIFDatabase activeIFDB);
        bool IsHWAccAcquisitionSupported(IDataDictionary data);

    }
}
