using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// Saves and recalls the LTE resource allocation tables. Each user's allocation (PDSCH) or
    /// slot (PUSCH, PUCCH) settings are list parameter arrays: a saved state holds, per key, one
    /// list per user, and the count arrays say how many entries of each user's list are in use.
    /// Saving keeps only the entries in use; recalling makes the counts and the lists agree again.
    /// </summary>
    public static class LteEvmRbStateRecall
    {
        public static List<string> GetPdschAllocKeyList(bool isTdd)
        {
            // TDD and FDD allocations are described by the same lists.
            return new List<string>
            {
                LteNames.DlAllocRbStart, LteNames.DlAllocRbEnd, LteNames.DlAllocSlotStart, LteNames.DlAllocSlotEnd,
                LteNames.DlAllocCW0ModType, LteNames.DlAllocCW1ModType, LteNames.DlAllocCW0PowerBoost,
                LteNames.DlAllocCW1PowerBoost, LteNames.DlAllocPerAntennaEpre,
            };
        }

        public static List<string> GetPuschSlotKeyList()
        {
            return new List<string>
            {
                LteNames.UlPuschSlotRbStart, LteNames.UlPuschSlotRbEnd, LteNames.UlPuschSlotSlotStart,
                LteNames.UlPuschSlotModType, LteNames.UlPuschSlotPowerBoost, LteNames.UlPuschSlotDmrsGroup,
                LteNames.UlPuschSlotDmrsSeq, LteNames.UlPuschSlotDmrsCyclicShift, LteNames.UlPuschSlotDmrsPowerBoost,
                LteNames.UlPuschSlotMirroring,
            };
        }

        public static List<string> GetPucchSlotKeyList()
        {
            return new List<string>
            {
                LteNames.UlPucchSlotFirstRb, LteNames.UlPucchSlotSlotStart, LteNames.UlPucchSlotFormat,
                LteNames.UlPucchSlotCyclicShift, LteNames.UlPucchSlotOS, LteNames.UlPucchSlotPowerBoost,
                LteNames.UlPucchSlotDmrsGroup, LteNames.UlPucchSlotDmrsPowerBoost, LteNames.UlPucchSlotN1,
                LteNames.UlPucchSlotN3,
            };
        }

        /// <summary>
        /// Cuts each user's list under the given keys down to the user's count.
        /// </summary>
        public static void ShrinkTable(Hashtable data, IDataDictionary dictionary, List<string> keys, IIntParameterArray countParameter)
        {
            if (data == null || countParameter == null)
            {
                return;
            }
            var counts = new int[countParameter.Size];
            for (int user = 0; user < counts.Length; user++)
            {
                counts[user] = countParameter[user].Value;
            }
            ShrinkLists(data, keys, counts);
        }

        public static void ShrinkTables(Hashtable data, IDataDictionary dictionary, bool isTdd)
        {
            ShrinkTable(data, dictionary, GetPdschAllocKeyList(isTdd), dictionary.SafeGet<IIntParameterArray>(LteNames.DlAllocCountArray));
            ShrinkTable(data, dictionary, GetPuschSlotKeyList(), dictionary.SafeGet<IIntParameterArray>(LteNames.UlPuschSlotCountArray));
            ShrinkTable(data, dictionary, GetPucchSlotKeyList(), dictionary.SafeGet<IIntParameterArray>(LteNames.UlPucchSlotCountArray));
        }

        /// <summary>
        /// Makes a recalled state's counts and lists agree: a state saved without counts takes
        /// each user's count from the length of the user's first list, and lists longer than
        /// the recalled count are cut to it.
        /// </summary>
        public static void RecallAllocations(Hashtable data, IDataDictionary dictionary, bool isTdd)
        {
            if (data == null)
            {
                return;
            }
            RecallTable(data, GetPdschAllocKeyList(isTdd), LteNames.DlAllocCountArray);
            RecallTable(data, GetPuschSlotKeyList(), LteNames.UlPuschSlotCountArray);
            RecallTable(data, GetPucchSlotKeyList(), LteNames.UlPucchSlotCountArray);
        }

        private static void RecallTable(Hashtable data, List<string> keys, string countKey)
        {
            if (!(data[countKey] is object[] savedCounts))
            {
                if (!(data[keys[0]] is object[] firstLists))
                {
                    return;
                }
                savedCounts = new object[firstLists.Length];
                for (int user = 0; user < firstLists.Length; user++)
                {
                    savedCounts[user] = firstLists[user] is Array list ? list.Length : 0;
                }
                data[countKey] = savedCounts;
            }
            var counts = new int[savedCounts.Length];
            for (int user = 0; user < counts.Length; user++)
            {
                counts[user] = Convert.ToInt32(savedCounts[user]);
            }
            ShrinkLists(data, keys, counts);
        }

        private static void ShrinkLists(Hashtable data, List<string> keys, int[] counts)
        {
            foreach (string key in keys)
            {
                if (!(data[key] is object[] userLists))
                {
                    continue;
                }
                for (int user = 0; user < userLists.Length && user < counts.Length; user++)
                {
                    if (userLists[user] is Array list && list.Length > counts[user])
                    {
                        int count = Math.Max(0, counts[user]);
                        Array shrunk = Array.CreateInstance(list.GetType().GetElementType(), count);
                        Array.Copy(list, shrunk, count);
                        userLists[user] = shrunk;
                    }
                }
            }
        }
    }
}
