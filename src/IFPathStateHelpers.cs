/*
 * Static helpers that answer which IF paths, digitizer options and IF features the instrument has,
 * and which of them apply to the current path. They read three sources: a platform-database
 * hashtable (the static copy from IoUtils or the measurement's "PlatformDatabase" entry), the
 * "ActiveIFDB" active IF database, and the system "Input Port" parameter. The path-mode helpers
 * classify the wideband digitizer by matching its maximum IF bandwidth against nominal widths with
 * a tolerance. They then use that to pick a maximum path, a fallback path, or the enum members to
 * disable. The channel-filter helpers combine availability, current-path capability and IF
 * bandwidth to set a parameter's enabled state and disabled-reason text. The remaining helpers
 * post setting-conflict and option errors through the message service.
 */
using System;
using System.Collections;
using System.Linq;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.PlatformDatabase;
using Keysight.Ccl.Api;
using MiscEnums = BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Every member is static and the class keeps no per-instance state, so callers use it purely
    /// as a function library.
    /// </summary>
    public class IFPathStateHelpers
    {
        /// <summary>
        /// The 40 MHz digitizer counts as present when its reported MaxIFBw lies within plus or
        /// minus this value of DIF40MaxBw, giving 39e6 to 41e6 inclusive.
        /// </summary>
        private const double DIF40BwTolerance = 1000000.0;
        private const double DIF40MaxBw = 40000000.0;
        /// <summary>
        /// With DIF25MaxBw this gives an accepted MaxIFBw window of 24e6 to 26e6 inclusive for
        /// IsMBDIF25MHzBwAvailable.
        /// </summary>
        private const double DIF25BwTolerance = 1000000.0;
        private const double DIF25MaxBw = 25000000.0;

        /// <summary>
        /// Captured once by the static initializer. The static availability properties read this
        /// table, whereas most methods read the "PlatformDatabase" entry of the data dictionary
        /// passed to them.
        /// </summary>
        private static Hashtable _pdb = IoUtils.SystemPlatformDatabase;

        #region ARB Sample Rate

        public static bool IsArbitrarySampleRateAvailable
        {
            // Reads the platform-wide flag only; whether the current path actually runs at an
            // arbitrary rate is decided by IsArbitrarySampleRateActive.
            get { return _pdb.SafeGet<bool>("AnyArbSampleRateAvailable"); }
        }

        /// <summary>
        /// Returns true for the Sen128 input whatever the path. Otherwise it returns the current
        /// path's SampleRateEnabled entry, and false when there is no active IF database or no
        /// current path.
        /// </summary>
        public static bool IsArbitrarySampleRateActive(IDataDictionary data)
        {
            bool bIsArbSampRateActive = false;
            ActiveIFDatabase activeIfDb = data["ActiveIFDB"] as ActiveIFDatabase;
            // The service is looked up on every call, so the result follows the live input port
            // rather than a cached value.
            ISystemDataService _dataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            IEnumParameter pInputPort = _dataService["Input Port"] as IEnumParameter;
            // The Sen128 input takes priority, so the active IF database is not consulted at all
            // for that input.
            if ((SignalInput)pInputPort.Value == SignalInput.Sen128)
                bIsArbSampRateActive = true;
            else
                if (activeIfDb != null && activeIfDb.CurrentPath != null)
                    bIsArbSampRateActive = activeIfDb.CurrentPath.SafeGet<bool>("SampleRateEnabled", false, false); //PDB key: SampleRateEnabled
            return bIsArbSampRateActive;
        }

        #endregion

        #region IF Path

        /// <summary>
        /// Classifies the installed wideband digitizer by checking the 2100, 510 and 255 MHz
        /// windows in that order, falling back to WidebandIF. Example: a WBDIFMaxIFBw of 500e6
        /// misses 2086e6–2114e6 but falls in 496e6–524e6, giving WidebandIF5_1GHz. These windows do
        /// not overlap, so the order does not change the outcome.
        /// </summary>
        public static IFPathMode GetWBDIF_IFPathMode(IDataDictionary data)
        {
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");
            // States the precondition that a wideband digitizer exists. Without one, each IsWBDIF
            // check returns false and the method would still report plain WidebandIF.
            AssertUtil.DebugAssert("WBDIF must be available!", (bool)pDB["WBDIFAvailable"]);

            // Only a starting value; every branch below assigns evalPath.
            IFPathMode evalPath = IFPathMode.WidebandIF;
            if (IFPathStateHelpers.IsWBDIF2100MHz(data))
            {
                evalPath = IFPathMode.WidebandIF2_1GHz;
            }
            else if (IFPathStateHelpers.IsWBDIF510MHz(data))
            {
                evalPath = IFPathMode.WidebandIF5_1GHz;
            }
            else if (IFPathStateHelpers.IsWBDIF255MHz(data))
            {
                evalPath = IFPathMode.WidebandIF2_5GHz;
            }
            else
            {
                evalPath = IFPathMode.WidebandIF;
            }
            return evalPath;
        }

        /// <summary>
        /// Determines the IFPathMode of the WBDIF path shown
        /// Takes into considerations the IF BW since extended path only allows less than some BW selections of the IF BW
        /// </summary>
        /// <param name="data"></param>
        /// <param name="ifbw"> </param>
        /// <returns></returns>
        public static IFPathMode GetWBDIF_IFPathMode(IDataDictionary data, IFrequencyParameter ifbw)
        {
            // Upgrades plain WidebandIF to the extended upper path only when the extended path
            // exists and the IF bandwidth is strictly above 140 MHz. Example: with an extended
            // box, an ifbw of 150e6 gives WidebandUpperPathExt, while exactly 140e6 stays
            // WidebandIF. The 255/510/2100 MHz modes are never upgraded.
            IFPathMode evalPath = GetWBDIF_IFPathMode(data);
            if (evalPath == IFPathMode.WidebandIF && IsWBPathExtended(data) && ifbw.Value > 140000000.0)
            {
                evalPath = IFPathMode.WidebandUpperPathExt;
            }
            return evalPath;
        }

        /// <summary>
        /// True for the 160 MHz class or for anything IsWBDIF140MHz(data) groups as 140 MHz, which
        /// includes the 125, 85 and 40 MHz digitizers.
        /// </summary>
        public static bool IsWBDIF140or160MHz(IDataDictionary data)
        {
            return IsWBDIF160MHz(data) || IsWBDIF140MHz(data);
        }

        public static bool IsWBDIF140MHz(IDataDictionary data)
        {
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");
            // Deliberately groups four widths. With the ±14 MHz window the accepted ranges are
            // 26–54, 71–99, 111–139 and 126–154 MHz. Because the 125 and 140 MHz ranges overlap,
            // and 140 overlaps 160 (146–174), a value such as 150e6 satisfies both this and
            // IsWBDIF160MHz.
            return IsWBDIF140MHz(pDB) || IsWBDIF125MHz(pDB) || IsWBDIF85MHz(pDB) || IsWBDIF40MHz(pDB);
        }

        public static bool IsWBDIF160MHz(IDataDictionary data)
        {
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");
            return IsWBDIF160MHz(pDB);
        }

        public static bool IsWBDIF255MHz(IDataDictionary data)
        {
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");
            return IsWBDIF255MHz(pDB);
        }

        public static bool IsWBDIF510MHz(IDataDictionary data)
        {
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");
            return IsWBDIF510MHz(pDB);
        }

        public static bool IsWBDIF2100MHz(IDataDictionary data)
        {
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");
            return IsWBDIF2100MHz(pDB);
        }

        /// <summary>
        /// The table-based width checks below each pass a nominal width to IsWBDIF; the
        /// data-dictionary overloads above look up "PlatformDatabase" and forward to them.
        /// </summary>
        public static bool IsWBDIF40MHz(Hashtable platformDatabase)
        {
            return IsWBDIF(platformDatabase, DIF40MaxBw);
        }

        public static bool IsWBDIF85MHz(Hashtable platformDatabase)
        {
            return IsWBDIF(platformDatabase, 85000000.0);
        }

        public static bool IsWBDIF125MHz(Hashtable platformDatabase)
        {
            return IsWBDIF(platformDatabase, 125000000.0);
        }

        public static bool IsWBDIF140MHz(Hashtable platformDatabase)
        {
            return IsWBDIF(platformDatabase, 140000000.0);
        }

        public static bool IsWBDIF160MHz(Hashtable platformDatabase)
        {
            return IsWBDIF(platformDatabase, 160000000.0);
        }

        public static bool IsWBDIF255MHz(Hashtable platformDatabase)
        {
            return IsWBDIF(platformDatabase, 255000000.0);
        }

        public static bool IsWBDIF510MHz(Hashtable platformDatabase)
        {
            return IsWBDIF(platformDatabase, 510000000.0);
        }

        public static bool IsWBDIF2100MHz(Hashtable platformDatabase)
        {
            return IsWBDIF(platformDatabase, 2100000000.0);
        }

        // Use max BW of WBD that is available
        private static bool IsWBDIF(Hashtable platformDatabase, double bandwidth)
        {
            bool isWBDIF = false;
            // The availability entry is unboxed directly, so it must be present and hold a bool;
            // only the bandwidth entry is type-checked.
            if ((bool)platformDatabase["WBDIFAvailable"])
            {
                object wbdifCap = platformDatabase["WBDIFMaxIFBw"];
                if (wbdifCap is double)
                {
                    double maxIFBW = (double)wbdifCap;
                    isWBDIF = bandwidth - 14000000.0 <= maxIFBW && maxIFBW <= bandwidth + 14000000.0;
                }
            }
            return isWBDIF;
        }

        /// <summary>
        /// Convenience overload that looks up "PlatformDatabase" in the dictionary and forwards to
        /// the hashtable version.
        /// </summary>
        public static bool IsAuxWbDIF1GHz(IDataDictionary data)
        {
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");
            return IsAuxWbDIF1GHz(pDB);
        }

        public static bool IsAuxWbDIF1GHz(Hashtable pdb)
        {
            // Only the 1 GHz auxiliary width is tested, so the accepted window is 986e6 to 1014e6.
            return IsAuxWBDIF(pdb, 1000000000.0);
        }

        /// <summary>
        /// Same matching rule as IsWBDIF, but reading the AuxWBDIFAvailable flag and the
        /// AuxWBDIFMaxIFBw entry.
        /// </summary>
        private static bool IsAuxWBDIF(Hashtable pdb, double bandwidth)
        {
            bool isAuxWBDIF = false;
            if ((bool)pdb["AuxWBDIFAvailable"])
            {
                object wbdifCap = pdb["AuxWBDIFMaxIFBw"];
                if (wbdifCap is double)
                {
                    double maxIFBW = (double)wbdifCap;
                    isAuxWBDIF = bandwidth - 14000000.0 <= maxIFBW && maxIFBW <= bandwidth + 14000000.0;
                }
            }
            return isAuxWBDIF;
        }

        /// <summary>
        /// True only when the 40 MHz digitizer flag is set, its capabilities table exists, and that
        /// table's MaxIFBw falls within 39e6–41e6. A digitizer whose flag is set but whose MaxIFBw
        /// lies outside this window is reported unavailable.
        /// </summary>
        public static bool IsMBDIF40MHzBwAvailable(Hashtable platformDatabase)
        {
            bool is40Available = false;
            if ((bool)platformDatabase["DIFB40MAvailable"])
            {
                var difb40MCaps = (Hashtable)platformDatabase["DIFB40MCapabilities"];
                if (difb40MCaps != null)
                {
                    // Unlike IsWBDIF, this entry is unboxed without a type test, so it must hold a
                    // double whenever the capabilities table exists.
                    double maxIFBW = (double)difb40MCaps["MaxIFBw"];
                    is40Available = DIF40MaxBw - DIF40BwTolerance <= maxIFBW && maxIFBW <= DIF40MaxBw + DIF40BwTolerance;
                }
            }
            return is40Available;
        }

        /// <summary>
        /// Same structure as the 40 MHz check, using the 25 MHz flag, capabilities table and the
        /// 24e6–26e6 window.
        /// </summary>
        public static bool IsMBDIF25MHzBwAvailable(Hashtable platformDatabase)
        {
            bool is25Available = false;
            if ((bool)platformDatabase["DIFB25MAvailable"])
            {
                var difb25MCaps = (Hashtable)platformDatabase["DIFB25MCapabilities"];
                if (difb25MCaps != null)
                {
                    double maxIFBW = (double)difb25MCaps["MaxIFBw"];
                    is25Available = DIF25MaxBw - DIF25BwTolerance <= maxIFBW && maxIFBW <= DIF25MaxBw + DIF25BwTolerance;
                }
            }
            return is25Available;
        }

        /// <summary>
        /// Registers the IF path dependency infos with the resolver. The addedDepLinkInfo types are
        /// handed only to IFPathModeDepInfo, which receives the IF bandwidth parameter and the
        /// caller-supplied bandwidth dependency type along with them.
        /// </summary>
        public static void AddIFPathSelectionDepInfos(IDataDictionary data, global::Common.DR.DependencyResolver dr, IFrequencyParameter ifBw, Type ifBwDepInfo, BriroDor.Application.IApplication app, string measName, bool supportsExtDif = false)
        {
            // Dependency: IF path selection depends on IFBW and IF Path
            // If any one of these change, the IF Path selection needs to be recalculated
            Type[] addedDepLinkInfo =
            {
                typeof (IFPathModeAutoDepInfo),
                typeof(CombinedIfOutDepInfo),
                typeof(ExternalDifInitDepInfo),
                ifBwDepInfo // Usually dependant on 'Analyis BW' or 'Bandwidth'
            };

            // Measurements whose data has no "IFPathMode" entry get no IF path dependencies at
            // all.
            if (data.Contains("IFPathMode"))
            {
                // For WBDIF modes without EMB, IF_BW_AUTO determines IF_PATH
                dr.Add(new IFPathBwccDepInfo(data));

                dr.Add(new IFPathModeAutoDepInfo(data));

                dr.Add(new IFPathModeDepInfo(data, ifBw, addedDepLinkInfo, app, measName));

                dr.Add(new IFPathSelectionDepInfo(data));

                // The external digitizer initialisation info is registered only for measurements
                // that opt in; its type is still listed in addedDepLinkInfo either way.
                if (supportsExtDif)
                {
                    dr.Add(new ExternalDifInitDepInfo(data));
                }
            }
        }

        /// <summary>
        /// Checks to see if the active path is any 40MHz path or WBD path
        /// </summary>
        /// <param name="data">IDataDictionary, used to access PDB</param>
        /// <returns>True if any path between 40MHz - WBD, False if less than 40MHz</returns>
        public static bool Is40MHzPathOrWBPathAvailable(IDataDictionary data)
        {
            // Checks only the two availability flags, not the bandwidth windows, so a 40 MHz
            // digitizer flag alone is enough even if IsMBDIF40MHzBwAvailable would reject its
            // MaxIFBw.
            bool is40MHzPathOrWBPathAvailable = false;
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");
            bool is40MHzPathAvail = (bool)pDB["DIFB40MAvailable"];
            bool isWBDIFAvail = (bool)pDB["WBDIFAvailable"];

            if (!is40MHzPathAvail && !isWBDIFAvail)
            {
                // Neither 40MHz or WBD path is available so to get around this, we will allow the error setting with the 
                // BLOCK_INVALID_SETTING ON. This is equivalent to Opt 350.
                is40MHzPathOrWBPathAvailable = false;
            }
            else
            {
                is40MHzPathOrWBPathAvailable = true;
            }

            return is40MHzPathOrWBPathAvailable;
        }
        /// <summary>
        /// Returns the WBDIFAvailable flag from the dictionary's platform database unchanged; the
        /// entry must hold a bool.
        /// </summary>
        public static bool IsWBDIFAvailable(IDataDictionary data)
        {
            bool isWBDIFAvail = false;
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");            
            bool mWBDIFAvail = (bool)pDB["WBDIFAvailable"];

            if (mWBDIFAvail == true)
                isWBDIFAvail = true;

            return isWBDIFAvail;
        }

        /// <summary>
        /// Reads the "ExternalDifAvailable" boolean parameter from the data dictionary and returns
        /// its current value.
        /// </summary>
        public static bool IsExtDifAvailableAndReady(IDataDictionary data)
        {
            var extDifAvail = data.SafeGet<IBooleanParameter>("ExternalDifAvailable");
            return extDifAvail.Value;
        }

        /// <summary>
        /// Works out the widest path the hardware supports and tests evalPath against it. Later
        /// checks overwrite earlier ones, so the ranking runs 25 MHz, then 40 MHz, then the
        /// wideband digitizer family, with the auxiliary wideband path winning over all. When none
        /// is present, maxPath stays Auto, so passing Auto then returns true.
        /// </summary>
        public static bool IsMaxPath(IDataDictionary data, IFPathMode evalPath)
        {
            bool bIsMaxPath = false;
            IFPathMode maxPath = IFPathMode.Auto;
            // The null check below returns false before either table is used, so neither database
            // is read when the active IF database is absent.
            ActiveIFDatabase adb = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");

            if (adb == null)
            {
                return bIsMaxPath;
            }

            if (IsMBDIF25MHzBwAvailable(pDB))
            {
                maxPath = IFPathMode.IF25MHz;
            }
            if (IsMBDIF40MHzBwAvailable(pDB))
            {
                maxPath = IFPathMode.IF40MHz;
            }

            // The wideband flags here come from the active IF database's own PDB, while the width
            // checks read the dictionary's "PlatformDatabase". Example: a 160 MHz digitizer with
            // the extended path and no auxiliary path gives WidebandUpperPathExt, so evaluating
            // WidebandIF returns false.
            if ((bool)adb.PDB["WBDIFAvailable"])
            {
                if (IFPathStateHelpers.IsWBDIF255MHz(data))
                {
                    maxPath = IFPathMode.WidebandIF2_5GHz;
                }
                else if (IFPathStateHelpers.IsWBDIF510MHz(data))
                {
                    maxPath = IFPathMode.WidebandIF5_1GHz;
                }
                else if (IFPathStateHelpers.IsWBDIF2100MHz(data))
                {
                    maxPath = IFPathMode.WidebandIF2_1GHz;
                }
                else if (IFPathStateHelpers.IsWBPathExtended(data))
                {
                    maxPath = IFPathMode.WidebandUpperPathExt;
                }
                else
                {
                    maxPath = IFPathMode.WidebandIF;
                }
            }

            // Use max BW of WBD that is available
            if ((bool)adb.PDB["AuxWBDIFAvailable"])
            {
                maxPath = IFPathMode.WidebandIF1;
            }

            if (evalPath == maxPath)
            {
                bIsMaxPath = true;
            }

            return bIsMaxPath;
        }

        /// <summary>
        /// Returns the SampleRateEnabled entry of the active IF database's DIF10MHz table, or false
        /// when there is no active IF database.
        /// </summary>
        public static bool IsDIF40orNBDIF(IDataDictionary data)
        {
            bool bDIF40 = false;
            ActiveIFDatabase adb = data["ActiveIFDB"] as ActiveIFDatabase;

            if (adb == null)
            {
                return bDIF40;
            }

            bDIF40 = (bool)adb.DIF10MHz["SampleRateEnabled"];

            return bDIF40;
        }

        /// <summary>
        /// Maps a requested mode to the closest mode the hardware can run, trying alternatives in a
        /// fixed order per request and returning Auto when nothing fits. Availability flags come
        /// from the platform database service, while the wideband width checks read the
        /// dictionary's "PlatformDatabase". WidebandExternalIF and any other unlisted mode fall to
        /// default and return Auto.
        /// </summary>
        public static IFPathMode GetNextWidestAvailablePathWithFullBW(IDataDictionary data, IFPathMode inputIFPathMode)
        {
            IFPathMode retVal = IFPathMode.Auto;
            IPlatformDatabase db = InstrumentServiceProvider.GetService<IPlatformDatabase>();
            Hashtable pDB = db.Items;
            // Unboxed directly, so the service's table must contain this key as a bool.
            var extWbd = (bool)db["ExternalWBDIFAvailable"];

            switch (inputIFPathMode)
            {
                // Tries 25 MHz first, then 40 MHz, then the wideband digitizer, then the
                // auxiliary, then the external wideband path, widening from the request.
                case IFPathMode.IF25MHz:

                    if (IFPathStateHelpers.IsMBDIF25MHzBwAvailable(pDB))
                    {
                        retVal = IFPathMode.IF25MHz;
                    }
                    else if (IFPathStateHelpers.IsMBDIF40MHzBwAvailable(pDB))
                    {
                        retVal = IFPathMode.IF40MHz;
                    }
                    else if ((bool)pDB["WBDIFAvailable"])
                    {
                        if (IFPathStateHelpers.IsWBDIF255MHz(data))
                        {
                            retVal = IFPathMode.WidebandIF2_5GHz;
                        }
                        else if (IFPathStateHelpers.IsWBDIF510MHz(data))
                        {
                            retVal = IFPathMode.WidebandIF5_1GHz;
                        }
                        else if (IFPathStateHelpers.IsWBDIF2100MHz(data))
                        {
                            retVal = IFPathMode.WidebandIF2_1GHz;
                        }
                        else if (IFPathStateHelpers.IsWBPathExtended(data))
                        {
                            retVal = IFPathMode.WidebandUpperPathExt;
                        }
                        else
                        {
                            retVal = IFPathMode.WidebandIF;
                        }
                    }
                    else if ((bool)pDB["AuxWBDIFAvailable"])
                    {
                        retVal = IFPathMode.WidebandIF1;
                    }
                    else if (extWbd)
                    {
                        retVal = IFPathMode.WidebandExternalIF;
                    }
                    else
                    {
                        retVal = IFPathMode.Auto;
                    }
                    break;
                // Tries 40 MHz, then the wider paths, then 25 MHz as a narrower last resort before
                // Auto.
                case IFPathMode.IF40MHz:
                    if (IFPathStateHelpers.IsMBDIF40MHzBwAvailable(pDB))
                    {
                        retVal = IFPathMode.IF40MHz;
                    }
                    else if ((bool)pDB["WBDIFAvailable"])
                    {
                        // The extended upgrade below has no IF bandwidth condition, unlike the
                        // two-argument GetWBDIF_IFPathMode. Any plain WidebandIF result becomes
                        // WidebandUpperPathExt whenever the extended path exists.
                        retVal = IFPathStateHelpers.GetWBDIF_IFPathMode(data);
                        if (retVal == IFPathMode.WidebandIF && IFPathStateHelpers.IsWBPathExtended(data))
                        {
                            retVal = IFPathMode.WidebandUpperPathExt;
                        }
                    }
                    else if ((bool)pDB["AuxWBDIFAvailable"])
                    {
                        retVal = IFPathMode.WidebandIF1;
                    }
                    else if (extWbd)
                    {
                        retVal = IFPathMode.WidebandExternalIF;
                    }
                    else if (IFPathStateHelpers.IsMBDIF25MHzBwAvailable(pDB))
                    {
                        retVal = IFPathMode.IF25MHz;
                    }
                    else
                    {
                        retVal = IFPathMode.Auto;
                    }
                    break;

                // All wideband digitizer requests resolve to whichever width is installed.
                // Example: asking for WidebandIF2_5GHz on a 510 MHz box returns WidebandIF5_1GHz.
                case IFPathMode.WidebandIF:
                case IFPathMode.WidebandUpperPathExt:
                case IFPathMode.WidebandIF2_5GHz:
                case IFPathMode.WidebandIF5_1GHz:
                case IFPathMode.WidebandIF2_1GHz:
                    if ((bool)pDB["WBDIFAvailable"])
                    {
                        retVal = IFPathStateHelpers.GetWBDIF_IFPathMode(data);
                        if (retVal == IFPathMode.WidebandIF && IFPathStateHelpers.IsWBPathExtended(data))
                        {
                            retVal = IFPathMode.WidebandUpperPathExt;
                        }
                    }
                    else if ((bool)pDB["AuxWBDIFAvailable"])
                    {
                        retVal = IFPathMode.WidebandIF1;
                    }
                    else if (extWbd)
                    {
                        retVal = IFPathMode.WidebandExternalIF;
                    }
                    else if (IFPathStateHelpers.IsMBDIF40MHzBwAvailable(pDB))
                    {
                        retVal = IFPathMode.IF40MHz;
                    }
                    else if (IFPathStateHelpers.IsMBDIF25MHzBwAvailable(pDB))
                    {
                        retVal = IFPathMode.IF25MHz;
                    }
                    else
                    {
                        retVal = IFPathMode.Auto;
                    }
                    break;

                // The auxiliary wideband request prefers the auxiliary path, then external
                // wideband, then the main wideband digitizer, then 40 and 25 MHz.
                case IFPathMode.WidebandIF1:

                    if ((bool)pDB["AuxWBDIFAvailable"])
                    {
                        retVal = IFPathMode.WidebandIF1;
                    }
                    else if (extWbd)
                    {
                        retVal = IFPathMode.WidebandExternalIF;
                    }
                    else if ((bool)pDB["WBDIFAvailable"])
                    {
                        retVal = IFPathStateHelpers.GetWBDIF_IFPathMode(data);
                        if (retVal == IFPathMode.WidebandIF && IFPathStateHelpers.IsWBPathExtended(data))
                        {
                            retVal = IFPathMode.WidebandUpperPathExt;
                        }
                    }
                    else if (IFPathStateHelpers.IsMBDIF40MHzBwAvailable(pDB))
                    {
                        retVal = IFPathMode.IF40MHz;
                    }
                    else if (IFPathStateHelpers.IsMBDIF25MHzBwAvailable(pDB))
                    {
                        retVal = IFPathMode.IF25MHz;
                    }
                    else
                    {
                        retVal = IFPathMode.Auto;
                    }
                    break;

            
                //Note - currently no path exist for auto and hence we return auto
                case IFPathMode.Auto:
                default:
                    retVal = IFPathMode.Auto;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Only ever sets members to disabled and never re-enables any. To rebuild the member
        /// states after availability changes, call EnableAllIFPathModeMembers first. Auto is never
        /// touched.
        /// </summary>
        public static void DisableIFPathModeMembers(IDataDictionary data)
        {
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");
            IEnumParameter evalPath = data["IFPathMode"] as IEnumParameter;
            ActiveIFDatabase adb = data["ActiveIFDB"] as ActiveIFDatabase;

            if (evalPath != null)
            {
                EnumMemberInfoHashtable enumHash = evalPath.Members;
                // Without a wideband digitizer, every wideband digitizer mode is disabled,
                // including the extended one.
                if (!(bool)pDB["WBDIFAvailable"])
                {
                    enumHash[IFPathMode.WidebandIF].Enabled = false;
                    enumHash[IFPathMode.WidebandUpperPathExt].Enabled = false;
                    enumHash[IFPathMode.WidebandIF2_5GHz].Enabled = false;
                    enumHash[IFPathMode.WidebandIF5_1GHz].Enabled = false;
                    enumHash[IFPathMode.WidebandIF2_1GHz].Enabled = false;
                }
                // The extended mode is disabled when either this flag or WBDIFAvailable is false.
                if (!(bool)pDB["WBDIF_ExtendedAvailable"])
                {
                    enumHash[IFPathMode.WidebandUpperPathExt].Enabled = false;
                }

                // Differences in availabilty of different IFPaths between N9040B and X-Platform options in CALC:Make Array Table command
                if (!(bool)pDB["AuxWBDIFAvailable"])
                {
                    enumHash[IFPathMode.WidebandIF1].Enabled = false;
                }
                // Uses the bandwidth-window test, so a 40 MHz digitizer whose MaxIFBw falls
                // outside 39–41 MHz also has its mode disabled.
                if (!IsMBDIF40MHzBwAvailable(pDB))
                {
                    enumHash[IFPathMode.IF40MHz].Enabled = false;
                }
                if (!IsMBDIF25MHzBwAvailable(pDB))
                {
                    enumHash[IFPathMode.IF25MHz].Enabled = false;
                }
                // When there is no active IF database, the external mode keeps whatever state it
                // already had.
                if (adb != null && !adb.IsExternalDifAvailable())
                {
                    enumHash[IFPathMode.WidebandExternalIF].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Resets every member of the "IFPathMode" enum to enabled; it does nothing when the entry
        /// is absent or is not an enum parameter.
        /// </summary>
        public static void EnableAllIFPathModeMembers(IDataDictionary data)
        {
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");
            IEnumParameter ifPathMode = data["IFPathMode"] as IEnumParameter;

            if (ifPathMode != null)
            {
                EnumMemberInfoHashtable enumHash = ifPathMode.Members;
                foreach (EnumMemberInfo enumMemInfo in enumHash)
                {
                    enumMemInfo.Enabled = true;
                }
            }
        }

        public static bool IsIFPathSelectionMaxBw(IDataDictionary data)
        {
            // This method returns true if the current path is one of the following paths
            // Max path
            // Ext max path
            // UIFHA max path
            // Millimeter-wave radar path
            bool bIsMaxBwPath = false;
            // Any selection outside the four listed cases returns false.
            IFPathSelection current_IFPath = (IFPathSelection)data.SafeGet<IEnumParameter>("IFPathSelection").Value;
            switch (current_IFPath)
            {
                case IFPathSelection.MaxBw:
                case IFPathSelection.MaxBwExt:
                case IFPathSelection.UIFHAMaxBw:
                case IFPathSelection.MillimeterWaveRadar:
                    bIsMaxBwPath = true;
                    break;
                default:
                    break;
            }

            return bIsMaxBwPath;
        }

        #endregion // IF Path


        #region Channel Filter

        public static bool IsChannelFilterAvailable
        {
            // Platform-wide availability read from the static table; per-path support is decided
            // by IsChannelFilterActive.
            get { return _pdb.SafeGet<bool>("ChannelFilterAvailable"); }
        }

        /// <summary>
        /// True for the Sen128 input. Otherwise it is true when the current path lists at least one
        /// supported filter shape other than "None". An empty list, or one holding only "None",
        /// gives false, as does a null active IF database or current path.
        /// </summary>
        public static bool IsChannelFilterActive(IDataDictionary data)
        {
            // see: IsChanFilterEnabled
            bool active = false;
            ActiveIFDatabase adb = data["ActiveIFDB"] as ActiveIFDatabase;

            ISystemDataService sysData = InstrumentServiceProvider.GetService<ISystemDataService>();
            IEnumParameter pInputPort = sysData["Input Port"] as IEnumParameter;
            if ((SignalInput)pInputPort.Value == SignalInput.Sen128)
                active = true;
            // Check ActiveIFDB for whether channel filter is available for this path
            else if (adb != null && adb.CurrentPath != null)
            {
                var supportedChanFilts = adb.CurrentPath.SafeGet<string[]>("SupportedChannelFilterShapes", new string[]{}, false);
                var goodFilts = supportedChanFilts.Where(shape => shape != "None");
                active = goodFilts.Any();
            }
            return active;
        }

        /// <summary>
        /// Can only turn a true result from the one-argument overload into false, never the
        /// reverse. The extra test applies only to a 510 MHz digitizer with an IF bandwidth of at
        /// least 254e6.
        /// </summary>
        public static bool IsChannelFilterActive(IDataDictionary data, IFrequencyParameter ifBw) 
        {
            bool chanFilt = IsChannelFilterActive(data);

            // WBDIF-510MHz: The display of channel filter shape settings are not restricted by analysis BW (IFBW)
            // Old rule: channel filter shape settings are not available above 255MHz WBDIF setting

            // Update the rule for Channel filter shape settings for input bandwidth > 255MHz
            // Enable the settings only when Sample Rate is greater than 191.25MHz and within range

            // If IFBW is below 254 MHz, return the value from the first check above, IsChannelFilterActive(data)
            if (IFPathStateHelpers.IsWBDIF510MHz(data))
            {
                if (ifBw.Value >= 254000000.0)
                {
                    ActiveIFDatabase adb = data["ActiveIFDB"] as ActiveIFDatabase;
                    if (adb != null)
                    {
                        double overSampRatio = adb.GetOverSampleRatio(ifBw.Value, false, false);
                        // Example: an IF bandwidth of 300e6 with an oversample ratio of 1.25 gives
                        // 375e6. If the transition rate is 300e6, the filter is reported inactive;
                        // a transition rate of zero or less never disables it.
                        double actualFs = ifBw.Value * overSampRatio;
                        double dualDifTransitionSampleRate = adb.GetDualDIFTransitionSampleRate();
                        if (dualDifTransitionSampleRate > 0.0 && actualFs > dualDifTransitionSampleRate)
                        {
                            chanFilt = false;
                        }
                    }
                }
            }

            return chanFilt;
        }

        /// <summary>
        /// When the feature is available, it is disabled if the current path does not support it at
        /// this IF bandwidth, or if the selected shape is MagnitudePredistortionFlatTop. Every
        /// other shape is enabled.
        /// </summary>
        private static bool IsChannelFilterFeatureEnabled(IDataDictionary data, IEnumParameter channelFilterType, IFrequencyParameter ifBw)
        {
            // assumption: hardware is capable of sending data to the application
            // Check PDB for whether channel filter is available
            bool bChanFiltFeatEnabled = false;
            if (!IsChannelFilterAvailable)
            {
                bChanFiltFeatEnabled = true;
            }
            else
            {
                // Check ActiveIFDB for whether channel filter is available for this path 
                if (!IsChannelFilterActive(data, ifBw))
                {
                    bChanFiltFeatEnabled = false;
                }
                else
                {
                    // For 95XX and N903XA series, "Magnitude Predistortion Flat Top" shape is not supported and "Analog Flat Top" is named as "Flat Top" instead.
                    // Refer odn 26191 for details.
                    ChannelFilterType chanFiltEnum = (ChannelFilterType)channelFilterType.Value;
                    if (chanFiltEnum == ChannelFilterType.MagnitudePredistortionFlatTop)
                    {
                        bChanFiltFeatEnabled = false;
                    }
                    else
                    {
                        bChanFiltFeatEnabled = true;
                    }
                }
            }

            return bChanFiltFeatEnabled;
        }

        /// <summary>
        /// Looks up the filter-type and IF bandwidth parameters by the given keys, then sets the
        /// enabled state and the disabled-reason text on the parameter. The two values come from
        /// separate methods and are worked out independently.
        /// </summary>
        public static void ChannelFilterCheckEnabled(IParameter extObj, IDataDictionary data, string channelFilterKey, string ifBwKey)
        {
            IEnumParameter channelFilter = data.SafeGet<IEnumParameter>(channelFilterKey);
            IFrequencyParameter ifBw = data.SafeGet<IFrequencyParameter>(ifBwKey);
            extObj.Enabled = IFPathStateHelpers.IsChannelFilterFeatureEnabled(data, channelFilter, ifBw);
            extObj.DisabledErrorMessage = GetChannelFilterFeatureDisabledMessage(data, channelFilter, ifBw);
        }

        /// <summary>
        /// Same as the IParameter overload, applied to a SCPI factory object.
        /// </summary>
        public static void ChannelFilterCheckEnabled(IScpiFactoryObject extObj, IDataDictionary data, string channelFilterKey, string ifBwKey)
        {
            IEnumParameter channelFilter = data.SafeGet<IEnumParameter>(channelFilterKey);
            IFrequencyParameter ifBw = data.SafeGet<IFrequencyParameter>(ifBwKey);
            extObj.Enabled = IFPathStateHelpers.IsChannelFilterFeatureEnabled(data, channelFilter, ifBw);
            extObj.DisabledErrorMessage = GetChannelFilterFeatureDisabledMessage(data, channelFilter, ifBw);
        }

        /// <summary>
        /// Builds the reason text shown when the channel filter is disabled. It returns an empty
        /// message when the platform lacks the feature or no branch below matches. This method uses
        /// the one-argument IsChannelFilterActive, so the IF-bandwidth sample-rate test is not part
        /// of its decision.
        /// </summary>
        public static string GetChannelFilterFeatureDisabledMessage(IDataDictionary data, IEnumParameter channelFilterType, IFrequencyParameter ifBw)
        {
            // refactored from: ChannelFilterCheckEnabled
            string disableReason = string.Empty;
            if (!IsChannelFilterAvailable)
            {
                disableReason = "";
            }
            else
            {
                if (!IsChannelFilterActive(data))
                {
                    // For an inactive filter, the narrow-path message wins first. Then come the
                    // 510 MHz digitizer message and the auxiliary 1 GHz message, which resolve to
                    // the same text.
                    if (!IsDIF40orNBDIF(data))
                    {
                        disableReason = GetErrorMsg_NotAvailableWithIFPath10and25MHz();
                    }
                    else if (IFPathStateHelpers.IsWBDIF510MHz(data))
                    {
                        disableReason = GetErrorMsg_NotAvailableAbove255MHz();
                    }
                    else if (IFPathStateHelpers.IsAuxWbDIF1GHz(data))
                    {
                        disableReason = GetErrorMsg_NotAvailableWithH1G();
                    }
                }
                else
                {
                    // For 95XX and N903XA series, "Magnitude Predistortion Flat Top" shape is not supported and "Analog Flat Top" is named as "Flat Top" instead.
                    // Refer odn 26191 for details.                   
                    ActiveIFDatabase adb = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
                    ChannelFilterType chanFiltEnum = (ChannelFilterType)channelFilterType.Value;
                    // The active IF database is dereferenced only when the 510 MHz check passes,
                    // because && short-circuits.
                    if (IFPathStateHelpers.IsWBDIF510MHz(data) && adb.IsDualDIF())
                    {
                        disableReason = GetErrorMsg_NotAvailableAbove255MHz();
                    }
                    else if (IFPathStateHelpers.IsAuxWbDIF1GHz(data))
                    {
                        if (ifBw.Value > 255000000.0)
                        {
                            disableReason = GetErrorMsg_NotAvailableWithH1G();
                        }
                        else
                        {
                            disableReason = GetErrorMsg_FilterBwAlphaNotAvailableWithFlattop();
                        }
                    }
                    else if (chanFiltEnum == ChannelFilterType.MagnitudePredistortionFlatTop)
                    {
                        disableReason = GetErrorMsg_NotAvailableWithFlattop();
                    }
                }
            }
            return disableReason;
        }

        #endregion // Channel Fitler


        #region Power Accumulation

        public static bool IsHWPowerAccumulationAvailable
        {
            // Read from the static platform table.
            get { return _pdb.SafeGet<bool>("PowerAccumulationAvailable"); }
        }

        public static bool IsHWVectorAverageAvailable
        {
            get { return _pdb.SafeGet<bool>("VectorAverageAvailable"); }
        }

        /// <summary>
        /// Reads the platform table's "VectorAverageCanBeAdded" flag, which is separate from
        /// "VectorAverageAvailable" read just above.
        /// </summary>
        public static bool IsHWVectorAverageAvailableForUpgrade
        {
            get { return _pdb.SafeGet<bool>("VectorAverageCanBeAdded"); }
        }

        /// <summary>
        /// True for the Sen128 input. Otherwise the active IF database decides for its current
        /// path, and the result is false when that database or its current path is null.
        /// </summary>
        public static bool IsHWVectorAverageAvailableForCurPath(IDataDictionary data)
        {
            bool vecAvgAvail = false;
            ActiveIFDatabase adb = data["ActiveIFDB"] as ActiveIFDatabase;
            ISystemDataService sysData = InstrumentServiceProvider.GetService<ISystemDataService>();
            IEnumParameter pInputPort = sysData["Input Port"] as IEnumParameter;
            if ((SignalInput)pInputPort.Value == SignalInput.Sen128)
                vecAvgAvail = true;
            else
            {
                if (adb != null && adb.CurrentPath != null)
                {
                    vecAvgAvail = adb.IsFeatureAvailableForCurrentPath(ActiveIFDatabase.AvailableFeatures.VectorAveraging);
                }
            }
            return vecAvgAvail;
        }

        #endregion // Power Accumulation

        #region IF Gain
        public static bool IsIFGainOffsetAvailable
        {
            // Reads the platform table's "IFGainMoreThan2StatesAvailable" flag; whether the
            // current path actually offers more than one gain state is decided by
            // IsIFGainOffsetActive.
            get { return _pdb.SafeGet<bool>("IFGainMoreThan2StatesAvailable"); }
        }

        /// <summary>
        /// Reads MinIFGain, MaxIFGain and IFGainStep from the current path. Example: min −10, max
        /// 20 and step 10 give a range of 30, so it returns true. Min 0, max 10 and step 10 give a
        /// range equal to the step, so it returns false.
        /// </summary>
        public static bool IsIFGainOffsetActive(IDataDictionary data)
        {
            bool offsetActive = false;
            ActiveIFDatabase adb = data["ActiveIFDB"] as ActiveIFDatabase;
            if (adb != null && adb.CurrentPath != null)
            {
                double minGain = adb.CurrentPath.SafeGet<double>("MinIFGain", 0.0, false);
                double maxGain = adb.CurrentPath.SafeGet<double>("MaxIFGain", 0.0, false);
                double gainStep = adb.CurrentPath.SafeGet<double>("IFGainStep", 0.0, false);
                double gainRange = maxGain - minGain;
                // Only if gain range is larger than step size are multiple gain states available
                offsetActive = gainRange > 0 && gainStep < gainRange;
            }
            return offsetActive;
        }
        #endregion
        #region IF Automation Type
        /// <summary>
        /// Set If Automation Type
        /// </summary>
        /// <returns>true - FlatTop automation type</returns>
        public static MiscEnums.IFAutomationType SetIfAutomationType(IDataDictionary data, bool isFlattopOptimized = false)
        {
            return SetIfAutomationType(data, true, isFlattopOptimized);
        }
        /// <summary>
        /// To identify wether Flattop/falt response automation type will be used
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isFilterControled">Aux buffer capable</param>
        /// <param name="isFlattopOptimized">Flattop is optimized for the currecnt frequency in frequency plan</param>
        /// <returns>FlatTop type automation -> return IFAutomationType.FlatTopType instance 
        /// Flat reponse type automation -> return IFAutomationType.FlatResponseType instance 
        /// or it will return IFAutomationType.None</returns>
        public static MiscEnums.IFAutomationType SetIfAutomationType(IDataDictionary data, bool isFilterControled, bool isFlattopOptimized)
        {
            if (IFPathStateHelpers.IsArbitrarySampleRateAvailable)
            {
                if (isFilterControled)
                {
                    if (isFlattopOptimized)
                    {
                        return MiscEnums.IFAutomationType.FlatTopType;
                    }
                    return MiscEnums.IFAutomationType.FlatResponseType;
                }
                return MiscEnums.IFAutomationType.NoFilterControled;
            }            
            return MiscEnums.IFAutomationType.None;
        }
        #endregion
        #region ERROR MESSAGE
        /// <summary>
        /// The accessors below return localized resource strings so callers share one wording per
        /// condition.
        /// </summary>
        public static string GetErrorMsg_NotAvailableWithIFPath10and25MHz()
        {
            return MessageResource.Common_NotAvailableWithIFPath10and25MHz;
        }

        public static string GetErrorMsg_NotAvailableWithFlattop()
        {
            return MessageResource.Common_NotAvailableWithFlattop;
        }

        public static string GetErrorMsg_NotAvailableAbove255MHz()
        {
            return MessageResource.Common_FilterTypeSetBwBelow255MHz;
        }

        /// <summary>
        /// Returns the same text as GetErrorMsg_NotAvailableAbove255MHz, so the two reasons are
        /// indistinguishable to the user.
        /// </summary>
        public static string GetErrorMsg_NotAvailableWithH1G()
        {
            return GetErrorMsg_NotAvailableAbove255MHz();
        }

        public static string GetErrorMsg_FilterBwAlphaNotAvailableWithFlattop()
        {
            return MessageResource.Common_FilterBwAlphaNotAvailWithFlattop;
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Posts whatever reason GetChannelFilterFeatureDisabledMessage produces, under the
        /// SettingsConflict status.
        /// </summary>
        public static void PostErrorMsg_ChannelFilterFeature(IDataDictionary data, IEnumParameter channelFilterType, IFrequencyParameter ifBw)
        {
            string errorMessage = GetChannelFilterFeatureDisabledMessage(data, channelFilterType, ifBw);
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errorMessage);
        }

        /// <summary>
        /// Shared by the posting method and the accessor below, so the posted and returned texts
        /// stay identical.
        /// </summary>
        private static string featureNotAvailableInNarrowband = "Feature Not Available in Narrowband";

        /// <summary>
        /// Posts the shared narrowband text under the SettingsConflict status.
        /// </summary>
        public static void PostErrorMsg_SettingConflict_FeatureNotAvailInNarrowBand()
        {
            // N9041B -221 Setting conflict
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, featureNotAvailableInNarrowband);
        }

        public static string SettingConflict_FeatureNotAvailInNarrowBand()
        {
            // Returns the same narrowband text without posting it, for callers that handle the
            // message themselves.
            return featureNotAvailableInNarrowband;
        }

        public static void PostErrorMsg_SettingConflict_UseWiderBandwidthSelection()
        {
            // N9041B -221 Setting conflict
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            // Posts a fixed literal under SettingsConflict; the text is not taken from the
            // resources.
            msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Use wider bandwidth selection");
        }

        public static void PostErrorMsg_IllegalParam_FeatureNotAvailInNarrowBand()
        {
            // N9041B switch point: Feature Not Available in Narrowband
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            // Same words as featureNotAvailableInNarrowband, but written as a separate literal and
            // posted under IllegalParameterValue instead of SettingsConflict.
            msgService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, "Feature Not Available in Narrowband");
        }

        /// <summary>
        /// Add error message for MMW, LBW and DC path incrementally
        /// </summary>
        public static void PostErrorMsg_HwMissingOptionNotInstalled()
        {
            // N9041B -241 Option is not installed
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            // Posted under the HardwareMissing status with the shared option-not-installed
            // resource text.
            msgService.PostErrorMsg(ScpiStatusNumber.HardwareMissing, MessageResource.Common_OptionNotInstalled);
        }

        /// <summary>
        /// Sets the "Recall" boolean parameter to recallState, and does nothing when the entry is
        /// absent or is not a boolean parameter.
        /// </summary>
        public static void SetRecallingState(IDataDictionary data, bool recallState)
        {
            IBooleanParameter pszRecall = data["Recall"] as IBooleanParameter;
            if (pszRecall != null)
            {
                pszRecall.Value = recallState;
            }
        }

        /// <summary>
        /// True only when both the wideband digitizer and its extended path are flagged available
        /// in the dictionary's platform database.
        /// </summary>
        public static bool IsWBPathExtended(IDataDictionary data)
        {
            bool extPathAvail = false;
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");

            if (!(bool)pDB["WBDIFAvailable"])
            {
                return false;
            }

            if ((bool)pDB["WBDIF_ExtendedAvailable"])
            {
                extPathAvail = true;
            }

            // update state that was passed in
            return extPathAvail;
        }

        /// <summary>
        /// Method isHwDbFsAvailable declared to check whether the Hardware DB is available or not
        /// </summary>
        /// <param name="activeIFDB"></param>
        /// <returns></returns>
        public static bool IsHwDbFsAvailable(ActiveIFDatabase activeIFDB, bool useCurrentPath = false)
        {
            AssertUtil.DebugAssert("ActiveIFDB cannot be null", activeIFDB != null);
            bool retVal = false;

            // Temporary fix, HDBS is currently only supported for digital n rf;
            SignalInput evalInputPort = IoUtils.InputPortValue;

            // Uses IoUtils.InputPortValue, whereas the Sen128 checks above read the input port
            // from the system data service.
            if (evalInputPort != SignalInput.Sen1)
            {
                return retVal;
            }

            if (useCurrentPath)
            {
                // The query is deferred, so Count and First each enumerate the keys again.
                // Cast<string> requires every key of the current path to be a string. Since
                // hashtable keys are unique, the count is 0 or 1, and First throws
                // InvalidOperationException when the key is absent.
                var hwDbFsAvail = activeIFDB.CurrentPath.Keys.Cast<string>().Where(key => key == "HardwareDBFS").Select(key => (bool)activeIFDB.CurrentPath[key]);
                AssertUtil.DebugAssert("hwDbFsAvail should not be null", hwDbFsAvail != null);
                AssertUtil.DebugAssert("hwDbFsAvail should only have 1 entry", hwDbFsAvail.Count() == 1);

                return hwDbFsAvail.First();
            }
            else
            {
                foreach (Hashtable dif in activeIFDB.DifCapabilities)
                {
                    // Tables without the key are skipped, and the loop stops at the first true
                    // entry.
                    if (dif["HardwareDBFS"] != null)
                    {
                        if ((bool)dif["HardwareDBFS"])
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
            }

            return retVal;
        }

        public static bool IsHWAccAcquisitionSupported(IDataDictionary data)
        {
            bool retVal = false;
            Hashtable pDB = data.SafeGet<Hashtable>("PlatformDatabase");

            // Returns the platform database's SweptDIFT1Available flag, which must be present as a
            // bool.
            if ((bool)pDB["SweptDIFT1Available"])
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Method isADCDitherAvailable declared to check whether the ADC Dither is available or not
        /// </summary>
        /// <returns></returns>
        public static bool IsAdcDitherAvailable
        {
            // Read from the static platform table.
            get { return _pdb.SafeGet<bool>("AdcDitherAvailable"); }
        }
        public static bool IsAdcDitherAvailableForUpgrade
        {
            // Reads "AdcDitherCanBeAdded", which is separate from the "AdcDitherAvailable" flag
            // read by IsAdcDitherAvailable.
            get { return _pdb.SafeGet<bool>("AdcDitherCanBeAdded"); }
        }

        #endregion
    }
}
