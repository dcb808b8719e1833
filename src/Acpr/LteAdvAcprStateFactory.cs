/*
 * Adds no parameters of its own; it only passes a factory name to McAcprStateFactory, and the
 * parameterless constructor uses its own class name.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Acpr
{
    public class LteAdvAcprStateFactory : McAcprStateFactory
    {

        public LteAdvAcprStateFactory(String name)
            : base(name)
        {

        }

        public LteAdvAcprStateFactory()
            : this("LteAdvAcprStateFactory")
        {
        }
    }
}
