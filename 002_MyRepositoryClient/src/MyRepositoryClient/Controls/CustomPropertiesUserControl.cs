using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.Common.CBO;
using Raltanex.MyRepositoryData.CBO;

namespace Raltanex.MyRepositoryClient.Controls
{
    // SKELETON: to be written.
    public partial class CustomPropertiesUserControl : UserControl
    {
        public bool ShowCheckBoxes { get; set; }

        public bool ValidateAll()
        {
            return true;
        }

        public void SetProperties(AlbumMember albumMember)
        {
        }

        public void LoadCustomProperties(List<CustomPropertyInfo> customProperties, AlbumMember albumMember)
        {
        }
    }
}
