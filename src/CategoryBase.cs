using System.Collections.Generic;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Category node
    /// </summary>
    public abstract class CategoryBase : ICategory
    {
        /// <summary>
        /// Parent node
        /// </summary>
        public ICategory Parent { get; set; }

        /// <summary>
        /// Category name
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Child categories
        /// </summary>
        public IEnumerable<ICategory> ChildCateogries { get; set; }

        /// <summary>
        /// Items under this category
        /// </summary>
        public IEnumerable<IRowDefinition> Items { get; set; }

        /// <summary>
        /// Make string representation of this category
        /// </summary>
        /// <returns>The Name</returns>
        public override string ToString()
        {
            // Returns null when Name is unset.
            return Name;
        }

        /// <summary>
        /// Enable state
        /// </summary>
        public abstract bool Enabled { get; }
    }
}
