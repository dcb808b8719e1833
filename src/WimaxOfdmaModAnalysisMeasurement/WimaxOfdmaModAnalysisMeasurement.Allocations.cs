/*
 * Builds a symbol-by-subchannel occupancy grid for one OFDMA zone. Each burst claims grid cells,
 * and every claimed cell is appended to three parallel lists (symbol, subchannel, burst index),
 * with a per-burst count of claimed pairs. A collision flag is raised when a cell is already
 * owned, falls outside the zone, or breaks slot alignment, and its coordinates are recorded in
 * m_CollisionArraySym/m_CollisionArraySubch. Control runs from CalcAllocations or
 * CalcAllocationsAMC into the downlink or uplink pass, then through ParseGeometry to the
 * rectangular, wrapped or slot-wrapped walkers, all of which share m_gridAllV. A separate helper
 * finds the worst spectral flatness margins against upper and lower masks.
 */
using System;
using System.Collections;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.Utils;
using Agilent.TMFrameworkInternal;
using Keysight.SA.Data;


namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
    {
        #region helper functions, only used in this subclass

        /// <summary>
        /// Picks the downlink pass for a base-side zone and the uplink pass otherwise; throws when
        /// the zone object is not of the matching downlink or uplink type.
        /// </summary>
        private void CalcAllocations(bool isBase, WiMaxOfdmaZone oZorg, ref int[] pairCountAllV,
            ArrayList symListAll, ArrayList subchListAll, ArrayList burstNumberAll, ref bool bCollision)
        {
            if (isBase)
            {
                WiMaxOfdmaDownlinkZone oZ = oZorg as WiMaxOfdmaDownlinkZone;
                if (oZ != null)
                    CalcAllocationsDL(oZ, ref pairCountAllV, symListAll, subchListAll, burstNumberAll, ref bCollision);
                else
                    throw new Exception("No Downlink Zone in parameters");
            }
            else
            {
                WiMaxOfdmaUplinkZone oZ = oZorg as WiMaxOfdmaUplinkZone;
                if (oZ != null)
                    CalcAllocationsUL(oZ, ref pairCountAllV, symListAll, subchListAll, burstNumberAll, ref bCollision);
                else
                    throw new Exception("No Uplink Zone in parameters");
            }
        }

        /// <summary>
        /// Grid fill for AMC zones, with no burst-type precedence: bursts claim cells in zone
        /// order, so the earlier of two overlapping bursts keeps the cell and the later one is
        /// flagged.
        /// </summary>
        private void CalcAllocationsAMC(bool isBase, WiMaxOfdmaZone oZ, ref int[] pairCountAllV,
            ArrayList symListAll, ArrayList subchListAll, ArrayList burstNumberAll, ref bool bCollision)
        {
            WiMaxVsaOFDMAWrapType wrap = oZ.WrapType;
            if (wrap == WiMaxVsaOFDMAWrapType.WrapUL)
            {
                // Zones wrapped in the uplink style skip the AMC band logic and use the ordinary
                // downlink/uplink passes.
                CalcAllocations(isBase, oZ, ref pairCountAllV, symListAll, subchListAll, burstNumberAll, ref bCollision);
                return;
            }
            WiMaxVsaOFDMAAmcType amc = oZ.AmcType;

            // pairsInSlot is later passed as subchPerBand, the number of adjacent subchannels that
            // slots walk across before moving to the next slot row: 4 for AmcType3, 1 for AmcType1
            // and AmcType2, 2 for any other type.
            int pairsInSlot = 1;
            switch (amc)
            {
                case WiMaxVsaOFDMAAmcType.AmcType3:
                    {
                        pairsInSlot = 4;
                    }
                    break;
                case WiMaxVsaOFDMAAmcType.AmcType2:
                    {
                        pairsInSlot = 1;
                    }
                    break;
                case WiMaxVsaOFDMAAmcType.AmcType1:
                    {
                        pairsInSlot = 1;
                    }
                    break;
                default:
                    {
                        pairsInSlot = 2;
                    }
                    break;
            }

            bCollision = false;
            int symsInSlot = oZ.SymbolLength;
            int symsInTslot = oZ.SymbolsPerSlot;
            // Unlike the downlink and uplink passes, symsInZone stays an absolute symbol position
            // here (last symbol + 1), not a count measured from SymbolOffset.
            int symsInZone = oZ.LastSymInFrame + 1;
            // Rounds the zone end down to a whole number of slots after the offset, e.g. last
            // symbol 28, offset 1, slot of 3: 29 - 1 = 28 gives 9 slots, so the end becomes 9 * 3
            // + 1 = 28.
            if ((symsInZone - oZ.SymbolOffset) % symsInTslot != 0)
            {
                symsInZone = ((symsInZone - oZ.SymbolOffset) / symsInTslot) * symsInTslot + oZ.SymbolOffset;
                // truncate numSyms if it doesn't fit in the zone
            }
            // The zone's symbol extent running past the truncated end is reported as a collision
            // before any burst is placed.
            if (symsInSlot + oZ.SymbolOffset > symsInZone)
            {
                bCollision = true;
            }
            
            int subchInZone = oZ.NumSubchannels;
            int subchInAlloc = oZ.NumSubchannels;

            // Widens the grid rows so that rectangular bursts reaching past NumSubchannels still
            // index inside the grid; their out-of-zone cells are then flagged by the subchannel
            // bound check instead of spilling into the next row.
            foreach (IWiMaxOfdmaBurst oB in oZ)
            {
                if (oB.AllocType == WiMaxVsaOFDMABurstAllocType.Rectangular && subchInAlloc < oB.SubchOffset + oB.SubchInterval)
                {
                    subchInAlloc = oB.SubchOffset + oB.SubchInterval;
                }
            }



            int symsInGap = 0;
            // Grid is row-major with one row per symbol: cell (sym, subch) lives at sym *
            // subchInAlloc + subch, so 32 columns put (2, 5) at index 69.
            int gridLengthAll = subchInAlloc * symsInSlot;
            int nBursts = oZ.NumBursts;
            // The caller's array is reused only when its length matches the burst count; otherwise
            // a new one reaches the caller through the ref parameter.
            if (pairCountAllV == null || pairCountAllV.Length != nBursts)
            {
                pairCountAllV = new int[nBursts];
            }
            for (int indB = 0; indB < nBursts; indB++)
            {
                pairCountAllV.SetValue(0, indB);
            }
            // Every parser appends to these lists and to the collision lists, so they must be
            // emptied before the first burst is parsed.
            symListAll.Clear();
            subchListAll.Clear();
            burstNumberAll.Clear();
            m_CollisionArraySym.Clear();
            m_CollisionArraySubch.Clear();
            // -1 marks a free cell; a claimed cell holds the owning burst's Index, which is how
            // later bursts detect overlap.
            if (m_gridAllV == null || m_gridAllV.Length != gridLengthAll)
            {
                m_gridAllV = new int[gridLengthAll];
            }
            for (int indG = 0; indG < gridLengthAll; indG++)
            {
                m_gridAllV.SetValue(-1, indG);
            }

            for (int indB = 0; indB < nBursts; indB++)
            {
                WiMaxOfdmaBurst oB = (WiMaxOfdmaBurst)oZ[indB];
                if (oB.AllocType == WiMaxVsaOFDMABurstAllocType.Rectangular)
                {
                    // Here symsInSlot sets the grid's symbol depth and symsInZone is passed as the
                    // symbol limit that cells are checked against.
                    bCollision |= ParseGeometry(oB.Active, false, oB, oZ, m_gridAllV, symListAll, subchListAll,
                        burstNumberAll, pairCountAllV, indB, null, subchInAlloc, subchInZone, symsInSlot, symsInGap, symsInZone);
                }
                else
                {
                    // Non-rectangular bursts fill whole slots, with the AMC band width as
                    // subchPerBand and the zone's symbols per slot as slot length.
                    bCollision |= ParseGeometryWrappedV(oB.Active, oB, m_gridAllV, symListAll, subchListAll,
                        burstNumberAll, pairCountAllV, indB, subchInAlloc, subchInZone, symsInSlot, symsInGap, pairsInSlot, symsInTslot, symsInZone);
                }
            }
        }

        /// <summary>
        /// Downlink grid fill in precedence order: the first FCH burst, then the first DLMAP burst,
        /// then every DataOrDl burst. Because a cell belongs to whoever claims it first, an overlap
        /// is charged to the lower-precedence burst.
        /// </summary>
        private void CalcAllocationsDL(WiMaxOfdmaDownlinkZone oZ, ref int[] pairCountAllV,
            ArrayList symListAll, ArrayList subchListAll, ArrayList burstNumberAll, ref bool bCollision)
        {
            bCollision = false;
            int symsInAlloc = oZ.SymbolLength;
            int symsInTslot = oZ.SymbolsPerSlot;

            int symsInZLast = oZ.LastSymInFrame + 1;
            if ((symsInZLast - oZ.SymbolOffset) % symsInTslot != 0)
            {
                symsInZLast = ((symsInZLast - oZ.SymbolOffset) / symsInTslot) * symsInTslot + oZ.SymbolOffset;
                // truncate numSyms if it doesn't fit in the zone
            }
             
            if (symsInAlloc + oZ.SymbolOffset > symsInZLast)
            {
                bCollision = true;
            }

            // From here symsInZone counts symbols from the zone's SymbolOffset and is the symbol
            // limit handed to the parsers.
            int symsInZone = symsInZLast - oZ.SymbolOffset;
            int subchInZone = oZ.NumSubchannels;
            int subchInAlloc = oZ.NumSubchannels;

            foreach (IWiMaxOfdmaBurst oB in oZ)
            {
                if (oB.AllocType == WiMaxVsaOFDMABurstAllocType.Rectangular && subchInAlloc < oB.SubchOffset + oB.SubchInterval)
                {
                    subchInAlloc = oB.SubchOffset + oB.SubchInterval;
                }
            }

            int symsInGap = 0;
            int gridLengthAll = subchInAlloc * symsInAlloc;
            int nBursts = oZ.NumBursts;
            // A zone reporting no bursts still gets one entry, so pairCountAllV always has at
            // least one element.
            if (nBursts <= 0)
            {
                nBursts = 1;
            }
            int numActiveBursts = 0;
            if (oZ.Count >= nBursts)
            {
                for (int indEx = 0; indEx < nBursts; indEx++)
                {
                    WiMaxOfdmaDownlinkBurst oB = (WiMaxOfdmaDownlinkBurst)oZ[indEx];

                    if (oB.Active == true)
                    {
                        numActiveBursts++;
                    }
                }
            }
            else
            {
                numActiveBursts = nBursts;
            }

            if (pairCountAllV == null || pairCountAllV.Length != nBursts)
            {
                pairCountAllV = new int[nBursts];
            }
            for (int indB = 0; indB < nBursts; indB++)
            {
                pairCountAllV.SetValue(0, indB);
            }
            symListAll.Clear();
            subchListAll.Clear();
            burstNumberAll.Clear();
            m_CollisionArraySym.Clear();
            m_CollisionArraySubch.Clear();
            if (m_gridAllV == null || m_gridAllV.Length != gridLengthAll)
            {
                m_gridAllV = new int[gridLengthAll];
            }
            for (int indG = 0; indG < gridLengthAll; indG++)
            {
                m_gridAllV.SetValue(-1, indG);
            }
            // first pass looking for FCH, this is the simplest, most restricted, most likely to survive a collision
            if (oZ.Count >= nBursts)
            {
                // These passes run only when the zone holds at least nBursts bursts; otherwise the
                // grid stays all -1 and the lists stay empty.
                m_FchSymAllV.Clear();
                m_FchSubchAllV.Clear();
                m_FchBurstNumberAll.Clear();
                for (int indB = 0; indB < nBursts; indB++)
                {
                    WiMaxOfdmaDownlinkBurst oB = (WiMaxOfdmaDownlinkBurst)oZ[indB];
                    // Index must be set before parsing because it is the value written into the
                    // grid and into burstNumberAll.
                    oB.Index = indB;
                    if (oB.DownlinkBurstType == WiMaxVsaOFDMADownlinkBurstType.Fch)
                    {
                        if (pairCountAllV.Length > indB)
                        {
                            // The FCH is parsed into its own staging lists so it can be checked
                            // and then appended to the combined lists.
                            bCollision |= ParseGeometry(oB.Active, false, oB, oZ, m_gridAllV, m_FchSymAllV, m_FchSubchAllV,
                                m_FchBurstNumberAll, pairCountAllV, indB, null, subchInAlloc, subchInZone, symsInAlloc, symsInGap, symsInZone);
                            symListAll.AddRange(m_FchSymAllV); // direct middle scope, since m_FchSymAllV and is a sparse superset of symbols parsed
                            subchListAll.AddRange(m_FchSubchAllV);    // already decorated zone geometry to make this array
                            burstNumberAll.AddRange(m_FchBurstNumberAll);   // direct middle scope, since m_FchSymAllV and is a sparse superset of symbols parsed
                        }
                        // Flags any FCH whose claimed cell count is neither 8 nor 2, e.g. 4
                        // subchannels by 2 symbols gives 8 and passes, 3 by 2 gives 6 and is
                        // flagged; only the first FCH is considered.
                        bCollision |= (pairCountAllV[indB] != 8) && (pairCountAllV[indB] != 2);// check against FCH size (8 or 2 pairs)
                        // to ensure entire FCH fits in one subframe
                        break;
                    }
                }
                // second pass looking for DLMAP, this is higher precedence than the other bursts, but not as high as the FCH
                m_DlmapSymAllV.Clear();
                // DLMAP cells are staged the same way as the FCH and appended after it.
                m_DlmapSubchAllV.Clear();
                m_DlmapBurstNumberAll.Clear();
                for (int indB = 0; indB < nBursts; indB++)
                {
                    WiMaxOfdmaDownlinkBurst oB = (WiMaxOfdmaDownlinkBurst)oZ[indB];
                    oB.Index = indB;
                    if (oB.DownlinkBurstType == WiMaxVsaOFDMADownlinkBurstType.Dlmap)
                    {
                        // Debug-only check; a non-vertical DLMAP is still parsed by the slot
                        // walker below.
                        AssertUtil.DebugAssert(Name, oB.AllocType == WiMaxVsaOFDMABurstAllocType.Vertical, "An FDD burst is always wrapped vertically", "", null);
                        if (pairCountAllV.Length <= indB)
                        {
                            break;
                        }

                            
                        // Using NumSubchannels as the band width makes the whole zone one band:
                        // slots run across every subchannel of a slot row before moving down, e.g.
                        // 30 subchannels and 2-symbol slots put slot 31 at subchannel 1, symbols 2
                        // and 3.
                        bCollision |= ParseGeometryWrappedV(oB.Active, oB, m_gridAllV, m_DlmapSymAllV, m_DlmapSubchAllV,
                            m_DlmapBurstNumberAll, pairCountAllV, indB, subchInAlloc, subchInZone, symsInAlloc, symsInGap,
                            oZ.NumSubchannels, oZ.SymbolsPerSlot, symsInZone);
                            
                        symListAll.AddRange(m_DlmapSymAllV); // direct middle scope, since m_DlmapSymAllV and is a sparse superset of symbols parsed
                        subchListAll.AddRange(m_DlmapSubchAllV);    // already decorated zone geometry to make this array
                        burstNumberAll.AddRange(m_DlmapBurstNumberAll);
                        break;
                    }
                }
                // last passes looking for the other (non-FCH, non-DLMAP) bursts
                for (int indB = 0; indB < nBursts; indB++)
                {
                    WiMaxOfdmaDownlinkBurst oB = (WiMaxOfdmaDownlinkBurst)oZ[indB];
                    oB.Index = indB;
                    // Data bursts go straight into the combined lists after FCH and DLMAP have
                    // claimed their cells, so any overlap with those is charged to the data burst.
                    if (oB.DownlinkBurstType == WiMaxVsaOFDMADownlinkBurstType.DataOrDl)
                    {
                        bCollision |= ParseGeometry(oB.Active, false, oB, oZ, m_gridAllV, symListAll, subchListAll,
                        burstNumberAll, pairCountAllV, indB, null, subchInAlloc, subchInZone, symsInAlloc, symsInGap, symsInZone);
                    }
                }
            }
        }

        /// <summary>
        /// Uplink grid fill in two passes: ranging, bandwidth and ACK bursts claim cells first and
        /// join an exclusion list, then network-search bursts are placed around them.
        /// </summary>
        private void CalcAllocationsUL(WiMaxOfdmaUplinkZone oZ, ref int[] pairCountAllV,
            ArrayList symListAll, ArrayList subchListAll, ArrayList burstNumberAll, ref bool bCollision)
        {
            bCollision = false;
            int symsInAlloc = oZ.SymbolLength;
            int symsInTslot = oZ.SymbolsPerSlot;

            int symsInZLast = oZ.LastSymInFrame + 1;
            if ((symsInZLast - oZ.SymbolOffset) % symsInTslot != 0)
            {
                symsInZLast = ((symsInZLast - oZ.SymbolOffset) / symsInTslot) * symsInTslot + oZ.SymbolOffset;
                // truncate numSyms if it doesn't fit in the zone
            }
             
            if (symsInAlloc + oZ.SymbolOffset > symsInZLast)
            {
                bCollision = true;
            }

            int symsInZone = symsInZLast - oZ.SymbolOffset;
            int subchInZone = oZ.NumSubchannels;
            int subchInAlloc = oZ.NumSubchannels;


            foreach (IWiMaxOfdmaBurst oB in oZ)
            {
                if (oB.AllocType == WiMaxVsaOFDMABurstAllocType.Rectangular && subchInAlloc < oB.SubchOffset + oB.SubchInterval)
                {
                    subchInAlloc = oB.SubchOffset + oB.SubchInterval;
                }
            }

            int symsInGap = 0;
            int gridLengthAll = subchInAlloc * symsInAlloc;
            int nBursts = oZ.NumBursts;
            if (nBursts <= 0)
            {
                nBursts = 1;
            }
            // Holds burst indices whose cells a network-search burst may step over instead of
            // colliding with.
            ArrayList exclusionSubchList = new ArrayList();
            if (pairCountAllV == null || pairCountAllV.Length != nBursts)
            {
                pairCountAllV = new int[nBursts];
            }
            for (int indB = 0; indB < nBursts; indB++)
            {
                pairCountAllV.SetValue(0, indB);
            }
            symListAll.Clear();
            subchListAll.Clear();
            burstNumberAll.Clear();
            m_CollisionArraySubch.Clear();
            m_CollisionArraySym.Clear();
            if (m_gridAllV == null || m_gridAllV.Length != gridLengthAll)
            {
                m_gridAllV = new int[gridLengthAll];
            }
            for (int indG = 0; indG < gridLengthAll; indG++)
            {
                m_gridAllV.SetValue(-1, indG);
            }

            // form exclusion burst list
            if (oZ.Count >= nBursts)
            {
                for (int indB = 0; indB < nBursts; indB++)
                {

                    WiMaxOfdmaUplinkBurst oB = (WiMaxOfdmaUplinkBurst)oZ[indB];
                    oB.Index = indB;

                    // Ranging, bandwidth-request and ACK bursts are parsed first so that they own
                    // any cells they share with network-search bursts.
                    if (oB.UplinkBurstType == WiMaxVsaOFDMAUplinkBurstType.Rangingordata ||
                        oB.UplinkBurstType == WiMaxVsaOFDMAUplinkBurstType.Bw ||
                        oB.UplinkBurstType == WiMaxVsaOFDMAUplinkBurstType.Ack)
                    {

                        bCollision |= ParseGeometry(oB.Active, false, oB, oZ, m_gridAllV, symListAll, subchListAll,
                            burstNumberAll, pairCountAllV, indB, null, subchInAlloc, subchInZone, symsInAlloc, symsInGap, symsInZone);

                        // Only membership is tested later (IndexOf), so inserting at the front has
                        // no effect on the result.
                        exclusionSubchList.Insert(0, oB.Index);
                    }
                }

                for (int indB = 0; indB < nBursts; indB++)
                {
                    WiMaxOfdmaUplinkBurst oB = (WiMaxOfdmaUplinkBurst)oZ[indB];
                    oB.Index = indB;

                    if (oB.UplinkBurstType == WiMaxVsaOFDMAUplinkBurstType.NetworkSearch)
                    {
                        switch (GetVsaOfdmaDefinition())
                        {
                            case WiMaxVsaOFDMADefinition.ActiveBurstsAllMaps:
                            case WiMaxVsaOFDMADefinition.ActiveBurstsMapOverride:
                                // Passing the exclusion list matters only when ParseGeometry
                                // routes to ParseGeometryWrapped; the rectangular and slot walkers
                                // do not take it.
                                bCollision |= ParseGeometry(oB.Active, false, oB, oZ, m_gridAllV, symListAll,
                                                            subchListAll,
                                                            burstNumberAll, pairCountAllV, indB, exclusionSubchList,
                                                            subchInAlloc, subchInZone, symsInAlloc, symsInGap,
                                                            symsInZone);
                                break;
                            case WiMaxVsaOFDMADefinition.AllSeparationBursts:
                                {
                                    // ignore any exclusion list for uniform definitions
                                    bCollision |= ParseGeometry(oB.Active, false, oB, oZ, m_gridAllV, symListAll,
                                                                subchListAll,
                                                                burstNumberAll, pairCountAllV, indB, null,
                                                                subchInAlloc, subchInZone, symsInAlloc, symsInGap,
                                                                symsInZone);
                                }
                                break;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Routes a burst to a walker by allocation type: vertical bursts in an uplink-wrapped
        /// zone, other than DLMAP, use the symbol-first walk with exclusions; other vertical bursts
        /// use the slot walk; everything else is treated as rectangular.
        /// </summary>
        private bool ParseGeometry(bool isActive, bool isException, WiMaxOfdmaBurst oB, WiMaxOfdmaZone oZ,
            int[] gridAllV, ArrayList symAllV, ArrayList subchAllV, ArrayList burstNumberAll, int[] totalPairsAll, int totalPairsAllIndex,
            ArrayList exclusionBurstSet, int allocatedSubchInZone, int subchInZone, int symsInZone, int symsInGap, int maxNumSyms)
        {
            if (oB.AllocType == WiMaxVsaOFDMABurstAllocType.Vertical)
            {
                if (oZ.WrapType == WiMaxVsaOFDMAWrapType.WrapUL && oB.DownlinkBurstType != WiMaxVsaOFDMADownlinkBurstType.Dlmap)
                {
                    return ParseGeometryWrapped(isActive, oB, gridAllV, symAllV, subchAllV, burstNumberAll, totalPairsAll, totalPairsAllIndex,
            exclusionBurstSet, allocatedSubchInZone, subchInZone, symsInZone, symsInGap, maxNumSyms);
                }
                else
                {
                    return ParseGeometryWrappedV(isActive, oB, gridAllV, symAllV, subchAllV, burstNumberAll, totalPairsAll, totalPairsAllIndex,
            allocatedSubchInZone, subchInZone, symsInZone, symsInGap, oZ.NumSubchannels, oZ.SymbolsPerSlot, maxNumSyms);
                }
            }
            else
            {
                AssertUtil.DebugAssert(Name, oB.AllocType == WiMaxVsaOFDMABurstAllocType.Rectangular, "", "", null);
                return ParseGeometryRect(isActive, isException, oB, gridAllV, symAllV, subchAllV, burstNumberAll,
                    totalPairsAll, totalPairsAllIndex, allocatedSubchInZone, subchInZone, symsInZone, maxNumSyms);
            }
        }

        /// <summary>
        /// Claims every cell of the burst's symbol-by-subchannel rectangle and returns true if any
        /// cell collides, lies outside the zone, or the rectangle is not aligned to slot
        /// boundaries.
        /// </summary>
        private bool ParseGeometryRect(bool isActive, bool isException, WiMaxOfdmaBurst oB, int[] gridAllV, ArrayList symAllV, ArrayList subchAllV, ArrayList burstNumberAll,
            int[] totalPairsAll, int totalPairsAllIndex, int allocatedSubchInZone, int subchInZone, int symsInZone, int maxNumSyms)
        {
            bool bCollision = false;
            AssertUtil.DebugAssert(Name, gridAllV.Length >= (symsInZone * subchInZone), "", "", null);    // this should be a direct middle scope array
            if (maxNumSyms > symsInZone)
            {
                symsInZone = maxNumSyms;
            }
            int pairCount = 0;// start at 0, effectively 0 + add a slot

            // Without a parent zone the slot length is 1, so every offset counts as aligned.
            int symsInTslot = 1;
            if (oB.Parent != null)
            {
                symsInTslot = oB.Parent.SymbolsPerSlot;
            }
            // Unaligned start is rounded up to the next slot, e.g. offset 4 with 3-symbol slots
            // becomes 6, so symbols 4 and 5 get flagged below.
            int firstSymNum = oB.SymOffset;
            if (firstSymNum % symsInTslot != 0)
            {
                bCollision = true;
                firstSymNum = ((oB.SymOffset / symsInTslot) + 1) * symsInTslot;// correct it for collision detection purposes and dont add it since its a collision anyway
            }
            // Unaligned end is rounded down, e.g. offset 3 plus interval 4 gives 7, which becomes
            // 6, so symbol 6 gets flagged below.
            int lastSymNum = oB.SymOffset + oB.SymInterval;
            if (lastSymNum % symsInTslot != 0)
            {
                bCollision = true;
                lastSymNum = (lastSymNum / symsInTslot) * symsInTslot;// correct it for collision detection purposes and dont add it since its a collision anyway
            }
            // The loop walks the raw rectangle; the rounded bounds only decide which of its cells
            // are flagged.
            for (int si = oB.SymOffset; si < (oB.SymOffset + oB.SymInterval); si++)
            {
                int indA = (si * allocatedSubchInZone) + oB.SubchOffset;
                for (int ss = oB.SubchOffset; ss < (oB.SubchOffset + oB.SubchInterval); ss++)
                {
                    // A negative grid index is treated as a collision and the cell is skipped.
                    if (indA < 0)
                    {
                        bCollision = true;
                        continue;
                    }
                    if (gridAllV.Length > indA)
                    {

                        // A free cell is claimed even when isException is true; in that case it is
                        // not listed, flagged or counted.
                        if (gridAllV[indA] < 0)
                        {
                            gridAllV[indA] = oB.Index;
                            if (isException == false)
                            {

                                // Cells beyond the symbol limit, outside the aligned range or past
                                // the zone's subchannels are flagged, yet still listed and counted
                                // below.
                                if ((si >= maxNumSyms) || (si < firstSymNum) || (si >= lastSymNum) || (ss >= subchInZone))
                                {
                                    m_CollisionArraySym.Add(si);     // record collision coordinates
                                    m_CollisionArraySubch.Add(ss);   // record collision coordinates
                                    bCollision = true;      // record collision event
                                }
                                symAllV.Add(si);
                                subchAllV.Add(ss);
                                burstNumberAll.Add(oB.Index);
                                pairCount++;
                            }
                        }
                        else
                        {
                            // found a collision
                            m_CollisionArraySym.Add(si);     // record collision coordinates
                            m_CollisionArraySubch.Add(ss);   // record collision coordinates
                            bCollision = true;      // record collision event
                        }
                    }
                    else
                    {
                        bCollision = true;
                    }
                    // The next subchannel in the same symbol row is the adjacent grid cell.
                    indA++;
                }
            }
            // The claimed count is stored only when the index fits the array; cells already owned
            // by another burst are not included.
            if (totalPairsAll.Length > totalPairsAllIndex)
            {
                totalPairsAll.SetValue(pairCount, totalPairsAllIndex);
            }
            return bCollision;
        }

        /// <summary>
        /// Walks SymInterval cells symbol-first from (SymOffset, SubchOffset). When a column's
        /// symbols run out, the walk moves to the next subchannel, e.g. 6 symbols per zone, start
        /// (4, 2), interval 4 visits (4,2), (5,2), (0,3), (1,3).
        /// </summary>
        private bool ParseGeometryWrapped(bool isActive, WiMaxOfdmaBurst oB, int[] gridAllV, ArrayList symAllV, ArrayList subchAllV, ArrayList burstNumberAll,
            int[] totalPairsAll, int totalPairsAllIndex, ArrayList exclusionBurstSet, int allocatedSubchInZone, int subchInZone, int symsInZone, int symsInGap, int maxNumSyms)
        {
            bool bCollision = false;

            AssertUtil.DebugAssert(Name, gridAllV.Length >= (symsInZone * subchInZone), "", "", null);    // this should be a direct middle scope array
            int subchOffset = oB.SubchOffset;
            AssertUtil.DebugAssert(Name, subchOffset >= 0, "", "", null);
            int symOffset = oB.SymOffset;
            AssertUtil.DebugAssert(Name, symOffset >= 0, "", "", null);
            int pairCount = 0;
            for (int intSym = 0; intSym < oB.SymInterval; intSym++)
            {
                int indA = (symOffset * allocatedSubchInZone) + subchOffset;
                // The position is flagged when outside the zone, but a free in-grid cell is still
                // claimed afterwards.
                if (subchOffset >= subchInZone || symOffset >= symsInZone)
                {
                    m_CollisionArraySym.Add(symOffset);     // record collision coordinates
                    m_CollisionArraySubch.Add(subchOffset);   // record collision coordinates
                    bCollision = true;      // record collision event
                }
                if (gridAllV.Length <= indA || indA < 0)
                {
                    // index is out of range, set collision
                    bCollision = true;
                }
                else
                {
                    // A free cell is claimed and counted; being past maxNumSyms only adds a
                    // collision record.
                    if (gridAllV[indA] < 0)
                    {
                        if (symOffset >= maxNumSyms)
                        {
                            m_CollisionArraySym.Add(symOffset);     // record collision coordinates
                            m_CollisionArraySubch.Add(subchOffset);   // record collision coordinates
                            bCollision = true;      // record collision event
                        }
                        gridAllV[indA] = oB.Index;
                        pairCount++;
                        symAllV.Add(symOffset);
                        subchAllV.Add(subchOffset);
                        burstNumberAll.Add(oB.Index);
                    }
                    else
                    {
                        // With no exclusion list, any owned cell is a collision.
                        if (exclusionBurstSet == null)
                        {
                            m_CollisionArraySym.Add(symOffset);     // record collision coordinates
                            m_CollisionArraySubch.Add(subchOffset);   // record collision coordinates
                            bCollision = true;      // record collision event
                        }
                        // for network search bursts, allow exclusion burst bursts to prevail and be recorded as collisions only
                        else if (exclusionBurstSet.IndexOf(gridAllV[indA]) < 0)
                        {
                            m_CollisionArraySym.Add(symOffset);     // record collision coordinates
                            m_CollisionArraySubch.Add(subchOffset);   // record collision coordinates
                            bCollision = true;      // record collision event
                        }
                        else
                        {
                            // A cell owned by an excluded burst is stepped over without counting
                            // toward SymInterval, so the walk goes one cell further, e.g. interval
                            // 4 with one such cell visits 5 cells and claims 4.
                            intSym--;
                        }
                    }
                }

                // Advances down the symbols; at the zone end it moves to the next subchannel and
                // restarts at symsInGap, which every caller here passes as 0.
                symOffset++;
                if (symOffset >= symsInZone)
                {
                    subchOffset++;
                    symOffset = symsInGap;
                }
            }
            if (totalPairsAll.Length > totalPairsAllIndex)
            {
                totalPairsAll.SetValue(pairCount, totalPairsAllIndex);
            }
            return bCollision;
        }
        
        /// <summary>
        /// Fills whole slots of slotLen symbols, one subchannel wide. Slots run across the
        /// subchannels of a band of subchPerBand, then down to the next slot row, then on to the
        /// next band once the zone's rows are used up.
        /// </summary>
        private bool ParseGeometryWrappedV(bool isActive, WiMaxOfdmaBurst oB, int[] gridAllV, ArrayList symAllV, ArrayList subchAllV, ArrayList burstNumberAll,
            int[] totalPairsAll, int totalPairsAllIndex,
            int allocatedSubchInZone, int subchInZone, int symsInZone, int symsInGap, int subchPerBand, int slotLen, int maxNumSyms)
        {
            bool bCollision = false;

            // Integer division drops a partial slot, e.g. 7 symbols with 3-symbol slots places 2
            // slots.
            int slotsInSym = oB.SymInterval / slotLen;
            int firstScbO = oB.SubchOffset / subchPerBand;
            int firstScbRO = oB.SubchOffset % subchPerBand;
            int firstSymO = oB.SymOffset / slotLen;
    

            // Number of slot rows and of bands in the zone; the counter below wraps on these.
            int numSymsPerSection = symsInZone/slotLen;
            int numScbPerSection = subchInZone /subchPerBand;
   
            // Set once the walk passes the last band; every later slot is flagged at its position
            // but still written into the grid.
            bool bSkipping = false;
            int indScb = oB.SubchOffset;
            int indSym = oB.SymOffset;
            int pairCount = 0;
            for (int indSlot = 0; indSlot < slotsInSym; indSlot++)
            {
                // The band index is scaled by subchPerBand, so indScb is the grid column of the
                // slot.
                indScb = firstScbO*subchPerBand + firstScbRO;
                // sym is firstSymO + the sym offset in the slot
                indSym = firstSymO*slotLen;
                


                if (bSkipping)
                {
                    // there's an error, but we need to report which symbol and subchannel that it actually happened
                    m_CollisionArraySym.Add(indSym);     // record collision coordinates
                    m_CollisionArraySubch.Add(indScb);   // record collision coordinates
                    bCollision = true;      // record collision event
                }


                // fill the two dimensional for and the one dimentional arrays

                for (int indSymSlot = 0; indSymSlot < slotLen; indSymSlot++)
                {
                    int indA = ((indSym + indSymSlot) * allocatedSubchInZone) + indScb;
                    if (gridAllV.Length <= indA || indA < 0)
                    {
                        // index is out of range, set collision
                        bCollision = true;
                    }
                    else if (gridAllV[indA] < 0)
                    {
                        // The symbol limit is checked against the slot's first symbol, so a slot
                        // is flagged or not as a whole.
                        if (indSym >= maxNumSyms ||
                            indScb >= allocatedSubchInZone)
                        {
                            m_CollisionArraySym.Add(indSym);     // record collision coordinates
                            m_CollisionArraySubch.Add(indScb);   // record collision coordinates
                            bCollision = true;      // record collision event
                        }

                        gridAllV[indA] = oB.Index;
                        pairCount++;
                        symAllV.Add(indSym + indSymSlot);
                        subchAllV.Add(indScb);
                        burstNumberAll.Add(oB.Index);
                    }
                    else
                    {
                        m_CollisionArraySym.Add(indSym);     // record collision coordinates
                        m_CollisionArraySubch.Add(indScb);   // record collision coordinates
                        bCollision = true;      // record collision event
                    }
                } // end symInSlot

                // handle nested counting
                // this is like a counter of variable bases with the rightmost digit's base being specified by RC.numSubchans
                // and the leftmost digit's base being specified by RC.numSyms
                firstScbRO++;
                // Example with 2-subchannel bands and 3-symbol slots, starting at subchannel 2,
                // symbol 0: slots go to (sub 2, syms 0-2), (3, 0-2), (2, 3-5), (3, 3-5).
                if (firstScbRO >= subchPerBand)
                {
                    firstScbRO = 0;
                    firstSymO++;
                    if (firstSymO >= numSymsPerSection)
                    {
                        // Once the rows run out, the row counter restarts at the gap row (0 with
                        // every caller here) and the walk moves on to the next band.
                        firstSymO = symsInGap / slotLen;
                        firstScbO++;
                        if (firstScbO >= numScbPerSection)
                        {
                            bSkipping = true;
                        }
                    }
                }
            }

            if (totalPairsAll.Length > totalPairsAllIndex)
            {
                totalPairsAll.SetValue(pairCount, totalPairsAllIndex);
            }
            return bCollision;
        }


        /// <summary>
        /// SingleBurst or UniformZone analysis selects AllSeparationBursts; otherwise an
        /// auto-detected map selects ActiveBurstsMapOverride; any other case selects
        /// ActiveBurstsAllMaps.
        /// </summary>
        private WiMaxVsaOFDMADefinition GetVsaOfdmaDefinition()
        {
            IEnumParameter mapSelect = DataDictionary.SafeGet<IEnumParameter>("SetupBurstMapSelect");
            IEnumParameter analysisMethod = DataDictionary.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
            WiMaxVsaOFDMADefinition definition = WiMaxVsaOFDMADefinition.ActiveBurstsAllMaps;
            if (analysisMethod.Value.Equals(BurstAnalysisMethod.SingleBurst) || 
                analysisMethod.Value.Equals(BurstAnalysisMethod.UniformZone))
            {
                definition = WiMaxVsaOFDMADefinition.AllSeparationBursts;
            }
            else if (mapSelect.Value.Equals(BurstMapSelection.AutoDetectedMap))
            {
                definition = WiMaxVsaOFDMADefinition.ActiveBurstsMapOverride;
            }
            else
            {
                definition = WiMaxVsaOFDMADefinition.ActiveBurstsAllMaps;
            }
            return definition;
        }

        /// <summary>
        /// exp(j*pi/4) has magnitude 1, so multiplying by it rotates a point by 45 degrees without
        /// scaling it.
        /// </summary>
        private static readonly Agilent.TMFrameworkInternal.Complex Rot45Deg = EngMath.Exp(new Complex(0, Math.PI / 4)); // a rotor to revert SQUARE64/256 to nominal (non optimized) form

        private delegate void ImmediateActionCallBack();



        #region updates for spectral flatness info
        /// <summary>
        /// Over subcarriers startIndex to stopIndex inclusive, returns the largest value of
        /// flatness minus upper mask and the smallest value of flatness minus lower mask, with the
        /// subcarrier index where each occurs.
        /// </summary>
        void CalcSpectralFlatnessInfo(int startIndex, int stopIndex, int numSubCarr, ArraySegmentEx <float>specFlatnessDoubleArray, ArraySegmentEx<float>specUpperMaskDoubleArray, ArraySegmentEx<float>specLowerMaskDoubleArray, out float maxSpec, out float minSpec, out int maxSpecIndex, out int minSpecIndex)
        {
            float tempSpec1 = 0.0f;
            float tempSpec2 = 0.0f;
            // Sentinels that the first in-range comparison replaces; if startIndex > stopIndex,
            // they and the -999 indices are returned as they are.
            maxSpec = (float)-999;
            minSpec = (float)999;
            maxSpecIndex = -999;
            minSpecIndex = -999;
            // Masks longer than the subcarrier count are centred on it, e.g. a 104-point mask over
            // 100 subcarriers gives offset 2, so subcarrier 0 reads mask point 2.
            int offsetForUpperMask = (specUpperMaskDoubleArray.Length - numSubCarr) / 2;
            int offsetForLowerMask = (specLowerMaskDoubleArray.Length - numSubCarr) / 2;
            int index1 = 0;
            int index2 = 0;
            for (int i = startIndex; i <= stopIndex; i++)
            {
                index1 = i + offsetForUpperMask;
                index2 = i + offsetForLowerMask;

                if (index1 >= 0 && index1 < specUpperMaskDoubleArray.Length)
                {
                    tempSpec1 = specFlatnessDoubleArray[i] - specUpperMaskDoubleArray[index1];
                }
                else
                {
                    // An out-of-range mask point yields -999, which never beats the starting
                    // maximum, so that subcarrier cannot become the upper worst case; the lower
                    // side uses 999 the same way.
                    tempSpec1 = (float)-999;
                }
                if (index2 >= 0 && index2 < specLowerMaskDoubleArray.Length)
                {
                    tempSpec2 = specFlatnessDoubleArray[i] - specLowerMaskDoubleArray[index2];
                }
                else
                {
                    tempSpec2 = (float)999;
                }
                // The strict comparisons keep the first index on ties.
                if (tempSpec1 > maxSpec)
                {
                    maxSpec = tempSpec1;
                    maxSpecIndex = i;
                }
                if (tempSpec2 < minSpec)
                {
                    minSpec = tempSpec2;
                    minSpecIndex = i;
                }
            }
        } 
        #endregion

        #endregion

    }
}
