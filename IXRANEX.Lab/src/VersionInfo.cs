using System;
using System.Linq;
using System.Windows.Forms;

namespace IXRANEX.Lab
{
    /// <summary>
    /// Holds Version information of the IXRANEX.Lab dll.
    /// </summary>
    public static class VersionInfo
    {
        /// <summary>
        /// The Implemneting application has to call this method with an instance of RevisionInfo
        /// that it has obtained from its assembly. 
        /// </summary>
        /// <param name="revisionInfo"></param>
        public static void SetRevisionInfo(IRevisionInfo revisionInfo)
        {
            _revisionInfo = revisionInfo;
        }

        /// <summary>
        /// These read from EmptyRevisionInfo until SetRevisionInfo is called.
        /// </summary>
        public static string Revision => _revisionInfo.Revision;      

        public static string RevisionRange => _revisionInfo.RevisionRange;

        public static string RevisionDate => _revisionInfo.RevisionDate;

        public static bool MixedRevisions => _revisionInfo.MixedRevisions;

        public static bool LocalModifications => _revisionInfo.LocalModifications;

        public static string RepositoryURL => _revisionInfo.RepositoryURL;

        /// <summary>
        /// ProductVersion must parse as a Version, otherwise this throws on every access.
        /// </summary>
        private static Version VersionObject => new Version(Application.ProductVersion);

        public static string VersionString => "" + VersionObject.Major + "." + VersionObject.Minor + "." + VersionObject.Build + " (" + Revision + ")";

        static IRevisionInfo _revisionInfo { get; set; } = new EmptyRevisionInfo();
    }
}
