/*
 * Makes a direct edit of the VBW/RBW ratio turn its auto flag off, and forces the ratio back to 1
 * while auto is on. The three constructors differ only in the superior names and node name passed
 * to the base.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
	public class VbwRbwRatioDepInfo : DataObjDepInfo
	{
	#region Fields ---------------------------------------------------------------------------
		IBooleanParameter m_vbwRbwRatioAuto;
		IDoubleParameter m_vbwRbwRatio;
	#endregion

		#region Constructors ---------------------------------------------------------------------
		public VbwRbwRatioDepInfo(IDoubleParameter vbwRbwRatio, IBooleanParameter vbwRbwRatioAuto)
			: base(vbwRbwRatio)
		{
			m_vbwRbwRatioAuto = vbwRbwRatioAuto;
			m_vbwRbwRatio = vbwRbwRatio;
		}
        public VbwRbwRatioDepInfo(IDoubleParameter vbwRbwRatio, IBooleanParameter vbwRbwRatioAuto, string name)
            : base(vbwRbwRatio, null, name)
        {
            m_vbwRbwRatioAuto = vbwRbwRatioAuto;
            m_vbwRbwRatio = vbwRbwRatio;
        }

        public VbwRbwRatioDepInfo(IDoubleParameter vbwRbwRatio, IBooleanParameter vbwRbwRatioAuto, string[] superiorNames, string name)
            : base(vbwRbwRatio, superiorNames, name)
        {
            m_vbwRbwRatioAuto = vbwRbwRatioAuto;
            m_vbwRbwRatio = vbwRbwRatio;
        }
		#endregion

		#region Methods --------------------------------------------------------------------------
                            /// <summary>
                            /// Clearing auto here keeps Adjust from overwriting the value the user
                            /// just entered.
                            /// </summary>
                            public override void FirstChange()
            {
                m_vbwRbwRatioAuto.Value = false;
            }
            

        /// <summary>
        /// While auto stays on, any ratio entered elsewhere is reset to 1 on each Adjust.
        /// </summary>
        public override void Adjust()
			{
				if (m_vbwRbwRatioAuto.Value)
				{
					// Use a 1:1 ratio
					m_vbwRbwRatio.Value = 1;
				}
			}

		/// <summary>
		/// Reads the parameter's current value each time, for use by derived classes.
		/// </summary>
		protected double VbwRbwRatio
		{
			get { return m_vbwRbwRatio.Value; }
		}
		#endregion
	}
}
