/*
 * Derives RBW from span divided by the span/RBW ratio while RBW auto is on, and turns auto off
 * when RBW is edited directly. Both paths then apply the stepped-bucket limits. The first
 * constructor names SpanDepInfo, SpanRbwRatioDepInfo, RbwAutoDepInfo and CenterFreqDepInfo as
 * superiors by type, and the second takes superior names and its own name. The VBW and VBW/RBW
 * ratio parameters are stored but not read here.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
    public class RbwDepInfo : DataObjDepInfo
    {
    #region Fields ---------------------------------------------------------------------------
	    IFrequencyParameter m_rbw;
	    IFrequencyParameter m_vbw;
	    IFrequencyParameter m_span; 
        IIntParameter m_spanRbwRatio;
        IDoubleParameter m_vbwRbwRatio;
	    IBooleanParameter m_isRbwAuto;
        bool m_isSteppedBucketsSupport;
        /// <summary>
        /// Center frequency is captured once when the node is built and is not re-read later, so
        /// the start frequency used for the limit follows that stored value, not later changes.
        /// </summary>
        double m_centerFrequency;
		#endregion

        #region Constructors ---------------------------------------------------------------------
        public RbwDepInfo(IFrequencyParameter rbw, IFrequencyParameter vbw,
                          IFrequencyParameter span, IIntParameter spanRbwRatio, 
                          IDoubleParameter vbwRbwRatio, IBooleanParameter isRbwAuto, bool isSteppedBucketsSupport = false, double centerFrequency = 0)
            : base(rbw, typeof(SpanDepInfo),
                         typeof(SpanRbwRatioDepInfo), typeof(RbwAutoDepInfo), typeof(CenterFreqDepInfo))
		{
			m_rbw = rbw;
			m_vbw = vbw;
			m_span = span;
			m_spanRbwRatio = spanRbwRatio;
			m_vbwRbwRatio = vbwRbwRatio;
            m_isRbwAuto = isRbwAuto;
            m_isSteppedBucketsSupport = isSteppedBucketsSupport;
            m_centerFrequency = centerFrequency;
        }

        public RbwDepInfo(IFrequencyParameter rbw, IFrequencyParameter vbw,
                          IFrequencyParameter span, IIntParameter spanRbwRatio, 
                          IDoubleParameter vbwRbwRatio, IBooleanParameter isRbwAuto, string[] superiorNames, string name, bool isSteppedBucketsSupport = false, double centerFrequency = 0)
            : base(rbw, superiorNames, name)
        {
			m_rbw = rbw;
			m_vbw = vbw;
			m_span = span;
			m_spanRbwRatio = spanRbwRatio;
			m_vbwRbwRatio = vbwRbwRatio;
            m_isRbwAuto = isRbwAuto;
            m_isSteppedBucketsSupport = isSteppedBucketsSupport;
            m_centerFrequency = centerFrequency;
        }
		#endregion

		#region Methods --------------------------------------------------------------------------
		/// <summary>
		/// Auto goes off first; the stepped-bucket limit then still applies to a value the user
		/// entered.
		/// </summary>
		public override void FirstChange()
		{
            m_isRbwAuto.Value = false;
            CheckLimitforSteppedBucket();
		}

		public override void Adjust()
		{
			//Only update RBW if auto is on.
            if (m_isRbwAuto.Value)
            {
                // Example: a 10 MHz span with a ratio of 2 gives 5 MHz, which the next check caps
                // at 3 MHz; a 1 MHz span with a ratio of 100 gives 10 kHz.
                double temp = m_span.Value / m_spanRbwRatio.Value;

                if (temp > 3E6)
                    m_rbw.Value = 3E6;
                else
                    m_rbw.Value = temp;
            }

			// Runs whether auto is on or off, so both derived and manual values are coerced.
			CheckLimitforSteppedBucket();
		}

		private void CheckLimitforSteppedBucket()
		{
			//coerce only in case of stepped bucket.
			if (m_isSteppedBucketsSupport)
				{
					// The maximum RBW comes from the sweep's start frequency, center minus half
					// the span. The frequency cap is applied before the span cap, so the smaller
					// of the two limits ends up in force.
					double maxRbwAllowed = FreqAdjUtilities.GetMaxRbwFromFreq(m_centerFrequency - (m_span.Value / 2));
					if(m_rbw.Value > maxRbwAllowed)
					{
						m_rbw.Value = maxRbwAllowed;
					}

					//RBW cannot be greater than a non-zero span.
					if(m_span.Value > 0)
						{
							// Example: span 1 MHz with RBW 3 MHz leaves RBW at 1 MHz; a zero span
							// skips this cap.
							if(m_rbw.Value > m_span.Value)
							{
								m_rbw.Value = m_span.Value;
							}
						}
				}
		}
		#endregion

	}
}
