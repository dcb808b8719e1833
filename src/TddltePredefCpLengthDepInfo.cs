namespace BriroDor.Measurements
{
    using Keysight.SA.Data;
    using BriroDor.Types;
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    
    /// <summary>
    /// Defines a dependency relationship for <see cref="TddltePredefCpLengthDepInfo"/> on<see cref="IDataDictionary"/>.
    /// </summary>
    public class TddltePredefCpLengthDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructs a new predefined CP length depinfo object
        /// from property PredefCpLengthMode and the IDataDictionary Dictionary
        /// </summary>
        /// <param name="data">The data dictionary conatining data objects</param>
        public TddltePredefCpLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("PredefCpLengthMode"), data, new string[] {"ModeLTEPresetToStandardState", "DemodLTELinkType" })
        {
            // Looked up with as, so a missing or wrongly typed entry stays null until Adjust
            // dereferences it.
            m_predefCPLength = data["PredefCpLengthMode"] as IEnumParameter;
            m_bwType = data["ModeLTEPresetToStandardState"] as IEnumParameter;
            m_linkType = data["DemodLTELinkType"] as IEnumParameter;
        }
        
        /// <summary>
        /// Performs all adjustments necessary to ensure dependencies conditions are met.
        /// </summary>		
        public override void Adjust()
        {
            base.Adjust();

            // With no instigator (a direct write), the CP length setting stays as the user left
            // it.
            if (base.Instigator == null)
            {
                return;
            }

            // For this bandwidth type on downlink, CP length is forced to Normal and locked. Every
            // other combination unlocks it but keeps the current value.
            if ((LteBWType)m_bwType.Value == LteBWType._2017_10_10 &&
                (LteLinkType)m_linkType.Value == LteLinkType.Downlink)
            {
                m_predefCPLength.Value = PreCpLengthMode.Normal;
                m_predefCPLength.Enabled = false;
            }
            else
            {
                m_predefCPLength.Enabled = true;
            }
        }

        private IEnumParameter m_predefCPLength;
        private IEnumParameter m_bwType;
        private IEnumParameter m_linkType;
    }
}
