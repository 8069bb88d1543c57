// Stand-in for Malee's ReorderableAttribute (an outside editor library): it only asks the Inspector to
// draw a field as a reorderable list, so here it is a plain marker.
using System;

namespace Malee
{
	[AttributeUsage(AttributeTargets.Field)]
	public class ReorderableAttribute : Attribute
	{
	}
}
