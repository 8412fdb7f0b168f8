/*
 * The kinds GetMediaType tells apart; Other is the default value, zero.
 */
namespace Raltanex.Common
{
    public enum MediaType
    {
        Other,

        Picture,

        Sound,

        Video
    }
}
