/*
 * Defines the peak sort choice as an enum parameter with three members: X axis, Y axis and delta.
 * Each member is described by a label, a display-name delegate and a SCPI keyword. The
 * parameterless constructor supplies frequency, amplitude and marker-delta defaults, while the
 * other constructor accepts any set. CreateSimilar rebuilds an instance from the stored values, so
 * a similar parameter keeps the same members.
 */
using System;

using System.ComponentModel;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Types;

using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// Enum Parameter class defining the peak marker sort type.
    /// </summary>
    [DesignerCategory("")]
    public class PeakSortEnumParam : EnumParameter<PkSortType>
    {
        /// <summary>
        /// These nine fields are read only by CreateSimilar, which passes them unchanged to a new
        /// instance.
        /// </summary>
        private string _xAxis;
        private EnumDisplayNameDelegate _xAxisNameFunc;
        private string _xAxisScpi;

	    private string _yAxis;
        private EnumDisplayNameDelegate _yAxisNameFunc;
        private string _yAxisScpi;

	    private string _delta;
        private EnumDisplayNameDelegate _deltaNameFunc;
        private string _deltaScpi;

        /// <summary>
        /// The X axis member is labelled Freq with SCPI keyword FREQuency, the Y axis member Amptd
        /// with AMPLitude, and the delta member Delta with DELTa.
        /// </summary>
        public PeakSortEnumParam() : this(
            "Freq", EnumDisplayNames.Methods.CommonFreq, "FREQuency",
            "Amptd", EnumDisplayNames.Methods.CommonAmptd, "AMPLitude",
            "Delta", EnumDisplayNames.Methods.MarkerDelta, "DELTa")
        {
        }

        public PeakSortEnumParam(
            string xAxis, EnumDisplayNameDelegate xAxisNameFunc, string xAxisScpi,
            string yAxis, EnumDisplayNameDelegate yAxisNameFunc, string yAxisScpi,
            string delta, EnumDisplayNameDelegate deltaNameFunc, string deltaScpi)
            : base(false, null)
        {
            _xAxis = xAxis;
            _xAxisNameFunc = xAxisNameFunc;
            _xAxisScpi = xAxisScpi;

            _yAxis = yAxis;
            _yAxisNameFunc = yAxisNameFunc;
            _yAxisScpi = yAxisScpi;

            _delta = delta;
            _deltaNameFunc = deltaNameFunc;
            _deltaScpi = deltaScpi;

            this.Members.Add(new EnumMemberInfo(PkSortType.XAxis, _xAxis, _xAxisNameFunc, _xAxisScpi, 0, true, true));
            this.Members.Add(new EnumMemberInfo(PkSortType.YAxis, _yAxis, _yAxisNameFunc, _yAxisScpi, 1, true, true));
            this.Members.Add(new EnumMemberInfo(PkSortType.Delta, _delta, _deltaNameFunc, _deltaScpi, 2, true, true));

            // Value is copied from DefaultValue only after all three members are added, so a new
            // parameter starts at YAxis.
            this.DefaultValue = PkSortType.YAxis;
            this.Value = this.DefaultValue;
        }

        protected override bool CanCloneMembers
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Both arguments are ignored; the new instance gets this instance's labels, delegates and
        /// SCPI keywords.
        /// </summary>
        protected override EnumParameter CreateSimilar(bool autoGenerateMembers, EnumDisplayNameDelegate displayNameGetMethod)
        {
            return new PeakSortEnumParam(_xAxis, _xAxisNameFunc, _xAxisScpi, _yAxis, _yAxisNameFunc, _yAxisScpi, _delta, _deltaNameFunc, _deltaScpi);
        }
    }

}
