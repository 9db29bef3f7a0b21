/*
 * Holds a named group of SearchField items that can be enabled or disabled, and keeps the fields
 * sorted by layout row, column and label. Listeners learn of changes through ContentChanged, which
 * fires when enabled or autoExpand actually change, or when fields are added, removed or replaced
 * through the helper methods. Assigning searchFields directly neither sorts nor raises the event.
 * Equality compares name, description, flags and the fields in order, but not groupID. Cloning
 * round-trips the group through JavaScriptSerializer and can optionally give the copy a fresh
 * identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BrideVan.Components.Dynamics;

using Microsoft.Xrm.Sdk.Metadata;

using System.Windows.Forms;
using System.Web.Script.Serialization;

using Microsoft.Xrm.Sdk;
using Microsoft.Crm.Sdk.Messages;

using static BrideVan.Components.Dynamics.ServiceManager;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
	[Serializable]
	public class SearchFieldGroup
	{
		/// <summary>
		/// Handlers are not carried into DeepClone copies, because the serializer reads only public
		/// members.
		/// </summary>
		internal event EventHandler<EventArgs> ContentChanged;

		private Guid _groupID = Guid.NewGuid();
		private String _groupName = String.Empty;
		private String _description = String.Empty;

		private List<SearchField> _searchFields = new List<SearchField>();
		private Boolean _enabled = true;
		private Boolean _autoExpand = true;

		public SearchFieldGroup()
		{ }

		public SearchFieldGroup(SearchProfileType parentProfileType)
		{
			switch (parentProfileType)
			{
				case SearchProfileType.Unknown:

					break;
				case SearchProfileType.GeneralSearch:

					break;
				case SearchProfileType.InlineSearch:

					break;
			}
		}

		public Guid groupID
		{
			get { return _groupID; }
			set { _groupID = value; }
		}

		public String groupName
		{
			get { return _groupName; }
			set { _groupName = value; }
		}

		public String description
		{
			get { return _description; }
			set { _description = value; }
		}

		public Boolean enabled
		{
			get { return _enabled; }
			// The guard raises ContentChanged only on a real change, so assigning the current
			// value is silent.
			set
			{
				if(_enabled != value)
				{
					_enabled = value;
					RaiseContentChanged();
				}
			}
		}

		public Boolean autoExpand
		{
			get { return _autoExpand; }
			set
			{
				if(_autoExpand != value)
				{
					_autoExpand = value;
					RaiseContentChanged();
				}
			}
		}

		public List<SearchField> searchFields
		{
			get { return _searchFields; }
			set { _searchFields = value; }
		}

		/// <summary>
		/// A disabled group named "Contacts" displays as "Contacts  [disabled]", with two spaces
		/// before the bracket.
		/// </summary>
		public override string ToString()
		{
			if(_enabled)
				return _groupName;
			else
				return String.Format("{0}  [disabled]", _groupName);
		}

		/// <summary>
		/// Two groups with different groupIDs but the same content compare equal, and reordered
		/// fields compare unequal. For any other object type, this falls back to reference
		/// equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is SearchFieldGroup)
			{
				SearchFieldGroup group = (SearchFieldGroup)obj;

				if(group.groupName != this._groupName ||
					group.description != this._description ||
					group.enabled != this._enabled ||
					group.autoExpand != this._autoExpand)
					return false;

				if(group.searchFields.Count != this._searchFields.Count)
					return false;

				for(int i = 0; i < group.searchFields.Count; i++)
				{
					if(!group.searchFields[i].Equals(this._searchFields[i]))
						return false;
				}

				return true;
			}
			else
				return base.Equals(obj);
		}

		/// <summary>
		/// Creates an exact clone of this instance.
		/// </summary>
		/// <returns>The new SearchFieldGroup object.</returns>
		internal SearchFieldGroup DeepClone()
		{
			return this.DeepClone(true);
		}

		/// <summary>
		/// Creates a clone of this instance.
		/// </summary>
		/// <returns>The new SearchFieldGroup object.</returns>
		internal SearchFieldGroup DeepClone(bool exactCopy)
		{
			return this.DeepClone(this.groupName, exactCopy);
		}

		/// <summary>
		/// Creates a clone of this instance with the given group name.
		/// </summary>
		/// <returns>The new SearchFieldGroup object.</returns>
		internal SearchFieldGroup DeepClone(String groupName, bool exactCopy)
		{

			// The JSON round trip copies every public property, including groupID, so an exact
			// copy keeps the same ID.
			JavaScriptSerializer ser = new JavaScriptSerializer();
			String jsonData = ser.Serialize(this);

			SearchFieldGroup fieldGroup = (SearchFieldGroup)ser.Deserialize(jsonData, typeof(SearchFieldGroup));
			fieldGroup.groupName = groupName;

			// A non-exact copy gets a new ID, and its fields are rebuilt from each field's
			// DeepClone(false). Each field goes through AddSearchField, so the list is re-sorted
			// and the copy raises its own event, which has no subscribers yet.
			if(!exactCopy)
			{
				fieldGroup.groupID = Guid.NewGuid();

				fieldGroup.searchFields.Clear();

				foreach(SearchField field in this.searchFields)
				{
					fieldGroup.AddSearchField(field.DeepClone(false));
				}
			}

			return fieldGroup;
		}

		internal Boolean ContainsSearchField(SearchField field)
		{
			return this.ContainsSearchField(field.id);
		}

		internal Boolean ContainsSearchField(Guid id)
		{
			foreach(SearchField field in this._searchFields)
			{
				if(field.id == id)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Unknown IDs are ignored. Changing a field's enabled flag here does not raise the group's
		/// ContentChanged.
		/// </summary>
		internal void EnableOrDisableSearchField(Guid id, bool enabledStatus)
		{
			Int32 index = this.GetSearchFieldIndexByID(id);

			if(index > -1)
			{
				this._searchFields[index].enabled = enabledStatus;
			}
		}

		internal List<Guid> GetListOfSearchFieldIDsOnGroup()
		{
			List<Guid> ids = new List<Guid>();

			foreach(SearchField field in this._searchFields)
			{
				ids.Add(field.id);
			}

			return ids;
		}

		internal SearchField GetSearchFieldByID(Guid id)
		{
			foreach(SearchField field in this._searchFields)
			{
				if(field.id == id)
					return field;
			}

			return null;
		}

		/// <summary>
		/// Returns -1 when the ID is absent. The list is scanned once by ContainsSearchField and
		/// again to find the position.
		/// </summary>
		private int GetSearchFieldIndexByID(Guid id)
		{
			if(this.ContainsSearchField(id))
			{
				for(int i = 0; i < this._searchFields.Count; i++)
				{
					if(this._searchFields[i].id == id)
						return i;
				}
			}

			return -1;
		}

		internal void AddSearchField(SearchField field)
		{
			this._searchFields.Add(field);

			this.OrderSearchFields();

			this.RaiseContentChanged();
		}
		
		/// <summary>
		/// Presence and removal use SearchField's Equals, so the field removed may be an equal
		/// instance rather than the same object.
		/// </summary>
		internal void RemoveSearchField(SearchField field)
		{
			if(!this._searchFields.Contains(field))
				return;

			this._searchFields.Remove(field);

			this.OrderSearchFields();

			this.RaiseContentChanged();
		}

		/// <summary>
		/// When the replacement equals the current field, nothing is replaced and no event fires.
		/// </summary>
		internal void UpdateSearchField(SearchField originalSearchField, SearchField replacementSearchField)
		{
			int index = this._searchFields.IndexOf(originalSearchField);

			if(index > -1 && !this.searchFields[index].Equals(replacementSearchField))
			{
				this.searchFields[index] = replacementSearchField;

				this.OrderSearchFields();

				this.RaiseContentChanged();
			}
		}

		/// <summary>
		/// OrderBy is stable, so fields with the same row, column and label keep their relative
		/// order. For example, B(1,0), A(0,2) and A(1,0) sort to A(0,2), A(1,0), B(1,0). The sorted
		/// result is a new list, so any reference held to the old list no longer reflects this
		/// group.
		/// </summary>
		private void OrderSearchFields()
		{
			List<SearchField> sortedFields = this.searchFields
				.OrderBy(o => o.layoutRowIndex)
				.ThenBy(o => o.layoutColumnIndex)
				.ThenBy(o => o.label)
				.ToList();

			this.searchFields = sortedFields;
		}

		private void RaiseContentChanged()
		{
			EventArgs e = new EventArgs();
			this.OnContentChanged(e);
		}

		private void OnContentChanged(EventArgs args)
		{
			// Copying the delegate to a local first means an unsubscribe between the null check
			// and the call cannot leave a null handler to invoke.
			EventHandler<EventArgs> handler = this.ContentChanged;
			if(handler != null)
			{
				handler(this, args);
			}
		}
	}
}
