// Stands in for UnityDI's [Dependency] attribute: marks a field or property that Container.BuildUp fills.
using System;

namespace UnityDI
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class DependencyAttribute : Attribute
	{
		public string Name { get; private set; }

		public DependencyAttribute(string name = null)
		{
			Name = name;
		}
	}
}
