/*
 * Supplies unit choices for the measurement's parameters: amplitudes offer dBm and W, temperatures
 * offer K, °C and °F, and other double values use the base provider's lists. In each case shown
 * here the displayed and actual lists are equal.
 */
using BriroDor.Types;
using BriroDor.InstInterfaces;

using NoiseFigure = BriroDor.Measurements.NoiseFigure;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;

namespace BriroDor.Measurements.NoiseFigure
{
    class NoiseFigureTerminations: TerminationsProvider 
    {

        public NoiseFigureTerminations()
            : base()
        { }

        public NoiseFigureTerminations(IDataDictionary data)
            : base(data)
        { }

        /// <summary>
        /// Applies to every amplitude parameter, whatever obj is.
        /// </summary>
        public override void GetTermination(IAmplitudeParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            displayTerms = new string[] { "dBm", "W" };
            actualTerms = new string[] { "dBm", "W" };
            defaultTerm = "dBm";
        }

        public override void GetTermination(IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // A temperature parameter also arrives through this double overload, so it is singled
            // out here; every other parameter gets the base lists.
            if (obj is ITemperatureParameter)
            {
                displayTerms = new string[] { "K", "°C", "°F" };
                actualTerms = new string[] { "K", "°C", "°F" };
                defaultTerm = "K";
                
            }
            else
                base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }
    }

}
