/*
 * Couples the ACP offset video bandwidth (VBW) to the main VBW. When the state flag is true,
 * Adjust copies the main value in, and FirstChange clears the flag. AcpOffsetVbwStateDepInfo only
 * registers the state flag, with no superiors.
 */
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    #region AcpOffsetVbwDependency
    public class AcpOffsetVbwDepInfo : global::Common.DR.DataObjDepInfo
    {
        public AcpOffsetVbwDepInfo(string name, IFrequencyParameter offsetVbw, IBooleanParameter offsetVbwState, IFrequencyParameter vbw, string[] superiors)
            :
            base(offsetVbw, superiors, name)
        {
            m_offsetVbw = offsetVbw;
            m_offsetVbwState = offsetVbwState;
            m_vbw = vbw;
        }

        public override void FirstChange()
        {
            // Once the flag is cleared, Adjust leaves the offset VBW alone until the flag is set
            // again.
            m_offsetVbwState.Value = false;
        }

        public override void Adjust()
        {
            if (m_offsetVbwState.Value)
            {
                m_offsetVbw.Value = m_vbw.Value;
            }
        }

        private IFrequencyParameter m_offsetVbw;

        private IBooleanParameter m_offsetVbwState;
        private IFrequencyParameter m_vbw;
    }
    #endregion

    #region AcpOffsetVbwStateDependency
    public class AcpOffsetVbwStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        public AcpOffsetVbwStateDepInfo(string name, IBooleanParameter offsetVbwState)
            : base(offsetVbwState, new string[0], name)
        {
        }
    }
    #endregion
}
