/*
 * Holds a set of measurement settings as plain read/write properties, with no checks and no links
 * between them, so callers set and read each value on its own. Numeric settings start at -1 until
 * assigned, except sweep time.
 */
using System;

namespace BriroDor.Measurements.OccupiedBW
{
    public class RadioStdDependentParams
    {
        public double Span
        {
            get { return m_span; }
            set { m_span = value; }
        }

        public double ResBW
        {
            get { return m_resBW; }
            set { m_resBW = value; }
        }
        /// <summary>
        /// Auto-property with no backing field, so it starts false, unlike VideoBWAuto, which
        /// starts true.
        /// </summary>
        public bool ResBWAuto
        {
            get;
            set;
        }
        public double VideoBW
        {
            get { return m_videoBW; }
            set { m_videoBW = value; }
        }
        public bool VideoBWAuto
        {
            get { return m_videoBWAuto; }
            set { m_videoBWAuto = value; }
        }
        public int SweepPoints
        {
            get { return m_sweepPoints; }
            set { m_sweepPoints = value; }
        }
        public double OBWLimit
        {
            get { return m_obwLimit; }
            set { m_obwLimit = value; }
        }
        public bool OBWLimitOnOff
        {
            get { return m_obwLimitOnOff; }
            set { m_obwLimitOnOff = value; }
        }

        public double SweepTime
        {
            get { return m_sweepTime; }
            set { m_sweepTime = value; }
        }
        /// <summary>
        /// Starts false as an auto-property, while SweepTime itself defaults to 1e-3.
        /// </summary>
        public bool SweepTimeAuto
        {
            get;
            set;
        }


        // private member variables
        private double m_obwLimit = -1;
        /// <summary>
        /// The limit starts switched on even though its value starts at -1.
        /// </summary>
        private bool m_obwLimitOnOff = true;

        private double m_resBW = -1;
        private double m_span = -1;
        private int m_sweepPoints = -1;
        private double m_sweepTime = 1e-3;
        private double m_videoBW = -1;
        private bool m_videoBWAuto = true;
    }
}
