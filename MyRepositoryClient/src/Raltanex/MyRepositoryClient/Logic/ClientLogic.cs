/*
 * Client-side gateway to a repository server. It holds one TcpNetClient and a FileCache rooted in
 * a per-repository cache directory. Every server operation is a strict request/reply pair: a
 * SendCommand or SendDataCommand followed by exactly one Receive or file transfer, so replies are
 * matched to requests by order alone. Read operations write what the server returns into the
 * FileCache and, when Connected is false, fall back to that cache or raise NoticeException. Write
 * operations go to the server only and pass its reply through CheckForServerPublicError. A session
 * starts with StartService or StartService_Offline, which fix RepositoryIdentity and CacheDirRoot
 * before any cache access; the Reload methods then fill the in-memory collections that the lookup
 * helpers read.
 */
using System;
using System.Text;
using System.Xml.XPath;
using System.Collections.Specialized;
using System.Collections.Generic;

using System.Net;

using System.IO;

using System.Drawing;

using Raltanex.Utils;
using Raltanex.Utils.Exceptions;
using Raltanex.Common;
using Raltanex.Common.CBO;
using Raltanex.Common.Types;
using Raltanex.Common.Interfaces;
using Raltanex.Common.Lexicon;
using Raltanex.MyRepositoryData;
using Raltanex.MyRepositoryData.CBO;
using Raltanex.MyRepositoryData.Errors;
using Raltanex.MyRepositoryNetwork;

using Raltanex.MyRepositoryClient;
using Raltanex.MyRepositoryClient.Properties;
using Raltanex.MyRepositoryClient.Logic.ExtensionMethods;

