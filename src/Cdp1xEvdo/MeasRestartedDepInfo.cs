/*
 * Ties a dependency node to a Cdp1xEvdoMeasurement, so that the node's inherited OnChanged handler
 * runs each time the measurement raises RestartedDepInfoOnChangedEvent.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using Common.DR;
using Common;
using Keysight.SA.Data;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;
using Agilent.Physics;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.Interfaces;
using BriroDor.GpsaTypes;

#endregion

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class MeasRestartedDepInfo :DependencyInfo
    {
        public MeasRestartedDepInfo(Cdp1xEvdoMeasurement cdpMeas)            
        {
            // Nothing here detaches this handler afterwards.
            cdpMeas.RestartedDepInfoOnChangedEvent += new EventHandler(OnChanged);            
        }
    }  
}
