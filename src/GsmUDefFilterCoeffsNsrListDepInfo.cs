using Common;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements
{
    using Keysight.SA.Data;

    /// <summary>
    /// Keeps the user-defined coefficient list exactly MaxLength elements long.
    /// </summary>
    public class GsmUDefFilterCoeffsNsrListDepInfo : DataObjDepInfo
    {
        public GsmUDefFilterCoeffsNsrListDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IListParameter>("UdefFilterCoeffsList"))
        {

        }

        public override void Adjust()
        {
            base.Adjust(); // updates the param for this dep info

            AdjustNumElements();

        }

        public override void FirstChange()
        {
            base.FirstChange();
            AdjustNumElements();
        }

        /// <summary>
        /// Truncates or zero-pads the list to MaxLength; with MaxLength 4, [1,2,3,4,5,6] becomes
        /// [1,2,3,4] and [1,2] becomes [1,2,0,0].
        /// </summary>
        protected void AdjustNumElements()
        {
            IListParameter parm = ExternalObject as IListParameter;
            // Writes a new value only when the length differs, so an equal-length list is never
            // reassigned.
            if ((parm.MaxLength != parm.Value.Length))
            {
                double[] newvalue = new double[parm.MaxLength];

                int i = 0;
                if (parm.Value.Length >= parm.MaxLength)
                {
                    // value array is larger then the parameters new array length
                    //copy partial to array to new parameter array.
                    for (; i < parm.MaxLength; i++)
                    {
                        newvalue[i] = (double)parm.Value[i];
                    }

                }
                else
                {
                    //new parameter array is larger
                    //copy old array
                    for (; i < parm.Value.Length; i++)
                    {
                        newvalue[i] = (double)parm.Value[i];
                    }
                    //Set the new values to zero.
                    for (; i < parm.MaxLength; i++)
                    {
                        newvalue[i] = 0.0;
                    }
                }

                // The whole list is replaced with one assignment rather than changed element by
                // element.
                parm.Value = new Keysight.Ccl.Api.UI.ListValue(newvalue);

            }

        }
    }
}
