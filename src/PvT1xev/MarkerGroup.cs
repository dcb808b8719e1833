using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Utils;

namespace BriroDor.Measurements.PvT1xev
{
    /// <summary>
    /// This class is to create requreid Marker States and also to extend existing Marker State for particular measurement.
    /// </summary>
    [DesignerCategory("")]
    public class StateFactoryMarkerEvdo : CommonMarkerStateFactory
    {
        #region Public Methods
        /// <summary>
        /// Contructor to create Marker State
        /// </summary>
        /// <param name="dataHandler">A data handler reference.  States should be attached to a data handler where possible</param>
        /// <param name="parentData">DataDictionary (like a Measurement or Trace) where these states get added under </param>
        public StateFactoryMarkerEvdo(MarkerDataHandler dataHandler, IDataDictionary parentData)
            : base("PVTime", 12,
                  typeof(ExtendedAmplitudeParameterArray), typeof(ExtendedTimeParameterArray), 
                  MarkerTraceTypeEvdo.Rfenvelope, dataHandler, parentData)
        {
            //These lines are necessary due to differences in marker X-axis units from average power graph
            for(int k = 0; k < 12; k++)
            {
                // Replace the base knob and step providers so that marker X steps scale with
                // capture time instead of the base axis units.
                m_markerXArray[k].RpgProvider = new MarkerXRpgProvider(parentData);
                m_markerXArray[k].StepProvider = new MarkerXStepProvider(parentData);
            }
        }
        #endregion
    }

    /// <summary>
    /// Marker X step for step keys: one tenth of the capture time per press, so ten presses cross
    /// the whole graph.
    /// </summary>
    [DesignerCategory("")]
    public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        protected IDataDictionary m_data = null;
        protected int m_markerIndex;

        public MarkerXStepProvider(IDataDictionary state)
        {
            m_data = state;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            double newValue = 0.0;
            // Reads capture time on every step, so the size follows the current setting; throws if
            // the binding is not a time parameter.
            double captureTime = (m_data.SafeBind("PVT_CaptureTime", typeof(ITimeParameter)) as ITimeParameter).Value;
            double CaptureTimePoints = captureTime / 10.0; // 10.0 is graph length
            // Only the sign of stepCount is used; any positive count moves one step forward, zero
            // or negative moves one step back.
            double step = CaptureTimePoints;
            if (stepCount > 0)
            {
                newValue = curVal + step;
            }
            else
            {
                newValue = curVal - step;
            }

            return newValue;
        }
    }
    
    /// <summary>
    /// Knob provider: each tick moves capture time divided by 48, so one full turn of 48 ticks
    /// covers the whole capture time.
    /// </summary>
    [DesignerCategory("")]
    public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        protected IDataDictionary m_data = null;
        protected int m_markerIndex;

        public MarkerXRpgProvider(IDataDictionary state)
        {
            m_data = state;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            double newValue = 0.0;
            int RPG_rate = 48; // roller rotation rate = 1 Loop per second  1 tick per 0.0208s 
            double captureTime = m_data.SafeGet<ITimeParameter>("PVT_CaptureTime").Value; 
            double CaptureTimePoints = captureTime / RPG_rate;
            double step = CaptureTimePoints;
                        
            // As with the step keys, only the sign of stepCount matters, not its size.
            if (stepCount > 0)
            {
                newValue = curVal + step;
            }
            else
            {
                newValue = curVal - step;
            }

            return newValue;
        }
    }
}
