/*
 * Declares an empty class, kept out of the designer, whose only member is a constructor that does
 * nothing.
 */
using System.ComponentModel;


namespace BriroDor.Measurements.ComplexSpectrum
{
    //                   ----------
    //                  NameStringPkSearch
    //                   ----------

    [DesignerCategory("")]
    public class NameStringPkSearch
    {
        public NameStringPkSearch()
        {

        }
    }
}
