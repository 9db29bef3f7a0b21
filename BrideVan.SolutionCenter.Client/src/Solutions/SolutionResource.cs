/*
 * Reads one resource from an XML element: the Name attribute, the Type attribute as a
 * SolutionResouceType, and the element text as the resource value. The field defaults hold only
 * until the constructor's load, which either sets every field or throws one wrapped exception.
 */
using System;
using System.Xml.Linq;
namespace BrideVan.SolutionCenter.Client.Solutions
{
	public class SolutionResource
	{
		string name = string.Empty;
		SolutionResouceType resourceType = SolutionResouceType.Other;
		string resouce = string.Empty;

		internal SolutionResource(XElement xml)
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
		public string Resource
		{
			get
			{
				return resouce;
			}
		}
		private void LoadContent(XElement xmlElement)
		{
			try
			{
				if (xmlElement != null)
				{
					name = xmlElement.Attribute("Name").Value;
					// Type is parsed case-sensitively; a missing attribute or an unknown name
					// throws, and the catch below wraps it.
					resourceType = (SolutionResouceType)Enum.Parse(typeof(SolutionResouceType), xmlElement.Attribute("Type").Value);
					resouce = xmlElement.Value;
				}
				else
				{
					throw new Exception("Invalid XML Document provided for Solution Resource");
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Invalid XML Document provided for Solution Resource", ex);
			}
		}
	}
}
