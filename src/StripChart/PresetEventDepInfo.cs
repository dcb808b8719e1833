/*
 * Makes an instrument preset an instigator: each constructor connects the inherited OnChanged
 * handler to the preset event through the EventConnectionManager. RbwDepInfo lists this type as a
 * superior for that reason.
 */
using System;

using BriroDor.PlatformDatabase;
using BriroDor.Application;
using BriroDor.Utils;
using Common;
using Common.DR;

namespace BriroDor.Measurements.StripChart
{
    using Instrument = BriroDor.InternalSource.Instrument;

    public class PresetEventDepInfo : DependencyInfo
    {
        public PresetEventDepInfo(MeasurementBase meas,
                                    EventConnectionManager eventsmanager)
        {
            // Subscribes on the measurement's parent application; the other constructor takes the
            // application directly.
            eventsmanager.Add(meas.ParentApplication, new EventHandler(OnChanged),
                                Instrument.PresettedEventName);
        }

        public PresetEventDepInfo(IApplication app, EventConnectionManager eventsmanager)
        {
            eventsmanager.Add(app, new EventHandler(OnChanged),
                                Instrument.PresettedEventName);
        }
    }
}
