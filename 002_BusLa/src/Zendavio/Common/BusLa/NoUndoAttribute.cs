/*
 * Marks a field that edit snapshots skip and CancelEdit leaves unchanged.
 */
using System;

namespace Zendavio.Common.BusLa
{
	[System.AttributeUsageAttribute(System.AttributeTargets.Field)]
	public class NoUndoAttribute : System.Attribute
	{
		public NoUndoAttribute() : base() { }
	}
}
