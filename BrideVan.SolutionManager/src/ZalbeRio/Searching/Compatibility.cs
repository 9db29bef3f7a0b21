using System;
using System.Collections.Generic;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    /// <summary>
    /// The CRM versions an entity action works with: the listed versions, the versions above the
    /// one listed (andAbove), or every version (allVersions).
    /// </summary>
    [Serializable]
    public class Compatibility
    {
        private bool _allVersions = true;
        private bool _andAbove;
        private List<CompatibilityVersion> _versions = new List<CompatibilityVersion>();

        public bool allVersions
        {
            get { return this._allVersions; }
            set { this._allVersions = value; }
        }

        public bool andAbove
        {
            get { return this._andAbove; }
            set { this._andAbove = value; }
        }

        public List<CompatibilityVersion> versions
        {
            get { return this._versions; }
            set { this._versions = value; }
        }

        /// <summary>
        /// The flags and the versions, pairwise in order.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Compatibility)
            {
                Compatibility c = (Compatibility)obj;
                if (c.allVersions != this._allVersions || c.andAbove != this._andAbove || c.versions.Count != this._versions.Count)
                    return false;

                for (int i = 0; i < this._versions.Count; i++)
                {
                    if (!this._versions[i].Equals(c.versions[i]))
                        return false;
                }

                return true;
            }

            return base.Equals(obj);
        }

        internal void ClearVersionList()
        {
            this._versions.Clear();
        }

        /// <summary>
        /// A version equal to a listed one (same major and minor number) takes its place.
        /// </summary>
        internal void AddOrReplaceVersion(CompatibilityVersion version)
        {
            int index = this._versions.IndexOf(version);
            if (index > -1)
                this._versions[index] = version;
            else
                this._versions.Add(version);
        }

        internal bool ContainsVersion(CompatibilityVersion version)
        {
            return this._versions.Contains(version);
        }
    }

    /// <summary>
    /// A CRM version by major and minor number, with the name shown in lists (for example 9.0,
    /// "Dynamics 365").
    /// </summary>
    [Serializable]
    public class CompatibilityVersion
    {
        private int _majorVersion;
        private int _minorVersion;
        private string _name = string.Empty;

        public CompatibilityVersion() { }

        public CompatibilityVersion(int majorVersion, int minorVersion, string name)
        {
            this._majorVersion = majorVersion;
            this._minorVersion = minorVersion;
            this._name = name;
        }

        public int majorVersion
        {
            get { return this._majorVersion; }
            set { this._majorVersion = value; }
        }

        public int minorVersion
        {
            get { return this._minorVersion; }
            set { this._minorVersion = value; }
        }

        public string name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public override string ToString()
        {
            return this._name;
        }

        /// <summary>
        /// Versions are equal by number; the name is for display only.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CompatibilityVersion)
            {
                CompatibilityVersion v = (CompatibilityVersion)obj;
                return v.majorVersion == this._majorVersion && v.minorVersion == this._minorVersion;
            }

            return base.Equals(obj);
        }
    }
}
