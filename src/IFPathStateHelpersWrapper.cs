/*
 * Implements IIFPathStateHelpersWrapper as a stateless instance facade over the static
 * IFPathStateHelpers class. Every property getter and method forwards its arguments and returns
 * the helper's result, with no caching or extra checks. Code holding the interface therefore sees
 * the same static state and error-posting behaviour as direct helper calls. A few members forward
 * to helpers with different names or add a fixed false argument, so an interface name does not
 * always match the helper that answers it.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using MiscEnums = BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Class to wrap function calls to IFPathStateHelpers
    /// </summary>
    public class IFPathStateHelpersWrapper : IIFPathStateHelpersWrapper
    {
        #region Implementing interface

        public bool IsArbitrarySampleRateAvailable
        {
            get
            {
                // The value is read from the static helper on every access, so it always reflects
                // the helper's current state.
                return IFPathStateHelpers.IsArbitrarySampleRateAvailable;
            }
        }

        public bool IsArbitrarySampleRateActive(IDataDictionary data)
        {
            return IFPathStateHelpers.IsArbitrarySampleRateActive(data);
        }

        public bool IsWBDIF255MHz(IDataDictionary data)
        {
            // Two IsWBDIF255MHz overloads exist, and the argument's static type decides which one
            // runs. A data dictionary argument goes to one helper check and a platform database
            // hashtable goes to the other.
            return IFPathStateHelpers.IsWBDIF255MHz(data);
        }

        public bool IsWBDIF85MHz(System.Collections.Hashtable platformDatabase)
        {
            return IFPathStateHelpers.IsWBDIF85MHz(platformDatabase);
        }

        public bool IsWBDIF125MHz(System.Collections.Hashtable platformDatabase)
        {
            return IFPathStateHelpers.IsWBDIF125MHz(platformDatabase);
        }

        public bool IsWBDIF255MHz(System.Collections.Hashtable platformDatabase)
        {
            return IFPathStateHelpers.IsWBDIF255MHz(platformDatabase);
        }

        public void AddIFPathSelectionDepInfos(IDataDictionary data, global::Common.DR.DependencyResolver dr, IFrequencyParameter ifBw, Type ifBwDepInfo, Application.IApplication app, string measName)
        {
            // The helper takes one more argument than the interface exposes, and this forwarding
            // always passes false for it.
            IFPathStateHelpers.AddIFPathSelectionDepInfos(data, dr, ifBw, ifBwDepInfo, app, measName, false);
        }

        public bool Is40MHzPathOrWBPathAvailable(IDataDictionary data)
        {
            return IFPathStateHelpers.Is40MHzPathOrWBPathAvailable(data);
        }

        public bool IsMaxPath(IDataDictionary data, IFPathMode evalPath)
        {
            return IFPathStateHelpers.IsMaxPath(data, evalPath);
        }

        public bool IsNarrowBandDIF40(IDataDictionary data)
        {
            // The answer comes from IsDIF40orNBDIF, not from a helper with the interface member's
            // name.
            return IFPathStateHelpers.IsDIF40orNBDIF(data);
        }

        public IFPathMode GetNextWidestAvailablePath(IDataDictionary data, IFPathMode inputIFPathMode)
        {
            // The result comes from the WithFullBW variant of the helper, so the path chosen
            // follows that variant's rules for inputIFPathMode.
            return IFPathStateHelpers.GetNextWidestAvailablePathWithFullBW(data, inputIFPathMode);
        }

        public void DisableIFPathModeMembers(IDataDictionary data)
        {
            // Disabling and enabling go through separate helpers, and these wrappers impose no
            // order between them, so a caller that pairs them must sequence the calls itself.
            IFPathStateHelpers.DisableIFPathModeMembers(data);
        }

        public void EnableAllIFPathModeMembers(IDataDictionary data)
        {
            IFPathStateHelpers.EnableAllIFPathModeMembers(data);
        }

        public bool IsChannelFilterAvailable
        {
            get
            {
                return IFPathStateHelpers.IsChannelFilterAvailable;
            }
        }

        public bool IsChannelFilterActive(IDataDictionary data)
        {
            return IFPathStateHelpers.IsChannelFilterActive(data);
        }

        public void ChannelFilterCheckEnabled(IParameter extObj, IDataDictionary data, string channelFilterKey, string ifBwKey)
        {
            // Both key strings pass through unchanged; how they are looked up in data is decided
            // entirely by the helper.
            IFPathStateHelpers.ChannelFilterCheckEnabled(extObj, data, channelFilterKey, ifBwKey);
        }

        public string GetChannelFilterFeatureDisabledMessage(IDataDictionary data, IEnumParameter channelFilterType, IFrequencyParameter ifBw)
        {
            return IFPathStateHelpers.GetChannelFilterFeatureDisabledMessage(data, channelFilterType, ifBw);
        }

        public bool IsHWPowerAccumulationAvailable
        {
            get
            {
                return IFPathStateHelpers.IsHWPowerAccumulationAvailable;
            }
        }

        public bool IsHWVectorAverageAvailable
        {
            get
            {
                return IFPathStateHelpers.IsHWVectorAverageAvailable;
            }
        }

        public bool IsHWVectorAverageAvailableForUpgrade
        {
            get
            {
                return IFPathStateHelpers.IsHWVectorAverageAvailableForUpgrade;
            }
        }

        public bool IsHWVectorAverageAvailableForCurPath(IDataDictionary data)
        {
            return IFPathStateHelpers.IsHWVectorAverageAvailableForCurPath(data);
        }

        public bool IsIFGainOffsetAvailable
        {
            get
            {
                return IFPathStateHelpers.IsIFGainOffsetAvailable;
            }
        }

        public bool IsIFGainOffsetActive(IDataDictionary data)
        {
            return IFPathStateHelpers.IsIFGainOffsetActive(data);
        }

        public MiscEnums.IFAutomationType SetIfAutomationType(IDataDictionary data, bool isFlattopOptimized)
        {
            return IFPathStateHelpers.SetIfAutomationType(data, isFlattopOptimized);
        }

        public MiscEnums.IFAutomationType SetIfAutomationType(IDataDictionary data, bool isFilterControled, bool isFlattopOptimized)
        {
            // Each SetIfAutomationType overload maps one-to-one onto a helper overload. The
            // three-argument form adds isFilterControled before isFlattopOptimized, and both
            // return the automation type the helper chooses.
            return IFPathStateHelpers.SetIfAutomationType(data, isFilterControled, isFlattopOptimized);
        }

        public string GetErrorMsg_NotAvailableWithIFPath10and25MHz()
        {
            return IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();
        }

        public string GetErrorMsg_NotAvailableWIthFlattop()
        {
            // This forwards to GetErrorMsg_NotAvailableWithFlattop; the interface member's name
            // differs only in letter case.
            return IFPathStateHelpers.GetErrorMsg_NotAvailableWithFlattop();
        }

        public string GetErrorMsg_NotAvailableWithDualDif()
        {
            // The DualDif message is produced by GetErrorMsg_NotAvailableAbove255MHz, so callers
            // of either name get the same text.
            return IFPathStateHelpers.GetErrorMsg_NotAvailableAbove255MHz();
        }

        public string GetErrorMsg_NotAvailableWithH1G()
        {
            return IFPathStateHelpers.GetErrorMsg_NotAvailableWithH1G();
        }

        public string GetErrorMsg_FilterBwAlphaNotAvailableWithFlattop()
        {
            return IFPathStateHelpers.GetErrorMsg_FilterBwAlphaNotAvailableWithFlattop();
        }

        public void PostErrorMsg_ChannelFilterFeature(IDataDictionary data, IEnumParameter channelFilterType, IFrequencyParameter ifBw)
        {
            // This and the other Post methods return nothing; any message reporting happens inside
            // the helper.
            IFPathStateHelpers.PostErrorMsg_ChannelFilterFeature(data, channelFilterType, ifBw);
        }

        public void PostErrorMsg_SettingConflict_FeatureNotAvailInNarrowBand()
        {
            IFPathStateHelpers.PostErrorMsg_SettingConflict_FeatureNotAvailInNarrowBand();
        }

        public void PostErrorMsg_SettingConflict_UseWiderBandwidthSelection()
        {
            IFPathStateHelpers.PostErrorMsg_SettingConflict_UseWiderBandwidthSelection();
        }

        public void PostErrorMsg_IllegalParam_FeatureNotAvailInNarrowBand()
        {
            IFPathStateHelpers.PostErrorMsg_IllegalParam_FeatureNotAvailInNarrowBand();
        }

        public void PostErrorMsg_HwMissingOptionNotInstalled()
        {
            IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
        }

        public void SetRecallingState(IDataDictionary data, bool recallState)
        {
            IFPathStateHelpers.SetRecallingState(data, recallState);
        }

        public bool IsWBPathExtended(IDataDictionary data)
        {
            return IFPathStateHelpers.IsWBPathExtended(data);
        }

        public bool IsHwDbFsAvailable(Utils.ActiveIFDatabase activeIFDB)
        {
            // As in AddIFPathSelectionDepInfos, a fixed false is supplied for the helper's extra
            // second argument.
            return IFPathStateHelpers.IsHwDbFsAvailable(activeIFDB, false);
        }

        public bool IsHWAccAcquisitionSupported(IDataDictionary data)
        {
            return IFPathStateHelpers.IsHWAccAcquisitionSupported(data);
        }
        #endregion // Implementing interface

    }
}
