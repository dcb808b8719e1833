/*
 * Handles the VBW/RBW ratio auto flag. When the flag changes and ends up on, the ratio is set to
 * 1. The three constructors differ only in the superior names and the node name passed to the
 * base. A protected property exposes the flag to derived classes.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
	public class VbwRbwRatioAutoDepInfo : DataObjDepInfo
	{
		#region Fields ---------------------------------------------------------------------------
			IDoubleParameter m_vbwRbwRatio;
			IBooleanParameter m_vbwRbwRatioAuto;
		#endregion

		#region Constructors ---------------------------------------------------------------------
        public VbwRbwRatioAutoDepInfo(IDoubleParameter vbwRbwRatio, IBooleanParameter vbwRbwRatioAuto)
			: base(vbwRbwRatioAuto)
		{
			m_vbwRbwRatio = vbwRbwRatio;
			m_vbwRbwRatioAuto = vbwRbwRatioAuto;
		}
        public VbwRbwRatioAutoDepInfo(IDoubleParameter vbwRbwRatio, IBooleanParameter vbwRbwRatioAuto, string name)
            : base(vbwRbwRatioAuto, null, name)
        {
            m_vbwRbwRatio = vbwRbwRatio;
            m_vbwRbwRatioAuto = vbwRbwRatioAuto;
        }

        public VbwRbwRatioAutoDepInfo(IDoubleParameter vbwRbwRatio, IBooleanParameter vbwRbwRatioAuto, string[] superiorNames, string name)
            : base(vbwRbwRatioAuto, superiorNames, name)
        {
            m_vbwRbwRatio = vbwRbwRatio;
            m_vbwRbwRatioAuto = vbwRbwRatioAuto;
        }
		#endregion

		#region Methods --------------------------------------------------------------------------
        /// <summary>
        /// Only turning auto on forces the 1:1 ratio; turning it off keeps the current ratio, which
        /// VbwDepInfo then goes on using.
        /// </summary>
        public override void FirstChange()
            {
                if (m_vbwRbwRatioAuto.Value)
                {
                    m_vbwRbwRatio.Value = 1;
                }
            }
			/// <summary>
			/// Reads the live flag each time rather than a cached copy.
			/// </summary>
			protected bool VbwRbwRatioAuto
		{
			get { return m_vbwRbwRatioAuto.Value; }
		}
		#endregion
	}
}
