/*
 * Flattens an OFDMA map description, held as parallel list parameters in a data dictionary, into a
 * caller-owned Hashtable of string keys and values. SerializeOmfInformation calls
 * CreatePrefixOfKey to choose between the "Auto" and "Manual" sets of input keys. It writes the
 * map-level values first, then walks frames, the zones in each frame and the bursts in each zone,
 * sending every value through UpdateMapParameter, which inserts or overwrites. The zone and burst
 * lists run flat across all frames, so running counters turn per-frame and per-zone counts into
 * offsets into them. The table keeps its entries between calls unless the map's RefreshMap flag is
 * true.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using System;
using System.Text;
using System.Collections;
using System.Globalization;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Has only static members and keeps no state of its own; all results go into the Hashtable the
    /// caller passes in, which is the only thing that carries over from one call to the next.
    /// </summary>
    public class OmfUtilities
    {
        /// <summary>
        /// Reads every map parameter under the selected prefix, then writes keys shaped like
        /// "DemodOfdmaMap_F1_DL_Z2_B3_Name": frame, zone and burst numbers are 1-based. Output keys
        /// never carry the Auto/Manual prefix, so both modes fill the same key space. Booleans are
        /// stored as "TRUE"/"FALSE" strings, Boost as a whole-number string, and the other numbers
        /// and enums as boxed ints. Every list must be long enough for the counts it is indexed by;
        /// a short list makes the indexing throw, except for the few lists checked below.
        /// </summary>
        public static void SerializeOmfInformation(IDataDictionary data, Hashtable omfMapParameterTable)
        {
            // The prefix only selects which stored keys are read, for example
            // "AutoDemodOfdmaMap_Count" or "ManualDemodOfdmaMap_Count"; it is not part of any key
            // written to the table.
            string prefix = CreatePrefixOfKey(data);

            // the basic information of OFDMA map
            IIntParameter   mapFrameCount    = data.SafeGet<IIntParameter>(prefix + "DemodOfdmaMap_Count");
            // The frame count read just above bounds the outer frame loop below, so a count of
            // zero writes only the four map-level keys.
            IStringParameter mapName    = data.SafeGet<IStringParameter>(prefix + "DemodOfdmaMap_Name");
            IBooleanParameter mapAutoDetect = data.SafeGet<IBooleanParameter>(prefix + "DemodOfdmaMap_AutoDetect");
            IBooleanParameter mapRefreshMap = data.SafeGet<IBooleanParameter>(prefix + "DemodOfdmaMap_RefreshMap"); 

            // DL zone parameters
            IListParameter dlZoneCountList   = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ZoneCount");
            // The DL and UL zone-count lists hold one entry per frame and are indexed by the frame
            // loop counter; the zone lists that follow hold one entry per zone, laid out flat
            // across all frames in frame order.
            IListParameter ulZoneCountList   = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ZoneCount");
            // Holds one burst count per DL zone, indexed by the same flat zone number as the other
            // DL zone lists, not by frame.
            IListParameter dlBurstCountList  = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_BurstCount");
            IListParameter zoonActiveList    = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ZoneActive");
            IListParameter zoonAmcTypeList   = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_AmcType");
            IListParameter zoonIDCellList    = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_IDCell");
            IListParameter zoonIDCellCouple  = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_IDCellCouple");
            IListParameter zoonLenList       = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_Len");
            IListParameter zoonLock          = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_Locked");
            IListParameter zoonNameList      = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ZoneName");
            IListParameter zoonPRBSIdList    = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_PrbsID");
            IListParameter zoonSymOffsetList = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SymOffset");
            IListParameter zoonUseAllSCList  = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_UseAllSC");
            IListParameter zoonWrapTypeList  = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_WrapType");
            IListParameter zoonTypeList      = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ZoneType");
            // DedicPilots, StcType and StcMatrix are the only DL zone lists whose length is
            // checked before indexing; zones beyond their end get a fixed default instead of
            // throwing.
            IListParameter zoonDedicPilots   = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_DedicPilots");
            IListParameter zoonStcTypeList   = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_StcType");
            IListParameter zoonStcMatrixList = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_StcMatrix");

            // The DL burst lists are flat across every burst of every DL zone in every frame, in
            // the same order the zone and frame loops visit them.
            IListParameter burstActive        = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_BurstActive");
            IListParameter burstAllocType     = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_AllocType");
            IListParameter burstBoost         = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_Boost");
            IListParameter burstBurstType     = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_BurstType");
            IListParameter burstColorIndex    = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ColorIndex");
            IListParameter burstModType       = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ModType");
            IListParameter burstModTypeRate   = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ModTypeWithRate");
            IListParameter burstName          = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_BurstName");
            IListParameter burstSubchOffset   = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SubchannelOffset");
            IListParameter burstSubchInterval = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SubchannelInterval");
            IListParameter burstSymOffset     = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SymbolOffset");
            IListParameter burstSymInterval   = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SymbolInterval");

            // UL zone parameters
            IListParameter ulBurstCountList     = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_BurstCount");
            // The UL zone lists follow the same flat, frame-ordered layout as the DL ones but are
            // walked with their own counters, so DL and UL offsets never affect each other.
            IListParameter ulZonoActiveList     = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ZoneActive");
            IListParameter ulZonoAmcTypeList    = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_AmcType");
            IListParameter ulZonoIDCellList     = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_IDCell");
            IListParameter ulZonoGapList        = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_Gap");
            IListParameter ulZonoLenList        = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_Len");
            IListParameter ulZonoLock           = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_Locked");
            IListParameter ulZonoNameList       = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ZoneName");
            IListParameter ulZonoSymOffsetList  = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SymOffset");
            IListParameter ulZonoWrapTypeList   = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_WrapType");
            IListParameter ulZonoTypeList       = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ZoneType");
            // This is the only UL zone list whose length is checked; unlike the DL fallbacks, a
            // zone past its end gets no UseSubchRotate key at all rather than a default.
            IListParameter ulZonoSubchRotateList = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_UseSubchRotate");

            // The UL burst lists are flat across every UL burst of every UL zone in every frame,
            // indexed by the running UL burst offset.
            IListParameter ulBurstAct           = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_BurstActive");
            IListParameter ulBurstAllocType     = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_AllocType");
            IListParameter ulBurstBoost         = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_Boost");
            IListParameter ulBurstBTyp          = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_BurstType");
            IListParameter ulBurstColorIndex    = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ColorIndex");
            IListParameter ulBurstModTyp        = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ModType");
            IListParameter ulBurstModTypRateList= data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ModTypeWithRate");
            IListParameter ulBurstNameList      = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_BurstName");
            IListParameter ulBurstSubchOffList  = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SubchannelOffset");
            IListParameter ulBurstSubchIntList  = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SubchannelInterval");
            IListParameter ulBurstSymOffList    = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SymbolOffset");
            IListParameter ulBurstSymIntList    = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SymbolInterval");
            // StcMode and PilotPattern are length-checked per burst, and a burst past their end
            // gets None or PatternA.
            IListParameter ulBurstStcModeList   = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_StcMode");
            IListParameter ulBurstPPatList      = data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_PilotPattern");
         
            // Entries are only ever added or overwritten, never removed individually. Without this
            // clear, keys written by an earlier call for frames, zones or bursts that no longer
            // exist stay in the table.
            if (mapRefreshMap.Value)
            {
                omfMapParameterTable.Clear();
            }

            // One builder is reused for every frame prefix; it is emptied at the top of each frame
            // iteration before the prefix is built.
            StringBuilder sb = new StringBuilder();

            // Parameter of map
            string paraName = "DemodOfdmaMap" + "_" + "Name";
            // The map-level keys have no frame part, for example "DemodOfdmaMap_Name", and are
            // written on every call whatever the frame count.
            UpdateMapParameter(omfMapParameterTable, paraName, mapName.Value);

            paraName = "DemodOfdmaMap" + "_" + "Count";
            // The count goes in as a boxed int, while the two flags below go in as strings;
            // readers of the table must expect mixed value types.
            UpdateMapParameter(omfMapParameterTable, paraName, mapFrameCount.Value);

            paraName = "DemodOfdmaMap" + "_" + "AutoDetect";
            // bool.ToString gives "True" or "False", so ToUpper turns this into "TRUE" or "FALSE";
            // the other boolean values written below follow the same pattern.
            UpdateMapParameter(omfMapParameterTable, paraName, mapAutoDetect.Value.ToString().ToUpper());

            paraName = "DemodOfdmaMap" + "_" + "RefreshMap";
            UpdateMapParameter(omfMapParameterTable, paraName, mapRefreshMap.Value.ToString().ToUpper());

            // Parameter of DL Zone
            int  preZoneCount = 0;
            // These four counters persist across frames and hold how many zones or bursts earlier
            // frames and zones have already used up in the flat lists. For example, if frame 1 has
            // 2 DL zones, frame 2 starts reading DL zone data at flat index 2.
            int  preULZoneCount = 0;
            // Counts DL bursts already consumed across all earlier zones in all frames, so it
            // keeps growing across frame boundaries rather than resetting per frame.
            int  preDLBrstCount = 0;
            int preULBrstCount = 0;
                
            // Runs once for each frame in the map count; a non-empty zone-count list must have at
            // least that many entries, or indexing it by frame throws.
            for (int frmIndex = 0; frmIndex < mapFrameCount.Value; frmIndex++)
            {
                // The frame index is written 1-based, so frmIndex 0 yields the prefix
                // "DemodOfdmaMap_F1_".
                sb.Remove(0, sb.Length);
                sb.Append("DemodOfdmaMap"); sb.Append("_"); sb.Append("F"); sb.Append(frmIndex + 1); sb.Append("_"); 
                string prefixFrame = sb.ToString();

                // A null or empty DL zone-count list skips the DL section for every frame; no DL
                // keys are written and the DL counters stay at zero.
                if (dlZoneCountList.Value != null && dlZoneCountList.Value.Length > 0)
                {
                    string prefixDLZone = prefixFrame + "DL" + "_";

                    // The element is converted with the invariant culture, so a stored string like
                    // "3" or a boxed number both give the zone count for this frame.
                    int zoneCount = Convert.ToInt32(dlZoneCountList.Value[frmIndex], System.Globalization.CultureInfo.InvariantCulture);
                    paraName = prefixDLZone + "Count";
                    // The per-frame zone count goes under a key such as
                    // "DemodOfdmaMap_F1_DL_Count", next to the zone keys it governs.
                    UpdateMapParameter(omfMapParameterTable, paraName, zoneCount);

                    //DL zone parameter
                    for (int zoneNo = preZoneCount; zoneNo < preZoneCount + zoneCount; zoneNo++)
                    {
                        // The Z number restarts at 1 in each frame. For example, with 2 zones in
                        // frame 1 and 3 in frame 2, frame 2 reads flat indices 2, 3 and 4 and
                        // writes Z1, Z2 and Z3.
                        string prefixZone = prefixDLZone + "Z" + (zoneNo - preZoneCount + 1) + "_";
                        // Convert.ToBoolean accepts a bool or a string of "True"/"False" in any
                        // case; any other string throws FormatException and stops the whole
                        // serialization partway, leaving the table partly updated.
                        bool zoneActive = Convert.ToBoolean(zoonActiveList.Value[zoneNo]);
                        paraName = prefixZone + "Active";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneActive.ToString().ToUpper());

                        VsaOFDMAZoneAMCType zoneAmcType = (VsaOFDMAZoneAMCType)Convert.ChangeType(zoonAmcTypeList.Value[zoneNo],typeof(VsaOFDMAZoneAMCType));
                        paraName = prefixZone + "AmcType";
                        // Enum values are stored as their integer codes, not their names, so
                        // readers must map them back through the same enum.
                        UpdateMapParameter(omfMapParameterTable, paraName, (int)zoneAmcType);

                        int zoneIdCell = Convert.ToInt32(zoonIDCellList.Value[zoneNo], System.Globalization.CultureInfo.InvariantCulture);
                        paraName = prefixZone + "IDCell";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneIdCell);

                        bool  zoneIdCellCouple = Convert.ToBoolean(zoonIDCellCouple.Value[zoneNo]);
                        paraName = prefixZone + "IDCellCouple";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneIdCellCouple.ToString().ToUpper());

                        // Names pass through unchanged as strings; no escaping or trimming is
                        // applied.
                        string zoneName = Convert.ToString(zoonNameList.Value[zoneNo], System.Globalization.CultureInfo.InvariantCulture);
                        paraName = prefixZone + "Name";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneName);

                        int  zoneLen = Convert.ToInt32(zoonLenList.Value[zoneNo], System.Globalization.CultureInfo.InvariantCulture);
                        paraName = prefixZone + "Len";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneLen);

                        bool  zoneLock = Convert.ToBoolean(zoonLock.Value[zoneNo]);
                        paraName = prefixZone + "Locked";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneLock.ToString().ToUpper());


                        int zonePrbsId = Convert.ToInt32(zoonPRBSIdList.Value[zoneNo], System.Globalization.CultureInfo.InvariantCulture);
                        paraName = prefixZone + "PrbsID";
                        UpdateMapParameter(omfMapParameterTable, paraName, zonePrbsId);

                        // This zone-level symbol offset goes under "SymOffset", while the
                        // burst-level offsets below use the longer "SymbolOffset" key, so the two
                        // do not collide.
                        int   zoneSymOffset = Convert.ToInt32(zoonSymOffsetList.Value[zoneNo], System.Globalization.CultureInfo.InvariantCulture);
                        paraName = prefixZone + "SymOffset";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneSymOffset);

                        bool   zoneUseAllSc = Convert.ToBoolean(zoonUseAllSCList.Value[zoneNo]);
                        paraName = prefixZone + "UseAllSC";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneUseAllSc.ToString().ToUpper());

                        VsaOFDMAWrapType zoneWrapType = (VsaOFDMAWrapType)Convert.ChangeType(zoonWrapTypeList.Value[zoneNo], typeof(VsaOFDMAWrapType));
                        paraName = prefixZone + "WrapType";
                        // Convert.ToInt32 on an enum gives its underlying integer, the same code a
                        // plain cast would give.
                        UpdateMapParameter(omfMapParameterTable, paraName, Convert.ToInt32((VsaOFDMAWrapType)zoneWrapType, System.Globalization.CultureInfo.InvariantCulture));

                        VsaOFDMADownlinkZoneType zoneType = (VsaOFDMADownlinkZoneType)Convert.ChangeType(zoonTypeList.Value[zoneNo], typeof(VsaOFDMADownlinkZoneType));
                        paraName = prefixZone + "ZoneType";
                        UpdateMapParameter(omfMapParameterTable, paraName, Convert.ToInt32((VsaOFDMADownlinkZoneType)zoneType, System.Globalization.CultureInfo.InvariantCulture));

                        bool dedicPilots;
                        // The check is against the whole flat list, so only zones whose flat index
                        // lies past its end, in later frames, fall back to false.
                        if (zoneNo < zoonDedicPilots.Value.Length)
                        {
                            dedicPilots = Convert.ToBoolean(zoonDedicPilots.Value[zoneNo]);
                        }
                        else
                        {
                            dedicPilots=false;
                        }
                        paraName = prefixZone + "DedicPilots";
                        UpdateMapParameter(omfMapParameterTable, paraName, dedicPilots.ToString().ToUpper());

                        VsaOFDMADownlinkZoneStcType stcType;
                        // Zones past the end of the StcType list are recorded as None.
                        if( zoneNo < zoonStcTypeList.Value.Length )
                        {
                            stcType = (VsaOFDMADownlinkZoneStcType)Convert.ChangeType(zoonStcTypeList.Value[zoneNo], typeof(VsaOFDMADownlinkZoneStcType));
                        }
                        else
                        {
                            stcType = VsaOFDMADownlinkZoneStcType.None;
                        }
                        paraName = prefixZone + "StcType";
                        UpdateMapParameter(omfMapParameterTable, paraName, Convert.ToInt32((VsaOFDMADownlinkZoneStcType)stcType, System.Globalization.CultureInfo.InvariantCulture));

                        VsaOFDMADownlinkZoneStcMatrix stcMatrix;
                        // Zones past the end of the StcMatrix list are recorded as MatrixA.
                        if ( zoneNo < zoonStcMatrixList.Value.Length )
                        {
                            stcMatrix = (VsaOFDMADownlinkZoneStcMatrix)Convert.ChangeType(zoonStcMatrixList.Value[zoneNo], typeof(VsaOFDMADownlinkZoneStcMatrix));
                        }
                        else
                        {
                            stcMatrix = VsaOFDMADownlinkZoneStcMatrix.MatrixA;
                        }                        
                        paraName = prefixZone + "StcMatrix";
                        UpdateMapParameter(omfMapParameterTable, paraName, Convert.ToInt32((VsaOFDMADownlinkZoneStcMatrix)stcMatrix, System.Globalization.CultureInfo.InvariantCulture));

                        //burst in this zone
                        int burstCount = Convert.ToInt32(dlBurstCountList.Value[zoneNo], System.Globalization.CultureInfo.InvariantCulture);
                        // The zone's burst count shares the zone prefix, for example
                        // "DemodOfdmaMap_F1_DL_Z1_Count", so it sits beside the zone's own keys
                        // rather than under a burst key.
                        paraName = prefixZone + "Count";
                        UpdateMapParameter(omfMapParameterTable, paraName, burstCount);

                        // The burst index starts at the running offset. For example, if zones so
                        // far held 4 bursts and this zone has 2, it reads flat indices 4 and 5.
                        for (int brstNo = preDLBrstCount; brstNo < preDLBrstCount + burstCount; brstNo++)
                        {
                            // The B number restarts at 1 in each zone, so flat indices 4 and 5 in
                            // the example above become B1 and B2.
                            string prefixBrst = prefixZone + "B" + (brstNo - preDLBrstCount + 1) + "_";
			                // The zone's Active flag variable is reused here to carry the burst's
			                // own Active value; the zone value was already written above, so
			                // overwriting it has no effect on the output.
			                zoneActive = Convert.ToBoolean(burstActive.Value[brstNo]);
			                paraName   = prefixBrst + "Active";
			                UpdateMapParameter(omfMapParameterTable, paraName, zoneActive.ToString().ToUpper());
			                
			
			                VsaOFDMABurstAllocType allocType = (VsaOFDMABurstAllocType)Convert.ChangeType(burstAllocType.Value[brstNo], typeof(VsaOFDMABurstAllocType));
			                paraName        = prefixBrst + "AllocType";
			                UpdateMapParameter(omfMapParameterTable, paraName, (int)allocType);
                                                                    
                            // Boost is read as a double with the invariant culture, so a string
                            // like "2.5" parses the same on any machine locale.
                            double boost = Convert.ToDouble(burstBoost.Value[brstNo], CultureInfo.InvariantCulture);
			                paraName = prefixBrst + "Boost";
			                // The "F0" format rounds to a whole number with no decimals, for
			                // example 2.6 becomes "3", and stores it as a string, unlike the other
			                // numeric burst fields.
			                UpdateMapParameter(omfMapParameterTable, paraName, boost.ToString("F0",CultureInfo.InvariantCulture));
			
			                VsaOFDMADownlinkBurstType burstType = (VsaOFDMADownlinkBurstType)Convert.ChangeType(burstBurstType.Value[brstNo], typeof(VsaOFDMADownlinkBurstType));
			                paraName         = prefixBrst + "BurstType";
			                UpdateMapParameter(omfMapParameterTable, paraName, (int)burstType);
			
			                int colorIndex = Convert.ToInt32(burstColorIndex.Value[brstNo], System.Globalization.CultureInfo.InvariantCulture);
			                paraName         = prefixBrst + "ColorIndex";
			                UpdateMapParameter(omfMapParameterTable, paraName, colorIndex);
			                
			                // This reads the plain ModType list; nothing is written under a
			                // ModTypeWithRate key.
			                VsaOFDMADataToneModFmt modType = (VsaOFDMADataToneModFmt)Convert.ChangeType(burstModType.Value[brstNo], typeof(VsaOFDMADataToneModFmt));
			                paraName       = prefixBrst + "ModType";
			                UpdateMapParameter(omfMapParameterTable, paraName, (int)modType);
			                
			                string brstName = Convert.ToString(burstName.Value[brstNo], System.Globalization.CultureInfo.InvariantCulture);
			                paraName         = prefixBrst + "Name";
			                UpdateMapParameter(omfMapParameterTable, paraName, brstName);
			                
			                // The four placement values below are stored as plain ints in
			                // subchannel and symbol units, with no range checking against the
			                // zone's length or symbol offset.
			                int subChOffset = Convert.ToInt32(burstSubchOffset.Value[brstNo], System.Globalization.CultureInfo.InvariantCulture);
			                paraName          = prefixBrst + "SubchannelOffset";
			                UpdateMapParameter(omfMapParameterTable, paraName, subChOffset);
			                
			                int   subChInt = Convert.ToInt32(burstSubchInterval.Value[brstNo], System.Globalization.CultureInfo.InvariantCulture);
			                paraName           = prefixBrst + "SubchannelInterval";
			                UpdateMapParameter(omfMapParameterTable, paraName, subChInt);
				       
			                int   symOffset = Convert.ToInt32(burstSymOffset.Value[brstNo], System.Globalization.CultureInfo.InvariantCulture);
			                paraName            = prefixBrst + "SymbolOffset";
			                UpdateMapParameter(omfMapParameterTable, paraName, symOffset);
			
			                int symInterval = Convert.ToInt32(burstSymInterval.Value[brstNo], System.Globalization.CultureInfo.InvariantCulture);
			                paraName            = prefixBrst + "SymbolInterval";
			                UpdateMapParameter(omfMapParameterTable, paraName, symInterval);

                        }//end dl burst
                        // The burst offset is advanced after each zone, so the next zone, in this
                        // frame or the next, continues from where this one stopped in the flat
                        // burst lists.
                        preDLBrstCount += burstCount;
                    }//end zone

                    // The zone offset advances once per frame by that frame's zone count, keeping
                    // the flat zone lists in step with frames.
                    preZoneCount += zoneCount;
                }//end if

                // The UL section is checked on its own, so a map can carry DL keys only, UL keys
                // only, both or neither for each frame.
                if (ulZoneCountList.Value != null && ulZoneCountList.Value.Length > 0)
                {
                    string prefixULZone = prefixFrame + "UL" + "_";

                    // As for DL, this list is indexed by frame and must hold at least as many
                    // entries as the map's frame count.
                    int ulZoneCount = Convert.ToInt32(ulZoneCountList.Value[frmIndex], System.Globalization.CultureInfo.InvariantCulture);  
                    paraName = prefixULZone + "Count";
                    UpdateMapParameter(omfMapParameterTable, paraName,ulZoneCount);

                    //UL zone parameter
                    for (int zoneNo = preULZoneCount; zoneNo < preULZoneCount + ulZoneCount; zoneNo++)
                    {
                        // As in the DL loop, the zone number in the key restarts at 1 for each
                        // frame.
                        string prefixZone = prefixULZone + "Z" + (zoneNo - preULZoneCount + 1) + "_";

                        bool zoneActive = Convert.ToBoolean(ulZonoActiveList.Value[zoneNo]);
                        paraName = prefixZone + "Active";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneActive.ToString().ToUpper());

                        VsaOFDMAZoneAMCType zoneAmcType = (VsaOFDMAZoneAMCType)Convert.ChangeType(ulZonoAmcTypeList.Value[zoneNo], typeof(VsaOFDMAZoneAMCType));
                        paraName = prefixZone + "AmcType";
                        UpdateMapParameter(omfMapParameterTable, paraName, (int)zoneAmcType);

                        // Gap is written only for UL zones; the DL zones have no matching key.
                        int zoneGap = Convert.ToInt32(ulZonoGapList.Value[zoneNo], System.Globalization.CultureInfo.InvariantCulture);
                        paraName = prefixZone + "Gap";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneGap);

                        int  zoneIdCell = Convert.ToInt32(ulZonoIDCellList.Value[zoneNo], System.Globalization.CultureInfo.InvariantCulture);
                        paraName = prefixZone + "IDCell";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneIdCell);

                        // Unlike the DL zone name, this conversion takes no culture; for a stored
                        // string the result is the same.
                        string zoneName = Convert.ToString(ulZonoNameList.Value[zoneNo]);
                        paraName = prefixZone + "Name";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneName);

                        int   zoneLen   = Convert.ToInt32(ulZonoLenList.Value[zoneNo], System.Globalization.CultureInfo.InvariantCulture);
                        paraName = prefixZone + "Len";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneLen);
                        
                        bool   zoneLock = Convert.ToBoolean(ulZonoLock.Value[zoneNo]);
                        paraName = prefixZone + "Locked";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneLock.ToString().ToUpper());

                        int  zoneSymOffset = Convert.ToInt32(ulZonoSymOffsetList.Value[zoneNo], System.Globalization.CultureInfo.InvariantCulture);
                        paraName = prefixZone + "SymOffset";
                        UpdateMapParameter(omfMapParameterTable, paraName, zoneSymOffset);

                        VsaOFDMAWrapType zoneWrapType = (VsaOFDMAWrapType)Convert.ChangeType(ulZonoWrapTypeList.Value[zoneNo], typeof(VsaOFDMAWrapType));
                        paraName = prefixZone + "WrapType";
                        // Here the enum is cast straight to int, giving the same code the DL path
                        // gets through Convert.ToInt32.
                        UpdateMapParameter(omfMapParameterTable, paraName, (int)zoneWrapType);

                        VsaOFDMAUplinkZoneType zoneType = (VsaOFDMAUplinkZoneType)Convert.ChangeType(ulZonoTypeList.Value[zoneNo], typeof(VsaOFDMAUplinkZoneType));
                        paraName = prefixZone + "ZoneType";
                        UpdateMapParameter(omfMapParameterTable, paraName, (int)zoneType);


                        // When the list is too short, no key is written for this zone. Without a
                        // refresh, a value left from an earlier call under the same key therefore
                        // stays in the table.
                        if ( zoneNo < ulZonoSubchRotateList.Value.Length)
                        {
                            bool useSubchRotate = Convert.ToBoolean(ulZonoSubchRotateList.Value[zoneNo]);
                            paraName = prefixZone + "UseSubchRotate";
                            UpdateMapParameter(omfMapParameterTable, paraName, useSubchRotate.ToString().ToUpper());
                        }

                        //burst in this zone
                        int burstCount = Convert.ToInt32(ulBurstCountList.Value[zoneNo], System.Globalization.CultureInfo.InvariantCulture);
                        // The UL burst count is indexed by the flat UL zone number and written
                        // beside the zone keys, as for DL.
                        paraName = prefixZone + "Count";
                        UpdateMapParameter(omfMapParameterTable, paraName, burstCount);
                        // This uses the separate UL burst offset, so DL burst counts never shift
                        // where UL burst data is read from.
                        for (int brstNo = preULBrstCount; brstNo < preULBrstCount + burstCount; brstNo++)
                        {
                            // The B number restarts at 1 in each UL zone.
                            string prefixBrst = prefixZone + "B" + (brstNo - preULBrstCount + 1) + "_";


			                // Reuses the zone's Active flag variable to hold the burst's Active
			                // value, as the DL burst loop does.
			                zoneActive = Convert.ToBoolean(ulBurstAct.Value[brstNo]);
			                paraName   = prefixBrst + "Active";
			                UpdateMapParameter(omfMapParameterTable, paraName, zoneActive.ToString().ToUpper());


			                VsaOFDMABurstAllocType allocType = (VsaOFDMABurstAllocType)Convert.ChangeType(ulBurstAllocType.Value[brstNo], typeof(VsaOFDMABurstAllocType));
			                paraName        = prefixBrst + "AllocType";
			                UpdateMapParameter(omfMapParameterTable, paraName, (int)allocType);
                                                					           		
			                // Formatted with "F0" like the DL boost, so it is stored as a rounded
			                // whole-number string.
			                double   boost = Convert.ToDouble(ulBurstBoost.Value[brstNo], CultureInfo.InvariantCulture);
			                paraName = prefixBrst + "Boost";
			                UpdateMapParameter(omfMapParameterTable, paraName, boost.ToString("F0",CultureInfo.InvariantCulture));
			
			                VsaOFDMAUplinkBurstType burstType = (VsaOFDMAUplinkBurstType)Convert.ChangeType(ulBurstBTyp.Value[brstNo], typeof(VsaOFDMAUplinkBurstType));
			                paraName         = prefixBrst + "BurstType";
			                UpdateMapParameter(omfMapParameterTable, paraName, (int)burstType);
			
			                int colorIndex = Convert.ToInt32(ulBurstColorIndex.Value[brstNo], System.Globalization.CultureInfo.InvariantCulture);
			                paraName         = prefixBrst + "ColorIndex";
			                UpdateMapParameter(omfMapParameterTable, paraName, colorIndex);
			                
			                VsaOFDMADataToneModFmt modType = (VsaOFDMADataToneModFmt)Convert.ChangeType(ulBurstModTyp.Value[brstNo], typeof(VsaOFDMADataToneModFmt));
			                paraName       = prefixBrst + "ModType";
			                UpdateMapParameter(omfMapParameterTable, paraName, (int)modType);
			                
			                string brstName = Convert.ToString(ulBurstNameList.Value[brstNo], System.Globalization.CultureInfo.InvariantCulture);
			                paraName         = prefixBrst + "Name";
			                UpdateMapParameter(omfMapParameterTable, paraName, brstName);
			                
			                int subChOffset = Convert.ToInt32(ulBurstSubchOffList.Value[brstNo], System.Globalization.CultureInfo.InvariantCulture);
			                paraName          = prefixBrst + "SubchannelOffset";
			                UpdateMapParameter(omfMapParameterTable, paraName, subChOffset);
			                
			                int subChInt = Convert.ToInt32(ulBurstSubchIntList.Value[brstNo], System.Globalization.CultureInfo.InvariantCulture);
			                paraName          = prefixBrst + "SubchannelInterval";
			                UpdateMapParameter(omfMapParameterTable, paraName, subChInt);
				       
			                int  symOffset = Convert.ToInt32(ulBurstSymOffList.Value[brstNo], System.Globalization.CultureInfo.InvariantCulture);
			                paraName            = prefixBrst + "SymbolOffset";
			                UpdateMapParameter(omfMapParameterTable, paraName, symOffset);

			                int symInterval = Convert.ToInt32(ulBurstSymIntList.Value[brstNo], System.Globalization.CultureInfo.InvariantCulture);
			                paraName            = prefixBrst + "SymbolInterval";
			                UpdateMapParameter(omfMapParameterTable, paraName, symInterval);

                            VsaOFDMAUplinkBurstStcMode stcMode;
                            // Only bursts past the end of the StcMode list fall back to None; the
                            // check uses the flat burst index.
                            if (brstNo < ulBurstStcModeList.Value.Length )
                            {
                                stcMode = (VsaOFDMAUplinkBurstStcMode)Convert.ChangeType(ulBurstStcModeList.Value[brstNo], typeof(VsaOFDMAUplinkBurstStcMode));
                            }
                            else
                            {
                                stcMode = VsaOFDMAUplinkBurstStcMode.None;
                            }
                            paraName = prefixBrst + "StcMode";
                            // Stored as the enum's underlying integer code.
                            UpdateMapParameter(omfMapParameterTable, paraName, Convert.ToInt32(stcMode));

                            VsaOFDMAUplinkBurstPilotPattern pilotPattern;
                            // Bursts past the end of the pilot-pattern list get PatternA.
                            if ( brstNo < ulBurstPPatList.Value.Length)
                            {
                                pilotPattern = (VsaOFDMAUplinkBurstPilotPattern)Convert.ChangeType(ulBurstPPatList.Value[brstNo], typeof(VsaOFDMAUplinkBurstPilotPattern));
                            }
                            else
                            {
                                pilotPattern = VsaOFDMAUplinkBurstPilotPattern.PatternA;
                            }   

                            paraName = prefixBrst + "PilotPattern";
                            UpdateMapParameter(omfMapParameterTable, paraName, Convert.ToInt32(pilotPattern,CultureInfo.InvariantCulture));
                        }//end ul burst

                        // Moves the UL burst offset past this zone's bursts so the next UL zone
                        // reads the following entries.
                        preULBrstCount += burstCount;
                    }//end zn zone

                    // Moves the UL zone offset past this frame's zones so the next frame reads its
                    // own zone entries.
                    preULZoneCount += ulZoneCount;
                }//end if
            }//end frame

        }
        
        /// <summary>
        /// Returns "Auto" only when the stored map-type parameter equals AutoMan.Auto; every other
        /// value gives "Manual". The parameter is read under a fixed key with no prefix of its own.
        /// </summary>
        public static string CreatePrefixOfKey(IDataDictionary data)
        {
            string keyPrefix;

            // Mode between manual and auto
            IAutoManParameter autoManMapType = data.SafeGet<IAutoManParameter>("WimaxOfdmaExportedMapType");            
            if (autoManMapType.Value.Equals(AutoMan.Auto))
            {
                keyPrefix = "Auto";                
            }
            else
            {
                keyPrefix = "Manual";
            }

            return keyPrefix;
        }

        
        /// <summary>
        /// Writes val under key whether or not the key already exists, so a later write for the
        /// same key replaces the earlier one. The Contains check splits insert from overwrite;
        /// Hashtable.Add alone would throw on a duplicate key.
        /// </summary>
        public static void UpdateMapParameter(Hashtable table, object key, object val)
        {
            if (table.Contains(key))
            {
                table[key] = val;
            }
            else
            {
                table.Add(key, val);
            }
        }
    }
}
