/*
 * Decides which microwave signal paths a measurement may use and whether the path controls are
 * enabled, using hardware flags from the "PlatformDatabase" hashtable in the data dictionary and
 * the current input port. The enable setters update the "Microwave Path Control" parameter, its
 * Auto flag and the preselector-bypass BWC parameter, and the Get...Enabled queries each read one
 * hardware flag. The Setup... methods reduce the current settings to booleans for the hardware:
 * use the preselector, the low-band switch bypass or the mechanical attenuator bypass. AddDepInfos
 * and AddMACSpecificDepInfos register dependency infos with a DependencyResolver and store an
 * implemented-path table, which UpdateValidSettings later reads to fall back to the standard path.
 * All members are static, so the only shared state is the data dictionary passed in.
 */
using System;
using System.Collections;
using BriroDor.Types;
using BriroDor.Serialize;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.GpsaTypes;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using System.Windows.Forms;
using BriroDor.Dsp;
using BriroDor.Utils;
using System.IO;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Common.DR;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements
{
    public class MicrowavePathStateUtility
    {
        /// <summary>
        /// Acts only when handed the "Microwave Path Control" parameter itself; a null or any other
        /// parameter leaves everything unchanged. The control is enabled when at least one of the
        /// standard, LNP or MPB hardware flags is set, the parent dictionary also holds the
        /// control, and the input port is RF BNC or Lineup.
        /// </summary>
        public static void SetPersistentEnabledStates(IDataDictionary data, IEnumParameter microwavePath)
        {
            Hashtable obj = data.SafeGet<Hashtable>("PlatformDatabase");
            if (microwavePath != null && microwavePath.Key == "Microwave Path Control")
            {
                // The cast requires "Input Port" to be present and to hold a SignalInput value.
                SignalInput signalInput = (SignalInput)data.SafeGet<IEnumParameter>("Input Port").Value;
                microwavePath.Enabled = ((GetStdPathEnabled(data) || GetLnpPathEnabled(data) || GetMpbPathEnabled(data)) && data.Parent.Contains("Microwave Path Control")) && (signalInput == SignalInput.RFBnc || signalInput == SignalInput.Lineup);
                // The Full Path choice is always greyed out here, whatever the hardware reports.
                microwavePath.GetEnumMemberInfo((Enum)(MicrowavePathEnum.MWPath_FullPath)).Enabled = false;
                if (data.Contains("Microwave Path Control Auto"))
                {
                    // The Auto flag mirrors the control, so it can only be changed while a path
                    // can be chosen.
                    data.SafeGet<IBooleanParameter>("Microwave Path Control Auto").Enabled = microwavePath.Enabled;
                }

            }
        }
        /// <summary>
        /// The BWC bypass is enabled only when preselector-bypass hardware exists, the parent
        /// dictionary holds the parameter, and the input is RF BNC or Lineup; other parameters
        /// passed in are ignored.
        /// </summary>
        public static void SetPersistentEnabledStatesBWC(IDataDictionary data, IBooleanParameter microwavePreselectorBypassBWC)
        {
            Hashtable obj = data.SafeGet<Hashtable>("PlatformDatabase");
            if (microwavePreselectorBypassBWC != null && microwavePreselectorBypassBWC.Key == "Microwave Preselector Bypass BWC")
            {
                SignalInput signalInput = (SignalInput)data.SafeGet<IEnumParameter>("Input Port").Value;
                microwavePreselectorBypassBWC.Enabled = GetMpbPathEnabled(data) && data.Parent.Contains("Microwave Preselector Bypass BWC")
                    && (signalInput == SignalInput.RFBnc || signalInput == SignalInput.Lineup);
            }
        }


        /// <summary>
        /// The standard path counts as available exactly when preselector hardware exists.
        /// </summary>
        public static bool GetStdPathEnabled(IDataDictionary data)
        {
            return IsPreselAvailable(data);
        }
        public static bool IsPreselAvailable(IDataDictionary data)
        {
            Hashtable hashTableMCPProv = data.SafeGet<Hashtable>("PlatformDatabase");
            // Unboxing a missing flag (null) to bool throws, so the platform database must always
            // carry this key; the same holds for the flags read below.
            return (bool)hashTableMCPProv["PreselHwExists"];
        }
        public static bool GetLnpPathEnabled(IDataDictionary data)
        {
            Hashtable hashTableMCPProv = data.SafeGet<Hashtable>("PlatformDatabase");
            return (bool)hashTableMCPProv["LowBand Switch Bypass"];
        }
        public static bool GetMpbPathEnabled(IDataDictionary data)
        {
            Hashtable hashTableMCPProv = data.SafeGet<Hashtable>("PlatformDatabase");
            return (bool)hashTableMCPProv["Preselector Bypass"];
        }
        /// <summary>
        /// Always reports the full path as unavailable, which matches the member being disabled in
        /// SetPersistentEnabledStates.
        /// </summary>
        public static bool GetFullPathEnabled(IDataDictionary data)
        {
            Hashtable hashTableMCPProv = data.SafeGet<Hashtable>("PlatformDatabase");
            return false;
        }
        /// <summary>
        /// The preselector-on BWC path follows the standard path, and the preselector-off path
        /// follows the MPB path.
        /// </summary>
        public static bool GetPreselOnBWCPathEnabled(IDataDictionary data)
        {
            return GetStdPathEnabled(data);
        }
        public static bool GetPreselOffBWCPathEnabled(IDataDictionary data)
        {
            return GetMpbPathEnabled(data);
        }

        public static void PostErrorMsg_HwMissingOptionNotInstalled()
        {
            PostErrorMsg_HwMissingOptionNotInstalled(true);
        }
        /// <summary>
        /// Posts a settings-conflict "option not installed" message only when bError is true; with
        /// false it does nothing.
        /// </summary>
        public static void PostErrorMsg_HwMissingOptionNotInstalled(bool bError)
        {
            IMessageService message = (IMessageService)InstrumentServiceProvider.GetService<IMessageService>();
            if (bError)
                message.PostErrorMsg((Enum)ScpiStatusNumber.MsgCategorySettingsConflict_MissingOptionNotInstalledDiscrepancy, (Enum)(CommonResources.Str_Common_Option_Not_Installled));
        }

        /// <summary>
        /// Save enabled list in the datadictionary to wait for platform HW
        /// </summary>
        public static void AddImplementedList(IDataDictionary data, bool lnpImplemented, bool mpbImplemented)
        {
            // Only the first call stores a table; later calls with different flags leave the
            // stored table as it is.
            if (!data.Contains("Microwave Path Implemented"))
            {
                Hashtable implementedList = new Hashtable();
                // The standard path is always implemented, and the full path only when both LNP
                // and MPB are. For example, lnp true and mpb false gives Full false.
                implementedList[MicrowavePathEnum.MWPath_StdPath] = true;
                implementedList[MicrowavePathEnum.MWPath_LnpPath] = lnpImplemented;
                implementedList[MicrowavePathEnum.MWPath_MpbPath] = mpbImplemented;
                implementedList[MicrowavePathEnum.MWPath_FullPath] = lnpImplemented & mpbImplemented;
                data["Microwave Path Implemented"] = implementedList;
            }
        }
        /// <summary>
        /// Builds the low-band switch bypass dependency info only when the LNP path is implemented,
        /// then delegates with no extra superiors.
        /// </summary>
        public static void AddDepInfos(DependencyResolver dr, MeasurementBase mb, bool lnpImplemented, bool mpbImplemented)
        {
            DataObjDepInfo LowBandSwitchBypassDepInfo = null;

            if (lnpImplemented)
            {
                LowBandSwitchBypassDepInfo = new LowBandSwitchBypassDepInfo(mb.DataDictionary);
            }
            AddMACSpecificDepInfos(dr, mb, null, lnpImplemented, mpbImplemented, LowBandSwitchBypassDepInfo);
        }
        public static void AddMACSpecificDepInfos(DependencyResolver dr, MeasurementBase mb, Type[] superiors,
            bool lnpImplemented, bool mpbImplemented, DependencyInfo argLowBandSwitchBypassDepInfo)
        {
            Type[] lowBandSuperiors = null;
            Type[] mwPreselBWChainSuperiors = null;

            // By default the path control is recomputed after the preselector-bypass BWC and RF
            // signal-input dependencies.
            Type[] DefSuperiors = new Type[] { 
                typeof(MicrowavePreselectorBypassBWCDepInfo), 
                typeof(SystemRFSignalInputDepInfo) };//Microwave Preselector Path bypass is going to determine Microwave Path States, and determined by Telecom measurements

            // Adds the low-band dependency's type as a further superior only when such a
            // dependency was supplied.
            if (argLowBandSwitchBypassDepInfo != null)
            {
                lowBandSuperiors = new Type[1];
                lowBandSuperiors.SetValue(argLowBandSwitchBypassDepInfo.GetType(), 0);
            }
            Type[] mpcSuperiors = DependencyInfo.GenerateMergedSuperiors<Type>(DefSuperiors, lowBandSuperiors);

            // Nothing is registered unless the measurement actually has a microwave path control.
            if (mb.DataDictionary.Contains("Microwave Path Control"))
            {
                //To make sure the implemented list is available
                MicrowavePathStateUtility.AddImplementedList(mb.DataDictionary, lnpImplemented, mpbImplemented);

                dr.Add(new MicrowavePathControlDepInfo(mb.DataDictionary, mb, DependencyInfo.GenerateMergedSuperiors<Type>(superiors, mpcSuperiors)));
                dr.Add(new MicrowavePreselectorBypassBWCDepInfo(mb.DataDictionary, mb));
                if (mb.DataDictionary.Contains("Microwave Path Control Auto"))
                {
                    dr.Add(new MicrowavePathAutoDepInfo(mb.DataDictionary, mb));//Add MicrowavePathAutoDepInfo here because MicrowavePathMode is not always implemented.
                }

                // Registers the low-band dependency only when LNP is implemented, the resolver
                // does not already hold one of that type, and the dictionary has the setting. This
                // keeps repeated calls from adding it twice.
                if (argLowBandSwitchBypassDepInfo != null
                    && lnpImplemented && dr.GetDependencyInfo(argLowBandSwitchBypassDepInfo.GetType(), false) == null
                    && mb.DataDictionary.Contains("LowBand Switch Bypass"))
                {
                    dr.Add(argLowBandSwitchBypassDepInfo);

                    if (mb.DataDictionary.Contains("Mechanical Atten Bypass"))
                    {
                        // Looks for the mechanical attenuator dependency by type first and then by
                        // the name "MechAttenDepInfo". If neither is found, no
                        // MechAttenBypassDepInfo is added.
                        DependencyInfo depInfo = dr.GetDependencyInfo(typeof(MAttenDepInfo), false);
                        mwPreselBWChainSuperiors = new Type[1];

                        if (depInfo != null)
                        {
                            mwPreselBWChainSuperiors.SetValue(depInfo.GetType(), 0);
                        }
                        else
                        {
                            depInfo = dr.GetDependencyInfo("MechAttenDepInfo", false);
                        }

                        if (depInfo != null)
                        {
                            mwPreselBWChainSuperiors.SetValue(depInfo.GetType(), 0);
                            dr.Add(new MechAttenBypassDepInfo(mb.DataDictionary, mwPreselBWChainSuperiors));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Defaults to using the preselector. It returns false only when the control exists, is
        /// enabled, and is set to MPB or Full. For example, a disabled control left on MPB still
        /// gives true.
        /// </summary>
        public static bool SetupUsePreselector(IDataDictionary data)
        {
            bool usePreselector = true;
            IEnumParameter microwavePath = data["Microwave Path Control"] as IEnumParameter;

            //cannot use preselector only when the following cases are all true 
            //  1) "Microwave Path Control" setting is enabled
            //  2) "Microwave Path Control" settings = MpbPath or FullPath
            if (microwavePath != null && microwavePath.Enabled)
            {
                if (((MicrowavePathEnum)data.SafeGet<IEnumParameter>("Microwave Path Control").Value == MicrowavePathEnum.MWPath_MpbPath)
                    || ((MicrowavePathEnum)data.SafeGet<IEnumParameter>("Microwave Path Control").Value == MicrowavePathEnum.MWPath_FullPath))
                    usePreselector = false;
            }

            return usePreselector;
        }
        public static bool SetupLowBandSwitchBypass(IDataDictionary data)
        {
            bool lowbandSwitchBypass = false;
            IEnumParameter microwavePath = data["Microwave Path Control"] as IEnumParameter;
            IBooleanParameter microwavePathLockSetting = data["LowBand Switch Bypass"] as IBooleanParameter;
            //use low band switch bypass only when the following cases are all true 
            //  1) "Microwave Path Control" setting is enabled
            //  2) "LowBand Switch Bypass" setting is on
            //  3) "Microwave Path Control" settings = LnpPath or FullPath, or "LowNoisePathLock" setting = LnpEnable
            if (microwavePath != null && microwavePath.Enabled
                && microwavePathLockSetting != null && microwavePathLockSetting.Value == true)
            {
                // Because of short-circuiting, "LowNoisePathLock" is read only when the path is
                // neither LNP nor Full. A BothLockLnpEnable lock turns the bypass on even with the
                // standard path selected.
                if (((MicrowavePathEnum)data.SafeGet<IEnumParameter>("Microwave Path Control").Value == MicrowavePathEnum.MWPath_LnpPath)
                    || ((MicrowavePathEnum)data.SafeGet<IEnumParameter>("Microwave Path Control").Value == MicrowavePathEnum.MWPath_FullPath)
                    || ((LowNoisePathLockEnum)data.SafeGet<IEnumParameter>("LowNoisePathLock").Value == LowNoisePathLockEnum.BothLockLnpEnable))
                    lowbandSwitchBypass = true;
            }

            return lowbandSwitchBypass;
        }
        /// <summary>
        /// Returns true only when the parameter exists, is a boolean parameter, is enabled and is
        /// on; a missing parameter gives false.
        /// </summary>
        public static bool SetupMechAttenBypass(IDataDictionary data)
        {
            bool mechAttenBypass = false;
            IBooleanParameter mechAttenBypassSetting = data["Mechanical Atten Bypass"] as IBooleanParameter;
            if (mechAttenBypassSetting != null && mechAttenBypassSetting.Enabled && mechAttenBypassSetting.Value == true)
            {
                mechAttenBypass = true;
            }

            return mechAttenBypass;
        }
        /// <summary>
        /// The data must hold the control as an IEnumParameter, and implementedList must hold
        /// boolean entries for the LNP, MPB and Full keys, as written by AddImplementedList.
        /// </summary>
        public static void UpdateValidSettings(IDataDictionary data, Hashtable implementedList)
        {
            IEnumParameter microwavePath = data["Microwave Path Control"] as IEnumParameter;

            // Enable states are refreshed first, so the check below sees the current enabled
            // state.
            SetPersistentEnabledStates(data, microwavePath);

            if (microwavePath.Enabled
                && ((bool)implementedList[MicrowavePathEnum.MWPath_LnpPath] == false) && ((bool)implementedList[MicrowavePathEnum.MWPath_MpbPath] == false)
                && ((bool)implementedList[MicrowavePathEnum.MWPath_FullPath] == false))
            {
                // If the control is still enabled but no path other than standard is implemented,
                // the value is forced to the standard path.
                microwavePath.Value = MicrowavePathEnum.MWPath_StdPath;
            }
        }
    }
}
