/*
 * Holds the settings for one region of a power-versus-time limit mask as a plain mutable record.
 * Each region has a position index, a time span, and separate upper and lower limit sets that can
 * each be switched on or off. Each limit set pairs a fail-condition choice with an absolute and a
 * relative limit. Each of those limits has a start value, a stop value and a StopSame flag. Every
 * property reads or writes its backing field directly, with no validation or change notification,
 * so ranges and consistency between values are left to the code that fills and reads these
 * objects.
 */
#region Using directives
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

using BriroDor.Types;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.Dsp;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using Agilent.Vsa.Measurement.Interop;
#endregion

namespace BriroDor.Measurements.PvT1xev
{
    /// <summary>
    /// Instances are independent value holders; nothing here links one region to another or keeps
    /// StartTime below StopTime.
    /// </summary>
    public class RegionParameters
	{
		/// <summary>
		/// Index stays 0 until set, and the class does not check it against other regions, so
		/// duplicate indices are possible.
		/// </summary>
		private int m_Index;

		private bool m_IsUpperEnable;  
        private bool m_IsLowerEnable;  


	    //Region start & stop   
	    private double m_StartTime;  
        private double m_StopTime;   

        /// <summary>
        /// Picks, by AbsRelAndOrType value, how the absolute and relative upper limits combine into
        /// a failure; the constructor sets it to Absolute.
        /// </summary>
        private AbsRelAndOrType m_UpperLimitFailCondition; 	

	    //Upper limit for burst off (Positive for burst on, Negative for burst off).  
		private double m_UpperAbsLimitStart;  
        /// <summary>
        /// Only stored: this class never copies m_UpperAbsLimitStart into m_UpperAbsLimitStop when
        /// the flag is true, so both fields keep their own values.
        /// </summary>
        private bool m_IsUpperAbsLimitStopSame;  
		private double m_UpperAbsLimitStop; 
	
    	//Relative upper limit power (Below or Above the max burst power) 
		private double m_UpperRelLimitStart;  
        private bool m_IsUpperRelLimitStopSame; 
		private double m_UpperRelLimitStop;  	


	    private AbsRelAndOrType m_LowerLimitFailCondition; 

	    //Lower limit for burst off (Positive for burst on, Negative for burst off).
        private double m_LowerAbsLimitStart;  
        private bool m_IsLowerAbsLimitStopSame;  
        private double m_LowerAbsLimitStop;  

    	//Relative lower limit power (Below or Above the max burst power) 
       	private double m_LowerRelLimitStart;  
        private bool m_IsLowerRelLimitStopSame;  
        private double m_LowerRelLimitStop;   

        /// <summary>
        /// A new region starts with both limit sets disabled, a span from 0 to 0, Absolute fail
        /// conditions, every start and stop limit at 0 and every StopSame flag true.
        /// </summary>
        public RegionParameters()
        {
            m_Index = 0;
			
           	// Both enable flags start false, so a caller must set IsUpperEnable or IsLowerEnable
           	// to mark either limit set as enabled.
           	m_IsUpperEnable = false;
        	m_IsLowerEnable = false;
        	    
           	m_StartTime = 0;
         	m_StopTime = 0;

          	m_UpperLimitFailCondition = AbsRelAndOrType.Absolute;

            m_UpperAbsLimitStart = 0;
            // Setting the StopSame flags to true matches the start and stop values, which are both
            // 0 alongside them.
            m_IsUpperAbsLimitStopSame = true;
            m_UpperAbsLimitStop = 0;

            m_UpperRelLimitStart = 0;
            m_IsUpperRelLimitStopSame = true;
            m_UpperRelLimitStop = 0;

          	m_LowerLimitFailCondition = AbsRelAndOrType.Absolute;

            m_LowerAbsLimitStart = 0;
            m_IsLowerAbsLimitStopSame = true;
            m_LowerAbsLimitStop = 0;
            
            m_LowerRelLimitStart = 0;
            m_IsLowerRelLimitStopSame = true;
            m_LowerRelLimitStop = 0;
        }


        public int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }

        public bool IsUpperEnable
        {
            get { return m_IsUpperEnable; }
            set { m_IsUpperEnable = value; }
        }

        public bool IsLowerEnable
        {
            get { return m_IsLowerEnable; }
            set { m_IsLowerEnable = value; }
        }

        /// <summary>
        /// StartTime and StopTime accept any double, including a negative value or a stop earlier
        /// than the start, since the setters do no checking.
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

        public AbsRelAndOrType UpperLimitFailCondition
        {
            get { return m_UpperLimitFailCondition; }
            set { m_UpperLimitFailCondition = value; }
        }

        public double UpperAbsLimitStart
        {
            get { return m_UpperAbsLimitStart; }
            set { m_UpperAbsLimitStart = value; }
        }

        /// <summary>
        /// Setting this flag does not change UpperAbsLimitStop; a caller that wants the stop to
        /// follow the start has to copy it or read the start instead.
        /// </summary>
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
        /// Counterpart of UpperLimitFailCondition for the lower set, stored separately so the two
        /// sets can combine their absolute and relative limits differently.
        /// </summary>
        public AbsRelAndOrType LowerLimitFailCondition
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

        /// <summary>
        /// Like every setter here, this stores the value as given, so NaN or infinity pass through
        /// unchanged.
        /// </summary>
        public double LowerRelLimitStop
        {
            get { return m_LowerRelLimitStop; }
            set { m_LowerRelLimitStop = value; }
        }
    }
}
