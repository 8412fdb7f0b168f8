/*
 * Contract that takes a Document belonging to an album and returns a string for it.
 */
using Raltanex.Common.CBO;

namespace Raltanex.Common.Types
{
    public interface IRetreiveAlbumMemberFile
    {
        string RetreiveAlbumMemberFile(Document albumMember);
    }
}
