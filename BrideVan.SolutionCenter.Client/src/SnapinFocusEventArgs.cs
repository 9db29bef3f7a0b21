/*
 * Event data holding one read-only HasFocus flag; only this assembly can construct it.
 */
using System;
namespace BrideVan.SolutionCenter.Client
{
	public class SnapinFocusEventArgs : EventArgs
	{
		public readonly bool HasFocus;
		internal SnapinFocusEventArgs(bool hasFocus)
		{
			HasFocus = hasFocus;
		}
	}
}
