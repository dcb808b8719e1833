/*
 * Creates the CGSM calculate state, which holds one integer parameter keyed NameStrings.FreqIndex.
 * The parameter picks a frequency from 1 to 8, starts and defaults at 1, keeps its value through
 * preset, and is exposed over SCPI as :CALCulate:CGSM:PVTime:MASK:SELect.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using System.ComponentModel;

namespace BriroDor.Measurements.CombinedGsm
{
    [DesignerCategory( "" )]
    public class CalcStateFactory : StateFactoryBase
    {
        //  add appropriate data objects to control your measurement here
        IIntParameter m_FreqIndex;

        public CalcStateFactory()
            : base( "CalcStateFactory" )
        {
            // The parameter must be created before Initialize registers it, or SetScpiCommand
            // would receive a null field.
            DefineDataObjects();
            Initialize();
        }

        private void DefineDataObjects()
        {
            m_FreqIndex = new IntParameter();
            m_FreqIndex.Key = NameStrings.FreqIndex;
            m_FreqIndex.DisplayName = "Select Frequency";
            m_FreqIndex.FormatString = "{0:D}";
            m_FreqIndex.MinValue = 1;
            m_FreqIndex.MaxValue = 8;
            m_FreqIndex.DefaultValue = 1;
            m_FreqIndex.Value = m_FreqIndex.DefaultValue;
            m_FreqIndex.SaveRecallType = SaveRecallType.RetainedInPreset;
        }

        private void Initialize()
        {
            string nodeStr = ":CALCulate:CGSM";
            SetupScpiCommand( nodeStr );
        }

        protected void SetupScpiCommand( string node )
        {
            SetScpiCommand( m_FreqIndex, node + ":PVTime:MASK:SELect" );
        }
    }
}
