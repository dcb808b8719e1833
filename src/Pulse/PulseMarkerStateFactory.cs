/*
 * Builds the pulse measurement's marker parameters for twelve markers backed by a
 * PulseMarkerDataHandler. It registers the all-off, peak, next-peak and minimum actions in the
 * data dictionary and binds each one to a SCPI command. It also gives every marker X parameter
 * knob and step providers, whose increments the handler computes from the selected marker's trace.
 */
using System;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Pulse
{
    internal class PulseMarkerStateFactory : CommonMarkerStateFactory
    {
        public PulseMarkerStateFactory(string scpiName, PulseMarkerDataHandler dataHandler)
            : base(scpiName, PulseMarkerDataHandler.NumberOfMarkers, typeof(ExtendedDoubleParameterArray),
                typeof (ExtendedDoubleParameterArray), TraceData.AmplitudeMeasTime, dataHandler)
        {
            // Header for the indexed marker commands, with the marker count inside the angle
            // brackets.
            string cmdHeader = ":CALCulate:PULSe:MARKer<" + PulseMarkerDataHandler.NumberOfMarkers + ">:";

            // All-off acts on every marker, so unlike the others it is not an array action and
            // takes no marker number.
            var allOffAction = new ImmediateAction { CallbackDelegate = new Action(dataHandler.MarkerAllOff) };
            DataDictionary.Add("AllOffAction", allOffAction);
            _scpiExtender.SetImmediateActionCommand(allOffAction, ":CALCulate:PULSe:MARKer<>:AOFF");

            // Array actions pass a marker number to the handler, which subtracts one to get the
            // index.
            var peakSearchAction = new ImmediateAction { IsArray = true, CallbackDelegate = new Action<int>(dataHandler.MarkerMax) };
            DataDictionary.Add("PeakSearchAction", peakSearchAction);
            _scpiExtender.SetImmediateActionCommand(peakSearchAction, cmdHeader + "MAXimum");

            var nextPeakAction = new ImmediateAction { IsArray = true, CallbackDelegate = new Action<int>(dataHandler.MarkerNextLower) };
            DataDictionary.Add("NextPeakAction", nextPeakAction);
            _scpiExtender.SetImmediateActionCommand(nextPeakAction, cmdHeader + "MAXimum:NEXT");

            var minSearchAction = new ImmediateAction { IsArray = true, CallbackDelegate = new Action<int>(dataHandler.MarkerMin) };
            DataDictionary.Add("MinSearchAction", minSearchAction);
            _scpiExtender.SetImmediateActionCommand(minSearchAction, cmdHeader + "MINimum");

            // Both providers are created for each marker but read the handler's currently selected
            // marker, not marker i.
            for (int i = 0; i < PulseMarkerDataHandler.NumberOfMarkers; i++)
            {
                ((INumericParameter)m_markerXArray[i]).RpgProvider = new MarkerXRpgProvider(dataHandler);
                ((INumericParameter)m_markerXArray[i]).StepProvider = new MarkerXStepProvider(dataHandler);
            }
        }

        /// <summary>
        /// Knob provider: moves X by whole sample spacings, stepCount at a time.
        /// </summary>
        private class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private readonly PulseMarkerDataHandler _dataHanlder;

            public MarkerXRpgProvider(PulseMarkerDataHandler dataHandler)
            {
                _dataHanlder = dataHandler;
            }

            public double GetNextValue(double currentValue, int stepCount)
            {
                return currentValue + _dataHanlder.GetXRpgTick() * stepCount;
            }
        }

        /// <summary>
        /// Step-key provider: moves X by tenths of the trace span, rpgCount at a time.
        /// </summary>
        private class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private readonly PulseMarkerDataHandler _dataHanlder;

            public MarkerXStepProvider(PulseMarkerDataHandler dataHandler)
            {
                _dataHanlder = dataHandler;
            }

            public double GetNextValue(double currentValue, int rpgCount)
            {
                return currentValue + _dataHanlder.GetXStep() * rpgCount;
            }
        }
    }
}
