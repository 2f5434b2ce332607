/*
 * Fixed revision info: each string property returns its own property name as text, and both flags
 * report no mixed revisions and no local modifications.
 */
namespace IXRANEX.Lab
{
    class EmptyRevisionInfo : IRevisionInfo
    {
        public string Revision
        {
            get { return "Revision"; }
        }

        public string RevisionRange
        {
            get { return "RevisionRange"; }
        }

        public string RevisionDate
        {
            get { return "RevisionDate"; }
        }

        public bool MixedRevisions
        {
            get { return false; }
        }

        public bool LocalModifications
        {
            get { return false; }
        }

        public string RepositoryURL
        {
            get { return "RepositoryURL"; }
        }
    }
}
