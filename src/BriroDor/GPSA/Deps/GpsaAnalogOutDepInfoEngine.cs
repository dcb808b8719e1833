/*
 * Chooses the auto-mode analog output default from the demodulation type: off for normal demod,
 * demod audio for any other. The default is set before base.Adjust runs, so the base engine works
 * with the new value.
 */
using BriroDor.Measurements;
using BriroDor.Types;
using System;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class GpsaAnalogOutDepInfoEngine : AnalogOutDepInfo.ActionEngine
    {
        public GpsaAnalogOutDepInfoEngine(
            BriroDor.InstInterfaces.IDataDictionary data
            )
            : base(data)
        {
            _demodType = data["DemodType"] as IEnumParameter;
 
        }

        public override void Adjust()
        {
            DemodType demod = (DemodType)_demodType.Value;

            if (demod == DemodType.Normal)
            {
                AutoModeDefault = AnalogOutMode.Off;
            }
            else
            {
                AutoModeDefault = AnalogOutMode.DemodAudio;
            }

            base.Adjust();
        }
        public IEnumParameter DemodTypeParam
        {
            get { return _demodType; }
        }

        private IEnumParameter _demodType;

        /// <summary>
        /// Dependency type for the demod type parameter read in Adjust.
        /// </summary>
        public static readonly Type[] AdditionalSuperiors = new Type[] { typeof(AnalogOutDemodTypeDepInfo) };

    }//end GpsaAnalogOutDepInfoEngine
}
