/*
 * Marks a VSA measurement as a digital demodulation measurement. It passes all construction
 * arguments unchanged to VsaMeasurementBase and overrides only IsDigitalDemod.
 */
using Keysight.SA.Data;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.InstInterfaces;
using Agilent.Physics;
using BriroDor.Graph.DrawEngine;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.VSA
{
    public abstract class VsaDemodMeasurementBase : VsaMeasurementBase
    {
        public VsaDemodMeasurementBase(PhysicsRequestFactory phys,
            IApplication parentApp, IMessageService msgService,
            string dispName, string measName, string scpiName, MeasConfig measConfig)
            : base(phys, parentApp, msgService, dispName, measName, scpiName, measConfig)
        { }

        /// <summary>
        /// Always true here. VsaMeasurementBaseEx returns false for the same property.
        /// </summary>
        public override bool IsDigitalDemod
        {
            get
            {
                return true;
            }
        }
    }
}
