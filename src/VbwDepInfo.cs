/*
 * Sets VBW from RBW times the VBW/RBW ratio while VBW auto is on, and turns auto off when VBW is
 * edited directly. The first constructor lists RbwDepInfo, VbwAutoDepInfo and VbwRbwRatioDepInfo
 * as superiors by type, and the second takes superior names and its own name.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
	public class VbwDepInfo : DataObjDepInfo
	{
	#region Fields ---------------------------------------------------------------------------
		IFrequencyParameter m_vbw;
		IFrequencyParameter m_rbw;
		IDoubleParameter m_vbwRbwRatio;
		IBooleanParameter m_isVbwAuto;
	#endregion

		#region Constructors ---------------------------------------------------------------------
        public VbwDepInfo(IFrequencyParameter vbw, IDoubleParameter vbwRbwRatio, IFrequencyParameter rbw,
			IBooleanParameter isVbwAuto)
			: base(vbw, typeof(RbwDepInfo), typeof(VbwAutoDepInfo), typeof(VbwRbwRatioDepInfo))
		{
			m_vbw = vbw;
			m_rbw = rbw;
			m_vbwRbwRatio = vbwRbwRatio;
			m_isVbwAuto = isVbwAuto;
		}

        public VbwDepInfo(IFrequencyParameter vbw, IDoubleParameter vbwRbwRatio, IFrequencyParameter rbw,
            IBooleanParameter isVbwAuto,string[] superiorNames,string name)
            : base(vbw,superiorNames,name)
        {
            m_vbw = vbw;
            m_rbw = rbw;
            m_vbwRbwRatio = vbwRbwRatio;
            m_isVbwAuto = isVbwAuto;
        }
		#endregion

		#region Methods --------------------------------------------------------------------------
		public override void FirstChange()
		{
			//When the user changes the Value, turn off Auto
			m_isVbwAuto.Value = false;
		}

		public override void Adjust()
		{
			//calc VBW based on RBW
			if (m_isVbwAuto.Value)
			{
				// Example: RBW 1 MHz with ratio 3 gives VBW 3 MHz; with the default 1:1 ratio VBW
				// equals RBW.
				m_vbw.Value = m_rbw.Value * m_vbwRbwRatio.Value;
			}
		}
		#endregion

	}
}
