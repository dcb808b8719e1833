/*
 * Sets up the 12 markers of the power-versus-time measurement on the RF envelope trace, and gives
 * each marker's X value its own step and knob behavior. The step provider moves a marker by one
 * tenth of the capture time for each step. The knob provider moves it by the actual sample
 * interval times the tick count. Both read the data dictionary on every call, so they follow the
 * current capture settings. In the WPF presentation, an "All Off" action is also registered that
 * turns every marker type to Off.
 */
namespace BriroDor.Measurements.LtePvT
{
    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog;
    using BriroDor.InstInterfaces;
    using BriroDor.Utils;
    using System;
    using System.ComponentModel;
    using System.Drawing.Printing;
    using System.Runtime.CompilerServices;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using BriroDor.GpsaEngine;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;

    [DesignerCategory("")]
    public class StateFactoryMarker : CommonMarkerStateFactory
    {
        protected ImmediateAction _markerAllOff;

        public StateFactoryMarker(MarkerDataHandler dataHandler, 
                                  IDataDictionary data) 
            : base("PVTime", 12, typeof(ExtendedDoubleParameterArray), typeof(ExtendedTimeParameterArray), MarkerTraceType.Rfenvelope, dataHandler)
        {
            // The bound matches the marker count of 12 passed to the base constructor. Each marker
            // gets its own provider instances, all reading the same dictionary.
            for (int i = 0; i < 12; i++)
            {
                m_markerXArray[i].RpgProvider = (new MarkerXRpgProvider(data));
                m_markerXArray[i].StepProvider = (new MarkerXStepProvider(data));
            }

            // Initialize "All Off" markers action.
            if (MeasurementBase.IsWpfPresentation())
            {
                // Only in the WPF presentation is the action created and added to DataDictionary
                // under "AllOffAction". Otherwise _markerAllOff stays null.
                _markerAllOff = new ImmediateAction();
                _markerAllOff.IsArray = false;
                DataDictionary.Add("AllOffAction", _markerAllOff);
                _markerAllOff.CallbackDelegate = new Action(MarkerAllOffHandler);
            }
        }

        private void MarkerAllOffHandler()
        {
            // Does nothing when "MarkerTypeEnum" is missing or is not an IEnumParameterArray.
            IEnumParameterArray markerTypeEnums = DataDictionary["MarkerTypeEnum"] as IEnumParameterArray;

            if (markerTypeEnums != null)
            {
                foreach (IEnumParameter e in markerTypeEnums)
                {
                    e.Value = MarkerDepInfos.MarkerType.Off;
                }
            }
        }
    }

    [DesignerCategory("")]
    public class MarkerXStepProvider : INumericStepProvider<double>
    {
        protected IDataDictionary m_data;
        protected Int32 m_markerIndex;

        public MarkerXStepProvider(IDataDictionary state)
        {
            m_data = state;
        }

        /// <summary>
        /// The step size is a tenth of the capture time, read when each step happens. Only the sign
        /// of stepCount counts, and zero moves down. For example, a 10 ms capture with stepCount 3
        /// gives curVal + 1 ms.
        /// </summary>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            Double newVal = 0;
            Double captureTime = (DicUtil.SafeBind(m_data, "PVT_CaptureTime", typeof(ITimeParameter)) as ITimeParameter).Value;
            Double localStepSize = captureTime / 10;

            if (stepCount > 0)
            {
                newVal = curVal + localStepSize;
            }
            else
            {
                newVal = curVal - localStepSize;
            }

            return newVal;
        }
    }

    [DesignerCategory("")]
    public class MarkerXRpgProvider : INumericStepProvider<double>
    {
        protected IDataDictionary m_data;
        protected Int32 m_markerIndex;

        public MarkerXRpgProvider(IDataDictionary state)
        {
            m_data = state;
        }

        /// <summary>
        /// Moves the value by stepCount sample intervals, so a knob turn can move several samples
        /// at once. For example, a 100 ns interval with stepCount 3 adds 300 ns.
        /// </summary>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            Double newVal = 0;
            Double snapSize = 0;
            var actualSampInterval = m_data["PVT_ActualSampleInterval"] as ITimeParameter;
            if (actualSampInterval != null)
            {
                snapSize = actualSampInterval.Value;
            }
            else
            {
                // Used when "PVT_ActualSampleInterval" is absent or is not an ITimeParameter.
                snapSize = 0.01;
            }

            newVal = curVal + snapSize * stepCount;

            return newVal;
        }
    }
}
