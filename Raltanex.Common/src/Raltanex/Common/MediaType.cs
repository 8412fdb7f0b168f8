namespace Raltanex.Common
{
    public enum MediaType
    {
        Other,

        Picture,

        /// <summary>
        /// Another name for Picture.
        /// </summary>
        Image = Picture,

        Sound,

        Video
    }
}
