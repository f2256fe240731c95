// Stand-in for the licensing library's attribute, which can't be had here. It carries no member,
// since nothing calls one, and it makes no licence check pass.
using System;

namespace Agilent.BasebandStudio.Licensing
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class LicensedFeatureAttribute : Attribute
	{
	}
}
