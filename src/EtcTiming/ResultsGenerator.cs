/*
 * Moves timing results from the MAC engine into data dictionary parameters in two stages.
 * GetMacResults copies the trace into a private buffer and writes the scalar metrics into their
 * parameters. Go then publishes the buffered trace to the visible trace parameter.
 * PrepareResources must allocate the buffer first, and Metrics reads the parameters back in a
 * fixed order for read/fetch and serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.GpsaEngine;
using BriroDor.Vsa;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.EtcTiming
{
    public class ResultsGenerator
    {
        /// <summary>
        /// Parameters are looked up once by key here. A key of the wrong type throws on the direct
        /// casts but leaves a null field on the as-casts.
        /// </summary>
        public ResultsGenerator(BriroDor.MAC.EtcTiming macMeas, IDataDictionary data, IMeasurementStatusBitsManager statusBitsMgr, int maxAcqPoints,
            ArrayManager<double> arrayManagerDouble, ArrayManager<float> arrayManagerFloat)
        {
            _MacMeas = macMeas;
            _Data = data;
            _statusBitsManager = statusBitsMgr;
            _MaxAcqPoints = maxAcqPoints;
            _ArrayManagerDouble = arrayManagerDouble;
            _ArrayManagerFloat = arrayManagerFloat;

            _ETCTimingTrace = (SAListParameter<double>)_Data["TIM_TimingTrace"];
            _ETCTimingTraceLength = (IIntParameter)_Data["TIM_TimingTraceLength"];

            _averageState = (IBooleanParameter)_Data["Average State"];
            _averageCounter = (IIntParameter)_Data["Average Counter"];

            _AmplitudeRatio = _Data["TIM_AmplitudeRatio"] as Keysight.SA.Data.IDoubleParameter;
            _AmplitudeRatioDB = _Data["TIM_AmplitudeRatioDB"] as Keysight.SA.Data.IDoubleParameter;
            _TimeRatio = _Data["TIM_TimeRatio"] as Keysight.SA.Data.IDoubleParameter;
            _Threshold = _Data["TIM_Threshold"] as Keysight.SA.Data.IDoubleParameter;
            _ModulationIndexInner = _Data["TIM_ModulationIndexInner"] as Keysight.SA.Data.IDoubleParameter;
            _ModulationIndexOuter = _Data["TIM_ModulationIndexOuter"] as Keysight.SA.Data.IDoubleParameter;
            _OnOffRatioInnerDB = _Data["TIM_OnOffRatioInnerDB"] as Keysight.SA.Data.IDoubleParameter;
            _OnOffRatioOuterDB = _Data["TIM_OnOffRatioOuterDB"] as Keysight.SA.Data.IDoubleParameter;
            _PeakPower_dBm = _Data["TIM_PeakPower_dBm"] as Keysight.SA.Data.IDoubleParameter;
        }

        /// <summary>
        /// Gets many results from MAC.
        /// </summary>
        public void GetMacResults()
        {
            // The trace length is the engine's actual point count truncated to int, and the copy
            // is resized to that length before the engine buffer is copied into it.
            _ETCTimingTraceLength.Value = (int)(_MacMeas.Actual_AcquisitionPoints);
            _ETCTimingTrace_Copy.Resize(_ETCTimingTraceLength.Value);
            _MacMeas.ResultBuffer.CopyTo(_ETCTimingTrace_Copy);
           
            _AmplitudeRatio.Value = _MacMeas.AmplitudeRatio;
            _AmplitudeRatioDB.Value = _MacMeas.AmplitudeRatioDB;
            _TimeRatio.Value = _MacMeas.TimeRatio;
            _Threshold.Value = _MacMeas.Threshold;
            _ModulationIndexOuter.Value = _MacMeas.ModulationIndexOuter;
            _ModulationIndexInner.Value = _MacMeas.ModulationIndexInner;
            _OnOffRatioOuterDB.Value = _MacMeas.OnOffRatioOuter;
            _OnOffRatioInnerDB.Value = _MacMeas.OnOffRatioInner;
            _PeakPower_dBm.Value = _MacMeas.PeakPower_dBm;
        }

        /// <summary>
        /// Transfer results to UI variables.  
        /// </summary>
        public void Go()
        {
            // The buffered copy is converted to a list value and published with a single
            // assignment of the trace parameter's value.
            _ETCTimingTrace.Value = ListValueUtil.GetSAListValue(_ETCTimingTrace_Copy);
        }

        /// <summary>
        /// allocate memory (probably onto the ListParameters). 
        /// </summary>
        public void PrepareResources()
        {
            // Allocates room for _MaxAcqPoints doubles in the copy buffer, which is 4,194,304 when
            // the generator is built by EtcTimingMeas.
            _ArrayManagerDouble.AllocSegment(_ETCTimingTrace_Copy, _MaxAcqPoints);
        }

        public void ReleaseResources()
        {
        }

        public ArraySegmentEx<double> ETCTimingTrace_Copy
        {
            get { return _ETCTimingTrace_Copy; }
        }

        /// <summary>
        /// Builds a new array on every read in a fixed order: linear amplitude ratio, time ratio,
        /// threshold, inner then outer modulation index, inner then outer on-off ratio in dB,
        /// amplitude ratio in dB, then peak power. The dB amplitude ratio therefore sits at index
        /// 7, not next to the linear one.
        /// </summary>
        public double[] Metrics
        {
            get 
            {
                return new double[]
                {
                    _AmplitudeRatio.Value,
                    _TimeRatio.Value,
                    _Threshold.Value,
                    _ModulationIndexInner.Value,
                    _ModulationIndexOuter.Value,
                    _OnOffRatioInnerDB.Value,
                    _OnOffRatioOuterDB.Value,
                    _AmplitudeRatioDB.Value,
                    _PeakPower_dBm.Value
                };
            }
        }

        #region Constants-Members
        const double IFGAIN_AUTORANGE_LEVEL = -40.0;    // Use the gain table entry just below this amplitude

        BriroDor.MAC.EtcTiming _MacMeas;
        BriroDor.InstInterfaces.IDataDictionary _Data;
        IMeasurementStatusBitsManager _statusBitsManager;
        int _MaxAcqPoints;
        ArrayManager<double> _ArrayManagerDouble;
        ArrayManager<float> _ArrayManagerFloat;
        //Results
        SAListParameter<double> _ETCTimingTrace;
        IIntParameter _averageCounter;
        IBooleanParameter _averageState;
        IIntParameter _ETCTimingTraceLength;
        IDoubleParameter _TimeRatio;
        IDoubleParameter _AmplitudeRatio;
        IDoubleParameter _AmplitudeRatioDB;
        IDoubleParameter _ModulationIndexInner;
        IDoubleParameter _ModulationIndexOuter;
        IDoubleParameter _OnOffRatioInnerDB;
        IDoubleParameter _OnOffRatioOuterDB;
        IDoubleParameter _Threshold;
        IDoubleParameter _PeakPower_dBm;
        /// <summary>
        /// Created when the object is initialized and only resized or filled afterwards, so the
        /// ETCTimingTrace_Copy getter never returns null.
        /// </summary>
        ArraySegmentEx<double> _ETCTimingTrace_Copy = new ArraySegmentEx<double>();
        #endregion
    }
}
