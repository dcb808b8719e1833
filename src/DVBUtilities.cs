/*
 * Keeps channel plans in one process-wide table guarded by a lock, and fills per-caller copies of
 * the plan that the data dictionary's channel-table parameters select. Import parses a text file
 * into fresh tables and merges them in only after every line has parsed; Export writes the stored
 * plans back in the same comma form. The key from SelectedPlanKey prefixes every entry, so
 * GetPlanTable, Export and Import must build keys the same way. AddDependencyInfo is separate and
 * only registers the DVB dependency objects with a resolver.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Digital video helpers: registers the channel plan dependencies that the DVB common state
    /// factory's parameters need, and keeps the channel plans. A plan is stored under a key made of
    /// the selected channel table and its sub-table ("NTSC_M_STD"); its entries are keyed
    /// "plan.StartChan", "plan.ChanNum", "plan.ChromaOffset", "plan.Audio1Offset", and one table
    /// per channel "plan.22" holding "plan.22.CF" and "plan.22.Luminance". Plans are shared by
    /// every instance and come from the channel plan files that Import reads.
    /// </summary>
    public class DVBUtilities
    {
        /// <summary>
        /// Entry-name suffixes: a plan entry is key + "." + suffix, and a channel entry is key +
        /// "." + number + "." + suffix.
        /// </summary>
        public const string Name_StartChan = "StartChan";
        public const string Name_ChanNum = "ChanNum";
        public const string Name_ChanCF = "CF";
        public const string Name_Luminance = "Luminance";
        public const string Name_ChromaOffset = "ChromaOffset";
        public const string Name_Audio1Offset = "Audio1Offset";

        private const string PlanLine = "Plan";
        private const string ChannelLine = "Chan";
        private const char Comma = ',';

        /// <summary>
        /// Maps plan key to plan Hashtable; it is read and written only inside s_lock, since
        /// enumerating a Hashtable fails if another thread adds to it meanwhile.
        /// </summary>
        private static readonly Hashtable s_plans = new Hashtable();
        private static readonly object s_lock = new object();

        /// <summary>
        /// Every dependency object gets the same data dictionary; the channel-number one also gets
        /// the measurement, and the restart one gets only the measurement.
        /// </summary>
        public static void AddDependencyInfo(MeasurementBase meas, DependencyResolver resolver, IDataDictionary data)
        {
            resolver.Add(new DVBChanTableDepInfo(data));
            resolver.Add(new DVBNTSCMTableDepInfo(data));
            resolver.Add(new DVBNTSCJTableDepInfo(data));
            resolver.Add(new DVBNTSCBTableDepInfo(data));
            resolver.Add(new DVBPALMTableDepInfo(data));
            resolver.Add(new DVBPALITableDepInfo(data));
            resolver.Add(new DVBPALBGTableDepInfo(data));
            resolver.Add(new DVBPALDKTableDepInfo(data));
            resolver.Add(new DVBChanNumStepDepInfo(data));
            resolver.Add(new DVBChanNumDepInfo(meas, data));
            resolver.Add(new DVBCFDepInfo(data));
            resolver.Add(new DVBRestartDepInfo(meas));
        }

        /// <summary>
        /// Fills planTable with the entries of the plan selected in the data dictionary and sets
        /// planKey to that plan's key, the prefix of every entry.
        /// </summary>
        public void GetPlanTable(IDataDictionary data, ref Hashtable planTable, ref string planKey)
        {
            // The key is worked out before the lock is taken; when no plan has that key the caller
            // still gets the key, with an empty table.
            planKey = SelectedPlanKey(data);
            // A null table is replaced by a new one and an existing one is cleared, so entries
            // from an earlier plan never linger.
            planTable = planTable ?? new Hashtable();
            planTable.Clear();
            lock (s_lock)
            {
                Hashtable plan = s_plans[planKey] as Hashtable;
                if (plan == null)
                {
                    return;
                }
                foreach (DictionaryEntry entry in plan)
                {
                    // Only the outer entries are copied; each per-channel value is the same
                    // Hashtable object as in the stored plan, so changing it changes the shared
                    // plan.
                    planTable[entry.Key] = entry.Value;
                }
            }
        }

        /// <summary>
        /// Writes every plan as lines "Plan,key,start,count,chroma,audio1" followed by one line
        /// "Chan,key,number,cf,luminance" per channel.
        /// </summary>
        public void Export(string path)
        {
            var sb = new StringBuilder();
            lock (s_lock)
            {
                // Plans come out in Hashtable order, which is not fixed; Import does not need any
                // order across plans because every line carries its key.
                foreach (DictionaryEntry p in s_plans)
                {
                    string key = (string)p.Key;
                    Hashtable plan = (Hashtable)p.Value;
                    // These unboxing casts throw when a plan lacks its start or count entry, for
                    // example a key that appeared only on channel lines in an imported file.
                    int start = (int)plan[key + "." + Name_StartChan];
                    int count = (int)plan[key + "." + Name_ChanNum];
                    sb.Append(PlanLine).Append(Comma).Append(key).Append(Comma).Append(start).Append(Comma).Append(count)
                      .Append(Comma).Append(Format(plan[key + "." + Name_ChromaOffset]))
                      .Append(Comma).Append(Format(plan[key + "." + Name_Audio1Offset])).Append("\r\n");
                    // Channel numbers with no table in the plan are skipped, so gaps in the
                    // numbering produce no lines.
                    for (int chan = start; chan <= start + count; chan++)
                    {
                        Hashtable channel = plan[key + "." + chan] as Hashtable;
                        if (channel == null)
                        {
                            continue;
                        }
                        string chanKey = key + "." + chan;
                        sb.Append(ChannelLine).Append(Comma).Append(key).Append(Comma).Append(chan)
                          .Append(Comma).Append(Format(channel[chanKey + "." + Name_ChanCF]))
                          .Append(Comma).Append(Format(channel[chanKey + "." + Name_Luminance])).Append("\r\n");
                    }
                }
            }
            // The file is written after the lock is released, and an existing file at path is
            // overwritten.
            File.WriteAllText(path, sb.ToString());
        }

        /// <summary>
        /// Reads plans written by Export; a plan in the file replaces the stored plan of its key.
        /// </summary>
        public void Import(string path)
        {
            // Lines go into this local table first, so a malformed line throws before any stored
            // plan changes.
            var read = new Hashtable();
            foreach (string raw in File.ReadAllLines(path))
            {
                // Trimming drops surrounding spaces and a stray carriage return, and blank lines
                // are ignored.
                string line = raw.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                string[] f = line.Split(Comma);
                if (f.Length < 6)
                {
                    throw new FormatException("Channel plan line has too few fields: " + line);
                }
                string key = f[1].Trim();
                // The plan for a key is made on its first line of either kind, so a channel line
                // may come before its plan line; a repeated plan line overwrites the earlier
                // values, and a repeated channel number replaces its table.
                Hashtable plan = read[key] as Hashtable;
                if (plan == null)
                {
                    plan = new Hashtable();
                    read[key] = plan;
                }
                if (f[0] == PlanLine)
                {
                    plan[key + "." + Name_StartChan] = int.Parse(f[2], CultureInfo.InvariantCulture);
                    plan[key + "." + Name_ChanNum] = int.Parse(f[3], CultureInfo.InvariantCulture);
                    plan[key + "." + Name_ChromaOffset] = Parse(f[4]);
                    plan[key + "." + Name_Audio1Offset] = Parse(f[5]);
                }
                else if (f[0] == ChannelLine)
                {
                    // The number is parsed and printed again, so "07" and "7" both give the
                    // channel key "key.7".
                    string chanKey = key + "." + int.Parse(f[2], CultureInfo.InvariantCulture);
                    var channel = new Hashtable();
                    channel[chanKey + "." + Name_ChanCF] = Parse(f[3]);
                    channel[chanKey + "." + Name_Luminance] = Parse(f[4]);
                    plan[chanKey] = channel;
                }
                else
                {
                    throw new FormatException("Unknown channel plan line: " + line);
                }
            }
            lock (s_lock)
            {
                foreach (DictionaryEntry p in read)
                {
                    // Whole plans are replaced by key; stored plans whose keys are absent from the
                    // file stay as they were.
                    s_plans[p.Key] = p.Value;
                }
            }
        }

        /// <summary>
        /// Builds the key from the channel-table parameter and the sub-table parameter that table
        /// uses; NTSC_M and any value not listed fall to the NTSC-M sub-table.
        /// </summary>
        private static string SelectedPlanKey(IDataDictionary data)
        {
            IEnumParameter table = data.SafeGet<IEnumParameter>("DVB Channel Table");
            string tableName = table.Value.ToString();
            string subTableKey;
            switch ((DVBCommonStateFactory.enumChannelTable)table.Value)
            {
                case DVBCommonStateFactory.enumChannelTable.NTSC_J: subTableKey = "DVB NTSC-J Table"; break;
                case DVBCommonStateFactory.enumChannelTable.NTSC_B: subTableKey = "DVB NTSC-B Table"; break;
                case DVBCommonStateFactory.enumChannelTable.PAL_M: subTableKey = "DVB Pal-M Table"; break;
                case DVBCommonStateFactory.enumChannelTable.PAL_I: subTableKey = "DVB Pal-I Table"; break;
                case DVBCommonStateFactory.enumChannelTable.PAL_BG: subTableKey = "DVB Pal-B/G Table"; break;
                case DVBCommonStateFactory.enumChannelTable.PAL_DK: subTableKey = "DVB Pal-D/K Table"; break;
                default: subTableKey = "DVB NTSC-M Table"; break;
            }
            IEnumParameter subTable = data.SafeGet<IEnumParameter>(subTableKey);
            // When the sub-table lookup gives null, the key is just the table name, with no
            // underscore.
            return subTable == null ? tableName : tableName + "_" + subTable.Value;
        }

        private static string Format(object value)
        {
            // Round-trip "R" with invariant culture writes a double that Parse reads back exactly,
            // always with a dot and never a comma that would split the field; a missing entry is
            // written as "0".
            return value == null ? "0" : Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture);
        }

        private static double Parse(string text)
        {
            // Fields are trimmed so spaces after commas are accepted, and invariant culture
            // matches Format.
            return double.Parse(text.Trim(), CultureInfo.InvariantCulture);
        }
    }
}
