using System;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace BriroDor.Measurements.OfdmaMapScp.McArb.Features.Model
{
    /// <summary>
    /// Data class of FeatureModel
    /// </summary>
    public class EachFeature
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public EachFeature()
		{
			// for XmlSerializer, default values are set
			NotApplicable = true;
			UsageState = false;
			InstState = false;
			ProductName = "N/A";
			OptionName = "N/A";
			OptionIdentString = @"?";
			MandatoryOptionString = null;
		}

		public EachFeature(
			bool	notApplicable,
			bool	usageState,
			bool	instState,
			string	productName,
			string	optionName,
			string	optionIdentString,
            string  mandatoryOptionString)
		{
			NotApplicable = notApplicable;
			UsageState = usageState;
			InstState = instState;
			ProductName = productName;
			OptionName = optionName;
			OptionIdentString = optionIdentString;
			MandatoryOptionString = mandatoryOptionString;
		}

		/// <summary>
		/// Not Applicable
		/// </summary>
		public bool	NotApplicable = true;

		/// <summary>
		/// Product Name
		/// </summary>
		public string ProductName = "N/A";

		/// <summary>
		/// Option Name
		/// </summary>
		public string OptionName = "N/A";

		/// <summary>
		/// Necessary SCPI Command, If it doesn't need, set a null string.
		/// </summary>
		public string OptionIdentString = @"?";

        /// <summary>
        /// Necessary SCPI Command, If it doesn't need, set a null string.
        /// </summary>
        public string MandatoryOptionString;

		/// <summary>
		/// True if the option is required, or it's optional but you want to use it.
		/// </summary>
		public bool UsageState;

		public bool InstState;

		/// <summary>
		/// Strings are shared by reference, which is harmless as strings are immutable.
		/// </summary>
		internal void Copy(EachFeature body)
		{
			NotApplicable = body.NotApplicable;
			UsageState = body.UsageState;
			InstState = body.InstState;
			ProductName = body.ProductName;
			OptionName = body.OptionName;
			OptionIdentString = body.OptionIdentString;
			MandatoryOptionString = body.MandatoryOptionString;
		}

	}

    /// <summary>
    /// Data class of FeatureModel
    /// </summary>
	public class FeatureModel
	{
        /// <summary>
        /// Constructor
        /// </summary>
		public FeatureModel()
		{
			Features = new EachFeature[0];
		}

        /// <summary>
        /// Array of option features.
        /// </summary>
        public EachFeature[]	Features;

		/// <summary>
		/// Deep copy: each entry is a new EachFeature, so later edits to the source do not reach
		/// this model. A null entry in the source throws.
		/// </summary>
		internal void Copy(FeatureModel body)
		{
			EachFeature[] newFeatures =  new EachFeature[body.Features.Length];
			for(int i=0; i<body.Features.Length; i++)
			{
				newFeatures[i] = new EachFeature();
				newFeatures[i].Copy(body.Features[i]);
			}
			Features = newFeatures;
		}
	}
}
