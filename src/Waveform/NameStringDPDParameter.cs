/*
 * Holds the names of the Dpd settings (enable, LUT size, AM/AM and AM/PM polynomial orders) and
 * paired MIN/MAX limits for the numeric ones.
 */
namespace BriroDor.Measurements.Waveform {

    public class NameStringDPDParameter {
        public const string DpdEnable = "dpdEnable";
        public const string DpdLutSize = "dpdLutSize";
        public const string DpdLutPolynomialOrderAmAm = "dpdLutPolynomialOrderAmAm";
        public const string DpdLutPolynomialOrderAmPm = "dpdLutPolynomialOrderAmPm";
    }

    public class DpdConstants {
        /// <summary>
        /// LUT size bounds run from 1 to 10000 and both polynomial orders from 1 to 10; these
        /// constants only state the limits, so the code that reads them must apply them.
        /// </summary>
        public const int MAX_DPD_LUT_SIZE = 10000;
        public const int MIN_DPD_LUT_SIZE = 1;
        public const int MAX_DPD_POLYNOMINAL_ORDER_AMAM = 10;
        public const int MIN_DPD_POLYNOMINAL_ORDER_AMAM = 1;
        public const int MAX_DPD_POLYNOMINAL_ORDER_AMPM = 10;
        public const int MIN_DPD_POLYNOMINAL_ORDER_AMPM = 1;
    }
}
