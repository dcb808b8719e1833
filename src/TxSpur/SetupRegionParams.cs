/*
 * Splits a frequency band into four spur search regions around the carrier center frequency and
 * fills each region's start, stop, enabled state and sweep time. It then publishes these as list
 * values on the spur parameters. SetupRegionParams owns the arrays, and for each region Setup
 * creates a CalcRegionSweepTime that receives a copy of the RegionParam struct. That copy still
 * refers to the same four arrays, so its writes land in the arrays that Setup then publishes.
 * Sweep times come from a sweep-time rule fed with the region's RBW and VBW entries and the
 * current detector.
 */
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxSpur
{
    public class SetupRegionParams : ISetupRegionParams
    {
        #region Member Variables

        private RegionParam _regionParam;
        private BandFreqDepInfo.SpurParameters _parameters;

        #endregion
        #region Properties

        public RegionParam RegionParameter
        {
            get
            {
                return _regionParam;
            }
        }

        public double[] StartFreqArray
        {
            get { return _regionParam.StartFreqArray; }
        }

        public double[] StopFreqArray
        {
            get { return _regionParam.StopFreqArray; }
        }

        public bool[] RegionStateArray
        {
            get { return _regionParam.StateArray; }
        }

        public double[] SweepTimeArray
        {
            get { return _regionParam.SweepTimeArray; }
        }

        #endregion
        /// <summary>
        /// Creates four-slot placeholder arrays. Setup overwrites every slot, and region indices 0
        /// to 3 must fit these arrays.
        /// </summary>
        public SetupRegionParams(BandFreqDepInfo.SpurParameters spurParams)
        {
            _regionParam = new RegionParam();
            _parameters = spurParams;
            _regionParam.StartFreqArray = new double[4] { 1, 1, 1, 1 };
            _regionParam.StopFreqArray = new double[4] { 1, 1, 1, 1 };
            _regionParam.StateArray = new bool[4] { true, true, true, true };
            _regionParam.SweepTimeArray = new double[4] { 1, 1, 1, 1 };
        }
        /// <summary>
        /// Region 0 runs from minBand to center minus 6 MHz, region 1 to center minus 1.8 MHz,
        /// region 2 from center plus 1.8 MHz to plus 6 MHz, and region 3 up to maxBand. With a band
        /// of 925 to 960 MHz and a center of 930 MHz, region 0 (925 to 924 MHz) is disabled, and
        /// the others span 925 to 928.2, 931.8 to 936 and 936 to 960 MHz.
        /// </summary>
        public void Setup(double minBand, double maxBand)
        {
            double tempStart, tempStop;
            tempStart = minBand;
            tempStop = _parameters.CenterFrequency.Value - 6e6;
            CalcRegionSweepTime(0, tempStart, tempStop);
            tempStart = _parameters.CenterFrequency.Value - 6e6;
            // Only the inner regions are clamped to the band. An outer region whose range ends up
            // reversed is disabled by Calc instead.
            if (tempStart < minBand)
                tempStart = minBand;
            tempStop = _parameters.CenterFrequency.Value - 1.8e6;
            CalcRegionSweepTime(1, tempStart, tempStop);
            tempStart = _parameters.CenterFrequency.Value + 1.8e6;
            tempStop = _parameters.CenterFrequency.Value + 6e6;
            if (tempStop > maxBand)
                tempStop = maxBand;
            CalcRegionSweepTime(2, tempStart, tempStop);
            tempStart = _parameters.CenterFrequency.Value + 6e6;
            tempStop = maxBand;
            CalcRegionSweepTime(3, tempStart, tempStop);

            // Wraps the shared arrays as list values so the spur parameters receive the per-region
            // results.
            _parameters.StartFrequencyList.Value = new Keysight.Ccl.Api.UI.ListValue(StartFreqArray);
            _parameters.StopFrequencyList.Value = new Keysight.Ccl.Api.UI.ListValue(StopFreqArray);
            _parameters.StateList.Value = new Keysight.Ccl.Api.UI.ListValue(RegionStateArray);
            _parameters.SweepTimeList.Value = new Keysight.Ccl.Api.UI.ListValue(SweepTimeArray);
        }

        public void CalcRegionSweepTime(int region, double start, double stop)
        {
            // A new calculator is built for each region, so the Detector value is read again on
            // every call.
            ICalcRegionSweepTime calc = CreateCalcRegionSweepTime();
            calc.Calc(region, start, stop);
        }

        /// <summary>
        /// Virtual so that a derived class can supply another ICalcRegionSweepTime.
        /// </summary>
        protected virtual ICalcRegionSweepTime CreateCalcRegionSweepTime()
        {
            CalcRegionSweepTime calc = new CalcRegionSweepTime(_regionParam, 
                _parameters.RbwList, _parameters.VbwList, (BriroDor.Types.Detector)_parameters.Detector.Value);

            return calc;
        }

        #region Structure

        /// <summary>
        /// Holds only array references, so copies of this struct share and update the same arrays.
        /// </summary>
        public struct RegionParam
        {
            public double[] StartFreqArray { get; set; }
            public double[] StopFreqArray { get; set; }
            public bool[] StateArray { get; set; }
            public double[] SweepTimeArray { get; set; }
        }

        #endregion
    }

    public class CalcRegionSweepTime : ICalcRegionSweepTime
    {
        #region Member Variables

        private BriroDor.GPSA.Rules.ISweepTimeRule m_sweepTimeRule;
        private SetupRegionParams.RegionParam _regionParam;
        private IListParameter m_rbwList;
        private IListParameter m_vbwList;
        private BriroDor.Types.Detector m_detector;

        #endregion
        #region Properties

        public double[] StartFreqArray
        {
            get { return _regionParam.StartFreqArray; }
        }

        public double[] StopFreqArray
        {
            get { return _regionParam.StopFreqArray; }
        }

        public bool[] RegionStateArray
        {
            get { return _regionParam.StateArray; }
        }

        public double[] SweepTimeArray
        {
            get { return _regionParam.SweepTimeArray; }
        }

        #endregion
        public CalcRegionSweepTime(SetupRegionParams.RegionParam regionParam,
            IListParameter rbwList, IListParameter vbwList, 
            BriroDor.Types.Detector detector)
        {
            _regionParam = regionParam;

            m_rbwList = rbwList;
            m_vbwList = vbwList;
            m_detector = detector;
        }

        /// <summary>
        /// A non-empty range is stored and enabled, and its sweep time is computed.
        /// </summary>
        public void Calc(int region, double start, double stop)
        {
            if (start < stop)
            {
                _regionParam.StartFreqArray[region] = start;
                _regionParam.StopFreqArray[region] = stop;
                _regionParam.StateArray[region] = true;
                // Sweep time is computed for a fixed 1001 acquisition points with the automatic
                // sweep-time rule.
                int nAcqPointsAuto=1001;
                // The RBW and VBW lists are indexed by region, so each needs an entry for every
                // region index used.
                _regionParam.SweepTimeArray[region] = SweepTimeRule.CalcSweptAcqSweepTime(start, stop,
                    (double)m_rbwList.Value[region],
                    (double)m_vbwList.Value[region], nAcqPointsAuto,
                    m_detector, BriroDor.GPSA.SwpTimeAutoRule.AUTO, null);
            }
            else
            {
                // An empty or reversed range is disabled with zero start and stop and a 0.01 sweep
                // time. Consumers treat start equal to stop as an empty region.
                _regionParam.StartFreqArray[region] = 0;
                _regionParam.StopFreqArray[region] = 0;
                _regionParam.StateArray[region] = false;
                _regionParam.SweepTimeArray[region] = 0.01;
            }
        }

        public BriroDor.GPSA.Rules.ISweepTimeRule SweepTimeRule
        {
            get
            {
                // The rule is built once from the SA physics request factory obtained through the
                // service provider. A rule assigned through the setter is used instead, and the
                // lookup is skipped.
                if (m_sweepTimeRule == null)
                {
                    var factories=BriroDor.InstInterfaces.InstrumentServiceProvider.
                        GetService<BriroDor.InstInterfaces.IPhysicsRequestFactories>();
                    Agilent.Physics.PhysicsRequestFactory factory=
                        (Agilent.Physics.PhysicsRequestFactory)factories.SAPhysicsRequestFactory;
                    m_sweepTimeRule = new BriroDor.GPSA.Rules.SweepTimeRule(factory,
                        Utils.DataSource.LocationType.Requested, false);
                }
                return m_sweepTimeRule;
            }
            set
            {
                m_sweepTimeRule = value;
            }
        }
    }
}
