using System;
using System.Collections;
using System.Collections.Generic;


namespace BriroDor.Measurements
{
	/// <summary>
	/// Defines the interface for an instance of a specified measurement limit.
	/// </summary>
	public interface ICategory
	{
		/// <summary>
		/// Get and set the parent of this instance.  Always valid on 
		/// fetch.  Valid on set only during construction and only when set to null.
		/// Set non-null throws InvalidOperationException.
		/// </summary>
		ICategory Parent{get; set;}

		/// <summary>
		/// Get the Name of this category.
		/// </summary>
		string Name{get;}

		/// <summary>
		/// Get whether this category is currently enabled or not.
		/// </summary>
		bool Enabled{get;}

		/// <summary>
		/// The children of this category if any.
		/// </summary>
		IEnumerable<ICategory> ChildCateogries{get;}

		/// <summary>
		/// The items in this category including children.
		/// </summary>
		IEnumerable<IRowDefinition> Items{get;}
	}
}
