/*
 * Turns the parent application's PonPersRecalled event into a dependency change, so dep infos that
 * name this type as superior re-adjust after a recall.
 */
using System;
using Common.DR;
using BriroDor.Application;

namespace BriroDor.Measurements
{
    public class PonRecallEventDepInfo : DependencyInfo
    {
        public PonRecallEventDepInfo(BriroDor.Application.IMeasurement meas)
        {
            ApplicationBase _application = (ApplicationBase)(meas.ParentApplication);
            _application.PonPersRecalled += new EventHandler(OnChanged);
        }
    }
}
