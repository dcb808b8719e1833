using System.Collections.Generic;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Measurement category. Include multiple measurement settings items.
    /// </summary>
    public class MeasurementCategory : CategoryBase
    {
        /// <summary>
        /// Construct instance of measurement results category
        /// </summary>
        /// <param name="categoryName">The name of this category</param>
        public MeasurementCategory(string categoryName)
        {
            Name = categoryName;
        }


        /// <summary>
        /// The boolean parameter data to record enbale/disable state
        /// </summary>
        public IBooleanParameter EnableData { get; set; }

        /// <summary>
        /// Enable state
        /// </summary>
        public override bool Enabled
        {
            // A category with no EnableData is always disabled.
            get { return EnableData != null && EnableData.Value; }
        }


        /// <summary>
        /// Add an item to this category
        /// </summary>
        /// <param name="info">Measurement setting item</param>
        public void Add(IRowDefinition info)
        {
            ((List<IRowDefinition>)Items).Add(info);
        }

    }

}