namespace Raltanex.MyRepositoryClient.Logic
{
    /// <summary>
    /// Search passes this instance to AlbumMemberSearcher.EvaulateSearch together with each member
    /// it evaluates.
    /// </summary>
    public class ClientLogic
: IGetDetailById
, IRetreiveAlbumMemberFile
    {
        /// <summary>
        /// Highest server version StartService accepts. A server reporting a larger version byte is
        /// disconnected and rejected with WarningException: version 2 fails, while 0 or 1 pass.
        /// </summary>
        private const byte MAX_ACCEPTED_SERVER_VERSION = 1;
        
        /// <summary>
        /// Created only in the CacheDirRoot setter, so it is null until a Start method has run.
        /// Every cache read and write goes through it.
        /// </summary>
        private FileCache fileCache;
        /// <summary>
        /// May be null; InsertAlbumMember checks it before calling DoBeforeInsert.
        /// </summary>
        private PluginContainer pluginController;
        
        /// <summary>
        /// One connection for all requests. Each Start method replaces it; the offline start gives
        /// it a null address and port 0.
        /// </summary>
        private TcpNetClient netClient;
        
        /// <summary>
        /// Static, so every ClientLogic instance shares it. It is one segment of the cache path
        /// built in the CacheDirRoot setter, so it must be set before CacheDirRoot, as both Start
        /// methods do.
        /// </summary>
        public static uint RepositoryIdentity { get; set; }

        /// <summary>
        /// Both Start methods store this lower-cased, so LoggedUser can compare names without
        /// regard to case.
        /// </summary>
        private string loggedUserName = "";
        
        #region Cache Properties
        
        /// <summary>
        /// Keyed by category id as a boxed uint, because GetCategoryById looks up with a uint.
        /// Filled by ReloadCategories and null until then.
        /// </summary>
        public OrderedDictionary Categories
        {
            get;
            set;
        }
        
        /// <summary>
        /// Keyed by album id as uint. GetAlbumById uses key lookup, while GetAlbumsCountInCategory
        /// and the offline Search walk it by position.
        /// </summary>
        public OrderedDictionary Albums
        {
            get;
            set;
        }

        /// <summary>
        /// Scans Users linearly for the entry whose lower-cased name equals loggedUserName. Returns
        /// null when Users is not loaded or nothing matches. Users[i] with an int index reads by
        /// position, not by key.
        /// </summary>
        public UserItem LoggedUser
        {
            get
            {
                if (Users != null)
                {
                    for (int i = 0; i < Users.Count; i++)
                    {
                        UserItem user = (UserItem)Users[i];
                        if (user.Identity.Name.ToLower() == loggedUserName)
                        {
                            return user;
                        }
                    }
                }
                return null;
            }
        }
        
        /// <summary>
        /// Filled by ReloadUsers. RetreiveServerActivity also reads it to resolve user names.
        /// </summary>
        public OrderedDictionary Users
        {
            get;
            set;
        }
        
        /// <summary>
        /// Filled by ReloadCustomProperties, from the server or from the cache.
        /// </summary>
        public List<CustomPropertyInfo> CustomProperties
        {
            get;
            set;
        }
        
        #region "Directory"
        /// <summary>
        /// Root as given by the caller. The setter appends the repository id directly, so the root
        /// must end in a path separator.
        /// </summary>
        private string cacheDirRoot;
        /// <summary>
        /// Root plus RepositoryIdentity plus a separator; holds the album folders and the members
        /// files.
        /// </summary>
        private DirectoryInfo cacheDir;
        /// <summary>
        /// TEMP folder under cacheDir; InsertAlbumMember writes its empty placeholder files here.
        /// </summary>
        private DirectoryInfo cacheTempDir;
        #endregion
        
        /// <summary>
        /// Re-raised from the TcpNetClient with this instance as sender. Only StartService hooks it
        /// up; the offline start does not.
        /// </summary>
        public event EventHandler OnlineStatusChanged;

        /// <summary>
        /// False when no client exists or it has no remote endpoint; otherwise the client's own
        /// state decides.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (netClient == null
                || RemoteIPEndPoint == null)
                {
                    return false;
                }
                return netClient.Connected;
            }
        }
        
        public string CacheDirRoot
        {
            get
            {
                return cacheDirRoot;
            }
            // Setting this builds the whole cache layout. With root C:\Cache\ and identity 7,
            // CacheDir is C:\Cache\7\ and the TEMP folder sits beneath it. Both folders are
            // created when missing.
            set
            {
                cacheDirRoot = value;
                cacheDir = new DirectoryInfo(cacheDirRoot + RepositoryIdentity.ToString() + "\\");
                if (!cacheDir.Exists)
                {
                    cacheDir.Create();
                }
                
                // CacheDir is concatenated through DirectoryInfo.ToString, which yields the path
                // the DirectoryInfo was created from.
                cacheTempDir = new DirectoryInfo(CacheDir + @"\TEMP\");
                if (!cacheTempDir.Exists)
                {
                    cacheTempDir.Create();
                }
                
                // Replaces any earlier FileCache, so objects cached under a previous root are no
                // longer reached through this instance.
                fileCache = new FileCache(CacheDir.FullName, Settings.Default.CacheLevel);

            }
        }
        
        public DirectoryInfo CacheDir
        {
            get
            {
                return cacheDir;
            }
        }
        
        public FileCache FileCache
        {
            get
            {
                return fileCache;
            }
        }

        public DirectoryInfo CacheTempDir
        {
            get
            {
                return cacheTempDir;
            }
        }

        #endregion

        #region Network



        /// <summary>
        /// Null before a Start method has created the client.
        /// </summary>
        public IPEndPoint RemoteIPEndPoint
        {
            get
            {
                if (netClient == null)
                {
                    return null;
                }
                return netClient.RemoteIPEndPoint;
            }
        }
        #endregion

        #region Media Preview

        /// <summary>
        /// pluginController may be null. The instance cannot do cache or server work until
        /// StartService or StartService_Offline has run.
        /// </summary>
        public ClientLogic(PluginContainer pluginController)
        {
            this.pluginController = pluginController;
        }

        /// <summary>
        /// Shared icon images loaded from the resources. GetNoPictureFileIcon hands out copies, so
        /// callers may dispose what they receive without disposing these fields.
        /// </summary>
        public readonly Image FileIcon = Resources.File;
        public readonly Image TextFileIcon = Resources.TXT;
        public readonly Image RtfFileIcon = Resources.RTF;
        public readonly Image DocumentFileIcon = Resources.DocumentFile;
        
        public readonly Image ODGFileIcon = Resources.OO_ODG;
        public readonly Image ODTFileIcon = Resources.OO_ODT;
        public readonly Image ODSFileIcon = Resources.OO_ODS;
        public readonly Image ODPFileIcon = Resources.OO_ODP;
        public readonly Image OTTFileIcon = Resources.OO_OTT;
        
        public readonly Image MS_DOCMFileIcon = Resources.MS_DOCM;
        public readonly Image MS_DOCXFileIcon = Resources.MS_DOCX;
        public readonly Image MS_DOTMFileIcon = Resources.MS_DOTM;
        public readonly Image MS_DOTXFileIcon = Resources.MS_DOTX;
        public readonly Image MS_PPTXFileIcon = Resources.MS_PPTX;
        public readonly Image MS_XPSFileIcon = Resources.MS_XPS;
        
        public readonly Image CSVFileIcon = Resources.CSVFileIcon;
        public readonly Image PDFFileIcon = Resources.PDFFileIcon;
        
        public readonly Image AudioFileIcon = Resources.Audio;

        public readonly Image VideoFileIcon = Resources.VideoFile;

        public readonly Image NoFileIcon = Resources.NoFile;

        public readonly Image BadFormatFileIcon = Resources.BadFormat;

        /// <summary>
        /// Chooses a placeholder icon by file extension, compared lower-cased. "Song.MP3" gives
        /// ".mp3" and the audio icon, and "notes.rtx" gives the RTF icon. A name with no extension
        /// gives an empty extension and falls to FileIcon, as do .html, .mhtml and .xml.
        /// </summary>
        public Image GetNoPictureFileIcon(string fileName)
        {
            Image image = null;
            switch (Path.GetExtension(fileName).ToLower())
            {
                case ".mid":
                case ".midi":
                case ".mod":
                case ".mp3":
                case ".mpa":
                case ".flac":
                case ".wav":
                    image = AudioFileIcon;
                    break;
                case ".avi":
                case ".avs":
                case ".moov":
                case ".mov":
                case ".movie":
                case ".mpe":
                case ".mpeg":
                case ".mpg":
                case ".mpga":
                case ".mv":
                case ".qt":
                case ".qtc":
                case ".3gp":
                case ".mp4":
                case ".flv":
                    image = VideoFileIcon;
                    break;
                case ".odt":
                    image = ODTFileIcon;
                    break;
                case ".ods":
                    image = ODSFileIcon;
                    break;
                case ".odp":
                    image = ODPFileIcon;
                    break;
                case ".odg":
                    image = ODGFileIcon;
                    break;
                case ".ott":
                    image = OTTFileIcon;
                    break;
                case ".docx":
                    image = MS_DOCXFileIcon;
                    break;
                case ".pptx":
                    image = MS_PPTXFileIcon;
                    break;
                case ".dotx":
                    image = MS_DOTXFileIcon;
                    break;
                case ".docm":
                    image = MS_DOCMFileIcon;
                    break;
                case ".dotm":
                    image = MS_DOTMFileIcon;
                    break;
                case ".xps":
                    image = MS_XPSFileIcon;
                    break;
                case ".doc":
                case ".dot":
                case ".pps":
                case ".ppt":
                case ".ppz":
                case ".xls":
                    image = DocumentFileIcon;
                    break;
                case ".csv":
                    image = CSVFileIcon;
                    break;
                case ".pdf":
                    image = PDFFileIcon;
                    break;
                case ".rtf":
                    image = RtfFileIcon;
                    break;
                case ".rtx":
                    image = RtfFileIcon;
                    break;
                case ".txt":
                    image = TextFileIcon;
                    break;
                case ".html":
                case ".mhtml":
                case ".xml":
                    image = FileIcon;
                    break;
                default:
                    image = FileIcon;
                    break;
            }
            // A new Bitmap on every call, owned by the caller.
            return new Bitmap(image);
        }
        #endregion

        #region Connection/Credentials
        /// <summary>
        /// Online start. Order matters here: the connection yields the repository identity, which
        /// must be stored before CacheDirRoot builds the cache path from it. The logged-in name is
        /// recorded only after the version check passes.
        /// </summary>
        public void StartService(string remoteHost, int port, UserItem userToLogin, string cacheDirRoot)
        {
            IPAddress remoteIp = null;
            try
            {
                // A failure of any kind while resolving the host is rewrapped with a resource
                // message, with the original exception kept as the inner exception.
                remoteIp = Utils.NetUtils.GetIpv4Address(remoteHost);
            }
            catch (Exception e)
            {
                throw new Exception(Resources.T006, e);
            }
            
            this.netClient = new TcpNetClient(remoteIp, port);
            // Subscribed before Connect, so any status change raised during Connect is forwarded
            // as well.
            this.netClient.OnlineStatusChanged += netClient_OnlineStatusChanged;
            
            // Connect logs in with the given user and the configured timeout. Its result carries
            // the repository identity first and the server's version byte second.
            GenericDuoCBO<uint, byte> connectionResult
            = this.netClient.Connect(userToLogin, (int)Settings.Default.ConnectionTimeout);

            byte serverVersion = connectionResult.SecondObject;
            if (serverVersion > MAX_ACCEPTED_SERVER_VERSION)
            {
                // The connection is closed before throwing, so a rejected server leaves no open
                // session. RepositoryIdentity and the cache stay untouched.
                this.netClient.StopClient();
                throw new WarningException(Resources.T099);
            }
            
            // Static: this also changes the identity seen by every other ClientLogic instance.
            RepositoryIdentity = connectionResult.FirstObject;
            CacheDirRoot = cacheDirRoot;
            
            this.loggedUserName = userToLogin.Identity.Name.ToLower();

        }

        /// <summary>
        /// Offline start: checks the credentials against the cached user list instead of the
        /// server. A TcpNetClient with no address is still created, so later calls find a client.
        /// ReloadUsers and ReloadCustomProperties take their cache branch whenever Connected is
        /// false.
        /// </summary>
        public void StartService_Offline(UserItem userToLogin, string cacheDirRoot, uint repositoryIdentity)
        {
            RepositoryIdentity = repositoryIdentity;
            CacheDirRoot = cacheDirRoot;
            
            this.netClient = new TcpNetClient(null, 0);

            ReloadUsers();
            
            //load custom properties database
            ReloadCustomProperties();
            
            // A user matches when the name agrees, ignoring case, and the stored password hash
            // equals the given one byte for byte. The first match logs in and returns.
            for (int i = 0; i < Users.Count; i++)
            {
                if ((Users[i] as UserItem).Identity.Name.ToLower() == userToLogin.Identity.Name.ToLower()
                    && ArrayTools.CompareArrays((Users[i] as UserItem).PasswordAsHash, userToLogin.PasswordAsHash))
                {
                    this.loggedUserName = userToLogin.Identity.Name.ToLower();
                    return;
                }
            }
            // Reached when no cached user matches, whether the name or the password was wrong.
            throw new AuthenticationException();
        }

        /// <summary>
        /// Does nothing when offline or never started. The client and the cache are kept, so the
        /// status properties still answer afterwards.
        /// </summary>
        public void StopService()
        {
            if (this.Connected && this.netClient != null)
            {
                this.netClient.StopClient();
            }
        }
        #endregion

        #region Fill Cache
        /// <summary>
        /// Online, fetches the user list, replaces Users and writes it to the cache, so a later
        /// offline start can authenticate against it. Offline, takes whatever the cache holds.
        /// </summary>
        public void ReloadUsers()
        {
            if (this.Connected)
            {
                netClient.SendCommand(MptCommandsEnum.GetUsers);
                
                byte[] serializedUsers = netClient.Receive().ByteData;

                // The as cast leaves Users null if the payload is of some other type.
                this.Users
                = ArrayTools.BinaryDeserializeObject(serializedUsers) as OrderedDictionary;

                fileCache.AddUsers(this.Users);
            }
            else
            {
                //try load from cache
                this.Users = fileCache.GetUsers();
            }
        }

        /// <summary>
        /// Same pattern as ReloadUsers for the custom property definitions: fetch and store while
        /// online, read the cache while offline.
        /// </summary>
        public void ReloadCustomProperties()
        {
            if (this.Connected)
            {
                netClient.SendCommand(MptCommandsEnum.GetCustomProperties);
                
                byte[] serializedCustomProperties = netClient.Receive().ByteData;
                
                this.CustomProperties
                = ArrayTools.BinaryDeserializeObject(serializedCustomProperties) as List<CustomPropertyInfo>;

                fileCache.AddCustomProperties(this.CustomProperties);
            }
            else
            {
                //try load from cache
                this.CustomProperties = fileCache.GetCustomProperties();
            }
        }

        /// <summary>
        /// Same pattern for categories. GetCategoryById and GetCategoryNameByAlbumId only read what
        /// this stores.
        /// </summary>
        public void ReloadCategories()
        {
            if (this.Connected)
            {
                netClient.SendCommand(MptCommandsEnum.GetCategories);
                
                byte[] serializedCategories = netClient.Receive().ByteData;
                
                this.Categories
                = ArrayTools.BinaryDeserializeObject(serializedCategories) as OrderedDictionary;

                fileCache.AddCategories(this.Categories);
            }
            else
            {
                //try load from cache
                this.Categories = fileCache.GetCategories();
            }
        }

        /// <summary>
        /// Reads CategoryItem from the already loaded categories (no server interaction!)
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public CategoryItem GetCategoryById(uint categoryId)
        {
            // Categories must already be loaded. The uint parameter keeps the key boxed as uint; a
            // boxed int of the same value would not match.
            if (this.Categories.Contains(categoryId))
            {
                return (CategoryItem)this.Categories[categoryId];
            }
            return null;
        }

        /// <summary>
        /// Reads CategoryItem name from the already loaded albums and categories (no server interaction!)
        /// </summary>
        /// <param name="albumId"></param>
        /// <returns></returns>
        public string GetCategoryNameByAlbumId(uint albumId)
        {
            // Returns an empty string when the album is unknown or its category is not loaded. For
            // example, album 12 in category 3 with category 3 missing gives "".
            string categoryName = "";
            AlbumItem album = GetAlbumById(albumId);
            CategoryItem category = null;
            if (album != null)
            {
                category = GetCategoryById(album.CategoryId);
                if (category != null)
                {
                    categoryName = category.Name;
                }
            }
            album = null;
            category = null;
            return categoryName;
        }

        /// <summary>
        /// Refreshes Albums and prunes from the cache any album the server no longer lists.
        /// </summary>
        public void ReloadAlbums()
        {
            //save backup in case the client is offline
            OrderedDictionary backupAlbumsBeforeForceRefresh = fileCache.GetAlbums();

            // The previous cached list has to be read before AddAlbums overwrites it, since it is
            // the only record of which albums to prune.
            if (this.Connected)
            {
                netClient.SendCommand(MptCommandsEnum.GetAlbums);
                
                byte[] serializedAlbums = netClient.Receive().ByteData;
                
                this.Albums
                = ArrayTools.BinaryDeserializeObject(serializedAlbums) as OrderedDictionary;
                
                fileCache.AddAlbums(this.Albums);
                
                //remove stale albums and their files on the cache directory
                if (backupAlbumsBeforeForceRefresh != null)
                {
                    // Example: cached albums 4, 5 and 9 with server albums 4 and 9 remove the
                    // Album_5 folder and AlbumMembers5.dat.
                    foreach (AlbumItem cachedAlbum in backupAlbumsBeforeForceRefresh.Values)
                    {
                        if (!this.Albums.Contains(cachedAlbum.Id))
                        {
                            //remove all files withing the album dir
                            try
                            {
                                // GetAlbumPath recreates the folder when it is missing, so
                                // Directory.Delete always finds it. The members file is deleted
                                // after the folder is gone.
                                Directory.Delete(GetAlbumPath(cachedAlbum.Id, this.CacheDir.FullName), true);
                                File.Delete(GetAlbumMembersFilePath(cachedAlbum.Id, this.CacheDir.FullName));
                            }
                            catch (Exception e)
                            {
                                // The first failed deletion ends the loop with WarningException.
                                // Albums and the cached list are already updated at that point,
                                // and the remaining stale albums in this pass are not visited.
                                throw new WarningException(Resources.T069 + e.Message, e);
                            }
                        }
                    }
                }
            }
            else
            {
                //try load from cache
                if (backupAlbumsBeforeForceRefresh == null)
                {
                    // Offline with no cached list at all: no album data exists anywhere, so
                    // NoticeException is raised.
                    throw new NoticeException(Resources.T020);
                }
                this.Albums = backupAlbumsBeforeForceRefresh;
            }
        }

        /// <summary>
        /// Key lookup: the uint argument selects the object indexer of OrderedDictionary, whereas
        /// an int would select the positional one. Albums must be loaded.
        /// </summary>
        public AlbumItem GetAlbumById(uint albumId)
        {
            if (this.Albums.Contains(albumId))
            {
                return (AlbumItem)this.Albums[albumId];
            }
            return null;
        }

        /// <summary>
        /// Counts by walking Albums by position. Returns 0 when Albums is not loaded.
        /// </summary>
        public int GetAlbumsCountInCategory(uint categoryId)
        {
            int count = 0;
            if (this.Albums != null)
            {
                for (int i = 0; i < this.Albums.Count; i++)
                {
                    if (((AlbumItem)this.Albums[i]).CategoryId == categoryId)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Returns an empty string for an unknown album id.
        /// </summary>
        public string GetAlbumName(uint albumId)
        {
            string name = "";
            AlbumItem album = GetAlbumById(albumId);
            if (album != null)
            {
                name = album.Name;
            }
            album = null;
            return name;
        }

        /// <summary>
        /// Returns the album's members and keeps the on-disk cache in step with the server.
        /// </summary>
        public OrderedDictionary RetreiveAlbumMembers(AlbumItem album)
        {
            //always try to get the list from the local cache
            OrderedDictionary images = fileCache.GetAlbumMembers(album.Id);
            
            // The cached list was read first because AddAlbumMembers below replaces it, and the
            // old list drives the cleanup that follows.
            if (this.Connected)
            {
                byte[] binMessage = ArrayTools.BinarySerializeObject(album);
                
                netClient.SendDataCommand(MptCommandsEnum.GetAlbumMembers, binMessage);
                
                // A ServerPublicError reply becomes NoticeException here, before the cache is
                // touched.
                byte[] serializedData = CheckForServerPublicError(netClient.Receive()).ByteData;
                
                OrderedDictionary retreivedImages = AlbumMembersCache.BinaryDeserializeAlbumMembers(serializedData);
                
                //update the local cache
                fileCache.AddAlbumMembers(retreivedImages, album.Id);
                
                //check for cached images that most be removed from the local cache because they were removed on the server side
                //or whose voice comment has to be reloaded
                if (images != null)
                {
                    foreach (object item in images.Values)
                    {
                        AlbumMember imageInCache = item as AlbumMember;
                        
                        // Members still on the server keep their cached thumbs and files. Only a
                        // voice comment that NeedReloadVoiceComment reports as changed is dropped,
                        // so RetreiveVoiceComment downloads it again.
                        if (retreivedImages.Contains(imageInCache.Id))
                        {
                            //handle replacement of VoiceComment
                            if (imageInCache.NeedReloadVoiceComment((AlbumMember)retreivedImages[imageInCache.Id]))
                            {
                                fileCache.RemoveVoiceComment(imageInCache);
                            }
                        }
                        else
                        {
                            //handle the case wher the image has been removed on the mother ship
                            fileCache.RemoveThumbs(imageInCache, null);
                            fileCache.RemoveVoiceComment(imageInCache);
                            fileCache.RemoveOriginalFiles(imageInCache);
                        }
                    }
                }
                
                return retreivedImages;
            }
            else
            {
                //we return the cached images then
                if (images == null)
                {
                    // Offline and never cached: NoticeException.
                    throw new NoticeException(Resources.T020);
                }
                return images;
            }
        }

        /// <summary>
        /// Attempts to load the thumb from the local cache. If the thumb does not exsit
        /// we attempt to retreive it from the server and add it to the local cache
        /// </summary>
        /// <param name="albumMember"></param>
        /// <param name="versionNumber"></param>
        /// <param name="typeOfThumb"></param>
        /// <returns></returns>
        public Image RetreiveThumb(AlbumMember albumMember, short versionNumber, string typeOfThumb)
        {
            Image thumb = null;
            
            // Only "Thumb" is special-cased. Any other string is requested from the server as the
            // middle-size thumb.
            if (typeOfThumb == "Thumb")
            {
                //This avoids getting the same sound 1000 times for an album
                if (Media.GetMediaType(albumMember.Name) == MediaType.Sound)
                {
                    // Sound members at small size get a copy of a generic icon without touching
                    // the cache or the server.
                    return GetNoPictureFileIcon(albumMember.Name);
                }
            }
            
            // A cache hit returns directly; a miss while offline returns null.
            thumb = fileCache.GetThumb(albumMember, versionNumber, typeOfThumb);
            if (thumb == null
                && this.Connected) //incase the cache was deleted half way through
            {
                MptCommandsEnum command = MptCommandsEnum.GetAlbumMemberThumb;
                if (typeOfThumb == "Thumb")
                {
                    command = MptCommandsEnum.GetAlbumMemberThumb;
                }
                else
                {
                    command = MptCommandsEnum.GetAlbumMemberMiddleThumb;
                }           
                
                //1 Request Thumb Preview to server
                
                byte[] messageItem
                = Utils.ArrayTools.BinarySerializeObject(new GenericDuoCBO<byte[], short>(AlbumMembersCache.BinarySerializeAlbumMember(albumMember), versionNumber));

                // The request payload is the serialized member paired with the version number.
                netClient.SendDataCommand(command, messageItem);
                
                //2 Receive response
                NetDataObject netDataObject = netClient.Receive();
                // An empty reply means the server has no thumb; null is returned and nothing is
                // cached.
                if (netDataObject.DataLength == 0)
                {
                    return null;
                }
                
                //3 Cache physically and memory
                fileCache.AddThumb(albumMember, versionNumber, netDataObject.ByteData, typeOfThumb);
    
                //4 Set thumb preview on the control
                try
                {
                    // Image.FromStream needs its stream for the whole life of the image. The
                    // decoded image is therefore copied into a Bitmap before the MemoryStream is
                    // disposed.
                    using (MemoryStream ms = new MemoryStream(netDataObject.ByteData))
                    {
                        Image temporaryImage = Image.FromStream(ms);
                        thumb = new Bitmap(temporaryImage);//we save it as a bitmap to close the filestream
                        temporaryImage.Dispose();
                    }
                }
                catch
                {
                    // Bytes that do not decode yield a copy of the bad-format icon. The raw bytes
                    // were already cached above.
                    thumb = new Bitmap(BadFormatFileIcon);
                }
            }
            return thumb;
        }

        #endregion
        
        /// <summary>
        /// Adapter for callers that hold a Document. It builds an AlbumMember with only Id, AlbumId
        /// and Name, asks for the current version, reports no progress and allows the cache.
        /// </summary>
        public string RetreiveAlbumMemberFile(Document document)
        {
            return RetreiveAlbumMemberFile(new AlbumMember()
                                           {
                                               Id = document.Id,
                                               AlbumId = document.AlbumId,
                                               Name = document.Name
                                           },
                                           document.CurrentVersionNumber,
                                           null,
                                           false
                                          );
            
        }
        
        /// <summary>
        /// Returns a local path to the requested version: the cached copy when allowed and present,
        /// otherwise a fresh download to that same path.
        /// </summary>
        public string RetreiveAlbumMemberFile(AlbumMember albumMember,
                                              short versionNumber,
                                              IProgressable progressControl,
                                              bool dontUseLocalCache
                                             )
        {
            //cache the file if there is no local version already
            string fileToRetrieve = GetOriginalFilePath
            (
                albumMember,
                versionNumber,
                CacheDir.FullName
            );

            // With dontUseLocalCache true, a download happens even when the file exists, and
            // ReceiveFile targets the same path.
            if (!dontUseLocalCache
                && File.Exists(fileToRetrieve)
                )
            {
                return fileToRetrieve;
            }
            else if (this.Connected)
            {
                // The request names the file by album id, member id and version, not by the
                // serialized member.
                byte[] messageItem
                = Utils.ArrayTools.BinarySerializeObject(new GenericTrio<uint, uint, short>(albumMember.AlbumId, albumMember.Id, versionNumber));

                netClient.SendDataCommand(MptCommandsEnum.GetAlbumMemberFile, messageItem);
  
                netClient.ReceiveFile(progressControl, fileToRetrieve);
                
                return fileToRetrieve;
            }
            else
            {
                // Offline without a cached copy: NoticeException naming the member.
                throw new NoticeException(string.Format(Resources.T066, albumMember.Name));
            }
        }
        
        /// <summary>
        /// Needs a live connection, and nothing is cached. The reply is deserialized without
        /// CheckForServerPublicError, and any payload not of type FileDetailInfo comes back as null
        /// through the as cast.
        /// </summary>
        public FileDetailInfo RetreiveFileDetailInfo(AlbumMember albumMember)
        {
            byte[] messageItem
            = AlbumMembersCache.BinarySerializeAlbumMember(albumMember);
            
            netClient.SendDataCommand(MptCommandsEnum.GetFileDetailInfo, messageItem);
            
            byte[] messageResult = netClient.Receive().ByteData;
            
            return ArrayTools.BinaryDeserializeObject(messageResult) as FileDetailInfo;
        }

        /// <summary>
        /// Retrieves and stores the voice comment in the cache directory. If the voicecomment already exists
        /// a new filename will NOT be generated
        /// </summary>
        /// <param name="albumMember"></param>
        /// <param name="pf"></param>
        /// <returns></returns>
        public string RetreiveVoiceComment(AlbumMember albumMember, IProgressable pf)
        {
            // Unlike RetreiveAlbumMemberFile, this cannot bypass the cache. A changed comment is
            // fetched again only because RetreiveAlbumMembers deletes the stale file first.
            string fileToRetrieve = GetVoiceCommentFilePath(albumMember, CacheDir.FullName);
            if (File.Exists(fileToRetrieve))
            {
                return fileToRetrieve;
            }
            else if (this.Connected)
            {
                byte[] messageItem
                = AlbumMembersCache.BinarySerializeAlbumMember(albumMember);
                
                netClient.SendDataCommand(MptCommandsEnum.GetVoiceCommentFile, messageItem);
                
                netClient.ReceiveFile(pf, fileToRetrieve);
                
                return fileToRetrieve;
            }
            else
            {
                // Offline and not cached: NoticeException.
                throw new NoticeException(Resources.T056);
            }
        }
        
        /// <summary>
        /// Returns an empty list when offline.
        /// </summary>
        public List<GlobalHistory> RetreiveServerActivity()
        {
            List<GlobalHistory> activityLog = new List<GlobalHistory>();
            if (this.Connected)
            {
                netClient.SendCommand(MptCommandsEnum.GetServerActivity);

                NetDataObject serverResponse = CheckForServerPublicError(netClient.Receive());
                
                activityLog = ArrayTools.BinaryDeserializeObject(serverResponse.ByteData) as List<GlobalHistory>;
                
                foreach (GlobalHistory globalHistory in activityLog)
                {
                    // Users must be loaded. Each entry's UserName is filled from the user list by
                    // its UserId.
                    globalHistory.UserName = UserItem.GetUserItem(Users, globalHistory.UserId).ToString();
                }
            }
            return activityLog;
        }

        /// <summary>
        /// Online, the server runs the search and reports its own result limit. Offline, the cached
        /// members of every loaded album are scanned.
        /// </summary>
        public OrderedDictionary Search(AlbumMemberSearcher searcher, out int maxSearchResults)
        {
            // Preset to the offline limit, so the out value is set on every path.
            maxSearchResults = (int)Settings.Default.MaxSearchResultsInOfflineMode;
            if (this.Connected)
            {
                netClient.SendDataCommand(MptCommandsEnum.Search, Utils.ArrayTools.BinarySerializeObject(searcher));
                
                GenericDuoCBO<int, byte[]> res =
                (GenericDuoCBO<int, byte[]>)
                Utils.ArrayTools.BinaryDeserializeObject
                (
                    netClient.Receive().ByteData
                );
                
                // The server reply is a pair: its result limit, then the serialized matching
                // members.
                maxSearchResults = res.FirstObject;
                
                return Raltanex.MyRepositoryData.AlbumMembersCache.BinaryDeserializeAlbumMembers(res.SecondObject);
            }
            else
            {
                OrderedDictionary result = new OrderedDictionary();
                for (int i = 0; i < this.Albums.Count; i++)
                {
                    OrderedDictionary images = fileCache.GetAlbumMembers(((AlbumItem)this.Albums[i]).Id);
                    if (images != null)
                    {
                        for (int j = 0; j < images.Count; j++)
                        {
                            // The limit is checked with > before each evaluation, so one result
                            // beyond the setting can be collected. With a limit of 100, the 101st
                            // match is added, and the next member examined returns.
                            if (result.Count > Settings.Default.MaxSearchResultsInOfflineMode)
                            {
                                return result;
                            }
                            else
                            {
                                if (searcher.EvaulateSearch((AlbumMember)images[j], this))
                                {
                                    // The result is keyed by member id; OrderedDictionary.Add
                                    // throws if the same id is added twice.
                                    result.Add(((AlbumMember)images[j]).Id, (AlbumMember)images[j]);
                                }
                            }
                        }
                    }
                }
                
                return result;
            }
        }

        #region Lexicon
        /// <summary>
        /// Full-text search that needs a live connection. The phrase is normalized into lexicon
        /// keys and sent to the server, and the hits are grouped per member with the list of
        /// versions that matched.
        /// </summary>
        public Dictionary<uint, GenericDuoCBO<AlbumMember, List<short>>> SearchFulltext(string phrase, out int maxSearchResults)
        {
            //Build the list of keys
            string[] keys = Lexicon.GetNormalizedKeysFromText(new StringBuilder(phrase)).ToArray();

            //Send the list to server
            netClient.SendDataCommand(MptCommandsEnum.SearchFullText, ArrayTools.BinarySerializeObject(keys));
            
            //Wait for the result
            byte[] res = netClient.Receive().ByteData;
            
            // The reply pairs the server's result limit with hits keyed by a boxed long occurrence
            // id. The (long) unboxing below requires exactly that key type.
            GenericDuoCBO<int, OrderedDictionary> deserializedObject = (GenericDuoCBO<int, OrderedDictionary>)ArrayTools.BinaryDeserializeObject(res);
            
            Dictionary<uint, GenericDuoCBO<AlbumMember, List<short>>> fullTextResult
            = new Dictionary<uint, GenericDuoCBO<AlbumMember, List<short>>>();
            
            foreach (object occurrenceID in deserializedObject.SecondObject.Keys)
            {
                //the occurrenceID is composed as VersionNumber * 5000000000 + MemberID
                short versionId = (short)((long)occurrenceID / 5000000000);
                
                // Worked example: occurrence 15000000042 gives version 15000000042 / 5000000000 =
                // 3 and member 15000000042 - 3 * 5000000000 = 42.
                uint memberId = (uint)((long)occurrenceID - (((long)versionId) * 5000000000));
                
                // The first occurrence of a member supplies its AlbumMember, and later occurrences
                // only add their version. Member 42 hit in versions 1 and 3 therefore yields one
                // entry whose versions follow key order.
                if (!fullTextResult.ContainsKey(memberId))
                {
                    fullTextResult.Add(memberId, new GenericDuoCBO<AlbumMember, List<short>>
                                       ((AlbumMember)deserializedObject.SecondObject[occurrenceID], new List<short>())
                                      );
                }
                fullTextResult[memberId].SecondObject.Add(versionId);
            }
            
            maxSearchResults = deserializedObject.FirstObject;
            
            return fullTextResult;
        }
        #endregion
        #region Operations
        /// <summary>
        /// Creates the property on the server and returns the id it assigned, unboxed as ushort.
        /// CustomProperties is not updated here.
        /// </summary>
        public ushort InsertCustomProperty(CustomPropertyInfo customPropertyInfo)
        {
            netClient.SendDataCommand(MptCommandsEnum.InsertCustomProperty, Utils.ArrayTools.BinarySerializeObject(customPropertyInfo));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());
            
            return (ushort)Utils.ArrayTools.BinaryDeserializeObject(netDataObject.ByteData);
        }
        
        /// <summary>
        /// Returns the new category id. Categories is not updated until ReloadCategories runs.
        /// </summary>
        public uint InsertCategory(CategoryItem categoryItem)
        {
            netClient.SendDataCommand(MptCommandsEnum.InsertCategoryItem, Utils.ArrayTools.BinarySerializeObject(categoryItem));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());
            
            return (uint)Utils.ArrayTools.BinaryDeserializeObject(netDataObject.ByteData);
        }

        /// <summary>
        /// Returns the new album id assigned by the server. Albums is not updated until
        /// ReloadAlbums runs.
        /// </summary>
        public uint InsertAlbum(AlbumItem albumItem)
        {
            netClient.SendDataCommand(MptCommandsEnum.InsertAlbum, Utils.ArrayTools.BinarySerializeObject(albumItem));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());
            
            return (uint)Utils.ArrayTools.BinaryDeserializeObject(netDataObject.ByteData);
        }

        /// <summary>
        /// Inserts an AlbumMember and calls PluginContainer.DoBeforeInsert
        /// </summary>
        /// <param name="insertOperationType">The insert command; InsertOnlyToRepository creates a dummy file</param>
        /// <param name="albumMemberItem"></param>
        /// <param name="fileName"></param>
        /// <param name="indexKeys"></param>
        /// <param name="progressControl"></param>
        public AlbumMember InsertAlbumMember
        (
            MptCommandsEnum insertOperationType,
            AlbumMember albumMemberItem,
            string fileName,
            List<string> indexKeys,
            IProgressable progressControl
        )
        {
            // A null list becomes an empty one, so plugins and the serialized payload always get a
            // list.
            if (indexKeys == null)
            {
                indexKeys = new List<string>();
            }

            //STEP 1: LET OTHERS CAPTURE IMPORTANT INFO ABOUT THE INSERTION
            bool createDummyFile = false;
            // InsertOnlyToRepository stores a member without content of its own, and an empty
            // placeholder file is sent in its place.
            if (insertOperationType == MptCommandsEnum.InsertOnlyToRepository)
            {
                createDummyFile = true;
            }

            if (progressControl != null)
            {
                progressControl.ProgressInfo = Resources.T047;
            }

            if (pluginController != null)
            {
                // Runs before anything is serialized, so whatever the plugin changes in the member
                // or the key list is what gets sent. The flag tells it whether this call inserts a
                // new version.
                pluginController.DoBeforeInsert(this.LoggedUser, insertOperationType == MptCommandsEnum.InsertVersion, albumMemberItem, fileName, indexKeys);
            }

            //STEP 2: A MEMBER WITHOUT A FILE OF ITS OWN IS SENT WITH AN EMPTY ONE
            if (createDummyFile)
            {
                // The placeholder takes the member's name inside the TEMP folder and replaces any
                // file already there. From here on, fileName points at it for the thumbnail and
                // upload steps.
                fileName = Path.Combine(CacheTempDir.FullName, albumMemberItem.Name);
                File.WriteAllBytes(fileName, new byte[0]);
            }

            //STEP 3: SENDING FILE INFO
            GenericDuoCBO<byte[], List<string>> objectToSend
            = new GenericDuoCBO<byte[], List<string>>(AlbumMembersCache.BinarySerializeAlbumMember(albumMemberItem), indexKeys);
            
            byte[] serializedObject = Utils.ArrayTools.BinarySerializeObject(objectToSend);
            
            netClient.SendDataCommand(insertOperationType, serializedObject);

            // The server must accept the metadata before any content is sent; a ServerPublicError
            // stops the insert here.
            CheckForServerPublicError(netClient.Receive());

            Stream thumb = null;
            // Small thumbnail; false selects it, and true selects the midsize image further down.
            thumb = Media.GetThumbFromMediaFile(fileName, false);
            
            
            //STEP 4: SENDING FILE CONTENTS

            //send the thumbnail
            if (thumb != null)
            {
                // Exactly two SendThumbnail messages follow the metadata, small then midsize. When
                // no image exists the bare command is sent instead, so the message sequence never
                // changes.
                netClient.SendStream(MptCommandsEnum.SendThumbnail, thumb, null);
                thumb.Close();
                thumb.Dispose();
            }
            else
            {
                netClient.SendCommand(MptCommandsEnum.SendThumbnail);
            }
            thumb = null;

            //send the midsize image
            if (Media.GetMediaType(fileName) != MediaType.Video)
            {
                // Videos get no midsize image; only the small thumbnail is extracted from them.
                thumb = Media.GetThumbFromMediaFile(fileName, true);
            }
            if (thumb != null)
            {
                netClient.SendStream(MptCommandsEnum.SendThumbnail, thumb, progressControl);
                thumb.Close();
                thumb.Dispose();
            }
            else
            {
                netClient.SendCommand(MptCommandsEnum.SendThumbnail);
            }
            
            //send the image file
            if (progressControl != null)
            {
                progressControl.ProgressInfo = albumMemberItem.Name;
            }
            // The file itself goes last. One reply then carries the member as stored by the
            // server.
            netClient.SendFile(fileName, progressControl);

            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());
            
            return Raltanex.MyRepositoryData.AlbumMembersCache.BinaryDeserializeAlbumMember(netDataObject.ByteData);
        }

        /// <summary>
        /// appends or replaces VoiceComment from an AlbumMember
        /// </summary>
        /// <param name="albumMemberItem"></param>
        /// <param name="fileName"></param>
        /// <param name="progressControl"></param>
        public AlbumMember AppendVoiceComment(AlbumMember albumMemberItem, string fileName, IProgressable progressControl)
        {
            // Two round trips: the member header must be accepted before the audio file is sent,
            // and the final reply returns the updated member.
            netClient.SendDataCommand(MptCommandsEnum.AppendVoiceComment, AlbumMembersCache.BinarySerializeAlbumMember(albumMemberItem));
            
            CheckForServerPublicError(netClient.Receive());
            
            netClient.SendFile(fileName, progressControl);
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());
            
            return Raltanex.MyRepositoryData.AlbumMembersCache.BinaryDeserializeAlbumMember(netDataObject.ByteData);
        }

        #endregion

        #region Read/Write Operations in AlbumMember

        /// <summary>
        /// Resizes a given AlbumMember image. The newest version of the AlbumMember will be the resized one
        /// </summary>
        /// <param name="albumMember"></param>
        /// <param name="toSize"></param>
        /// <returns></returns>
        public AlbumMember ResizeImage(AlbumMember albumMember, Size toSize)
        {
            // Resizing happens on the server; the reply is the resulting member.
            GenericDuoCBO<byte[], Size> objectToSend
                = new GenericDuoCBO<byte[], Size>(AlbumMembersCache.BinarySerializeAlbumMember(albumMember), toSize);

            netClient.SendDataCommand(MptCommandsEnum.ResizeImage, ArrayTools.BinarySerializeObject(objectToSend));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());

            return Raltanex.MyRepositoryData.AlbumMembersCache.BinaryDeserializeAlbumMember(netDataObject.ByteData);
        }

        /// <summary>
        /// Rotate or Mirrors an image the Rotate180FlipNone would be desirable since there is currently
        /// no operation that actual performs a 180 degree rotation without also having a mirror effect
        /// as well.
        /// </summary>
        /// <param name="albumMember"></param>
        /// <param name="rotateFlipType"></param>
        /// <returns></returns>
        public AlbumMember RotateFlipImage(AlbumMember albumMember, RotateFlipType rotateFlipType)
        {
            
            // The payload pairs the serialized member with the RotateFlipType value.
            GenericDuoCBO<byte[], RotateFlipType> objectToSend
                = new GenericDuoCBO<byte[], RotateFlipType>(AlbumMembersCache.BinarySerializeAlbumMember(albumMember), rotateFlipType);

            netClient.SendDataCommand(MptCommandsEnum.RotateFlipImage, ArrayTools.BinarySerializeObject(objectToSend));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());
            
            return Raltanex.MyRepositoryData.AlbumMembersCache.BinaryDeserializeAlbumMember(netDataObject.ByteData);
        }

        public AlbumMember ColorEffectOverImage
        (
            AlbumMember albumMember,
            float brightness, float contrast,
            float colorIntensity
        )
        {
            // The parameters travel as one float array in the order brightness, contrast, color
            // intensity.
            GenericDuoCBO<byte[], float[]> objectToSend
                = new GenericDuoCBO<byte[], float[]>(AlbumMembersCache.BinarySerializeAlbumMember(albumMember), new float[] { brightness, contrast, colorIntensity});

            netClient.SendDataCommand(MptCommandsEnum.ColorEffectOverImage, ArrayTools.BinarySerializeObject(objectToSend));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());
            
            return Raltanex.MyRepositoryData.AlbumMembersCache.BinaryDeserializeAlbumMember(netDataObject.ByteData);
        }
        #endregion

        #region Update Operations
        /// <summary>
        /// Each update sends the whole object and returns the server's stored copy. In-memory
        /// collections such as Categories and Albums are not changed by these methods.
        /// </summary>
        public CategoryItem UpdateCategory(CategoryItem categoryItem)
        {
            netClient.SendDataCommand(MptCommandsEnum.UpdateCategory, Utils.ArrayTools.BinarySerializeObject(categoryItem));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());
            
            return (CategoryItem)Utils.ArrayTools.BinaryDeserializeObject(netDataObject.ByteData);
        }

        public AlbumItem UpdateAlbum(AlbumItem albumItem)
        {
            netClient.SendDataCommand(MptCommandsEnum.UpdateAlbum, Utils.ArrayTools.BinarySerializeObject(albumItem));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());
            
            return (AlbumItem)Utils.ArrayTools.BinaryDeserializeObject(netDataObject.ByteData);
        }

        /// <summary>
        /// Uses a command separate from UpdateAlbum, though both send the full AlbumItem.
        /// </summary>
        public AlbumItem UpdateCategoryOfAlbum(AlbumItem albumItem)
        {
            netClient.SendDataCommand(MptCommandsEnum.UpdateCategoryOfAlbum, Utils.ArrayTools.BinarySerializeObject(albumItem));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());
            
            return (AlbumItem)Utils.ArrayTools.BinaryDeserializeObject(netDataObject.ByteData);
        }
        
        public CustomPropertyInfo UpdateCustomProperty(CustomPropertyInfo customPropertyInfo)
        {
            netClient.SendDataCommand(MptCommandsEnum.UpdateCustomProperty, Utils.ArrayTools.BinarySerializeObject(customPropertyInfo));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());
            
            return (CustomPropertyInfo)Utils.ArrayTools.BinaryDeserializeObject(netDataObject.ByteData);
        }
        
        public AlbumMember UpdateCurrentVersionOfAlbumMember(AlbumMember albumMember)
        {
            // Serialized with AlbumMembersCache, as all single-member calls are; the reply is the
            // member as the server now holds it.
            netClient.SendDataCommand(MptCommandsEnum.UpdateCurrentVersionOfAlbumMember, AlbumMembersCache.BinarySerializeAlbumMember(albumMember));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());

            return Raltanex.MyRepositoryData.AlbumMembersCache.BinaryDeserializeAlbumMember(netDataObject.ByteData);

        }
        
        /// <summary>
        /// Updates name, description, filename, dateTimeMember, dateTimeScan,
        /// miscellaneous integers and miscellaneous strings
        /// </summary>
        /// <param name="albumMember"></param>
        /// <returns></returns>
        public AlbumMember UpdateAlbumMember(AlbumMember albumMember)
        {
            netClient.SendDataCommand(MptCommandsEnum.UpdateAlbumMember, AlbumMembersCache.BinarySerializeAlbumMember(albumMember));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());

            return Raltanex.MyRepositoryData.AlbumMembersCache.BinaryDeserializeAlbumMember(netDataObject.ByteData);
        }
        
        /// <summary>
        /// Updates a list of albummembers name, description, filename, dateTimeMember, dateTimeScan,
        /// miscellaneous integers and miscellaneous strings
        /// </summary>
        /// <param name="albumMembers"></param>
        /// <returns></returns>
        public List<AlbumMember> UpdateAlbumMembers(List<AlbumMember> albumMembers)
        {
            // The whole list goes in one request and comes back in one reply. Unlike the
            // single-member calls, it uses the general serializer rather than AlbumMembersCache.
            netClient.SendDataCommand(MptCommandsEnum.UpdateAlbumMembers, Utils.ArrayTools.BinarySerializeObject(albumMembers));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());

            return (List<AlbumMember>)Utils.ArrayTools.BinaryDeserializeObject(netDataObject.ByteData);
        }
        
        public UserItem UpdateUser(UserItem user, bool changePassword)
        {
            // The payload pairs the user with changePassword; the reply is the stored user.
            netClient.SendDataCommand(MptCommandsEnum.UpdateUser, Utils.ArrayTools.BinarySerializeObject(new GenericDuoCBO<UserItem, bool>(user, changePassword)));
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());
            
            return (UserItem)Utils.ArrayTools.BinaryDeserializeObject(netDataObject.ByteData);
        }
        #endregion

        #region Delete Operations
        public void RemoveCategoryItem(CategoryItem categoryItem)
        {
            // Category, album and custom property removals send only the id, while member removal
            // sends the serialized member. None of these touches the local cache.
            netClient.SendDataCommand(MptCommandsEnum.RemoveCategoryItem, Utils.ArrayTools.BinarySerializeObject(categoryItem.Id));
            
            CheckForServerPublicError(netClient.Receive());
        }
        
        public void RemoveAlbum(AlbumItem albumItem)
        {
            netClient.SendDataCommand(MptCommandsEnum.RemoveAlbum, Utils.ArrayTools.BinarySerializeObject(albumItem.Id));
            
            CheckForServerPublicError(netClient.Receive());
        }

        public void RemoveAlbumMember(AlbumMember albumMember)
        {
            netClient.SendDataCommand(MptCommandsEnum.RemoveAlbumMember, AlbumMembersCache.BinarySerializeAlbumMember(albumMember));
            
            CheckForServerPublicError(netClient.Receive());
        }

        public void RemoveCustomProperty(CustomPropertyInfo customProperty)
        {
            netClient.SendDataCommand(MptCommandsEnum.RemoveCustomProperty, Utils.ArrayTools.BinarySerializeObject(customProperty.Id));

            CheckForServerPublicError(netClient.Receive());
        }
        
        /// <summary>
        /// Returns the member as updated by the server. The cached voice comment file is not
        /// removed here.
        /// </summary>
        public AlbumMember RemoveVoiceComment(AlbumMember albumMember)
        {
            byte[] messageItem
            = AlbumMembersCache.BinarySerializeAlbumMember(albumMember);

            netClient.SendDataCommand(MptCommandsEnum.RemoveVoiceComment, messageItem);
            
            NetDataObject netDataObject = CheckForServerPublicError(netClient.Receive());

            return Raltanex.MyRepositoryData.AlbumMembersCache.BinaryDeserializeAlbumMember(netDataObject.ByteData);
            
        }
        
        /// <summary>
        /// Every reply that may carry an error passes through here. A ServerPublicError reply
        /// carries a message string that is raised as NoticeException; any other reply is returned
        /// unchanged, so callers can read ByteData directly.
        /// </summary>
        private NetDataObject CheckForServerPublicError(NetDataObject netDataObject)
        {
            if (netDataObject.Command == MptCommandsEnum.ServerPublicError)
            {
                throw new NoticeException((string)Utils.ArrayTools.BinaryDeserializeObject(netDataObject.ByteData));
            }
            return netDataObject;
        }
        #endregion
        
        #region Convenient Static Methods
        
        public static string GetAlbumPath(uint albumId, string cacheDir)
        {
            // Builds cacheDir\Album_<id>\ and creates it when missing; album 12 gives
            // ...\Album_12\. The trailing separator lets callers append file names directly, and
            // the folder is created even on paths that only read.
            string path = string.Format(@"{0}\{1}_{2}\", cacheDir, "Album", albumId);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }
        
        public static string GetAlbumMembersFilePath(uint albumId, string cacheDir)
        {
            // Plain concatenation, so cacheDir must end in a separator: C:\Cache\7\ with album 12
            // gives C:\Cache\7\AlbumMembers12.dat.
            return cacheDir + string.Format("AlbumMembers{0}.dat", albumId);
        }
        
        public static string GetVoiceCommentFilePath(AlbumMember albumMember, string cacheDir)
        {
            // The prefix already ends in an underscore and the format adds another, so member 42
            // gives vcmt__42.wma in its album folder.
            return string.Format(@"{0}{1}_{2}.wma", GetAlbumPath(albumMember.AlbumId, cacheDir), "vcmt_", albumMember.Id);
        }

        public static string GetOriginalFilePath(AlbumMember albumMember, int versionNumber, string cacheDir)
        {
            // One file per member version: member 42, version 3, named photo.jpg gives
            // 42_3_photo.jpg in the album folder, so versions never overwrite each other.
            return string.Format(@"{0}{1}_{2}_{3}", GetAlbumPath(albumMember.AlbumId, cacheDir), albumMember.Id, versionNumber, albumMember.Name);
        }
        #endregion
        
        #region Events

        private void netClient_OnlineStatusChanged(object sender, EventArgs e)
        {
            // Forwards the client's status change with this instance as sender. Nothing is raised
            // when no handler is attached.
            if (OnlineStatusChanged != null)
            {
                OnlineStatusChanged(this, new EventArgs());
            }
        }
        #endregion
    }
}
