/*
 * Carries one snapshot of code domain power results as an event argument, with one class for
 * downlink and one for uplink. Each class keeps its values in private fields that are written only
 * in a constructor and read afterwards through get-only properties, so an instance cannot change
 * once it is built. Each class has two constructors. One takes every value in a fixed positional
 * order. The other takes a single double and fills every field with -999, as -999.0 for doubles.
 * The downlink class holds ten values, and the uplink class adds beta and per-branch figures plus
 * code level and code index pairs.
 */
using System;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Read-only holder of the downlink results: nine doubles and one int, none of them writable
    /// after construction.
    /// </summary>
    public class CdpMetricsEventArgsDownlink : EventArgs
    {
        /// <summary>
        /// Backing fields have no setters, so the two constructors below are the only places these
        /// are written.
        /// </summary>
        private double m_totalPower;
        private double m_totalActiveCh;
        private double m_cpich;
        private double m_pSch;
        private double m_sSch;
        private double m_maxActiveCh;
        private double m_avgActiveCh;
        private double m_maxInactiveCh;
        private double m_avgInactiveCh;
        /// <summary>
        /// The only integer field; the marker constructor gives it the integer -999 rather than
        /// -999.0.
        /// </summary>
        private int m_numOfActiveCh;

        /// <summary>
        /// Each getter in this class returns its field unchanged, with no conversion or range
        /// check, so a -999 marker reaches the reader as is.
        /// </summary>
        public double totalPower
        {
            get { return m_totalPower; }
        }

        public double totalActiveCh
        {
            get { return m_totalActiveCh; }
        }

        public double cpich
        {
            get { return m_cpich; }
        }

        public double pSch
        {
            get { return m_pSch; }
        }

        public double sSch
        {
            get { return m_sSch; }
        }

        /// <summary>
        /// Maximum and average values for active and inactive channels are stored independently;
        /// nothing here checks that a maximum is at least its average.
        /// </summary>
        public double maxActiveCh
        {
            get { return m_maxActiveCh; }
        }

        public double avgActiveCh
        {
            get { return m_avgActiveCh; }
        }

        public double maxInactiveCh
        {
            get { return m_maxInactiveCh; }
        }

        public double avgInactiveCh
        {
            get { return m_avgInactiveCh; }
        }

        public int numOfActiveCh
        {
            get { return m_numOfActiveCh; }
        }

        /// <summary>
        /// Arguments are positional and nine of them share the type double, so swapping two at a
        /// call site still compiles and silently stores each value under the wrong property; call
        /// sites must keep this exact order.
        /// </summary>
        public CdpMetricsEventArgsDownlink(double totalPower,
                                           double totalActiveCh,
                                           double cpich,
                                           double pSch,
                                           double sSch,
                                           double maxActiveCh,
                                           double avgActiveCh,
                                           double maxInactiveCh,
                                           double avgInactiveCh,
                                           int numOfActiveCh
                                          )
        {
            // One-to-one copy: each parameter lands in the field of the same name, with no
            // validation.
            m_totalPower = totalPower;
            m_totalActiveCh = totalActiveCh;
            m_cpich = cpich;
            m_pSch = pSch;
            m_sSch = sSch;
            m_maxActiveCh = maxActiveCh;
            m_avgActiveCh = avgActiveCh;
            m_maxInactiveCh = maxInactiveCh;
            m_avgInactiveCh = avgInactiveCh;
            m_numOfActiveCh = numOfActiveCh;
        }

        /// <summary>
        /// Selected when the caller passes exactly one double, since no other constructor here
        /// takes a single argument; it builds a marker instance in which every field holds -999.
        /// </summary>
        public CdpMetricsEventArgsDownlink(double invalidNumber)
        {
            // The same -999 marker goes into every field, so testing any one property, for example
            // totalPower == -999.0, is enough to spot an instance built here.
            m_totalPower = -999.0;
            m_totalActiveCh = -999.0;
            m_cpich = -999.0;
            m_pSch = -999.0;
            m_sSch = -999.0;
            m_maxActiveCh = -999.0;
            m_avgActiveCh = -999.0;
            m_maxInactiveCh = -999.0;
            m_avgInactiveCh = -999.0;
            // This field is an int, so its marker is the integer -999.
            m_numOfActiveCh = -999;
        }
    }
    // end of class

    public class CdpMetricsEventArgsUplink : EventArgs
    {
        /// <summary>
        /// Uplink results: twenty-two doubles and twenty-one ints. The ints are numOfActiveCh plus
        /// ten code level and code index pairs, six for dpdch1 to dpdch6 and four for the edpdch
        /// 1I, 1Q, 2I and 2Q branches.
        /// </summary>
        private double m_totalPower;
        private double m_totalActiveCh;
        private double m_dpcchPower;
        private double m_dpcchBeta;
        private double m_dpdchBetaC1;
        private double m_dpdchBetaC2;
        private double m_dpdchBetaC3;
        private double m_dpdchBetaC4;
        private double m_dpdchBetaC5;
        private double m_dpdchBetaC6;
        private double m_hsdpchBeta;
        /// <summary>
        /// The i and q prefixes keep two separate sets of figures, each with an average and a
        /// maximum side by side; no check ties a maximum to its average.
        /// </summary>
        private double m_iAvgActiveCh;
        private double m_iMaxInactiveCh;
        private double m_qAvgActiveCh;
        private double m_qMaxInactiveCh;
        /// <summary>
        /// An int among the doubles, placed between the q and i figures; the constructor parameters
        /// follow the same order, so it is not adjacent to totalActiveCh there.
        /// </summary>
        private int m_numOfActiveCh;
        private double m_iAvgInactiveCh;
        private double m_qAvgInactiveCh;
        private double m_edpcchBeta;
        private double m_edpdchBeta1i;
        private double m_edpdchBeta1q;
        private double m_edpdchBeta2i;
        private double m_edpdchBeta2q;
        /// <summary>
        /// Level and index are separate ints for each channel, and both constructors must set each
        /// pair together.
        /// </summary>
        private int m_dpdch1CodeLevel;
        private int m_dpdch1CodeIndex;
        private int m_dpdch2CodeLevel;
        private int m_dpdch2CodeIndex;
        private int m_dpdch3CodeLevel;
        private int m_dpdch3CodeIndex;
        private int m_dpdch4CodeLevel;
        private int m_dpdch4CodeIndex;
        private int m_dpdch5CodeLevel;
        private int m_dpdch5CodeIndex;
        private int m_dpdch6CodeLevel;
        private int m_dpdch6CodeIndex;
        private int m_edpdch1ICodeLevel;
        private int m_edpdch1ICodeIndex;
        private int m_edpdch1QCodeLevel;
        private int m_edpdch1QCodeIndex;
        private int m_edpdch2ICodeLevel;
        private int m_edpdch2ICodeIndex;
        private int m_edpdch2QCodeLevel;
        private int m_edpdch2QCodeIndex;

        /// <summary>
        /// As in the downlink class, each property here only returns its backing field.
        /// </summary>
        public double totalPower
        {
            get { return m_totalPower; }
        }

        public double totalActiveCh
        {
            get { return m_totalActiveCh; }
        }

        public double dpcchPower
        {
            get { return m_dpcchPower; }
        }

        public double dpcchBeta
        {
            get { return m_dpcchBeta; }
        }

        public double dpdchBetaC1
        {
            get { return m_dpdchBetaC1; }
        }

        public double dpdchBetaC2
        {
            get { return m_dpdchBetaC2; }
        }

        public double dpdchBetaC3
        {
            get { return m_dpdchBetaC3; }
        }

        public double dpdchBetaC4
        {
            get { return m_dpdchBetaC4; }
        }

        public double dpdchBetaC5
        {
            get { return m_dpdchBetaC5; }
        }

        public double dpdchBetaC6
        {
            get { return m_dpdchBetaC6; }
        }

        public double hsdpchBeta
        {
            get { return m_hsdpchBeta; }
        }

        public double iAvgActiveCh
        {
            get { return m_iAvgActiveCh; }
        }

        public double iMaxInactiveCh
        {
            get { return m_iMaxInactiveCh; }
        }

        public double qAvgActiveCh
        {
            get { return m_qAvgActiveCh; }
        }

        public double qMaxInactiveCh
        {
            get { return m_qMaxInactiveCh; }
        }

        /// <summary>
        /// Returned as int, unlike the double properties around it; in a marker instance it holds
        /// the integer -999.
        /// </summary>
        public int numOfActiveCh
        {
            get { return m_numOfActiveCh; }
        }

        public double iAvgInactiveCh
        {
            get { return m_iAvgInactiveCh; }
        }

        public double qAvgInactiveCh
        {
            get { return m_qAvgInactiveCh; }
        }

        public double edpcchBeta
        {
            get { return m_edpcchBeta; }
        }

        public double edpdchBeta1i
        {
            get { return m_edpdchBeta1i; }
        }

        public double edpdchBeta1q
        {
            get { return m_edpdchBeta1q; }
        }

        public double edpdchBeta2i
        {
            get { return m_edpdchBeta2i; }
        }

        public double edpdchBeta2q
        {
            get { return m_edpdchBeta2q; }
        }

        /// <summary>
        /// Code getters come in level-then-index order for each channel, matching the constructor
        /// parameters.
        /// </summary>
        public int dpdch1CodeLevel
        {
            get { return m_dpdch1CodeLevel; }
        }

        public int dpdch1CodeIndex
        {
            get { return m_dpdch1CodeIndex; }
        }

        public int dpdch2CodeLevel
        {
            get { return m_dpdch2CodeLevel; }
        }

        public int dpdch2CodeIndex
        {
            get { return m_dpdch2CodeIndex; }
        }

        public int dpdch3CodeLevel
        {
            get { return m_dpdch3CodeLevel; }
        }

        public int dpdch3CodeIndex
        {
            get { return m_dpdch3CodeIndex; }
        }

        public int dpdch4CodeLevel
        {
            get { return m_dpdch4CodeLevel; }
        }

        public int dpdch4CodeIndex
        {
            get { return m_dpdch4CodeIndex; }
        }

        public int dpdch5CodeLevel
        {
            get { return m_dpdch5CodeLevel; }
        }

        public int dpdch5CodeIndex
        {
            get { return m_dpdch5CodeIndex; }
        }

        public int dpdch6CodeLevel
        {
            get { return m_dpdch6CodeLevel; }
        }

        public int dpdch6CodeIndex
        {
            get { return m_dpdch6CodeIndex; }
        }

        public int edpdch1ICodeLevel
        {
            get { return m_edpdch1ICodeLevel; }
        }

        public int edpdch1ICodeIndex
        {
            get { return m_edpdch1ICodeIndex; }
        }

        public int edpdch1QCodeLevel
        {
            get { return m_edpdch1QCodeLevel; }
        }

        public int edpdch1QCodeIndex
        {
            get { return m_edpdch1QCodeIndex; }
        }

        public int edpdch2ICodeLevel
        {
            get { return m_edpdch2ICodeLevel; }
        }

        public int edpdch2ICodeIndex
        {
            get { return m_edpdch2ICodeIndex; }
        }

        public int edpdch2QCodeLevel
        {
            get { return m_edpdch2QCodeLevel; }
        }

        public int edpdch2QCodeIndex
        {
            get { return m_edpdch2QCodeIndex; }
        }

        /// <summary>
        /// Forty-three positional arguments, many of them sharing a type with their neighbours.
        /// Swapping a same-typed pair, such as dpdch1CodeLevel and dpdch1CodeIndex or two beta
        /// doubles, still compiles and stores each value under the wrong property, so callers must
        /// follow this exact order.
        /// </summary>
        public CdpMetricsEventArgsUplink(double totalPower,
                                         double totalActiveCh,
                                         double dpcchPower,
                                         double dpcchBeta,
                                         double dpdchBetaC1,
                                         double dpdchBetaC2,
                                         double dpdchBetaC3,
                                         double dpdchBetaC4,
                                         double dpdchBetaC5,
                                         double dpdchBetaC6,
                                         double hsdpchBeta,
                                         double iAvgActiveCh,
                                         double iMaxInactiveCh,
                                         double qAvgActiveCh,
                                         double qMaxInactiveCh,
                                         int numOfActiveCh,
                                         double iAvgInactiveCh,
                                         double qAvgInactiveCh,
                                         double edpcchBeta,
                                         double edpdchBeta1i,
                                         double edpdchBeta1q,
                                         double edpdchBeta2i,
                                         double edpdchBeta2q,
                                         int dpdch1CodeLevel,
                                         int dpdch1CodeIndex,
                                         int dpdch2CodeLevel,
                                         int dpdch2CodeIndex,
                                         int dpdch3CodeLevel,
                                         int dpdch3CodeIndex,
                                         int dpdch4CodeLevel,
                                         int dpdch4CodeIndex,
                                         int dpdch5CodeLevel,
                                         int dpdch5CodeIndex,
                                         int dpdch6CodeLevel,
                                         int dpdch6CodeIndex,
                                         int edpdch1ICodeLevel,
                                         int edpdch1ICodeIndex,
                                         int edpdch1QCodeLevel,
                                         int edpdch1QCodeIndex,
                                         int edpdch2ICodeLevel,
                                         int edpdch2ICodeIndex,
                                         int edpdch2QCodeLevel,
                                         int edpdch2QCodeIndex
                                        )
        {
            // Each parameter is copied into the field of the same name; no value is validated or
            // converted.
            m_totalPower = totalPower;
            m_totalActiveCh = totalActiveCh;
            m_dpcchPower = dpcchPower;
            m_dpcchBeta = dpcchBeta;
            m_dpdchBetaC1 = dpdchBetaC1;
            m_dpdchBetaC2 = dpdchBetaC2;
            m_dpdchBetaC3 = dpdchBetaC3;
            m_dpdchBetaC4 = dpdchBetaC4;
            m_dpdchBetaC5 = dpdchBetaC5;
            m_dpdchBetaC6 = dpdchBetaC6;
            m_hsdpchBeta = hsdpchBeta;
            m_iAvgActiveCh = iAvgActiveCh;
            m_iMaxInactiveCh = iMaxInactiveCh;
            m_qAvgActiveCh = qAvgActiveCh;
            m_qMaxInactiveCh = qMaxInactiveCh;
            m_numOfActiveCh = numOfActiveCh;
            m_iAvgInactiveCh = iAvgInactiveCh;
            m_qAvgInactiveCh = qAvgInactiveCh;
            m_edpcchBeta = edpcchBeta;
            m_edpdchBeta1i = edpdchBeta1i;
            m_edpdchBeta1q = edpdchBeta1q;
            m_edpdchBeta2i = edpdchBeta2i;
            m_edpdchBeta2q = edpdchBeta2q;

            // Code level and index ints are copied pairwise, in the same order as the parameters.
            m_dpdch1CodeLevel = dpdch1CodeLevel;
            m_dpdch1CodeIndex = dpdch1CodeIndex;
            m_dpdch2CodeLevel = dpdch2CodeLevel;
            m_dpdch2CodeIndex = dpdch2CodeIndex;
            m_dpdch3CodeLevel = dpdch3CodeLevel;
            m_dpdch3CodeIndex = dpdch3CodeIndex;
            m_dpdch4CodeLevel = dpdch4CodeLevel;
            m_dpdch4CodeIndex = dpdch4CodeIndex;
            m_dpdch5CodeLevel = dpdch5CodeLevel;
            m_dpdch5CodeIndex = dpdch5CodeIndex;
            m_dpdch6CodeLevel = dpdch6CodeLevel;
            m_dpdch6CodeIndex = dpdch6CodeIndex;
            m_edpdch1ICodeLevel = edpdch1ICodeLevel;
            m_edpdch1ICodeIndex = edpdch1ICodeIndex;
            m_edpdch1QCodeLevel = edpdch1QCodeLevel;
            m_edpdch1QCodeIndex = edpdch1QCodeIndex;
            m_edpdch2ICodeLevel = edpdch2ICodeLevel;
            m_edpdch2ICodeIndex = edpdch2ICodeIndex;
            m_edpdch2QCodeLevel = edpdch2QCodeLevel;
            m_edpdch2QCodeIndex = edpdch2QCodeIndex;
        }

        /// <summary>
        /// Single-double overload, matching the downlink one: it builds a marker instance in which
        /// every field, double or int, is -999.
        /// </summary>
        public CdpMetricsEventArgsUplink(double invalidNumber)
        {
            // Doubles get -999.0 and ints get -999. A field added to the class needs a line here
            // too; otherwise it keeps its default of 0 and the instance no longer reads as all
            // -999.
            m_totalPower = -999.0;
            m_totalActiveCh = -999.0;
            m_dpcchPower = -999.0;
            m_dpcchBeta = -999.0;
            m_dpdchBetaC1 = -999.0;
            m_dpdchBetaC2 = -999.0;
            m_dpdchBetaC3 = -999.0;
            m_dpdchBetaC4 = -999.0;
            m_dpdchBetaC5 = -999.0;
            m_dpdchBetaC6 = -999.0;
            m_hsdpchBeta = -999.0;
            m_iAvgActiveCh = -999.0;
            m_iMaxInactiveCh = -999.0;
            m_qAvgActiveCh = -999.0;
            m_qMaxInactiveCh = -999.0;
            m_numOfActiveCh = -999;
            m_iAvgInactiveCh = -999.0;
            m_qAvgInactiveCh = -999.0;
            m_edpcchBeta = -999.0;
            m_edpdchBeta1i = -999.0;
            m_edpdchBeta1q = -999.0;
            m_edpdchBeta2i = -999.0;
            m_edpdchBeta2q = -999.0;

            // Every code level and index is -999 as well, so no code position in a marker instance
            // holds a real value.
            m_dpdch1CodeLevel = -999;
            m_dpdch1CodeIndex = -999;
            m_dpdch2CodeLevel = -999;
            m_dpdch2CodeIndex = -999;
            m_dpdch3CodeLevel = -999;
            m_dpdch3CodeIndex = -999;
            m_dpdch4CodeLevel = -999;
            m_dpdch4CodeIndex = -999;
            m_dpdch5CodeLevel = -999;
            m_dpdch5CodeIndex = -999;
            m_dpdch6CodeLevel = -999;
            m_dpdch6CodeIndex = -999;
            m_edpdch1ICodeLevel = -999;
            m_edpdch1ICodeIndex = -999;
            m_edpdch1QCodeLevel = -999;
            m_edpdch1QCodeIndex = -999;
            m_edpdch2ICodeLevel = -999;
            m_edpdch2ICodeIndex = -999;
            m_edpdch2QCodeLevel = -999;
            m_edpdch2QCodeIndex = -999;
        }
    }
    // end of class
}
// end of namespace
