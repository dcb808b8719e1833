// This class is used to construct the state for Scale 
using BriroDor.InstInterfaces; 
using Keysight.SA.Data;
using Common = BriroDor.Measurements.Common;
using System.Collections;
using BriroDor.Application;
using BriroDor.UI;

namespace BriroDor.Measurements.DDemod
{
    public partial class ScaleStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Shared by the trace types rather than kept per trace. It is protected, so other partial
        /// parts and derived factories can reach it.
        /// </summary>
        protected IDoubleParameter _displaySymbolInterval;
        //EyeDiagram  
        private IDoubleParameter _xScaleRefEyeDiagram;
        /// <summary>
        /// The X axis of each trace is set by a reference, a full width, a reference position, an
        /// auto flag and a time unit. The Y axis is set by a reference, a per-division step, a
        /// reference position and an auto flag.
        /// </summary>
        private IDoubleParameter _xScaleWidthEyeDiagram;
        private IEnumParameter _xScaleRefPosEyeDiagram;
        private IBooleanParameter _xScaleAutoEyeDiagram;
        private IEnumParameter _xScaleTimeUnitEyeDiagram;

        private IDoubleParameter _yScaleRefEyeDiagram;
        private IDoubleParameter _yScaleDivEyeDiagram;
        private IEnumParameter _yScaleRefPosEyeDiagram;
        private IBooleanParameter _yScaleAutoEyeDiagram;

        //IQMeasConstln
        private IDoubleParameter _xScaleRefIqMeasConstln;
        private IDoubleParameter _xScaleWidthIqMeasConstln;
        private IEnumParameter _xScaleRefPosIqMeasConstln;
        private IBooleanParameter _xScaleAutoIqMeasConstln;
        private IEnumParameter _xScaleTimeUnitIqMeasConstln;
         
        private IDoubleParameter _yScaleRefIqMeasConstln;
        private IDoubleParameter _yScaleDivIqMeasConstln;
        private IEnumParameter _yScaleRefPosIqMeasConstln;
        private IBooleanParameter _yScaleAutoIqMeasConstln;

        //IQRefConstln
        private IDoubleParameter _xScaleRefIqRefConstln;
        private IDoubleParameter _xScaleWidthIqRefConstln;
        private IEnumParameter _xScaleRefPosIqRefConstln;
        private IBooleanParameter _xScaleAutoIqRefConstln;
        private IEnumParameter _xScaleTimeUnitIqRefConstln;

        private IDoubleParameter _yScaleRefIqRefConstln;
        private IDoubleParameter _yScaleDivIqRefConstln;
        private IEnumParameter _yScaleRefPosIqRefConstln;
        private IBooleanParameter _yScaleAutoIqRefConstln;

        //IQMeasTime
        private IDoubleParameter _xScaleRefIqMeasTime;
        private IDoubleParameter _xScaleWidthIqMeasTime;
        private IEnumParameter _xScaleRefPosIqMeasTime;
        private IBooleanParameter _xScaleAutoIqMeasTime;
        private IEnumParameter _xScaleTimeUnitIqMeasTime;

        private IDoubleParameter _yScaleRefIqMeasTime;
        private IDoubleParameter _yScaleDivIqMeasTime;
        private IEnumParameter _yScaleRefPosIqMeasTime;
        private IBooleanParameter _yScaleAutoIqMeasTime;

        //IQRefTime
        private IDoubleParameter _xScaleRefIqRefTime;
        private IDoubleParameter _xScaleWidthIqRefTime;
        private IEnumParameter _xScaleRefPosIqRefTime;
        private IBooleanParameter _xScaleAutoIqRefTime;
        private IEnumParameter _xScaleTimeUnitIqRefTime;

        private IDoubleParameter _yScaleRefIqRefTime;
        private IDoubleParameter _yScaleDivIqRefTime;
        private IEnumParameter _yScaleRefPosIqRefTime;
        private IBooleanParameter _yScaleAutoIqRefTime;

        //IQRawEnv
        private ITimeParameter _xScaleRefIqRawEnv;
        /// <summary>
        /// The envelope traces use typed time and amplitude parameters instead of plain doubles, so
        /// their values carry units.
        /// </summary>
        private ITimeParameter _xScaleWidthIqRawEnv;
        private IEnumParameter _xScaleRefPosIqRawEnv;
        private IBooleanParameter _xScaleAutoIqRawEnv;
        private IEnumParameter _xScaleTimeUnitIqRawEnv;

        /// <summary>
        /// The envelope Y reference is an absolute amplitude, while the per-division step is a
        /// relative amplitude, a step size rather than a level.
        /// </summary>
        private IAmplitudeParameter _yScaleRefIqRawEnv;
        private IRelativeAmplitudeParameter _yScaleDivIqRawEnv;
        private IEnumParameter _yScaleRefPosIqRawEnv;
        private IBooleanParameter _yScaleAutoIqRawEnv;

