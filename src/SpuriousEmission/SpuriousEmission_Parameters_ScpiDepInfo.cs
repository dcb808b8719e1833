/*
 * Keeps four linked frequency settings in order (TDD lower limit, center frequency 1, center
 * frequency 2 and TDD upper limit) and derives the start and stop edges of ranges 4 to 8 from
 * them. Each of the four DepInfo subclasses reacts to the first change of its own parameter: it
 * keeps the chain inside 1011–3689 MHz, pushes neighbours so each TDD limit stays 0.8 MHz outside
 * its center frequency and CF1 does not exceed CF2, then calls AdjustFrequencies. The base class
 * looks up all ten parameters by name and hands those same objects to AdjustFrequencies, so values
 * a handler writes are the ones the range calculation reads.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Common.DR;
using Keysight.SA.Data;
using System;


/****
 * MeasCore
 * --> SpuriousEmission
 ****/
namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// SpuriousEmission_ParameterDepInfo
    /// </summary>
    public class BaseCategoryDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Parameter references shared by all four handlers. Each name must resolve to an
        /// IFrequencyParameter in the data dictionary, because the as casts below give null
        /// otherwise and the handlers read Value without checks.
        /// </summary>
        protected IFrequencyParameter m_range4StopFrequency;
        protected IFrequencyParameter m_range5StopFrequency;
        protected IFrequencyParameter m_range6StopFrequency;
        protected IFrequencyParameter m_range7StopFrequency;
        protected IFrequencyParameter m_range8StopFrequency;
        protected IFrequencyParameter m_range7StartFrequency;
        protected IFrequencyParameter m_tddFrequencyLower;
        protected IFrequencyParameter m_tddFrequencyUpper;
        protected IFrequencyParameter m_centerFrequency1;
        protected IFrequencyParameter m_centerFrequency2;
        

        protected AdjustFrequencies m_calculateFrequencies;

        public BaseCategoryDepInfo(IParameter param, IDataDictionary data)
            : base(param)
        {
            _data = data;
            m_tddFrequencyLower = _data[SpuriousEmissionNameStrings.TddFrequencyLower] as IFrequencyParameter;
            m_tddFrequencyUpper = _data[SpuriousEmissionNameStrings.TddFrequencyUpper] as IFrequencyParameter;
            m_centerFrequency1 = _data[SpuriousEmissionNameStrings.CenterFrequency1] as IFrequencyParameter;
            m_centerFrequency2 = _data[SpuriousEmissionNameStrings.CenterFrequency2] as IFrequencyParameter;
            m_range4StopFrequency = _data[SpuriousEmissionNameStrings.Range4StopFrequency] as IFrequencyParameter;
            m_range5StopFrequency = _data[SpuriousEmissionNameStrings.Range5StopFrequency] as IFrequencyParameter;
            m_range6StopFrequency = _data[SpuriousEmissionNameStrings.Range6StopFrequency] as IFrequencyParameter;
            m_range7StartFrequency = _data[SpuriousEmissionNameStrings.Range7StartFrequency] as IFrequencyParameter;
            m_range7StopFrequency = _data[SpuriousEmissionNameStrings.Range7StopFrequency] as IFrequencyParameter;
            m_range8StopFrequency = _data[SpuriousEmissionNameStrings.Range8StopFrequency] as IFrequencyParameter;

            // Created after all lookups because it keeps the references it is given, so it needs
            // no arguments when recalculating.
            m_calculateFrequencies = new AdjustFrequencies(m_range4StopFrequency, m_range5StopFrequency, m_range6StopFrequency, m_range7StopFrequency, m_range8StopFrequency, m_range7StartFrequency, m_tddFrequencyLower, m_tddFrequencyUpper, m_centerFrequency1, m_centerFrequency2);
        }

        /// <summary>
        /// Limits in Hz: 1011 MHz is the lowest TDD lower setting and 3689 MHz the highest TDD
        /// upper setting the handlers allow.
        /// </summary>
        private const double m_tddLowerMin = 1011.0 * 1E6;
        private const double m_tddUpperMax = 3689.0 * 1E6;

        //Define variables for DVBT and DVBH parameters
        public double TDDLowerMinFreq
        {
            get { return m_tddLowerMin; }
        }
        public double TDDUpperMaxFreq
        {
            get { return m_tddUpperMax; }
        }

    }


    /// <summary>
    /// TddFrequencyLower Parameter
    /// </summary>
    public class TddFrequencyLowerDepInfo : BaseCategoryDepInfo
    {
        public TddFrequencyLowerDepInfo(IDataDictionary data)//constructor
            : base(data.SafeGet<IParameter>(SpuriousEmissionNameStrings.TddFrequencyLower), data)
        {

        }
        /// <summary>
        /// Works upward from the TDD lower limit: clamp it, then push CF1, CF2 and the upper limit
        /// up as needed. The whole chain is rebuilt downward only when the upper limit ends up
        /// above 3689 MHz.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            //If the TDD Lower freq is lesser than 1011MHz then, make it 1011MHz
            if (m_tddFrequencyLower.Value < TDDLowerMinFreq)
            {
                m_tddFrequencyLower.Value = TDDLowerMinFreq;
            }
            //If TDD lower freq is more than CF1, Make CF1 bigger than TDD Lower by allowable difference
            if (m_tddFrequencyLower.Value > m_centerFrequency1.Value - 0.8E6)
            {
                // Example: lower set to 2000 MHz with CF1 at 1500 MHz moves CF1 to 2000.8 MHz.
                m_centerFrequency1.Value = m_tddFrequencyLower.Value + 0.8E6;
            }
            //If CF1 is more than CF2, make them equal
            if (m_centerFrequency1.Value > m_centerFrequency2.Value)
            {
                m_centerFrequency2.Value = m_centerFrequency1.Value;
            }
            //If CF2 is more than TDD Upper, make them both equal taking care of allowable difference
            if (m_centerFrequency2.Value > m_tddFrequencyUpper.Value - 0.8E6)
            {
                m_tddFrequencyUpper.Value = m_centerFrequency2.Value + 0.8E6;
            }
            //Allow only frequencies inside the two maximum settings
            if (m_tddFrequencyUpper.Value > TDDUpperMaxFreq)
            {
                // Example: lower set to 3689 MHz gives CF1 = CF2 = 3689.8 and upper 3690.6 MHz,
                // which is too high, so the chain becomes upper 3689, CF2 = CF1 = 3688.2 and lower
                // 3687.4 MHz.
                m_tddFrequencyUpper.Value = TDDUpperMaxFreq;
                m_centerFrequency2.Value = m_tddFrequencyUpper.Value - 0.8E6;
                m_centerFrequency1.Value = m_centerFrequency2.Value;
                m_tddFrequencyLower.Value = m_centerFrequency1.Value - 0.8E6;
            }

            // Runs after all corrections so the range edges use the final values.
            m_calculateFrequencies.CalculateFrequencies();
        }
        
    }

    /// <summary>
    /// TddFrequencyUpper
    /// </summary>
    public class TddFrequencyUpperDepInfo : BaseCategoryDepInfo
    {
        public TddFrequencyUpperDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>(SpuriousEmissionNameStrings.TddFrequencyUpper), data)//constructor
        {

        }

        /// <summary>
        /// On change of TddFrequencyUpperParameter
        /// This method gets called at the first instance of changing of the parameter value
        /// It does not get called again until the change is active
        /// </summary>
        public override void FirstChange()
        {

            base.FirstChange();
            // Mirror image of the lower handler: clamp the upper limit, then push CF2, CF1 and the
            // lower limit down.
            if (m_tddFrequencyUpper.Value > TDDUpperMaxFreq)
            {
                m_tddFrequencyUpper.Value = TDDUpperMaxFreq;
            }
            if (m_tddFrequencyUpper.Value < m_centerFrequency2.Value + 0.8E6)
            {
                m_centerFrequency2.Value = m_tddFrequencyUpper.Value - 0.8E6;
            }
            if (m_centerFrequency2.Value < m_centerFrequency1.Value)
            {
                m_centerFrequency1.Value = m_centerFrequency2.Value;
            }
            if (m_centerFrequency1.Value < m_tddFrequencyLower.Value + 0.8E6)
            {
                m_tddFrequencyLower.Value = m_centerFrequency1.Value - 0.8E6;
            }
            if (m_tddFrequencyLower.Value < TDDLowerMinFreq)
            {
                // Example: upper set to 1000 MHz pushes CF2 and CF1 to 999.2 and lower to 998.4
                // MHz, below the minimum, so the chain is rebuilt as lower 1011, CF1 = CF2 =
                // 1011.8 and upper 1012.6 MHz.
                m_tddFrequencyLower.Value = TDDLowerMinFreq;
                m_centerFrequency1.Value = m_tddFrequencyLower.Value + 0.8E6;
                m_centerFrequency2.Value = m_centerFrequency1.Value;
                m_tddFrequencyUpper.Value = m_centerFrequency2.Value + 0.8E6;
            }

            m_calculateFrequencies.CalculateFrequencies();
        }
    }

    /// <summary>
    /// CenterFrequency1 Parameter
    /// </summary>
    public class CenterFrequency1DepInfo : BaseCategoryDepInfo
    {
        public CenterFrequency1DepInfo(IDataDictionary data)//constructor
            : base(data.SafeGet<IParameter>(SpuriousEmissionNameStrings.CenterFrequency1), data)
        {

        }

        /// <summary>
        /// On change of CenterFrequency1Parameter
        /// This method gets called at the first instance of changing of the parameter value
        /// It does not get called again until the change is active
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // CF1 first drags the lower limit down to keep the 0.8 MHz gap, then drags CF2 and the
            // upper limit up.
            if (m_centerFrequency1.Value < m_tddFrequencyLower.Value + 0.8E6)
            {
                m_tddFrequencyLower.Value = m_centerFrequency1.Value - 0.8E6;
            }
            if (m_tddFrequencyLower.Value < TDDLowerMinFreq)
            {
                m_tddFrequencyLower.Value = TDDLowerMinFreq;
                // Only the lower limit and CF1 are reset here; the checks that follow raise CF2
                // and the upper limit if CF1 now passes them.
                m_centerFrequency1.Value = m_tddFrequencyLower.Value + 0.8E6;
            }
            if (m_centerFrequency1.Value > m_centerFrequency2.Value)
            {
                m_centerFrequency2.Value = m_centerFrequency1.Value;
            }
            if (m_centerFrequency2.Value > m_tddFrequencyUpper.Value - 0.8E6)
            {
                m_tddFrequencyUpper.Value = m_centerFrequency2.Value + 0.8E6;
            }
            if (m_tddFrequencyUpper.Value > TDDUpperMaxFreq)
            {
                m_tddFrequencyUpper.Value = TDDUpperMaxFreq;
                m_centerFrequency2.Value = m_tddFrequencyUpper.Value - 0.8E6;
                // Unlike the TDD lower handler, this branch leaves the lower limit as it is.
                // Example: CF1 set to 3700 MHz gives CF2 3700 and upper 3700.8 MHz, then upper
                // 3689 and CF2 = CF1 = 3688.2 MHz.
                m_centerFrequency1.Value = m_centerFrequency2.Value;
            }
            m_calculateFrequencies.CalculateFrequencies();
        }
    }
    /// <summary>
    /// CenterFrequency2 Parameter
    /// </summary>
    public class CenterFrequency2DepInfo : BaseCategoryDepInfo
    {
        public CenterFrequency2DepInfo(IDataDictionary data)//constructor
            : base(data.SafeGet<IParameter>(SpuriousEmissionNameStrings.CenterFrequency2), data)
        {

        }

        /// <summary>
        /// On change of CenterFrequency2Parameter
        /// This method gets called at the first instance of changing of the parameter value
        /// It does not get called again until the change is active
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // CF2 first raises the upper limit, then lowers CF1 and the lower limit, the reverse
            // of the CF1 handler's order.
            if (m_centerFrequency2.Value > m_tddFrequencyUpper.Value - 0.8E6)
            {
                m_tddFrequencyUpper.Value = m_centerFrequency2.Value + 0.8E6;
            }
            if (m_tddFrequencyUpper.Value > TDDUpperMaxFreq)
            {
                m_tddFrequencyUpper.Value = TDDUpperMaxFreq;
                // CF2 is pulled back to 3688.2 MHz before the CF1 check, so CF1 is compared with
                // the clamped value.
                m_centerFrequency2.Value = m_tddFrequencyUpper.Value - 0.8E6;
            }
            if (m_centerFrequency2.Value < m_centerFrequency1.Value)
            {
                m_centerFrequency1.Value = m_centerFrequency2.Value;
            }
            if (m_centerFrequency1.Value < m_tddFrequencyLower.Value + 0.8E6)
            {
                m_tddFrequencyLower.Value = m_centerFrequency1.Value - 0.8E6;
            }
            if (m_tddFrequencyLower.Value < TDDLowerMinFreq)
            {
                m_tddFrequencyLower.Value = TDDLowerMinFreq;
                m_centerFrequency1.Value = m_tddFrequencyLower.Value + 0.8E6;
                // Example: CF2 set to 1000 MHz with CF1 above it lowers CF1 to 1000 and lower to
                // 999.2 MHz. That is below the minimum, so lower becomes 1011 and CF1 = CF2 =
                // 1011.8 MHz.
                m_centerFrequency2.Value = m_centerFrequency1.Value;
            }
            m_calculateFrequencies.CalculateFrequencies();
            
        }

    }

    /// <summary>
    /// Calculate frequencies
    /// </summary>
    public class AdjustFrequencies
    {
        /// <summary>
        /// References to the same objects the handlers edit; this class reads the limits and center
        /// frequencies and writes only the range edges.
        /// </summary>
        private IFrequencyParameter m_range4StopFrequency;
        private IFrequencyParameter m_range5StopFrequency;
        private IFrequencyParameter m_range6StopFrequency;
        private IFrequencyParameter m_range7StopFrequency;
        private IFrequencyParameter m_range8StopFrequency;
        private IFrequencyParameter m_range7StartFrequency;
        private IFrequencyParameter m_tddFrequencyLower;
        private IFrequencyParameter m_tddFrequencyUpper;
        private IFrequencyParameter m_centerFrequency1;
        private IFrequencyParameter m_centerFrequency2;
        

        /// <summary>
        /// Parameter order differs from field order: range7Start comes sixth, after range8Stop.
        /// </summary>
        public AdjustFrequencies(IFrequencyParameter range4Stop, IFrequencyParameter range5Stop, IFrequencyParameter range6Stop, IFrequencyParameter range7Stop, IFrequencyParameter range8Stop, IFrequencyParameter range7Start, IFrequencyParameter tddLower, IFrequencyParameter tddUpper, IFrequencyParameter CF1, IFrequencyParameter CF2)
        {
            m_range4StopFrequency = range4Stop;
            m_range5StopFrequency = range5Stop;
            m_range6StopFrequency = range6Stop;
            m_range7StopFrequency = range7Stop;
            m_range7StartFrequency = range7Start;
            m_range8StopFrequency = range8Stop;
            m_tddFrequencyLower = tddLower;
            m_tddFrequencyUpper = tddUpper;
            m_centerFrequency1 = CF1;
            m_centerFrequency2 = CF2;
        }
        /// <summary>
        /// Method to Calculate Frequencies
        /// </summary>
        public void CalculateFrequencies()
        {
            // The range 4 and 5 stops sit 19.2 and 16 MHz below CF1, but never more than 10 MHz
            // below the TDD lower limit. Example: CF1 2000 and lower 1995 MHz give a range 4 stop
            // of max(1980.8, 1985) = 1985 and a range 5 stop of max(1984, 1985) = 1985 MHz.
            m_range4StopFrequency.Value = Math.Max(m_centerFrequency1.Value - (19.2E6), m_tddFrequencyLower.Value - (10E6));
            m_range5StopFrequency.Value = Math.Max(m_centerFrequency1.Value - ((19.2 - 3.2) * 1E6), m_tddFrequencyLower.Value - (10E6));
            // The range 6 stop is a fixed 4 MHz below CF1 with no TDD bound, which is 1996 MHz in
            // the example above.
            m_range6StopFrequency.Value = m_centerFrequency1.Value - (4E6);

            // The upper side mirrors the lower: range 7 starts 4 MHz above CF2, and the range 7
            // and 8 stops are 16 and 19.2 MHz above CF2, capped at 10 MHz above the TDD upper
            // limit. Example: CF2 2000 and upper 2005 MHz give a start of 2004, a range 7 stop of
            // min(2016, 2015) = 2015 and a range 8 stop of min(2019.2, 2015) = 2015 MHz.
            m_range7StartFrequency.Value = m_centerFrequency2.Value + (4E6);
            m_range7StopFrequency.Value = Math.Min(m_centerFrequency2.Value + ((19.2 - 3.2) * 1E6), m_tddFrequencyUpper.Value + (10E6));
            m_range8StopFrequency.Value = Math.Min(m_centerFrequency2.Value + (19.2E6), m_tddFrequencyUpper.Value + (10E6));
        }
    }


}
