/*
 * Contract for looking up an album or a category by an unsigned numeric id.
 */
using Raltanex.Common.CBO;

namespace Raltanex.Common.Types
{
    public interface IGetDetailById
    {
        AlbumItem GetAlbumById(uint albumId);
        CategoryItem GetCategoryById(uint categoryId);
    }
}
