/*
 * Ties the Extended member of the PredefCpLengthMode enum to the value of
 * DemodLTEDwGPUpLengthConfig. Both parameters are fetched by key once in the constructor. The work
 * happens only in FirstChange, after the base FirstChange has run.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Configured D/W and G and P for DL, input from UI
    /// </summary>    
    [MeasurementScpiDepInfoInfo(LteCommonMeas.PredefDSGUpConfigKey, new[]{LteCommonMeas.PredefGPLengthModeKey})]
    [MeasurementScpiDepInfoInfo(LteCommonMeas.PredefDmrsConfigKey, new[] { LteCommonMeas.PredefGPLengthModeKey })]
    public class TddlteDwGPUpConfigDepInfo : DataObjDepInfo
    {     
        private IEnumParameter m_predefCPLength;         
        private IEnumParameter m_predefDGULength;

        public TddlteDwGPUpConfigDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("DemodLTEDwGPUpLengthConfig"), data)
        {
            m_predefDGULength = data["DemodLTEDwGPUpLengthConfig"] as IEnumParameter;
            m_predefCPLength = data["PredefCpLengthMode"] as IEnumParameter;
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // The configuration is compared as an integer. For example, 7 disables the Extended
            // member, while 6 or lower enables it. Only the member's Enabled flag changes, never
            // the current value of the CP length parameter.
            if ((int)m_predefDGULength.Value > 6) //DGU extended
            {
                //enabled = false   member = extended
                m_predefCPLength.Members[PreCpLengthMode.Extended].Enabled = false;
            }
            else //DGU Normal
            {
                //enabled = true   member = extended
               m_predefCPLength.Members[PreCpLengthMode.Extended].Enabled = true;
            }         


        } 
    } 
}
