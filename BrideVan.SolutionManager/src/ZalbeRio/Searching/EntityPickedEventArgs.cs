using System;
using System.Linq;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
	/// <summary>
	/// Carries the entity link and support content chosen when a linked record is picked; both are
	/// fixed at construction and exposed read-only.
	/// </summary>
	internal class EntityPickedEventArgs : EventArgs
	{
		OperatorEntityLink updatedEntityLink;
		SupportContent supportContent;

		/// <summary>
		/// Creates the arguments for an EntityPicked event.
		/// </summary>
		/// <param name="updatedEntityLink">The updated entity link.</param>
		/// <param name="updatedSupportContent">The updated support content.</param>
		internal EntityPickedEventArgs(OperatorEntityLink updatedEntityLink, SupportContent updatedSupportContent)
		{
			this.updatedEntityLink = updatedEntityLink;
			this.supportContent = updatedSupportContent;
		}

		/// <summary>
		/// The OperatorEntityLink being used from the host application.
		/// </summary>
		internal OperatorEntityLink UpdatedEntityLink
		{
			get { return this.updatedEntityLink; }
		}

		/// <summary>
		/// The support content passed in as updatedSupportContent.
		/// </summary>
		internal SupportContent UpdatedSupportContent
		{
			get { return this.supportContent; }
		}

	}
}
