using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using ADC = BriroDor.InstInterfaces.IADCEngine;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Dependency support for Symbol Rate
    /// </summary>
    public class SymRateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// <para><b>Constructor.</b></para>
        /// <remarks>
        /// <para>Make all data member assigments there since they will be needed for every method.</para>
        /// </remarks>
        /// </summary>
        /// <param name="data"></param>
        public SymRateDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<IFrequencyParameter>("SymbolRate"),
                data,
                m_superiors)
        {
            m_symbolRate = data.SafeGet<IFrequencyParameter>("SymbolRate");
            m_radioBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_symbolRateState = data.SafeGet<IBooleanParameter>("SymbolRateState");
        }

        /// <summary>
        /// Entering a symbol rate by hand turns the symbol-rate state off, marking the rate as
        /// user-set. The base call runs first.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            m_symbolRateState.Value = false;
        }

        /// <summary>
        /// <para>Adjusts this object's dependent object.</para>
        /// <remarks>
        /// You need to override this only if this object is a superior
        /// to another DataObjDepInfo object.  Also, be sure to call the
        /// base implementation if you override this.
        /// </remarks>
        /// </summary>
        public override void Adjust()
        {
            // A Radio BW value matching neither case leaves the range and rate unchanged.
            DTMBModeParamStateFactory.enumRadioBW value = (DTMBModeParamStateFactory.enumRadioBW)m_radioBW.Value;
            switch (value)
            {
                case DTMBModeParamStateFactory.enumRadioBW.BW_6:
                    // The min/max order depends on the old range so that the minimum is never
                    // above the maximum in between. For example, if the old minimum is above 7
                    // MHz, the minimum is lowered to 5 MHz before the maximum is set to 7 MHz.
                    // Otherwise the maximum is set first.
                    if (m_symbolRate.MinValue > Math.Ceiling(6.237) * Math.Pow(10, 6))
                    {
                        // Floor and Ceiling round the range outward to whole MHz: 5.103 becomes 5
                        // MHz and 6.237 becomes 7 MHz.
                        m_symbolRate.MinValue = Math.Floor(5.103) * Math.Pow(10, 6);
                        m_symbolRate.MaxValue = Math.Ceiling(6.237) * Math.Pow(10, 6);
                    }
                    else
                    {
                        m_symbolRate.MaxValue = Math.Ceiling(6.237) * Math.Pow(10, 6);
                        m_symbolRate.MinValue = Math.Floor(5.103) * Math.Pow(10, 6);
                    }
                    // The 6 MHz band resets the rate to 5.67 MHz, which lies inside the 5–7 MHz
                    // range.
                    m_symbolRate.Value = 5.67 * Math.Pow(10, 6);
                    break;
                case DTMBModeParamStateFactory.enumRadioBW.BW_8:
                    // The 8 MHz band uses the same ordering rule, with the range rounded outward
                    // to 6–9 MHz.
                    if (m_symbolRate.MinValue > Math.Ceiling(8.316) * Math.Pow(10, 6))
                    {
                        m_symbolRate.MinValue = Math.Floor(6.804) * Math.Pow(10, 6);
                        m_symbolRate.MaxValue = Math.Ceiling(8.316) * Math.Pow(10, 6);
                    }
                    else
                    {
                        m_symbolRate.MaxValue = Math.Ceiling(8.316) * Math.Pow(10, 6);
                        m_symbolRate.MinValue = Math.Floor(6.804) * Math.Pow(10, 6);
                    }
                    // The 8 MHz band resets the rate to 7.56 MHz, which lies inside the 6–9 MHz
                    // range.
                    m_symbolRate.Value = 7.56 * Math.Pow(10, 6);
                    break;
            }
            
        }

        /// <summary>
        /// An array of object types that will be needed to fully configure this object.
        /// </summary>
        private static readonly Type[] m_superiors =
        {
            typeof (RadioBWDepInfo),
            typeof (SymbolRateStateDepInfo)
        };

        /// <summary>
        /// Data members
        /// </summary>
        private IFrequencyParameter m_symbolRate;

        private IEnumParameter m_radioBW;
        private IBooleanParameter m_symbolRateState;

    }
}
