/*
 * Keeps the disturbance list as parallel columns in the data dictionary. There is an unsorted set
 * filled in the order rows arrive, and a sorted set that is always rewritten as a whole from it.
 * Append is the only way rows enter the unsorted columns, and it moves both counters together. The
 * freezer rule stores its candidate clicks in a separate exception column set, indexed by a
 * private counter. UpdateFreezerExceptionRuleToDistList later splices those pairs back in place of
 * the matching rows by rebuilding the unsorted list. Every public change to the list ends by
 * asking DistListStateFactory to re-sort without touching the selection.
 */
using System;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Keeps the disturbance list of the Disturbance Analyzer. New disturbances are appended to the
    /// unsorted columns in the order they are found; the sorted columns that the list view and the
    /// export read are rebuilt from them. The exception key of a row tells what found it: clicks
    /// count from 0, freezer rule cases from 100 and 600 ms rule cases from 1000.
    /// </summary>
    public class DistListDataHandler
    {
        public const string ClickType = "Click";
        public const string DisturbanceType = "Disturbance";

        /// <summary>
        /// The key bands are half-open. Keys in [100, 1000) mark a freezer rule case, and keys of
        /// 1000 and above mark a 600 ms rule case. Changing either constant shifts the band tests
        /// in both update passes below.
        /// </summary>
        private const int FreezeRuleKeyStart = 100;
        private const int SixHundredMsRuleKeyStart = 1000;

        /// <summary>
        /// Supplies the click analysis whose current values AddDistToList copies, and the state
        /// factory that re-sorts the list after each change.
        /// </summary>
        private readonly DanMeasurement m_meas;
        /// <summary>
        /// Every column and counter is fetched from here by name on each access and never cached,
        /// so readers always see the latest values.
        /// </summary>
        private readonly IDataDictionary m_data;
        private readonly EventConnectionManager m_events;

        // Rows of the freezer rule cases: two clicks per case, kept until the analysis decides how
        // many cases turn into clicks.
        private int m_numOfExceptionDists;

        public DistListDataHandler(DanMeasurement meas, IDataDictionary data, EventConnectionManager events)
        {
            m_meas = meas;
            m_data = data;
            m_events = events;
        }

        /// <summary>
        /// Count of rows in the sorted columns. Append sets it equal to the unsorted count so the
        /// view covers a new row even before the next sort rewrites the sorted columns.
        /// </summary>
        private IIntParameter NumOfDists { get { return m_data.SafeGet<IIntParameter>(NameStrings.NumberOfDists); } }
        private IIntParameter NumOfUnsortedDists { get { return m_data.SafeGet<IIntParameter>(NameStrings.UnsortedNumberOfDists); } }

        /// <summary>
        /// Returns the live list value behind a column, so indexing into it and assigning through
        /// it writes straight into the data dictionary.
        /// </summary>
        private SAListValue<T> Column<T>(string key)
        {
            return m_data.SafeGet<SAListParameter<T>>(key).Value;
        }

        /// <summary>
        /// Gathers row i of every unsorted column into one record. The millisecond column is not
        /// part of the record, so any caller that moves rows must read it separately and pass it
        /// along.
        /// </summary>
        private DistListRecord ReadUnsorted(int i)
        {
            return new DistListRecord
            {
                Select = m_data.SafeGet<IBooleanParameterArray>(NameStrings.UnsortedDistListSelect)[i].Value,
                Duration = Column<double>(NameStrings.UnsortedDistDuration)[i],
                PeakAmplitude = Column<double>(NameStrings.UnsortedDistListPkAmptd)[i],
                QpdAmplitude = Column<double>(NameStrings.UnsortedDistListQpdAmptd)[i],
                TypeOfDisturbance = Column<string>(NameStrings.UnsortedTypeOfDist)[i],
                TimeStampDate = Column<int>(NameStrings.UnsortedDistListDate)[i],
                TimeStampTime = Column<double>(NameStrings.UnsortedDistListTime)[i],
                Comment = Column<string>(NameStrings.UnsortedDistListComment)[i],
                DistLocation = Column<int>(NameStrings.UnsortedDistLocation)[i],
                TraceLength = Column<int>(NameStrings.UnsortedTraceLength)[i],
                ExceptionKey = Column<int>(NameStrings.UnsortedExceptionKey)[i],
                DistRelativeTime = Column<double>(NameStrings.UnsortedDistRelativeTime)[i],
            };
        }

        /// <summary>
        /// Writes a record and its millisecond value across all unsorted columns at row i, storing
        /// a null comment as an empty string.
        /// </summary>
        private void WriteUnsorted(int i, DistListRecord r, int milisecond)
        {
            m_data.SafeGet<IBooleanParameterArray>(NameStrings.UnsortedDistListSelect)[i].Value = r.Select;
            Column<double>(NameStrings.UnsortedDistDuration)[i] = r.Duration;
            Column<double>(NameStrings.UnsortedDistListPkAmptd)[i] = r.PeakAmplitude;
            Column<double>(NameStrings.UnsortedDistListQpdAmptd)[i] = r.QpdAmplitude;
            Column<string>(NameStrings.UnsortedTypeOfDist)[i] = r.TypeOfDisturbance;
            Column<int>(NameStrings.UnsortedDistListDate)[i] = r.TimeStampDate;
            Column<double>(NameStrings.UnsortedDistListTime)[i] = r.TimeStampTime;
            Column<string>(NameStrings.UnsortedDistListComment)[i] = r.Comment ?? string.Empty;
            Column<int>(NameStrings.UnsortedDistLocation)[i] = r.DistLocation;
            Column<int>(NameStrings.UnsortedTraceLength)[i] = r.TraceLength;
            Column<int>(NameStrings.UnsortedExceptionKey)[i] = r.ExceptionKey;
            Column<int>(NameStrings.UnsortedMilisecond)[i] = milisecond;
            Column<double>(NameStrings.UnsortedDistRelativeTime)[i] = r.DistRelativeTime;
        }

        /// <summary>
        /// Counterpart of WriteUnsorted for the sorted columns. Both methods must cover the same
        /// columns, or rows copied across will lose a field.
        /// </summary>
        private void WriteSorted(int i, DistListRecord r, int milisecond)
        {
            m_data.SafeGet<IBooleanParameterArray>(NameStrings.DistListSelect)[i].Value = r.Select;
            Column<double>(NameStrings.DistDuration)[i] = r.Duration;
            Column<double>(NameStrings.DistListPkAmptd)[i] = r.PeakAmplitude;
            Column<double>(NameStrings.DistListQpdAmptd)[i] = r.QpdAmplitude;
            Column<string>(NameStrings.TypeOfDist)[i] = r.TypeOfDisturbance;
            Column<int>(NameStrings.DistListDate)[i] = r.TimeStampDate;
            Column<double>(NameStrings.DistListTime)[i] = r.TimeStampTime;
            Column<string>(NameStrings.DistListComment)[i] = r.Comment ?? string.Empty;
            Column<int>(NameStrings.DistLocation)[i] = r.DistLocation;
            Column<int>(NameStrings.TraceLength)[i] = r.TraceLength;
            Column<int>(NameStrings.ExceptionKey)[i] = r.ExceptionKey;
            Column<int>(NameStrings.Milisecond)[i] = milisecond;
            Column<double>(NameStrings.DistRelativeTime)[i] = r.DistRelativeTime;
        }

        /// <summary>
        /// Capacity is taken from the unsorted duration column alone, on the rule that every
        /// unsorted column has the same length.
        /// </summary>
        private int Capacity { get { return Column<double>(NameStrings.UnsortedDistDuration).Length; } }

        private void Append(DistListRecord r, int milisecond)
        {
            int n = NumOfUnsortedDists.Value;
            // When the columns are full, the row is dropped and neither counter moves. With a
            // capacity of 500 and 500 rows already stored, a further call changes nothing.
            if (n >= Capacity)
                return;
            WriteUnsorted(n, r, milisecond);
            NumOfUnsortedDists.Value = n + 1;
            // Both counts are set together so the sorted count never lags the unsorted one after
            // an append.
            NumOfDists.Value = n + 1;
        }

        /// <summary>
        /// Appends the disturbance that the click analysis has just finished. Its duration is
        /// counted in points at 2000 points per second.
        /// </summary>
        public void AddDistToList()
        {
            // Every field is copied from the analysis object as it stands at the call, so the call
            // has to come after the analysis has set these values for the disturbance.
            DanClickAnalysis ca = m_meas.DanClickAnalysis;
            // IsClick picks the type label. The exception key is copied unchanged, so a rule case
            // keeps its band (100 or 1000 and up) for the later update passes.
            DistListRecord r = new DistListRecord
            {
                Duration = ca.PeakDuration / 2000,
                PeakAmplitude = ca.DistPeak,
                QpdAmplitude = ca.DistQpd,
                TypeOfDisturbance = ca.IsClick ? ClickType : DisturbanceType,
                TimeStampDate = ca.DateNow,
                TimeStampTime = ca.TimeNow,
                Comment = string.Empty,
                DistLocation = ca.DistLocation,
                TraceLength = ca.TraceLength,
                ExceptionKey = ca.ExceptionKey,
                DistRelativeTime = ca.TotalDataLength / 2000,
            };
            Append(r, ca.Milisecond);
            // Re-sorts without changing the selected row, so the new disturbance shows at its
            // sorted place.
            m_meas.DistListStateFactory.PerformSortingNotSelect();
        }

        /// <summary>
        /// Keeps one of the two parts of a freezer rule case, which count as two clicks if the
        /// analysis applies the rule.
        /// </summary>
        public void RecordFreezerExceptionDist(int peakDuration, double peak, double qpd, int location, int traceLength, int date, double time, int milisecond)
        {
            // Parts are written at the private counter. This means the two parts of case k sit at
            // indices 2k and 2k+1 only when every case records its two parts in order.
            int i = m_numOfExceptionDists;
            // When the exception columns are full, the part is dropped and the counter stays
            // unchanged.
            if (i >= Column<double>(NameStrings.ExceptionDistDuration).Length)
                return;
            // The cast keeps the fraction when points are turned into seconds at 2000 per second.
            // For example, 300 points gives 0.15 s.
            Column<double>(NameStrings.ExceptionDistDuration)[i] = (double)peakDuration / 2000;
            Column<double>(NameStrings.ExceptionDistListPkAmptd)[i] = peak;
            Column<double>(NameStrings.ExceptionDistListQpdAmptd)[i] = qpd;
            Column<int>(NameStrings.ExceptionDistLocation)[i] = location;
            Column<int>(NameStrings.ExceptionTraceLength)[i] = traceLength;
            // Unlike the other fields, the relative time is not passed in; it is read from the
            // analysis at the moment of recording.
            Column<double>(NameStrings.ExceptionDistRelativeTime)[i] = m_meas.DanClickAnalysis.TotalDataLength / 2000;
            Column<int>(NameStrings.ExceptionDistDate)[i] = date;
            Column<double>(NameStrings.ExceptionDistTime)[i] = time;
            Column<int>(NameStrings.ExceptionDistMilisecond)[i] = milisecond;
            m_numOfExceptionDists++;
        }

        /// <summary>
        /// The 600 ms rule turns its disturbance into a click.
        /// </summary>
        public void Update600msExceptionRuleToDistList()
        {
            // Only unsorted rows are retyped here; the sorted columns change only through the
            // re-sort at the end.
            int n = NumOfUnsortedDists.Value;
            for (int i = 0; i < n; i++)
            {
                // Every row keyed 1000 or more becomes a click and nothing else in the row
                // changes, so running the pass twice gives the same list.
                if (Column<int>(NameStrings.UnsortedExceptionKey)[i] >= SixHundredMsRuleKeyStart)
                    Column<string>(NameStrings.UnsortedTypeOfDist)[i] = ClickType;
            }
            m_meas.DistListStateFactory.PerformSortingNotSelect();
        }

        /// <summary>
        /// The first numOfCases freezer rule cases are each replaced by their two clicks.
        /// </summary>
        public void UpdateFreezerExceptionRuleToDistList(int numOfCases)
        {
            int n = NumOfUnsortedDists.Value;
            // The whole list is rebuilt into these two parallel lists, rows and their millisecond
            // values, because one converted row becomes two and shifts every later index.
            List<DistListRecord> rows = new List<DistListRecord>();
            List<int> ms = new List<int>();
            int converted = 0;
            for (int i = 0; i < n; i++)
            {
                DistListRecord r = ReadUnsorted(i);
                bool freezeCase = r.ExceptionKey >= FreezeRuleKeyStart && r.ExceptionKey < SixHundredMsRuleKeyStart;
                // A freezer case is converted only while fewer than numOfCases have been converted
                // and both recorded parts exist. For converted = 2 the test needs at least 6
                // exception rows, since it reads indices 4 and 5.
                if (freezeCase && converted < numOfCases && 2 * converted + 1 < m_numOfExceptionDists)
                {
                    for (int part = 0; part < 2; part++)
                    {
                        int e = 2 * converted + part;
                        // Each click takes its measured values from the exception columns but
                        // keeps the replaced row's comment and exception key, so both clicks stay
                        // in the freezer band.
                        rows.Add(new DistListRecord
                        {
                            Duration = Column<double>(NameStrings.ExceptionDistDuration)[e],
                            PeakAmplitude = Column<double>(NameStrings.ExceptionDistListPkAmptd)[e],
                            QpdAmplitude = Column<double>(NameStrings.ExceptionDistListQpdAmptd)[e],
                            TypeOfDisturbance = ClickType,
                            TimeStampDate = Column<int>(NameStrings.ExceptionDistDate)[e],
                            TimeStampTime = Column<double>(NameStrings.ExceptionDistTime)[e],
                            Comment = r.Comment,
                            DistLocation = Column<int>(NameStrings.ExceptionDistLocation)[e],
                            TraceLength = Column<int>(NameStrings.ExceptionTraceLength)[e],
                            ExceptionKey = r.ExceptionKey,
                            DistRelativeTime = Column<double>(NameStrings.ExceptionDistRelativeTime)[e],
                        });
                        ms.Add(Column<int>(NameStrings.ExceptionDistMilisecond)[e]);
                    }
                    converted++;
                }
                else
                {
                    // Rows that are not converted are carried over unchanged with their own
                    // millisecond value; this includes freezer cases beyond numOfCases and cases
                    // without a full pair.
                    rows.Add(r);
                    ms.Add(Column<int>(NameStrings.UnsortedMilisecond)[i]);
                }
            }
            // Zeroing the count lets Append rewrite the list from row 0. Any rebuilt rows beyond
            // capacity are dropped by Append.
            NumOfUnsortedDists.Value = 0;
            for (int i = 0; i < rows.Count; i++)
                Append(rows[i], ms[i]);
            m_meas.DistListStateFactory.PerformSortingNotSelect();
        }

        /// <summary>
        /// Counts click rows in the unsorted columns whose quasi-peak value is strictly above lq. A
        /// row exactly equal to lq is not counted.
        /// </summary>
        private int CountClicksOver(double lq)
        {
            int count = 0;
            int n = NumOfUnsortedDists.Value;
            for (int i = 0; i < n; i++)
            {
                // The type is matched as an exact string, so only rows labelled ClickType are
                // counted.
                if (Column<string>(NameStrings.UnsortedTypeOfDist)[i] == ClickType &&
                    Column<double>(NameStrings.UnsortedDistListQpdAmptd)[i] > lq)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Number of clicks whose quasi-peak amplitude is over the lower quartile limit.
        /// </summary>
        public int GetClickOverLq(double lq)
        {
            return CountClicksOver(lq);
        }

        /// <summary>
        /// Number of clicks over the lower quartile limit once the exception rules are applied.
        /// </summary>
        public int GetAnalysisLq(double lq)
        {
            // Reads the same columns as GetClickOverLq. Rule results are therefore counted only
            // after the update passes above have retyped or expanded the rows.
            return CountClicksOver(lq);
        }

        public void ClearAllDists()
        {
            // Only the counters are reset and the column contents stay in place. Every reader in
            // this class stops at the counts, so the old rows are ignored.
            NumOfDists.Value = 0;
            NumOfUnsortedDists.Value = 0;
            m_numOfExceptionDists = 0;
            // Runs after the counts are zeroed, so the selection becomes 0.
            ResetSelectedDistListToFirstItem();
        }

        public void ResetSelectedDistListToFirstItem()
        {
            // Sets the selection to 1 when the sorted list has rows and to 0 when it is empty.
            m_data.SafeGet<IIntParameter>(NameStrings.SelectedDist).Value = NumOfDists.Value > 0 ? 1 : 0;
        }

        public void CopyUnsortedToSortedList()
        {
            int n = NumOfUnsortedDists.Value;
            // Copies rows in the order they were found, carrying the millisecond column along by
            // the same index.
            for (int i = 0; i < n; i++)
                WriteSorted(i, ReadUnsorted(i), Column<int>(NameStrings.UnsortedMilisecond)[i]);
            NumOfDists.Value = n;
        }

        /// <summary>
        /// Rebuilds the sorted list from the unsorted one, ordered by the field chosen in Sort
        /// Disturbances (the detector amplitude by the detector chosen for it).
        /// </summary>
        public void SortDistListRecord(bool ascending)
        {
            CompareField field;
            // Maps the Sort Disturbances choice onto a comparer field. Any choice not listed here
            // sorts by time stamp.
            switch ((SortDisturbances)m_data.SafeGet<IEnumParameter>(NameStrings.SortDisturbances).Value)
            {
                case SortDisturbances.Duration: field = CompareField.Duration; break;
                case SortDisturbances.DetectorAmplitude:
                    // Only the quasi-peak detector choice sorts by quasi-peak; every other
                    // detector choice sorts by peak.
                    field = (SelectDetector)m_data.SafeGet<IEnumParameter>(NameStrings.SortByDetectorAmptd).Value == SelectDetector.QuasiPeak
                        ? CompareField.QuasiPeak : CompareField.Peak;
                    break;
                case SortDisturbances.TypeOfDisturbance: field = CompareField.TypeOfDist; break;
                default: field = CompareField.TimeStamp; break;
            }
            int n = NumOfUnsortedDists.Value;
            // Records are read once into an array and the sort permutes indices into it. The
            // millisecond value can then be fetched by each row's original index afterward.
            DistListRecord[] records = new DistListRecord[n];
            int[] order = new int[n];
            for (int i = 0; i < n; i++)
            {
                records[i] = ReadUnsorted(i);
                order[i] = i;
            }
            CompareClass comparer = new CompareClass(field);
            // A stable sort: equal rows keep the order they were found in.
            Array.Sort(order, (a, b) =>
            {
                int c = comparer.Compare(records[a], records[b]);
                // Descending order negates only the field comparison; ties still fall back to the
                // ascending original index. Equal rows 3 and 7 therefore keep 3 before 7 in both
                // directions.
                if (!ascending) c = -c;
                return c != 0 ? c : a.CompareTo(b);
            });
            for (int i = 0; i < n; i++)
                WriteSorted(i, records[order[i]], Column<int>(NameStrings.UnsortedMilisecond)[order[i]]);
            NumOfDists.Value = n;
        }

        /// <summary>
        /// A recalled state brings values without their display formats; they are set again here.
        /// </summary>
        public void InitializeFormatString()
        {
            // Both duration columns get the same format: four decimals followed by an s.
            Column<double>(NameStrings.DistDuration).FormatString = "{0:F4}s";
            Column<double>(NameStrings.UnsortedDistDuration).FormatString = "{0:F4}s";
            Column<double>(NameStrings.DistListTime).FormatString = "{00:00:00:00}";
            // Amplitude formats depend on the current Y axis unit, so they are set through the
            // same method used when that unit changes.
            SynchAmplitudeUnit();
        }

        /// <summary>
        /// Amplitudes are kept in dBm; their display follows the Y axis unit.
        /// </summary>
        public void SynchAmplitudeUnit()
        {
            // The unit is read through the generic IParameter view of the amplitude unit
            // parameter. Its enum text is then appended to the format string.
            AntennaAmplitudeUnit unit = ((IParameter<AntennaAmplitudeUnit>)m_data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit)).Value;
            string format = "{0:A5}" + unit;
            // All four amplitude columns get one format, so the sorted and unsorted views always
            // show the same unit.
            Column<double>(NameStrings.DistListPkAmptd).FormatString = format;
            Column<double>(NameStrings.DistListQpdAmptd).FormatString = format;
            Column<double>(NameStrings.UnsortedDistListPkAmptd).FormatString = format;
            Column<double>(NameStrings.UnsortedDistListQpdAmptd).FormatString = format;
        }
    }
}
