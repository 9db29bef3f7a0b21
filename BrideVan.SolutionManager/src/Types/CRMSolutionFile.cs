using System.Security;

namespace BrideVan.SolutionManager.Types
{
    /// <summary>
    /// Contains the byte data for a solution
    /// </summary>
    internal class CRMSolutionFile
    {
        private byte[] data;
        /// <summary>
        /// Gets or sets the byte data containing the character data of the solution file.
        /// </summary>
        /// <value>Solution file byte data</value>
        public byte[] Data
        {
            get
            {
                // The array is returned and stored as-is, never copied, so every holder shares and
                // can alter the same bytes.
                return data;
            }

            set
            {
                data = value;
            }
        }
    }
}
