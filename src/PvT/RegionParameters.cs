/*
 * Holds the settings of one limit region as plain fields behind get/set properties, with no checks
 * between them. A region has an index, an enable flag, start and stop times, and two mirrored
 * blocks of limits, upper and lower. Each block has absolute and relative values at start and at
 * stop, two "stop same" flags, and a fail condition of type AbsRelAndOrType. The constructor
 * leaves a region disabled, with every number zero, both conditions And, and all four "stop same"
 * flags true.
 */
using System;

namespace BriroDor.Measurements.PvT
{
	/// <summary>
	/// Parameters for each limit region.
	/// </summary>
	public class RegionParameters
	{
		public RegionParameters()
		{
			m_Index = 0;
			m_IsEnable = false;
			m_StartTime = 0;
			m_StopTime = 0;

			// Setting these fields here only makes the defaults explicit; the upper and lower
			// blocks get the same starting values.
			m_UpperLimitFailCondition = Types.AbsRelAndOrType.And;
			m_UpperAbsLimitStart = 0;
			// The flag starts true while the stop value is zero; nothing in this class copies the
			// start value into the stop value.
			m_IsUpperAbsLimitStopSame = true;
			m_UpperAbsLimitStop = 0;
			m_UpperRelLimitStart = 0;
			m_IsUpperRelLimitStopSame = true;
			m_UpperRelLimitStop = 0;

			m_LowerLimitFailCondition = Types.AbsRelAndOrType.And;
			m_LowerAbsLimitStart = 0;
			m_IsLowerAbsLimitStopSame = true;
			m_LowerAbsLimitStop = 0;
			m_LowerRelLimitStart = 0;
			m_IsLowerRelLimitStopSame = true;
			m_LowerRelLimitStop = 0;
		}

		/// <summary>
		/// Any int is stored as given; this class checks neither its range nor that it is unique.
		/// </summary>
		public int Index
		{
			get { return m_Index; }
			set { m_Index = value; }
		}

		public bool IsEnable
		{
			get { return m_IsEnable; }
			set { m_IsEnable = value; }
		}

		/// <summary>
		/// Start and stop times accept any double, and no check keeps the start at or below the
		/// stop.
		/// </summary>
		public double StartTime
		{
			get { return m_StartTime; }
			set { m_StartTime = value; }
		}

		public double StopTime
		{
			get { return m_StopTime; }
			set { m_StopTime = value; }
		}

		public Types.AbsRelAndOrType UpperLimitFailCondition
		{
			get { return m_UpperLimitFailCondition; }
			set { m_UpperLimitFailCondition = value; }
		}
		/// <summary>
		/// A setter here changes only its own field, so setting a start value leaves the matching
		/// stop value unchanged even when its "stop same" flag is true.
		/// </summary>
		public double UpperAbsLimitStart
		{
			get { return m_UpperAbsLimitStart; }
			set { m_UpperAbsLimitStart = value; }
		}
		public bool IsUpperAbsLimitStopSame
		{
			get { return m_IsUpperAbsLimitStopSame; }
			set { m_IsUpperAbsLimitStopSame = value; }
		}
		public double UpperAbsLimitStop
		{
			get { return m_UpperAbsLimitStop; }
			set { m_UpperAbsLimitStop = value; }
		}
		public double UpperRelLimitStart
		{
			get { return m_UpperRelLimitStart; }
			set { m_UpperRelLimitStart = value; }
		}
		public bool IsUpperRelLimitStopSame
		{
			get { return m_IsUpperRelLimitStopSame; }
			set { m_IsUpperRelLimitStopSame = value; }
		}
		public double UpperRelLimitStop
		{
			get { return m_UpperRelLimitStop; }
			set { m_UpperRelLimitStop = value; }
		}

        /// <summary>
        /// Mirrors the upper block, member for member.
        /// </summary>
        public Types.AbsRelAndOrType LowerLimitFailCondition
		{
			get { return m_LowerLimitFailCondition; }
			set { m_LowerLimitFailCondition = value; }
		}
		public double LowerAbsLimitStart
		{
			get { return m_LowerAbsLimitStart; }
			set { m_LowerAbsLimitStart = value; }
		}
		public bool IsLowerAbsLimitStopSame
		{
			get { return m_IsLowerAbsLimitStopSame; }
			set { m_IsLowerAbsLimitStopSame = value; }
		}
		public double LowerAbsLimitStop
		{
			get { return m_LowerAbsLimitStop; }
			set { m_LowerAbsLimitStop = value; }
		}
		public double LowerRelLimitStart
		{
			get { return m_LowerRelLimitStart; }
			set { m_LowerRelLimitStart = value; }
		}
		public bool IsLowerRelLimitStopSame
		{
			get { return m_IsLowerRelLimitStopSame; }
			set { m_IsLowerRelLimitStopSame = value; }
		}
		public double LowerRelLimitStop
		{
			get { return m_LowerRelLimitStop; }
			set { m_LowerRelLimitStop = value; }
		}


		/// <summary>
		/// Each backing field is read or written only by its own property and by the constructor.
		/// </summary>
		private int m_Index;
		private bool m_IsEnable;
		private double m_StartTime;
		private double m_StopTime;

		private Types.AbsRelAndOrType m_UpperLimitFailCondition;
		private double m_UpperAbsLimitStart;
		private bool m_IsUpperAbsLimitStopSame;
		private double m_UpperAbsLimitStop;
		private double m_UpperRelLimitStart;
		private bool m_IsUpperRelLimitStopSame;
		private double m_UpperRelLimitStop;

		private Types.AbsRelAndOrType m_LowerLimitFailCondition;
		private double m_LowerAbsLimitStart;
		private bool m_IsLowerAbsLimitStopSame;
		private double m_LowerAbsLimitStop;
		private double m_LowerRelLimitStart;
		private bool m_IsLowerRelLimitStopSame;
		private double m_LowerRelLimitStop;
	}
}
