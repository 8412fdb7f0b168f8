using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.Common.CBO;
using Raltanex.MyRepositoryData.CBO;

namespace Raltanex.MyRepositoryClient.Forms
{
    // SKELETON: to be written.
    public partial class AlbumMemberDetail : BaseClientForm
    {
        public AlbumMemberDetail(AlbumItem albumItem)
        {
        }

        public AlbumMemberDetail(AlbumMember albumMember)
        {
        }

        public AlbumMember UpdatedAlbumMember { get; private set; }
    }
}
