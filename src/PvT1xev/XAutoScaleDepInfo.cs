/*
 * Template for the X auto-scale switches: a derived class names the boolean key, and FirstChange
 * calls the overridable AutoScaling only while that switch is true. The base AutoScaling does
 * nothing, so a subclass without an override has no effect here.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public abstract class XAutoScaleDepInfo : DataObjDepInfo
    {
        public XAutoScaleDepInfo(IDataDictionary data, string key) : base(PickExternalObject(data, key), data)
        {
        }

        private static IBooleanParameter PickExternalObject(IDataDictionary data, string key)
        {
            return data.SafeGet<IBooleanParameter>(key);
        }

        public override void FirstChange()
        {
            if (((IBooleanParameter) ExternalObject).Value)
                AutoScaling();
        }

        protected virtual void AutoScaling()
        {
        }
    }
}
