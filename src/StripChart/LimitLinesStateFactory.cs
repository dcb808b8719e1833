/*
 * Sets up strip chart limit checking for three limit lines: a per-line test array defaulting to
 * false, and one fail flag, also false by default, bound to a CALCulate LIMit FAIL command under
 * the measurement node.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.StripChart
{
    [DesignerCategory("")]
    class LimitLinesStateFactory : StateFactoryBase
    {
        private const int NumLimits = 3;
        IBooleanParameterArray m_calcLimitTest;
        IBooleanParameter m_calcLimitFail;


        public LimitLinesStateFactory(string measNode)
            : base("LimitLinesStateFactory")
        {
            // Only the fail flag gets a SCPI command here.
            m_calcLimitTest = new BooleanParameterArray();
            m_calcLimitTest.Key = NameStrings.LimitTest; 
            m_calcLimitTest.Size = NumLimits;
            m_calcLimitTest.DefaultValue = false;

            m_calcLimitFail = new BooleanParameter();
            m_calcLimitFail.Key = NameStrings.LimitFail; 
            m_calcLimitFail.DefaultValue = false;
            SetScpiCommand(m_calcLimitFail, ":CALCulate:" + measNode + ":LIMit:FAIL", false, true);
            
        }
    }
}
