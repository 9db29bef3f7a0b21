using System;
using System.Collections.Generic;
using static BrideVan.Components.Dynamics.CRMSolutionManager;

namespace BrideVan.SolutionManager.Types
{
    /// <summary>
    /// Contains the results of a package installation
    /// </summary>
    public class CRMSolutionInstallResult
    {
        private InstallResult result;
        /// <summary>
        /// Gets or sets the <see cref="InstallResult">result</see> of a package installation
        /// </summary>
        /// <value>Result of a package installation <see cref="InstallResult"/></value>
        public InstallResult Result
        {
            get { return result; }
            set { result = value; }
        }

        private string message;
        /// <summary>
        /// Gets or sets the message resulted from a package installation
        /// </summary>
        /// <value>Resulting message</value>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        private Exception exception;
        /// <summary>
        /// Gets or sets the exception resulting from a package installation
        /// </summary>
        /// <value>Resulting exception</value>
        public Exception Exception
        {
            get { return exception; }
            set { exception = value; }
        }

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned; callers must check before
        /// iterating.
        /// </summary>
        private List<ImportResponse> importResponses;
        /// <summary>
        /// Gets or sets the list of <see cref="ImportResponse"/> for each solution
        /// </summary>
        /// <value>List of <see cref="ImportResponse"/></value>
        public List<ImportResponse> ImportResponses
        {
            get { return importResponses; }
            set { importResponses = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CRMSolutionInstallResult"/>
        /// </summary>
        public CRMSolutionInstallResult()
        {
            // Starts as Unknown with an empty message, and Exception stays null, so an untouched
            // result is distinguishable from a success.
            Result = InstallResult.Unknown;
            Message = string.Empty;
        }
    }
}
