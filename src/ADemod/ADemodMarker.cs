/*
 * Two sequencer actions work on marker arrays fetched by key from a shared data dictionary when
 * each is constructed. One turns every active marker off and selects marker 1. The other copies
 * one marker's X value into the center frequency. The mode, state, X and trace arrays are indexed
 * in parallel, so the entries at one index describe a single marker. The center-frequency action
 * takes a one-based marker number and refuses markers that are not on the RF spectrum trace.
 */
namespace BriroDor.Measurements.ADemod
{
    using System.Drawing;
    using Keysight.Ccl.Api;
    using Keysight.Ccl.Api.UI.Scpi;
    using BriroDor.Types;                                     //for MarkerMode enum
    using BriroDor.InstInterfaces;
    using BriroDor.Serialize;
    using Keysight.SA.Data;
    using BriroDor.Instrument.Shared;
    using BriroDor.Plugin;

    //class MarkerAllOffImmAction is called whenever mkr -> all OFF is executed from SCPI commands.
    public class MarkerAllOffImmAction
    {
        private IIntParameter m_selectMarker;
        private IEnumParameterArray m_markerMode;
        private IBooleanParameterArray m_markerState;

        public MarkerAllOffImmAction(BriroDor.InstInterfaces.IDataDictionary data)
        {
            m_selectMarker = data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerMode = data.SafeGet<IEnumParameterArray>("MarkerMode");
            m_markerState = data.SafeGet<IBooleanParameterArray>("MarkerState");
        }

        public void Execute()
        {

            // The loop runs over the mode array's size and uses the same index in the state array,
            // so the state array is assumed to be at least as long.
            for (int i = 0; i < m_markerMode.Size; i++)
            {
                // Only markers that are not already Off are written, and each one has its mode and
                // its on/off flag cleared together.
                if ( (MarkerMode)m_markerMode[i].Value != MarkerMode.Off )
                {
                    m_markerMode[i].Value = MarkerMode.Off;
                    m_markerState[i].Value = false;
                }
            }

            // The selection goes back to marker 1 whether or not any marker was on.
            m_selectMarker.Value = 1;
        }
    }


    //class MarkerToCenterFreq is called whenever mkr -> CF is executed from SCPI commands.
    public class MarkerToCFImmAction
    {
        private IDataDictionary m_data;
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerMode;
        private IBooleanParameterArray m_markerState;
        private ITimeFreqParameterArray m_markerX;
        private IEnumParameterArray m_markerTrace;

        public MarkerToCFImmAction(BriroDor.InstInterfaces.IDataDictionary data)
        {
            m_data = data;
            m_selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerMode = data.SafeGet<IEnumParameterArray>("MarkerMode");
            m_markerState = data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerX= data.SafeGet<ITimeFreqParameterArray>("MarkerX");
            m_markerTrace = data.SafeGet<IEnumParameterArray>("MarkerTraceNum");
        }

        //Function to be executed by the sequencer
        public void Execute(int mkrNum)
        {
            IFrequencyParameter freq;
            // Marker numbers start at 1 and array slots at 0, so marker 3 reads index 2; no range
            // check is made here.
            int mArrayInd = mkrNum-1;

            //ensure normal marker is only working with normal traces
            if( (m_data as ISaveRecallable).Name != "FMSTereo")
            {
                if ( (MarkerTrace)m_markerTrace[mArrayInd].Value != MarkerTrace.RfSpectrum)
                {
                    IMessageService SMI = InstrumentServiceProvider.GetService<IMessageService>() as IMessageService ;
                    SMI.PostErrorMsg( ScpiStatusNumber.SettingsConflict, "Mkr->CF only available for RF spectrum trace");
                    return;
                }
            }
            else
            {
                // A dictionary named "FMSTereo" stores trace numbers in a different enum, so the
                // same slot is cast to MarkerTrace_Stereo instead.
                if ( (MarkerTrace_Stereo)m_markerTrace[mArrayInd].Value != MarkerTrace_Stereo.RfSpectrum)
                {
                    IMessageService SMI = InstrumentServiceProvider.GetService<IMessageService>() as IMessageService ;
                    SMI.PostErrorMsg( ScpiStatusNumber.SettingsConflict, "Mkr->CF only available for RF spectrum trace");
                    return;
                }
            }

            // A marker that was Off becomes Normal and on before its X value is used.
            if ( (MarkerMode)m_markerMode[mArrayInd].Value == MarkerMode.Off )
            {
                m_markerMode[mArrayInd].Value = MarkerMode.Normal;
                m_markerState[mArrayInd].Value = true;
            }

            freq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            // If X is NaN, the center frequency is left unchanged, but the marker is still turned
            // on and selected.
            if (!double.IsNaN(m_markerX[mArrayInd].Value))
            {
                freq.Value = m_markerX[mArrayInd].Value;
            }
            // Writing only when the value differs avoids reassigning an unchanged selection.
            if( m_selectedMarker.Value != mkrNum )
                m_selectedMarker.Value = mkrNum;
        }
    }

}
