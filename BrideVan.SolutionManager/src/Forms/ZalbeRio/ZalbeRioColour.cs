using System;

namespace BrideVan.SolutionManager.Forms.ZalbeRio
{
    /// <summary>
    /// A named colour that operators and entities refer to by colorID, with its HTML value.
    /// </summary>
    [Serializable]
    public class ZalbeRioColour
    {
        private Guid _id = Guid.NewGuid();
        private string _name = string.Empty;
        private string _color = "#005EB8";

        public Guid id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public string color
        {
            get { return this._color; }
            set { this._color = value; }
        }
    }
}