        //IQSearchEnv
        private ITimeParameter _xScaleRefIqSearchEnv;
        private ITimeParameter _xScaleWidthIqSearchEnv;
        private IEnumParameter _xScaleRefPosIqSearchEnv;
        private IBooleanParameter _xScaleAutoIqSearchEnv;
        private IEnumParameter _xScaleTimeUnitIqSearchEnv;

        private IAmplitudeParameter _yScaleRefIqSearchEnv;
        private IRelativeAmplitudeParameter _yScaleDivIqSearchEnv;
        private IEnumParameter _yScaleRefPosIqSearchEnv;
        private IBooleanParameter _yScaleAutoIqSearchEnv;

        //IQTime
        private ITimeParameter _xScaleRefIqTimeEnv;
        private ITimeParameter _xScaleWidthIqTimeEnv;
        private IEnumParameter _xScaleRefPosIqTimeEnv;
        private IBooleanParameter _xScaleAutoIqTimeEnv;
        private IEnumParameter _xScaleTimeUnitIqTimeEnv;

        private IAmplitudeParameter _yScaleRefIqTimeEnv;
        private IRelativeAmplitudeParameter _yScaleDivIqTimeEnv;
        private IEnumParameter _yScaleRefPosIqTimeEnv;
        private IBooleanParameter _yScaleAutoIqTimeEnv;
 
        //Spectrum
        protected IAmplitudeParameter _yScaleRefInstSpectrum;
        /// <summary>
        /// Only the instantaneous spectrum has an absolute amplitude reference. The measured,
        /// reference and error spectra use relative amplitude references.
        /// </summary>
        protected IRelativeAmplitudeParameter _yScaleRefIqMeasSpectrum;
        protected IRelativeAmplitudeParameter _yScaleRefIqRefSpectrum;
        protected IRelativeAmplitudeParameter _yScaleRefEvmSpectrum;

        protected IRelativeAmplitudeParameter _yScaleDivInstSpectrum;
        protected IRelativeAmplitudeParameter _yScaleDivIqMeasSpectrum;
        protected IRelativeAmplitudeParameter _yScaleDivIqRefSpectrum;
        protected IRelativeAmplitudeParameter _yScaleDivEvmSpectrum;

        /// <summary>
        /// Spectrum reference positions and auto flags are grouped by kind rather than by trace.
        /// When adding a spectrum trace, add one field to each of the reference, division,
        /// position, auto, frequency reference, width and time unit groups.
        /// </summary>
        protected IEnumParameter _yScaleRefPosInstSpectrum;
        protected IEnumParameter _yScaleRefPosIqMeasSpectrum;
        protected IEnumParameter _yScaleRefPosIqRefSpectrum;
        protected IEnumParameter _yScaleRefPosEvmSpectrum;
        protected IBooleanParameter _yScaleAutoInstSpectrum;
        protected IBooleanParameter _yScaleAutoIqMeasSpectrum;
        protected IBooleanParameter _yScaleAutoIqRefSpectrum;
        protected IBooleanParameter _yScaleAutoEvmSpectrum;

        /// <summary>
        /// Spectrum X axes are frequencies, yet each still has its own time unit field, as every
        /// other trace does.
        /// </summary>
        protected IFrequencyParameter _xScaleRefInstSpectrum;
        protected IFrequencyParameter _xScaleRefIqMeasSpectrum;
        protected IFrequencyParameter _xScaleRefIqRefSpectrum;
        protected IFrequencyParameter _xScaleRefEvmSpectrum;

        protected IFrequencyParameter _xScaleWidthInstSpectrum;
        protected IFrequencyParameter _xScaleWidthIqMeasSpectrum;
        protected IFrequencyParameter _xScaleWidthIqRefSpectrum;
        protected IFrequencyParameter _xScaleWidthEvmSpectrum;

        protected IEnumParameter _xScaleRefPosInstSpectrum;
        protected IEnumParameter _xScaleRefPosIqMeasSpectrum;
        protected IEnumParameter _xScaleRefPosIqRefSpectrum;
        protected IEnumParameter _xScaleRefPosEvmSpectrum;
        protected IBooleanParameter _xScaleAutoInstSpectrum;
        protected IBooleanParameter _xScaleAutoIqMeasSpectrum;
        protected IBooleanParameter _xScaleAutoIqRefSpectrum;
        protected IBooleanParameter _xScaleAutoEvmSpectrum;

        protected IEnumParameter _xScaleTimeUnitInstSpectrum;
        protected IEnumParameter _xScaleTimeUnitIqMeasSpectrum;
        protected IEnumParameter _xScaleTimeUnitIqRefSpectrum;
        protected IEnumParameter _xScaleTimeUnitEvmSpectrum;

        //Mag                 
        protected IDoubleParameter _yScaleDivMag;
        protected IDoubleParameter _yScaleDivPhase;
        protected IDoubleParameter _yScaleDivEvm;

        protected IDoubleParameter _yScaleRefMag;
        protected IDoubleParameter _yScaleRefPhase;
        protected IDoubleParameter _yScaleRefEvm;

