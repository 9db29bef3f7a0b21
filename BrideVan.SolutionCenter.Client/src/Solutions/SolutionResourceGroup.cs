/*
 * Reads a named group of resources from an XML element: the GroupName attribute names the group,
 * and every child element becomes a SolutionResource. Solution keys its groups by this name, so
 * names must be unique within one manifest.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
namespace BrideVan.SolutionCenter.Client.Solutions
{
	public class SolutionResourceGroup
	{
		string name = string.Empty;
		SolutionResouceType resourceType = SolutionResouceType.Other;
		List<SolutionResource> resources = new List<SolutionResource>();
		internal SolutionResourceGroup(XElement xml)
		{
			LoadContent(xml);
		}
		public override string ToString()
		{
			return name;
		}
		public string Name
		{
			get
			{
				return name;
			}
		}
		public SolutionResouceType ResourceType
		{
			get
			{
				return resourceType;
			}
		}
		public List<SolutionResource> Resources
		{
			get
			{
				return resources;
			}
		}
		private void LoadContent(XElement xmlElement)
		{
			try
			{
				if (xmlElement != null)
				{
					name = xmlElement.Attribute("GroupName").Value;
					var XR = xmlElement.Elements();
					// Children are not filtered by element name: every child is parsed, and one
					// failing child fails the whole group.
					foreach (var XResource in XR)
					{
						var SR = new SolutionResource(XResource);
						resources.Add(SR);
					}
				}
				else
				{
					throw new Exception("Invalid XML Document provided for Solution Resource Group");
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Invalid XML Document provided for Solution Resource Group", ex);
			}
		}
	}
}
