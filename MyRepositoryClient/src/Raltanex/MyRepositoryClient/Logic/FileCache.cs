/*
 * Keeps a local disk copy of repository data under cacheDir. Users, custom properties, categories,
 * albums and per-album member lists are stored as binary-serialized files, and thumbnails as JPEGs
 * in per-album folders. Each Add method overwrites its file, does nothing when cacheLevel is 0,
 * and swallows write errors so caching never interrupts the caller. Reads differ on failure: users
 * throw UnavailableCacheException, custom properties and categories throw NoticeException, and
 * albums, album members and thumbs return null. The Remove methods delete files per version number
 * and ignore missing files and per-file errors.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using Raltanex.Common.CBO;
using Raltanex.MyRepositoryClient.Logic;
using Raltanex.Utils;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Raltanex.MyRepositoryData;
using Raltanex.Utils.Exceptions;
using System.Drawing;

namespace Raltanex.MyRepositoryClient.Logic
{
    public class FileCache
    {
        /// <summary>
        /// Data file names are appended with no separator, so this must end in one for those files
        /// to land inside the folder. Thumb paths insert a backslash themselves.
        /// </summary>
        string cacheDir;
        /// <summary>
        /// 0 turns every Add method into a no-op; any other value allows writes. Reads and removes
        /// ignore it. The default is always replaced by the constructor.
        /// </summary>
        byte cacheLevel = 1;

        public FileCache(string cacheDir, byte cacheLevel)
        {
            this.cacheDir = cacheDir;
            this.cacheLevel = cacheLevel;
        }

        /// <summary>
        /// Deletes the whole tree recursively. Any failure, such as a file still in use, is shown
        /// as a message instead of thrown.
        /// </summary>
        public void ClearCache()
        {
            try
            {
                if (Directory.Exists(cacheDir))
                    Directory.Delete(cacheDir, true);
            }
            catch (Exception e)
            {
                MessageBoxUtils.InfoOk(e.Message);
            }
        }

        public OrderedDictionary GetUsers()
        {
            OrderedDictionary users = null;

            try
            {
                // For example, "C:\Cache\" gives "C:\Cache\Users.dat".
                string path = cacheDir + "Users.dat";
                using (FileStream fs = new FileStream(path, FileMode.Open))
                {
                    IFormatter formatter = new BinaryFormatter();
                    users = (OrderedDictionary)formatter.Deserialize(fs);
                }
            }
            catch 
            {
                // A missing file, unreadable data or a failed cast all become one exception type,
                // so callers handle a single case.
                throw new UnavailableCacheException(Raltanex.MyRepositoryClient.Properties.Resources.T029);
            }

            return users;
        }

        public void AddUsers(OrderedDictionary users)
        {
            if (cacheLevel == 0)
                return;

            // Failures are ignored: the cache is best effort and the caller continues either way.
            try
            {
                string path = cacheDir + "Users.dat";
                // FileMode.Create truncates an existing file, so each save fully replaces the
                // previous snapshot.
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(fs, users);
                    fs.Close();
                }
            }
            catch
            {
            }
        }

        public List<CustomPropertyInfo> GetCustomProperties()
        {
            List<CustomPropertyInfo> customProperties = null;

            try
            {
                string path = cacheDir + "CustomProperties.dat";
                using (FileStream fs = new FileStream(path, FileMode.Open))
                {
                    IFormatter formatter = new BinaryFormatter();
                    customProperties = (List<CustomPropertyInfo>)formatter.Deserialize(fs);
                }
            }
            catch 
            {
                // Unlike GetUsers, this reports a missing cache as NoticeException, though with
                // the same message resource.
                throw new NoticeException(Raltanex.MyRepositoryClient.Properties.Resources.T029); 
            }

            return customProperties;
        }

        public void AddCustomProperties(List<CustomPropertyInfo> customProperties)
        {
            if (cacheLevel == 0)
                return;

            try
            {
                string path = cacheDir + "CustomProperties.dat";
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(fs, customProperties);
                    fs.Close();
                }
            }
            catch
            {
            }
        }

        public OrderedDictionary GetCategories()
        {
            OrderedDictionary categories = null;

            try
            {
                string path = cacheDir + "Categories.dat";
                using (FileStream fs = new FileStream(path, FileMode.Open))
                {
                    IFormatter formatter = new BinaryFormatter();
                    categories = (OrderedDictionary)formatter.Deserialize(fs);
                }
            }
            catch 
            {
                // Same exception type as custom properties, but with its own message resource.
                throw new NoticeException(Raltanex.MyRepositoryClient.Properties.Resources.T019);
            }

            return categories;
        }

        public void AddCategories(OrderedDictionary categories)
        {
            if (cacheLevel == 0)
                return;

            try
            {
                string path = cacheDir + "Categories.dat";
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(fs, categories);
                    fs.Close();
                }
            }
            catch
            {
            }
        }

        public OrderedDictionary GetAlbums()
        {
            try
            {
                string path = cacheDir + "Albums.dat";
                using (FileStream fs = new FileStream(path, FileMode.Open))
                {
                    IFormatter formatter = new BinaryFormatter();
                    return (OrderedDictionary)formatter.Deserialize(fs);
                }
            }
            catch
            {
                // Any read or cast failure yields null rather than an exception, so callers must
                // treat null as "not cached".
                return null;
            }
        }

        public void AddAlbums(OrderedDictionary albums)
        {
            if (cacheLevel == 0)
                return;

            try
            {
                string path = cacheDir + "Albums.dat";
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(fs, albums);
                    fs.Close();
                }
            }
            catch
            {
            }
        }

        public OrderedDictionary GetAlbumMembers(uint albumId)
        {
            try
            {
                string path = cacheDir + String.Format("AlbumMembers{0}.dat", albumId);
                // A missing file is checked up front and returns null without raising an
                // exception. Other errors below also end in null.
                if (!File.Exists(path))
                    return null;
                using (FileStream fs = new FileStream(path, FileMode.Open)) 
                    return AlbumMembersCache.BinaryDeserializeAlbumMembers(fs);
            }
            catch
            {
                return null;
            }
        }

        public void AddAlbumMembers(OrderedDictionary albumMembers, uint albumId)
        {
            if (cacheLevel == 0)
                return;

            try
            {
                string path = ClientLogic.GetAlbumMembersFilePath(albumId, cacheDir);
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    // Uses AlbumMembersCache's own serializer, the counterpart of the
                    // BinaryDeserializeAlbumMembers call in GetAlbumMembers.
                    AlbumMembersCache.BinarySerializeAlbumMembers(albumMembers, fs);
                    fs.Close();
                }
            }
            catch
            {
            }
        }

        public Image GetThumb(AlbumMember albumMember, short versionNumber, string typeOfThumb)
        {
            try
            {
                // For example, cacheDir "C:\Cache", AlbumId 7, type "Thumb", Id 42 and version 3
                // give "C:\Cache\Album_7\Thumb_42_3.jpg".
                string path = string.Format(@"{0}\{1}_{2}\{3}_{4}_{5}.jpg", cacheDir, "Album", albumMember.AlbumId, typeOfThumb, albumMember.Id, versionNumber);
                if (File.Exists(path))
                {
                    // Copies into a new Bitmap and disposes the loaded image, which releases the
                    // file lock Image.FromFile holds. The cached file can then be deleted or
                    // overwritten later.
                    using (Image image = Image.FromFile(Path.GetFullPath(path)))
                        return new Bitmap(image);
                }
            }
            catch 
            {
            }
            return null;
        }

        public void AddThumb(AlbumMember albumMember, short versionNumber, byte[] thumb, String typeOfThumb)
        {
            if (cacheLevel == 0)
                return;
            try
            {
                // File.WriteAllBytes does not create folders. If the album folder is absent the
                // write throws, and the thumb is silently not cached.
                string path = String.Format("{0}\\{1}_{2}_{3}.jpg", ClientLogic.GetAlbumPath(albumMember.AlbumId, cacheDir), typeOfThumb, albumMember.Id, versionNumber);
                File.WriteAllBytes(path, thumb);
            }
            catch
            {
            }
        }

        public void RemoveOriginalFiles(AlbumMember albumMember)
        {
            // Returns early when the album folder is absent, skipping every per-version lookup.
            string albumPath = string.Format(@"{0}\{1}_{2}\", cacheDir, "Album", albumMember.AlbumId);
            if (!Directory.Exists(albumPath))
                return;

            // Versions count from 1: a LastVersionNumber of 3 checks versions 1, 2 and 3. A value
            // of 0 or less removes nothing.
            for (int i = 0; i < albumMember.LastVersionNumber; i++)
            {
                // A separate try for each version, so one failed delete does not stop the rest.
                try {
                    FileInfo info = new FileInfo(ClientLogic.GetOriginalFilePath(albumMember, i + 1, cacheDir));
                    if (info.Exists)
                        info.Delete();
                }
                catch { }
            }
        }

        public void RemoveThumbs(AlbumMember albumMember, List<short> versionsToRemove)
        {
            string albumPath = string.Format(@"{0}\{1}_{2}\", cacheDir, "Album", albumMember.AlbumId);
            if (!Directory.Exists(albumPath))
                return;

             // Null means every version from 1 to LastVersionNumber. Otherwise only the listed
             // numbers are removed, and an empty list removes nothing.
             if (versionsToRemove ==  null)
             {
                for (int i = 0; i < albumMember.LastVersionNumber; i++)
                    RemoveThumbs(albumPath,  albumMember, (short)(i+1));
             }
             else 
                foreach (short version in versionsToRemove)
                    RemoveThumbs(albumPath, albumMember, version); 
        }

        /// <summary>
        /// Removes both sizes for one version, for example Thumb_42_3.jpg and MiddleThumb_42_3.jpg.
        /// Each size has its own try, so a failure on the first still attempts the second.
        /// </summary>
        private void RemoveThumbs(string albumPath, AlbumMember albumMember, short versionNumber)
        {
            try {
                FileInfo info = new FileInfo(string.Format(@"{0}\{1}_{2}_{3}.jpg", albumPath, "Thumb", albumMember.Id, versionNumber));
                if (info.Exists)
                    info.Delete();
            }
            catch { }

            try {
                FileInfo info = new FileInfo(string.Format(@"{0}\{1}_{2}_{3}.jpg", albumPath, "MiddleThumb", albumMember.Id, versionNumber));
                if (info.Exists)
                    info.Delete();
            }
            catch { }
        }

        public void RemoveVoiceComment(AlbumMember albumMember)
        {
            try
            {
                // Unlike the other removers, this does not check the album folder first. A missing
                // file or any error is simply ignored.
                FileInfo info = new FileInfo(ClientLogic.GetVoiceCommentFilePath(albumMember, cacheDir));
                if (info.Exists)
                    info.Delete();
            }
            catch { }
        }
    }
}
