/*
 * Declares a contract that exposes a read-only native handle and a bounding Rect.
 */
using System;
using System.Windows;

namespace Zendavio.Common.WPF
{
	public interface IWindowOwner
	{
		IntPtr Handle { get; }
		Rect Bounds { get; }
	}
}
