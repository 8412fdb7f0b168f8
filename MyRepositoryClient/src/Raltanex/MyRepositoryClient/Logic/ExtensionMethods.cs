using Raltanex.Common.CBO;

namespace Raltanex.MyRepositoryClient.Logic.ExtensionMethods
{
    public static class AlbumMemberExtensions
    {
        /// <summary>
        /// Whether the cached voice comment of a member is out of date against the member as the
        /// server sent it: recorded anew, or removed.
        /// </summary>
        public static bool NeedReloadVoiceComment(this AlbumMember cachedAlbumMember, AlbumMember fromServer)
        {
            return cachedAlbumMember.VoiceCommentTimeStamp != fromServer.VoiceCommentTimeStamp;
        }
    }
}