        protected IEnumParameter _yScaleRefPosMag;
        protected IEnumParameter _yScaleRefPosPhase;
        protected IEnumParameter _yScaleRefPosEvm;
        protected IBooleanParameter _yScaleAutoMag;
        protected IBooleanParameter _yScaleAutoPhase;
        protected IBooleanParameter _yScaleAutoEvm;

        protected IDoubleParameter _xScaleWidthMag;
        protected IDoubleParameter _xScaleWidthPhase;
        protected IDoubleParameter _xScaleWidthEvm;

        protected IDoubleParameter _xScaleRefMag;
        protected IDoubleParameter _xScaleRefPhase;
        protected IDoubleParameter _xScaleRefEvm;

        protected IEnumParameter _xScaleRefPosMag;
        protected IEnumParameter _xScaleRefPosPhase;
        protected IEnumParameter _xScaleRefPosEvm;
        protected IBooleanParameter _xScaleAutoMag;
        protected IBooleanParameter _xScaleAutoPhase;
        protected IBooleanParameter _xScaleAutoEvm;
        protected IEnumParameter _xScaleTimeUnitMag;
        protected IEnumParameter _xScaleTimeUnitPhase;
        protected IEnumParameter _xScaleTimeUnitEvm;

        //Magnitude Errors  
        protected IRelativeAmplitudeParameter _yScaleDivAmptdVsFreq;
        protected IDoubleParameter _yScaleDivPhaseVsFreq;
        protected IDoubleParameter _yScaleDivGroupDelayVsFreq;

        protected IRelativeAmplitudeParameter _yScaleRefAmptdVsFreq;
        protected IDoubleParameter _yScaleRefPhaseVsFreq;
        protected IDoubleParameter _yScaleRefGroupDelayVsFreq;

        protected IEnumParameter _yScaleRefPosAmptdVsFreq;
        protected IEnumParameter _yScaleRefPosPhaseVsFreq;
        protected IEnumParameter _yScaleRefPosGroupDelayVsFreq;
        protected IBooleanParameter _yScaleAutoAmptdVsFreq;
        protected IBooleanParameter _yScaleAutoPhaseVsFreq;
        protected IBooleanParameter _yScaleAutoGroupDelayVsFreq;

        /// <summary>
        /// The X axes of the frequency response traces are frequencies, unlike the other error
        /// traces, whose X axes are plain doubles.
        /// </summary>
        protected IFrequencyParameter _xScaleWidthAmptdVsFreq;
        protected IFrequencyParameter _xScaleWidthPhaseVsFreq;
        protected IFrequencyParameter _xScaleWidthGroupDelayVsFreq;

        protected IFrequencyParameter _xScaleRefAmptdVsFreq;
        protected IFrequencyParameter _xScaleRefPhaseVsFreq;
        protected IFrequencyParameter _xScaleRefGroupDelayVsFreq;

        protected IEnumParameter _xScaleRefPosAmptdVsFreq;
        protected IEnumParameter _xScaleRefPosPhaseVsFreq;
        protected IEnumParameter _xScaleRefPosGroupDelayVsFreq;
        protected IBooleanParameter _xScaleAutoAmptdVsFreq;
        protected IBooleanParameter _xScaleAutoPhaseVsFreq;
        protected IBooleanParameter _xScaleAutoGroupDelayVsFreq;
        protected IEnumParameter _xScaleTimeUnitAmptdVsFreq;
        protected IEnumParameter _xScaleTimeUnitPhaseVsFreq;
        protected IEnumParameter _xScaleTimeUnitGroupDelayVsFreq;

        /// <summary>
        /// The equaliser impulse Y axis is a relative amplitude, while its X axis is a plain
        /// double.
        /// </summary>
        protected IRelativeAmplitudeParameter _yScaleDivEqImpulse;
        protected IRelativeAmplitudeParameter _yScaleRefEqImpulse;
        protected IEnumParameter _yScaleRefPosEqImpulse;
        protected IBooleanParameter _yScaleAutoEqImpulse;

        protected IDoubleParameter _xScaleWidthEqImpulse;
        protected IDoubleParameter _xScaleRefEqImpulse;
        protected IEnumParameter _xScaleRefPosEqImpulse;
        protected IBooleanParameter _xScaleAutoEqImpulse;

        protected IEnumParameter _xScaleTimeUnitEqImpulse;

        /// <summary>
        /// Passed in at construction and kept for the factory's lifetime. Nothing shown changes it
        /// after the constructor.
        /// </summary>
        private int _maxNumberOfSymbols;

        #region Constructor
        /// <summary>
        /// Sets up the scale state for every trace type of the demodulation measurement. The symbol
        /// limit is given here and not read back later, so one factory instance serves one limit
        /// for its whole life.
        /// </summary>
        public ScaleStateFactory(IDataDictionary dict, Hashtable platform, string scpiName, int maxNumberOfSymbols)
            : base("ScaleStateFactory")
        {
            // The limit is stored before Initialize is called, so any use of it during
            // initialisation sees the passed value rather than the default zero of an int field.
            _maxNumberOfSymbols = maxNumberOfSymbols;
            Initialize(dict, platform, scpiName);
        }
        #endregion
   }
}
