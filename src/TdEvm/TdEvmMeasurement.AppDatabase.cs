/*
 * Loads the parent application's shared data dictionary and its platform table into this
 * measurement's fields, throwing when the parent exposes no such dictionary.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Physics;

namespace BriroDor.Measurements.TdEvm
{
    public partial class TdEvmMeasurement : MeasurementBase, IEvmMeasurement, IYAutoScalingRequester, IXAutoScalingRequester, IIQCaptureMeasurement
    {
        #region Private members
        private void GetAppDatabase()
        {            
            // The as cast gives null, not an exception, when the parent lacks IDataContainer.
            IDataContainer container = _parentApp as IDataContainer;
            if (container != null)
            {
                m_appDataDictionary = container.DataDictionary;
                // The Hashtable cast throws if the stored entry has another type.
                this.m_platform = (Hashtable)this.m_appDataDictionary["PlatformDatabase"];

            }
            else
            {
                throw new Exception("Could not cast m_parentApp into IDataContainer");
            }
        }
        #endregion
    }
}
