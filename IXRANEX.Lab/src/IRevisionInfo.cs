/*
 * Read-only revision details: revision, range and date, flags for mixed revisions and local
 * modifications, and repository URL.
 */
namespace IXRANEX.Lab
{
    public interface IRevisionInfo
    {
        string Revision { get;  }
        string RevisionRange { get; }
        string RevisionDate { get; }

        bool MixedRevisions { get; }
        bool LocalModifications { get; }
        string RepositoryURL { get; }
    }
}
