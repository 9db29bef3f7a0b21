/*
 * Event arguments carrying one snapin definition, set in the constructor and readonly afterwards.
 */
using System;
namespace BrideVan.SolutionCenter.Client.Snapins
{
	public class SnapinDefinitionUpdateEventArgs : EventArgs
	{
		public readonly SnapinDefinition Definition;
		public SnapinDefinitionUpdateEventArgs(SnapinDefinition definition)
		{
			Definition = definition;
		}
	}
}
