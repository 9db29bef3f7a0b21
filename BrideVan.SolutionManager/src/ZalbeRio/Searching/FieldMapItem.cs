using System;
using System.Collections.Generic;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    /// <summary>
    /// One field of an operator's field map and the search fields mapped to it. Changes to its
    /// mappings raise ContentChanged once SubscribeEvents has wired them.
    /// </summary>
    [Serializable]
    public class FieldMapItem
    {
        internal event EventHandler<EventArgs> ContentChanged;

        private Guid _fieldID = Guid.NewGuid();
        private List<SearchFieldMapping> _searchFieldMappings = new List<SearchFieldMapping>();

        public Guid fieldID
        {
            get { return this._fieldID; }
            set { if (this._fieldID != value) { this._fieldID = value; RaiseContentChanged(); } }
        }

        public List<SearchFieldMapping> searchFieldMappings
        {
            get { return this._searchFieldMappings; }
            set { this._searchFieldMappings = value; }
        }

        /// <summary>
        /// fieldID is compared, as in SearchField, and the mappings pairwise in order.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is FieldMapItem)
            {
                FieldMapItem item = (FieldMapItem)obj;
                if (item.fieldID != this._fieldID || item.searchFieldMappings.Count != this._searchFieldMappings.Count)
                    return false;

                for (int i = 0; i < this._searchFieldMappings.Count; i++)
                {
                    if (!this._searchFieldMappings[i].Equals(item.searchFieldMappings[i]))
                        return false;
                }

                return true;
            }

            return base.Equals(obj);
        }

        /// <summary>
        /// Copies by JSON round-trip, keeping the ids as SearchField.DeepClone does, so the
        /// mappings still point at the copied search fields; the copy has no subscribers.
        /// </summary>
        internal FieldMapItem DeepClone(bool exactCopy)
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            return (FieldMapItem)serializer.Deserialize(serializer.Serialize(this), typeof(FieldMapItem));
        }

        internal void SubscribeEvents()
        {
            foreach (SearchFieldMapping mapping in this._searchFieldMappings)
            {
                mapping.ContentChanged += new EventHandler<EventArgs>(mapping_ContentChanged);
            }
        }

        private void mapping_ContentChanged(object sender, EventArgs e)
        {
            RaiseContentChanged();
        }

        private void RaiseContentChanged()
        {
            if (ContentChanged != null)
                ContentChanged(this, new EventArgs());
        }
    }

    /// <summary>
    /// The mapping of one search field, by its id, into a field map item.
    /// </summary>
    [Serializable]
    public class SearchFieldMapping
    {
        internal event EventHandler<EventArgs> ContentChanged;

        private Guid _searchFieldID = Guid.Empty;

        public Guid searchFieldID
        {
            get { return this._searchFieldID; }
            set { if (this._searchFieldID != value) { this._searchFieldID = value; if (ContentChanged != null) ContentChanged(this, new EventArgs()); } }
        }

        public override bool Equals(object obj)
        {
            if (obj is SearchFieldMapping)
                return ((SearchFieldMapping)obj).searchFieldID == this._searchFieldID;

            return base.Equals(obj);
        }
    }
}
