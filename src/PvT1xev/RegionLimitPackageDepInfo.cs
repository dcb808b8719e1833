/*
 * Copies the PvT limit-region settings from the data dictionary into a caller-supplied list of
 * five RegionParameters objects. The constructor resolves every parameter once by key and keeps
 * the references, and Adjust reads their current values each time it runs. Adjust first picks the
 * base-station or mobile-station arrays from the radio device value. It then fills fail conditions
 * and absolute and relative stop settings for all five regions. The burst sync value decides the
 * rest: a start-times table fills enables, times and relative starts per region, while active slot
 * fills only region 0 from the active-slot parameters and clears regions 1 to 4.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using static BriroDor.MAC.PvT1xev;
using BriroDor.Types;
using static BriroDor.MAC.PvT;

namespace BriroDor.Measurements.PvT1xev
{
    /// <summary>
    /// Holds no values of its own: each field is a reference into the data dictionary or the
    /// caller's region list, and Adjust writes its results only into that list.
    /// </summary>
    public class RegionLimitPackageDepInfo : global::Common.DR.DependencyInfo
    {
        /// <summary>
        /// Caller-owned list; Adjust casts entries 0 to 4 to RegionParameters and overwrites their
        /// fields in place, so it must hold at least five such objects.
        /// </summary>
        private readonly System.Collections.ArrayList m_RegionParameterList;

        /// <summary>
        /// Chooses which device's tables Adjust reads; only BaseStation and MobileStation are
        /// handled by the switch.
        /// </summary>
        private readonly IEnumParameter m_RadioDevice;
        /// <summary>
        /// Compared against StartTimesTable and ActiveSlot to decide where enables, time windows
        /// and relative start limits come from.
        /// </summary>
        private readonly IEnumParameter m_BurstSync;

        /// <summary>
        /// Base-station region tables, one element per region; Adjust indexes elements 0 to 4, so
        /// each array needs at least five elements.
        /// </summary>
        private readonly IBooleanParameterArray m_UpperRegionStateArray_BS;
        private readonly IBooleanParameterArray m_LowerRegionStateArray_BS;
        private readonly IDoubleParameterArray m_StartTimeArray_BS;
        private readonly IDoubleParameterArray m_StopTimeArray_BS;
        private readonly IEnumParameterArray m_UpperFailConditionArray_BS;
        private readonly IDoubleParameterArray m_UpperAbsLimitStartArray_BS;
        private readonly IBooleanParameterArray m_UpperAbsLimitStopAutoArray_BS;
        private readonly IDoubleParameterArray m_UpperAbsLimitStopArray_BS;
        private readonly IDoubleParameterArray m_UpperRelLimitStartArray_BS;
        private readonly IBooleanParameterArray m_UpperRelLimitStopAutoArray_BS;
        private readonly IDoubleParameterArray m_UpperRelLimitStopArray_BS;
        private readonly IEnumParameterArray m_LowerFailConditionArray_BS;
        private readonly IDoubleParameterArray m_LowerAbsLimitStartArray_BS;
        private readonly IBooleanParameterArray m_LowerAbsLimitStopAutoArray_BS;
        private readonly IDoubleParameterArray m_LowerAbsLimitStopArray_BS;
        private readonly IDoubleParameterArray m_LowerRelLimitStartArray_BS;
        private readonly IBooleanParameterArray m_LowerRelLimitStopAutoArray_BS;
        private readonly IDoubleParameterArray m_LowerRelLimitStopArray_BS;

        /// <summary>
        /// Mobile-station counterparts of the fields above, fetched under the same keys with _MS in
        /// place of _BS.
        /// </summary>
        private readonly IBooleanParameterArray m_UpperRegionStateArray_MS;
        private readonly IBooleanParameterArray m_LowerRegionStateArray_MS;
        private readonly IDoubleParameterArray m_StartTimeArray_MS;
        private readonly IDoubleParameterArray m_StopTimeArray_MS;
        private readonly IEnumParameterArray m_UpperFailConditionArray_MS;
        private readonly IDoubleParameterArray m_UpperAbsLimitStartArray_MS;
        private readonly IBooleanParameterArray m_UpperAbsLimitStopAutoArray_MS;
        private readonly IDoubleParameterArray m_UpperAbsLimitStopArray_MS;
        private readonly IDoubleParameterArray m_UpperRelLimitStartArray_MS;
        private readonly IBooleanParameterArray m_UpperRelLimitStopAutoArray_MS;
        private readonly IDoubleParameterArray m_UpperRelLimitStopArray_MS;
        private readonly IEnumParameterArray m_LowerFailConditionArray_MS;
        private readonly IDoubleParameterArray m_LowerAbsLimitStartArray_MS;
        private readonly IBooleanParameterArray m_LowerAbsLimitStopAutoArray_MS;
        private readonly IDoubleParameterArray m_LowerAbsLimitStopArray_MS;
        private readonly IDoubleParameterArray m_LowerRelLimitStartArray_MS;
        private readonly IBooleanParameterArray m_LowerRelLimitStopAutoArray_MS;
        private readonly IDoubleParameterArray m_LowerRelLimitStopArray_MS;

        /// <summary>
        /// Active-slot parameters shared by both devices; in ActiveSlot mode they replace the
        /// per-device state and relative start arrays, and only element 0 of each is read.
        /// </summary>
        private readonly IBooleanParameterArray m_ActiveSlotUpperMaskState;
        private readonly IBooleanParameterArray m_ActiveSlotLowerMaskState;
        private readonly IDoubleParameterArray m_ActiveSlotUpperMask;
        private readonly IDoubleParameterArray m_ActiveSlotLowerMask;
        private readonly IDoubleParameterArray m_ActiveSlotStartTime;
        private readonly IDoubleParameterArray m_ActiveSlotStopTime;


        /// <summary>
        /// The type list given to the base names the radio device and burst sync selectors plus one
        /// dependency info per array read in Adjust, in BS/MS pairs where the array is per device.
        /// </summary>
        public RegionLimitPackageDepInfo(System.Collections.ArrayList regParams, IDataDictionary data) : base(
            new System.Type[] { 
                                typeof(RadioDeviceDepInfo),
                                typeof(BurstSyncDepInfo), 
                                typeof(RegionUpperStateArrayDepInfo_BS),
                                typeof(RegionLowerStateArrayDepInfo_BS),
                                typeof(RegionUpperStateArrayDepInfo_MS),
                                typeof(RegionLowerStateArrayDepInfo_MS),
                                typeof(ActiveSlotUpperMaskStateDepInfo),
                                typeof(ActiveSlotLowerMaskStateDepInfo),
                                typeof(ActiveSlotUpperMaskDepInfo),
                                typeof(ActiveSlotLowerMaskDepInfo),
                                typeof(ActiveSlotStartTimeDepInfo),
                                typeof(ActiveSlotStopTimeDepInfo),
                                typeof(RegionStartTimeArrayDepInfo_BS),
                                typeof(RegionStartTimeArrayDepInfo_MS),
                                typeof(RegionStopTimeArrayDepInfo_BS),
                                typeof(RegionStopTimeArrayDepInfo_MS),
                                typeof(RegionUpperFailConditionArrayDepInfo_BS),
                                typeof(RegionUpperFailConditionArrayDepInfo_MS),
                                typeof(RegionUpperAbsStartArrayDepInfo_BS),
                                typeof(RegionUpperAbsStartArrayDepInfo_MS),
                                typeof(RegionUpperAbsStopAutoArrayDepInfo_BS),
                                typeof(RegionUpperAbsStopAutoArrayDepInfo_MS),
                                typeof(RegionUpperAbsStopArrayDepInfo_BS),
                                typeof(RegionUpperAbsStopArrayDepInfo_MS),
                                typeof(RegionUpperRelStartArrayDepInfo_BS),
                                typeof(RegionUpperRelStartArrayDepInfo_MS),
                                typeof(RegionUpperRelStopAutoArrayDepInfo_BS),
                                typeof(RegionUpperRelStopAutoArrayDepInfo_MS),
                                typeof(RegionUpperRelStopArrayDepInfo_BS),
                                typeof(RegionUpperRelStopArrayDepInfo_MS),
                                typeof(RegionLowerFailConditionArrayDepInfo_BS),
                                typeof(RegionLowerFailConditionArrayDepInfo_MS),
                                typeof(RegionLowerAbsStartArrayDepInfo_BS),
                                typeof(RegionLowerAbsStartArrayDepInfo_MS),
                                typeof(RegionLowerAbsStopAutoArrayDepInfo_BS),
                                typeof(RegionLowerAbsStopAutoArrayDepInfo_MS),
                                typeof(RegionLowerAbsStopArrayDepInfo_BS),
                                typeof(RegionLowerAbsStopArrayDepInfo_MS),
                                typeof(RegionLowerRelStartArrayDepInfo_BS),
                                typeof(RegionLowerRelStartArrayDepInfo_MS),
                                typeof(RegionLowerRelStopAutoArrayDepInfo_BS),
                                typeof(RegionLowerRelStopAutoArrayDepInfo_MS),
                                typeof(RegionLowerRelStopArrayDepInfo_BS),
                                typeof(RegionLowerRelStopArrayDepInfo_MS), })
        {
            // The reference is stored, not a copy of the list, so the writes Adjust makes are
            // visible to whoever holds the list.
            m_RegionParameterList=regParams;

            // Each lookup happens only once here; Adjust reads Value through these references, so
            // later value changes are picked up without fetching again.
            m_RadioDevice = data.SafeGet<IEnumParameter>("PvT_RadioDevice");
            m_BurstSync = data.SafeGet<IEnumParameter>("PvT_BurstSync");
            m_UpperRegionStateArray_BS = data.SafeGet<IBooleanParameterArray>("PvT_UpperRegionStateArray_BS");
            m_LowerRegionStateArray_BS = data.SafeGet<IBooleanParameterArray>("PvT_LowerRegionStateArray_BS");
            m_StartTimeArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_StartTimeArray_BS");
            m_StopTimeArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_StopTimeArray_BS");
            m_UpperFailConditionArray_BS = data.SafeGet<IEnumParameterArray>("PvT_UpperFailConditionArray_BS");
            m_UpperAbsLimitStartArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_UpperAbsStartArray_BS");
            m_UpperAbsLimitStopAutoArray_BS = data.SafeGet<IBooleanParameterArray>("PvT_UpperAbsStopAutoArray_BS");
            m_UpperAbsLimitStopArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_UpperAbsStopArray_BS");
            m_UpperRelLimitStartArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_UpperRelStartArray_BS");
            m_UpperRelLimitStopAutoArray_BS = data.SafeGet<IBooleanParameterArray>("PvT_UpperRelStopAutoArray_BS");
            m_UpperRelLimitStopArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_UpperRelStopArray_BS");
            m_LowerFailConditionArray_BS = data.SafeGet<IEnumParameterArray>("PvT_LowerFailConditionArray_BS");
            m_LowerAbsLimitStartArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_LowerAbsStartArray_BS");
            m_LowerAbsLimitStopAutoArray_BS = data.SafeGet<IBooleanParameterArray>("PvT_LowerAbsStopAutoArray_BS");
            m_LowerAbsLimitStopArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_LowerAbsStopArray_BS");
            m_LowerRelLimitStartArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_LowerRelStartArray_BS");
            m_LowerRelLimitStopAutoArray_BS = data.SafeGet<IBooleanParameterArray>("PvT_LowerRelStopAutoArray_BS");
            m_LowerRelLimitStopArray_BS = data.SafeGet<IDoubleParameterArray>("PvT_LowerRelStopArray_BS");
            
            // Same keys as the base-station block with the _MS suffix.
            m_UpperRegionStateArray_MS = data.SafeGet<IBooleanParameterArray>("PvT_UpperRegionStateArray_MS");
            m_LowerRegionStateArray_MS = data.SafeGet<IBooleanParameterArray>("PvT_LowerRegionStateArray_MS");
            m_StartTimeArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_StartTimeArray_MS");
            m_StopTimeArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_StopTimeArray_MS");
            m_UpperFailConditionArray_MS = data.SafeGet<IEnumParameterArray>("PvT_UpperFailConditionArray_MS");
            m_UpperAbsLimitStartArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_UpperAbsStartArray_MS");
            m_UpperAbsLimitStopAutoArray_MS = data.SafeGet<IBooleanParameterArray>("PvT_UpperAbsStopAutoArray_MS");
            m_UpperAbsLimitStopArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_UpperAbsStopArray_MS");
            m_UpperRelLimitStartArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_UpperRelStartArray_MS");
            m_UpperRelLimitStopAutoArray_MS = data.SafeGet<IBooleanParameterArray>("PvT_UpperRelStopAutoArray_MS");
            m_UpperRelLimitStopArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_UpperRelStopArray_MS");
            m_LowerFailConditionArray_MS = data.SafeGet<IEnumParameterArray>("PvT_LowerFailConditionArray_MS");
            m_LowerAbsLimitStartArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_LowerAbsStartArray_MS");
            m_LowerAbsLimitStopAutoArray_MS = data.SafeGet<IBooleanParameterArray>("PvT_LowerAbsStopAutoArray_MS");
            m_LowerAbsLimitStopArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_LowerAbsStopArray_MS");
            m_LowerRelLimitStartArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_LowerRelStartArray_MS");
            m_LowerRelLimitStopAutoArray_MS = data.SafeGet<IBooleanParameterArray>("PvT_LowerRelStopAutoArray_MS");
            m_LowerRelLimitStopArray_MS = data.SafeGet<IDoubleParameterArray>("PvT_LowerRelStopArray_MS");

            // The active-slot keys use an upper-case PVT_ prefix, unlike the PvT_ keys above.
            m_ActiveSlotUpperMaskState = data.SafeGet<IBooleanParameterArray>("PVT_ActiveSlotUpperMaskState");
            m_ActiveSlotLowerMaskState = data.SafeGet<IBooleanParameterArray>("PVT_ActiveSlotLowerMaskState");
            m_ActiveSlotUpperMask = data.SafeGet<IDoubleParameterArray>("PVT_ActiveSlotUpperMask");
            m_ActiveSlotLowerMask = data.SafeGet<IDoubleParameterArray>("PVT_ActiveSlotLowerMask");
            m_ActiveSlotStartTime = data.SafeGet<IDoubleParameterArray>("PVT_ActiveSlotStartTime");
            m_ActiveSlotStopTime = data.SafeGet<IDoubleParameterArray>("PVT_ActiveSlotStopTime");

        }

        /// <summary>
        /// Works in three steps: select device tables, fill the burst-sync-independent fields of
        /// all five regions, then fill the burst-sync-dependent fields.
        /// </summary>
        public override void Adjust()
        {
            // Every source starts null; for a handled device, the code below dereferences only the
            // sources that its own burst sync branch has assigned.
            IBooleanParameterArray upperRegionStateArray = null;
            IBooleanParameterArray lowerRegionStateArray = null;
            IDoubleParameterArray startTimeArray = null;
            IDoubleParameterArray stopTimeArray = null;
            IEnumParameterArray upperFailConditionArray = null;
            IDoubleParameterArray upperAbsLimitStart = null;
            IBooleanParameterArray upperAbsLimitStopAuto = null;
            IDoubleParameterArray upperAbsLimitStop = null;
            IDoubleParameterArray upperRelLimitStart = null;
            IBooleanParameterArray upperRelLimitStopAuto = null;
            IDoubleParameterArray upperRelLimitStop = null;
            IEnumParameterArray lowerFailConditionArray = null;
            IDoubleParameterArray lowerAbsLimitStart = null;
            IBooleanParameterArray lowerAbsLimitStopAuto = null;
            IDoubleParameterArray lowerAbsLimitStop = null;
            IDoubleParameterArray lowerRelLimitStart = null;
            IBooleanParameterArray lowerRelLimitStopAuto = null;
            IDoubleParameterArray lowerRelLimitStop = null;

            // The stored enum value is cast to RadioDevice; any value other than the two cases
            // leaves every source null for the loops that follow.
            var radioDevice = (BriroDor.Types.RadioDevice)m_RadioDevice.Value;
            switch (radioDevice) //select region table according to slection in radio device
            {
                // These twelve arrays do not depend on burst sync, so they are assigned before the
                // burst sync test, which affects only the remaining six sources.
                case Types.RadioDevice.BaseStation:
                    upperFailConditionArray = m_UpperFailConditionArray_BS;
                    upperAbsLimitStart = m_UpperAbsLimitStartArray_BS;
                    upperAbsLimitStopAuto = m_UpperAbsLimitStopAutoArray_BS;
                    upperAbsLimitStop = m_UpperAbsLimitStopArray_BS;
                    upperRelLimitStopAuto = m_UpperRelLimitStopAutoArray_BS;
                    upperRelLimitStop = m_UpperRelLimitStopArray_BS;
                    lowerFailConditionArray = m_LowerFailConditionArray_BS;
                    lowerAbsLimitStart = m_LowerAbsLimitStartArray_BS;
                    lowerAbsLimitStopAuto = m_LowerAbsLimitStopAutoArray_BS;
                    lowerAbsLimitStop = m_LowerAbsLimitStopArray_BS;
                    lowerRelLimitStopAuto = m_LowerRelLimitStopAutoArray_BS;
                    lowerRelLimitStop = m_LowerRelLimitStopArray_BS;

                    // A start-times table takes enables, start and stop times and relative start
                    // limits from this device's own arrays; any other mode except ActiveSlot
                    // leaves those six sources null.
                    if ((BurstSyncType)m_BurstSync.Value == BurstSyncType.StartTimesTable)//select region table according to slection in burst sync
                    {
                        upperRegionStateArray = m_UpperRegionStateArray_BS;
                        lowerRegionStateArray = m_LowerRegionStateArray_BS;
                        startTimeArray = m_StartTimeArray_BS;
                        stopTimeArray = m_StopTimeArray_BS;
                        upperRelLimitStart = m_UpperRelLimitStartArray_BS;
                        lowerRelLimitStart = m_LowerRelLimitStartArray_BS;
                    }
                    else if ((BurstSyncType)m_BurstSync.Value == BurstSyncType.ActiveSlot)
                    {
                        // Active-slot mode uses the shared active-slot states and masks;
                        // startTimeArray and stopTimeArray stay null because that branch later
                        // reads the times from the active-slot fields directly.
                        upperRegionStateArray = m_ActiveSlotUpperMaskState;
                        lowerRegionStateArray = m_ActiveSlotLowerMaskState;
                        upperRelLimitStart = m_ActiveSlotUpperMask;
                        lowerRelLimitStart = m_ActiveSlotLowerMask;
                    }
                    break;
                // Mirror of the BaseStation case using the _MS fields, including the same burst
                // sync split.
                case Types.RadioDevice.MobileStation:
                    upperFailConditionArray = m_UpperFailConditionArray_MS;
                    upperAbsLimitStart = m_UpperAbsLimitStartArray_MS;
                    upperAbsLimitStopAuto = m_UpperAbsLimitStopAutoArray_MS;
                    upperAbsLimitStop = m_UpperAbsLimitStopArray_MS;
                    upperRelLimitStopAuto = m_UpperRelLimitStopAutoArray_MS;
                    upperRelLimitStop = m_UpperRelLimitStopArray_MS;
                    lowerFailConditionArray = m_LowerFailConditionArray_MS;
                    lowerAbsLimitStart = m_LowerAbsLimitStartArray_MS;
                    lowerAbsLimitStopAuto = m_LowerAbsLimitStopAutoArray_MS;
                    lowerAbsLimitStop = m_LowerAbsLimitStopArray_MS;
                    lowerRelLimitStopAuto = m_LowerRelLimitStopAutoArray_MS;
                    lowerRelLimitStop = m_LowerRelLimitStopArray_MS;

                    if ((BurstSyncType)m_BurstSync.Value == BurstSyncType.StartTimesTable)//select region table according to slection in burst sync
                    {
                        upperRegionStateArray = m_UpperRegionStateArray_MS;
                        lowerRegionStateArray = m_LowerRegionStateArray_MS;
                        startTimeArray = m_StartTimeArray_MS;
                        stopTimeArray = m_StopTimeArray_MS;
                        upperRelLimitStart = m_UpperRelLimitStartArray_MS;
                        lowerRelLimitStart = m_LowerRelLimitStartArray_MS;
                    }
                    else if ((BurstSyncType)m_BurstSync.Value == BurstSyncType.ActiveSlot)//select region table according to slection in burst sync
                    {
                        upperRegionStateArray = m_ActiveSlotUpperMaskState;
                        lowerRegionStateArray = m_ActiveSlotLowerMaskState;
                        upperRelLimitStart = m_ActiveSlotUpperMask;
                        lowerRelLimitStart = m_ActiveSlotLowerMask;
                    }
                    break;

            }

            //transfer limit parameters to RegionParameters class
            for (int j = 0; j < 5; j++)
            {
                // Runs for regions 0 to 4 in every burst sync mode; the casts assume each array
                // element is an IParameter of the matching value type, double or bool.
                RegionParameters aRegParameters = (RegionParameters)m_RegionParameterList[j];
                aRegParameters.Index = j;
                // The fail condition's enum value is cast to AbsRelAndOrType and stored as is.
                aRegParameters.UpperLimitFailCondition = (Types.AbsRelAndOrType)upperFailConditionArray[j].Value;
                aRegParameters.UpperAbsLimitStart = (double)(((IParameter<double>)upperAbsLimitStart[j]).Value);
                // Auto-stop flags go into the Is...StopSame fields, and the explicit stop values
                // below are copied as well, whatever the flag holds.
                aRegParameters.IsUpperAbsLimitStopSame = ((IParameter<bool>)upperAbsLimitStopAuto[j]).Value;
                aRegParameters.UpperAbsLimitStop = (double)(((IParameter<double>)upperAbsLimitStop[j]).Value);
                aRegParameters.IsUpperRelLimitStopSame = ((IParameter<bool>)upperRelLimitStopAuto[j]).Value;
                aRegParameters.UpperRelLimitStop = (double)(((IParameter<double>)upperRelLimitStop[j]).Value);
                aRegParameters.LowerLimitFailCondition = (Types.AbsRelAndOrType)lowerFailConditionArray[j].Value;
                aRegParameters.LowerAbsLimitStart = (double)(((IParameter<double>)lowerAbsLimitStart[j]).Value);
                aRegParameters.IsLowerAbsLimitStopSame = ((IParameter<bool>)lowerAbsLimitStopAuto[j]).Value;
                aRegParameters.LowerAbsLimitStop = (double)(((IParameter<double>)lowerAbsLimitStop[j]).Value);
                aRegParameters.IsLowerRelLimitStopSame = ((IParameter<bool>)lowerRelLimitStopAuto[j]).Value;
                aRegParameters.LowerRelLimitStop = (double)(((IParameter<double>)lowerRelLimitStop[j]).Value);
            }

            // Only these two burst sync values touch enables, times and relative starts; under any
            // other value those fields keep whatever an earlier Adjust left in them.
            if ((BurstSyncType)m_BurstSync.Value == BurstSyncType.StartTimesTable)//select region table according to slection in burst sync
            {
                // Each of the five regions gets its own enable flags, time window and relative
                // start limits from the selected device's table.
                for (int j = 0; j < 5; j++)
                {
                    RegionParameters aRegParameters = (RegionParameters)m_RegionParameterList[j];
                    aRegParameters.Index = j;
                    aRegParameters.IsUpperEnable = ((IParameter<bool>)upperRegionStateArray[j]).Value;

                    aRegParameters.IsLowerEnable = ((IParameter<bool>)lowerRegionStateArray[j]).Value;

                    aRegParameters.StartTime = (double)(((IParameter<double>)startTimeArray[j]).Value);

                    aRegParameters.StopTime = (double)(((IParameter<double>)stopTimeArray[j]).Value);

                    aRegParameters.UpperRelLimitStart = (double)(((IParameter<double>)upperRelLimitStart[j]).Value);
                    aRegParameters.LowerRelLimitStart = (double)(((IParameter<double>)lowerRelLimitStart[j]).Value);
                }
            }
            else if ((BurstSyncType)m_BurstSync.Value == BurstSyncType.ActiveSlot)
            {
                // Active-slot mode fills region 0 from element 0 of the active-slot arrays,
                // reading the times from m_ActiveSlotStartTime and m_ActiveSlotStopTime because
                // the time-array locals are null here.
                RegionParameters aRegParameters = (RegionParameters)m_RegionParameterList[0];
                aRegParameters.Index = 0;
                aRegParameters.IsUpperEnable = ((IParameter<bool>)upperRegionStateArray[0]).Value;
                aRegParameters.IsLowerEnable = ((IParameter<bool>)lowerRegionStateArray[0]).Value;
                aRegParameters.StartTime = (double)((IParameter<double>)m_ActiveSlotStartTime[0]).Value;
                aRegParameters.StopTime = (double)((IParameter<double>)m_ActiveSlotStopTime[0]).Value;
                aRegParameters.UpperRelLimitStart = (double)((IParameter<double>)upperRelLimitStart[0]).Value;
                aRegParameters.LowerRelLimitStart = (double)((IParameter<double>)lowerRelLimitStart[0]).Value;

                // Regions 1 to 4 are disabled and their windows and relative starts zeroed, so
                // leaving StartTimesTable with five enabled regions leaves only region 0 enabled;
                // the fail conditions and other limits the first loop wrote for them remain.
                for (int j = 1; j < 5; j++)
                {
                    aRegParameters = (RegionParameters)m_RegionParameterList[j];
                    aRegParameters.Index = j;
                    aRegParameters.IsUpperEnable = false;
                    aRegParameters.IsLowerEnable = false;
                    aRegParameters.StartTime = 0.0;
                    aRegParameters.StopTime = 0.0;
                    aRegParameters.UpperRelLimitStart = 0.0;
                    aRegParameters.LowerRelLimitStart = 0.0;
                }
            }
        }
    }
}
