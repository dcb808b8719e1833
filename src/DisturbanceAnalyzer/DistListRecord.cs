/*
 * Holds one disturbance entry's values, such as duration, peak and quasi-peak amplitudes, type,
 * date and time stamp, comment and location, and orders such records by one chosen field. The
 * comparer implements the non-generic IComparer, so untyped sorts like ArrayList.Sort can use it.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Plain property bag: each property reads or writes its backing field with no validation.
    /// </summary>
    public class DistListRecord
    {
        bool m_select;
        double m_duration;
        double m_peakAmptd;
        double m_qpdAmptd;
        string m_typeOfDisturbance;
        int m_timeStampDate;
        double m_timeStampTime;
        string m_comment;
        int m_distLocation;
        int m_traceLength;
        int m_exceptionKey;
        double m_distRelativeTime;

        public bool Select
        {
            get { return m_select; }
            set { m_select = value; }
        }

        public double Duration
        {
            get { return m_duration; }
            set { m_duration = value; }
        }

        public double PeakAmplitude
        {
            get { return m_peakAmptd; }
            set { m_peakAmptd = value; }
        }

        public double QpdAmplitude
        {
            get { return m_qpdAmptd; }
            set { m_qpdAmptd = value; }
        }

        public string TypeOfDisturbance
        {
            get { return m_typeOfDisturbance; }
            set { m_typeOfDisturbance = value; }
        }

        public int TimeStampDate
        {
            get { return m_timeStampDate; }
            set { m_timeStampDate = value; }
        }

        public double TimeStampTime
        {
            get { return m_timeStampTime; }
            set { m_timeStampTime = value; }
        }

        public string Comment
        {
            get { return m_comment; }
            set { m_comment = value; }
        }

        public int DistLocation
        {
            get { return m_distLocation; }
            set { m_distLocation = value; }
        }

        public int TraceLength
        {
            get { return m_traceLength; }
            set { m_traceLength = value; }
        }

        public int ExceptionKey
        {
            get { return m_exceptionKey; }
            set { m_exceptionKey = value; }
        }

        public double DistRelativeTime
        {
            get { return m_distRelativeTime; }
            set { m_distRelativeTime = value; }
        }
    }

    /// <summary>
    /// Orders DistListRecord objects by the field in SortBy, which defaults to TimeStamp.
    /// </summary>
    public class CompareClass : System.Collections.IComparer
    {
        private CompareField sortBy = CompareField.TimeStamp;

        public CompareField SortBy
        {
            get { return sortBy; }
            set { sortBy = value; }
        }

        public CompareClass()
        {
        }

        public CompareClass(CompareField pSortBy)
        {
            sortBy = pSortBy;
        }

        /// <summary>
        /// Only the first argument is type-checked; the second is cast directly, so it must also be
        /// a DistListRecord or an InvalidCastException is thrown. A first argument of any other
        /// type compares as equal.
        /// </summary>
        public int Compare(System.Object pFirstObject, System.Object pObjectToCompare)
        {
            if (pFirstObject is DistListRecord)
            {
                switch (sortBy)
                {
                    case CompareField.Duration:
                        return Comparer.DefaultInvariant.Compare(((DistListRecord)pFirstObject).Duration, ((DistListRecord)pObjectToCompare).Duration);
                    case CompareField.Peak:
                        return Comparer.DefaultInvariant.Compare(((DistListRecord)pFirstObject).PeakAmplitude, ((DistListRecord)pObjectToCompare).PeakAmplitude);
                    case CompareField.QuasiPeak:
                        return Comparer.DefaultInvariant.Compare(((DistListRecord)pFirstObject).QpdAmplitude, ((DistListRecord)pObjectToCompare).QpdAmplitude);
                    // Strings compare with the invariant culture, and a null type sorts before any
                    // non-null one.
                    case CompareField.TypeOfDist:
                        return Comparer.DefaultInvariant.Compare(((DistListRecord)pFirstObject).TypeOfDisturbance, ((DistListRecord)pObjectToCompare).TypeOfDisturbance);
                    // Orders by date, and by time only when dates match. Example: equal dates with
                    // times 10.5 and 9.0 return a positive result, so the first sorts after; dates
                    // 2 and 3 return negative whatever the times.
                    case CompareField.TimeStamp:
                        if (Comparer.DefaultInvariant.Compare(((DistListRecord)pFirstObject).TimeStampDate, ((DistListRecord)pObjectToCompare).TimeStampDate) == 0)
                            return Comparer.DefaultInvariant.Compare(((DistListRecord)pFirstObject).TimeStampTime, ((DistListRecord)pObjectToCompare).TimeStampTime);
                        else
                            return Comparer.DefaultInvariant.Compare(((DistListRecord)pFirstObject).TimeStampDate, ((DistListRecord)pObjectToCompare).TimeStampDate);
                    // Any other CompareField value leaves the records unordered relative to each
                    // other.
                    default:
                        return 0;
                }
            }
            else
                return 0;
        }
    }
}
