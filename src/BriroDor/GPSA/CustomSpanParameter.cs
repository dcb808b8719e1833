using System.ComponentModel;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    /// <summary>
    /// custom span for GPSA that remembers the previous span value
    /// </summary>
    [DesignerCategory("")]  //Suppress Visual studio bug that refuses to show any text in the editor window.
    public class CustomSpanParameter : FrequencyParameter
    {
        /// <summary>
        /// Holds the value from before the latest set; it is 0 until the first set.
        /// </summary>
        public double m_previousValue;

        public virtual double Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // The old value has to be read before base.Value is overwritten, or both would be
                // equal.
                m_previousValue = base.Value;
                base.Value = value;
            }
        }
    }

}
