/*
 * Normalizes the sweep state array on both first change and adjust. Entry 0 is forced on, and all
 * other entries are cleared when NumOfSweep cannot exceed 1.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    public class SweepStateArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
		IBooleanParameterArray m_SweepStateArray;
        readonly IIntParameter m_NumOfSweep;

        public SweepStateArrayDepInfo( IDataDictionary data )
			: base( data.SafeGet<IParameterArray>("SweepStateArray"), data )
        {
			m_SweepStateArray = (IBooleanParameterArray)this._externalObj;
            m_NumOfSweep = data.SafeGet<IIntParameter>("NumOfSweep");
        }

        public override void FirstChange()
        {
            DoAdjust();
        }

        public override void Adjust()
        {
            DoAdjust();
        }
        void DoAdjust()
        {
			// Entry 0 must stay on, which matches CaptureTimeDepInfo counting entry 0 whatever its
			// flag.
			if ( m_SweepStateArray[0].Value == false )
				m_SweepStateArray[0].Value = true;

            // This depends on the parameter's MaxValue, not its current Value. It scans the
            // array's actual Size.
            if (m_NumOfSweep.MaxValue == 1  ) 
            {
				for ( int i = 1; i < m_SweepStateArray.Size; i++ )
                {
					if ( m_SweepStateArray[i].Value == true )
						m_SweepStateArray[i].Value = false;
                }
            }
        }
    }
}
