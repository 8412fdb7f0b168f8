// A stand-in for the repository server, which the project does not hold: the repository it
// keeps in memory and the answers it computes from it. Callers hold the lock on the instance;
// a NoticeException is a refusal whose message goes to the client as it stands.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Text;

using Raltanex.Common;
using Raltanex.Common.CBO;
using Raltanex.Common.Lexicon;
using Raltanex.Common.Types;
using Raltanex.MyRepositoryData;
using Raltanex.MyRepositoryData.CBO;
using Raltanex.MyRepositoryNetwork;
using Raltanex.Utils;
using Raltanex.Utils.Exceptions;

namespace Raltanex.MyRepositoryServer
{
    internal class StoredVersion
    {
        public byte[] File;
        public byte[] Thumb;
        public byte[] MiddleThumb;
        public DateTime InsertDate;
        public HashSet<string> Keys;
    }

    internal class StoredMember
    {
        public AlbumMember Member;
        public List<StoredVersion> Versions = new List<StoredVersion>();
        public byte[] VoiceComment;

        public StoredVersion Current => Versions[Member.CurrentVersionNumber - 1];
    }

    internal class Repository : IGetDetailById
    {
        public const byte Version = 1;
        private const long OccurrenceFactor = 5000000000L;
        private static readonly string[] TextExtensions = { ".txt", ".csv", ".xml", ".html" };

        private readonly List<UserItem> users = new List<UserItem>();
        private readonly List<CustomPropertyInfo> customProperties = new List<CustomPropertyInfo>();
        private readonly OrderedDictionary categories = new OrderedDictionary();
        private readonly OrderedDictionary albums = new OrderedDictionary();
        private readonly SortedDictionary<uint, StoredMember> members = new SortedDictionary<uint, StoredMember>();
        private readonly List<GlobalHistory> history = new List<GlobalHistory>();
        private UserItem user;
        private ushort lastPropertyId;
        private uint lastCategoryId;
        private uint lastAlbumId;
        private uint lastMemberId;

        public Repository(string userName, string password, string fullName)
        {
            users.Add(new UserItem(userName, password) { Id = 1, FullName = fullName });
            Identity = (uint)new Random().Next(1, int.MaxValue);
            MaxSearchResults = 500;
        }

        public uint Identity { get; private set; }

        public int MaxSearchResults { get; set; }

        public static NetDataObject Error(string message)
            => new NetDataObject(MptCommandsEnum.ServerPublicError, ArrayTools.BinarySerializeObject(message));

        public UserItem LogIn(UserItem candidate)
        {
            return users.Find(u => string.Equals(u.Identity.Name, candidate.Identity.Name, StringComparison.OrdinalIgnoreCase)
                && ArrayTools.CompareArrays(u.PasswordAsHash, candidate.PasswordAsHash));
        }

        public AlbumItem GetAlbumById(uint albumId) => albums[(object)albumId] as AlbumItem;

        public CategoryItem GetCategoryById(uint categoryId) => categories[(object)categoryId] as CategoryItem;

        /// <summary>
        /// Refuses an insert into an unknown album or, when mustExist, a change of an unknown member.
        /// </summary>
        public void CheckTarget(AlbumMember sent, bool mustExist)
        {
            if (mustExist)
            {
                MemberOf(sent.Id);
            }
            else
            {
                AlbumOf(sent.AlbumId);
            }
        }

        /// <summary>
        /// The answer to any request but the login, the inserts and the voice comment.
        /// </summary>
        public NetDataObject Handle(UserItem acting, MptCommandsEnum command, byte[] data)
        {
            user = acting;
            switch (command)
            {
                case MptCommandsEnum.GetUsers:
                    OrderedDictionary userList = new OrderedDictionary();
                    users.ForEach(u => userList.Add(u.Id, u));
                    return Answer(userList);
                case MptCommandsEnum.GetCustomProperties:
                    return Answer(customProperties);
                case MptCommandsEnum.GetCategories:
                    return Answer(categories);
                case MptCommandsEnum.GetAlbums:
                    return Answer(albums);
                case MptCommandsEnum.GetAlbumMembers:
                    return Answer(MembersOf(AlbumOf(Read<AlbumItem>(data).Id).Id));
                case MptCommandsEnum.GetAlbumMemberThumb:
                case MptCommandsEnum.GetAlbumMemberMiddleThumb:
                    GenericDuoCBO<byte[], short> thumb = Read<GenericDuoCBO<byte[], short>>(data);
                    StoredMember owner;
                    members.TryGetValue(ReadMember(thumb.FirstObject).Id, out owner);
                    StoredVersion version = owner != null && thumb.SecondObject >= 1 && thumb.SecondObject <= owner.Versions.Count
                        ? owner.Versions[thumb.SecondObject - 1] : new StoredVersion();
                    return new NetDataObject(MptCommandsEnum.ServerResponse,
                        command == MptCommandsEnum.GetAlbumMemberThumb ? version.Thumb : version.MiddleThumb);
                case MptCommandsEnum.GetAlbumMemberFile:
                    GenericTrio<uint, uint, short> file = Read<GenericTrio<uint, uint, short>>(data);
                    StoredMember stored = MemberOf(file.SecondObject);
                    if (stored.Member.AlbumId != file.FirstObject)
                    {
                        throw new NoticeException("The member " + file.SecondObject + " is not in the album " + file.FirstObject + ".");
                    }
                    return new NetDataObject(MptCommandsEnum.SendFile, VersionOf(stored, file.ThirdObject).File);
                case MptCommandsEnum.GetFileDetailInfo:
                    return Answer(Details(MemberOf(ReadMember(data).Id)));
                case MptCommandsEnum.GetVoiceCommentFile:
                    StoredMember commented = MemberOf(ReadMember(data).Id);
                    return new NetDataObject(MptCommandsEnum.SendFile,
                        Found(commented.VoiceComment, "The voice comment of " + commented.Member.Name));
                case MptCommandsEnum.GetServerActivity:
                    List<GlobalHistory> newest = new List<GlobalHistory>(history);
                    newest.Reverse();
                    return Answer(newest.GetRange(0, Math.Min(100, newest.Count)));
                case MptCommandsEnum.Search:
                    return Search(Read<AlbumMemberSearcher>(data));
                case MptCommandsEnum.SearchFullText:
                    return SearchFullText(Read<string[]>(data));
                case MptCommandsEnum.InsertCustomProperty:
                    return InsertCustomProperty(Read<CustomPropertyInfo>(data));
                case MptCommandsEnum.UpdateCustomProperty:
                    return UpdateCustomProperty(Read<CustomPropertyInfo>(data));
                case MptCommandsEnum.RemoveCustomProperty:
                    return RemoveCustomProperty(Read<ushort>(data));
                case MptCommandsEnum.InsertCategoryItem:
                    return InsertCategory(Read<CategoryItem>(data));
                case MptCommandsEnum.UpdateCategory:
                    return UpdateCategory(Read<CategoryItem>(data));
                case MptCommandsEnum.RemoveCategoryItem:
                    return RemoveCategory(Read<uint>(data));
                case MptCommandsEnum.InsertAlbum:
                    return InsertAlbum(Read<AlbumItem>(data));
                case MptCommandsEnum.UpdateAlbum:
                case MptCommandsEnum.UpdateCategoryOfAlbum:
                    return UpdateAlbum(Read<AlbumItem>(data), command == MptCommandsEnum.UpdateCategoryOfAlbum);
                case MptCommandsEnum.RemoveAlbum:
                    AlbumItem album = AlbumOf(Read<uint>(data));
                    RemoveAlbumAndMembers(album.Id);
                    Log("Removed the album {0}", album.Name);
                    return Acknowledge();
                case MptCommandsEnum.UpdateAlbumMember:
                    return AnswerMember(UpdateMember(ReadMember(data)));
                case MptCommandsEnum.UpdateAlbumMembers:
                    List<AlbumMember> updates = Read<List<AlbumMember>>(data);
                    updates.ForEach(member => MemberOf(member.Id));
                    return Answer(updates.ConvertAll(UpdateMember));
                case MptCommandsEnum.UpdateCurrentVersionOfAlbumMember:
                    return UpdateCurrentVersion(ReadMember(data));
                case MptCommandsEnum.RemoveAlbumMember:
                    StoredMember removed = MemberOf(ReadMember(data).Id);
                    members.Remove(removed.Member.Id);
                    Log("Removed {0} from album {1}", removed.Member.Name, AlbumOf(removed.Member.AlbumId).Name);
                    return Acknowledge();
                case MptCommandsEnum.RemoveVoiceComment:
                    StoredMember silenced = MemberOf(ReadMember(data).Id);
                    silenced.VoiceComment = null;
                    silenced.Member.VoiceCommentTimeStamp = null;
                    Log("Removed the voice comment of {0}", silenced.Member.Name);
                    return AnswerMember(silenced.Member);
                case MptCommandsEnum.ResizeImage:
                    GenericDuoCBO<byte[], Size> resize = Read<GenericDuoCBO<byte[], Size>>(data);
                    return EditImage(resize.FirstObject, "Resized", image => ImageEditor.Resize(image, resize.SecondObject));
                case MptCommandsEnum.RotateFlipImage:
                    GenericDuoCBO<byte[], RotateFlipType> rotate = Read<GenericDuoCBO<byte[], RotateFlipType>>(data);
                    return EditImage(rotate.FirstObject, "Rotated or flipped", image => ImageEditor.RotateFlip(image, rotate.SecondObject));
                case MptCommandsEnum.ColorEffectOverImage:
                    GenericDuoCBO<byte[], float[]> effect = Read<GenericDuoCBO<byte[], float[]>>(data);
                    return EditImage(effect.FirstObject, "Changed the colours of", image => ImageEditor.ColorEffect(image, effect.SecondObject));
                case MptCommandsEnum.UpdateUser:
                    return UpdateUser(Read<GenericDuoCBO<UserItem, bool>>(data));
                default:
                    throw new NoticeException("The server does not support the command " + command + ".");
            }
        }

        /// <summary>
        /// Stores a new member, or a new version of the member sent, with the contents that
        /// followed the request, and indexes it.
        /// </summary>
        public NetDataObject Insert(UserItem acting, AlbumMember sent, bool newVersion, List<string> keys, byte[] thumb, byte[] middleThumb, byte[] file)
        {
            user = acting;
            StoredMember stored = newVersion ? MemberOf(sent.Id) : null;
            if (stored == null)
            {
                stored = new StoredMember();
                stored.Member = new AlbumMember
                {
                    Id = ++lastMemberId,
                    AlbumId = AlbumOf(sent.AlbumId).Id,
                    Name = sent.Name,
                    Comment = sent.Comment,
                    CustomProperties = sent.CustomProperties ?? new Dictionary<ushort, object>(),
                    CreatedBy = user.Id,
                    DateOfInsertToSystem = DateTime.Now
                };
                members.Add(stored.Member.Id, stored);
            }
            string name = stored.Member.Name;
            HashSet<string> index = new HashSet<string>(KeysOf(string.Join(" ", keys ?? new List<string>())));
            index.UnionWith(KeysOf(name));
            if (Array.IndexOf(TextExtensions, Path.GetExtension(name ?? "").ToLower()) >= 0)
            {
                index.UnionWith(KeysOf(Encoding.UTF8.GetString(file)));
            }
            AddVersion(stored, file, thumb, middleThumb, index);
            if (newVersion)
            {
                Log("Inserted version {0} of {1}", stored.Member.LastVersionNumber, name);
            }
            else
            {
                Log("Inserted {0} into album {1}", name, GetAlbumById(sent.AlbumId).Name);
            }
            return AnswerMember(stored.Member);
        }

        public NetDataObject AppendVoiceComment(UserItem acting, AlbumMember sent, byte[] voiceComment)
        {
            user = acting;
            StoredMember stored = MemberOf(sent.Id);
            stored.VoiceComment = voiceComment;
            stored.Member.VoiceCommentTimeStamp = DateTime.Now;
            Log("Recorded a voice comment on {0}", stored.Member.Name);
            return AnswerMember(stored.Member);
        }

        private static NetDataObject Answer(object value)
            => new NetDataObject(MptCommandsEnum.ServerResponse, ArrayTools.BinarySerializeObject(value));

        private static NetDataObject AnswerMember(AlbumMember member)
            => new NetDataObject(MptCommandsEnum.ServerResponse, AlbumMembersCache.BinarySerializeAlbumMember(member));

        private static NetDataObject Acknowledge() => new NetDataObject(MptCommandsEnum.ServerResponse, null);

        private static T Read<T>(byte[] data) => (T)ArrayTools.BinaryDeserializeObject(data);

        private static AlbumMember ReadMember(byte[] data) => AlbumMembersCache.BinaryDeserializeAlbumMember(data);

        private static List<string> KeysOf(string text)
            => Lexicon.GetNormalizedKeysFromText(new StringBuilder(text ?? ""));

        private void Log(string format, params object[] args)
        {
            history.Add(new GlobalHistory { Date = DateTime.Now, UserId = user.Id, Description = string.Format(format, args) });
        }

        private static T Found<T>(T item, string what)
            where T : class
        {
            if (item == null)
            {
                throw new NoticeException(what + " does not exist.");
            }
            return item;
        }

        private CategoryItem CategoryOf(uint id) => Found(GetCategoryById(id), "The category " + id);

        private AlbumItem AlbumOf(uint id) => Found(GetAlbumById(id), "The album " + id);

        private StoredMember MemberOf(uint id)
        {
            StoredMember stored;
            members.TryGetValue(id, out stored);
            return Found(stored, "The member " + id);
        }

        private CustomPropertyInfo PropertyOf(ushort id)
            => Found(customProperties.Find(p => p.Id == id), "The custom property " + id);

        private static StoredVersion VersionOf(StoredMember stored, short version)
        {
            if (version < 1 || version > stored.Versions.Count)
            {
                throw new NoticeException(stored.Member.Name + " has no version " + version + ".");
            }
            return stored.Versions[version - 1];
        }

        private void AddVersion(StoredMember stored, byte[] file, byte[] thumb, byte[] middleThumb, HashSet<string> keys)
        {
            DateTime now = DateTime.Now;
            stored.Versions.Add(new StoredVersion { File = file, Thumb = thumb, MiddleThumb = middleThumb, InsertDate = now, Keys = keys });
            AlbumMember member = stored.Member;
            member.LastVersionNumber = member.CurrentVersionNumber = (short)stored.Versions.Count;
            member.FileSize = file.Length;
            member.TimeStamp = now;
        }

        private OrderedDictionary MembersOf(uint albumId)
        {
            OrderedDictionary found = new OrderedDictionary();
            foreach (StoredMember stored in members.Values)
            {
                if (stored.Member.AlbumId == albumId)
                {
                    found.Add(stored.Member.Id, stored.Member);
                }
            }
            return found;
        }

        private FileDetailInfo Details(StoredMember stored)
        {
            AlbumMember member = stored.Member;
            UserItem creator = users.Find(u => u.Id == member.CreatedBy);
            bool picture = Media.GetMediaType(member.Name) == MediaType.Picture;
            string[] details =
            {
                "Name", member.Name,
                "Version (current / last)", member.CurrentVersionNumber + " / " + member.LastVersionNumber,
                "File size", member.FileSize.ToString("N0") + " bytes",
                "Inserted", member.DateOfInsertToSystem.ToString(),
                "Last update", member.TimeStamp.ToString(),
                "Created by", creator == null ? "" : creator.Identity.Name,
                "Media type", picture ? "Picture" : Media.GetMediaType(member.Name).ToString(),
                "Dimensions", picture ? ImageEditor.Dimensions(stored.Current.File) : null
            };
            FileDetailInfo info = new FileDetailInfo();
            for (int i = 0; i < details.Length; i += 2)
            {
                if (details[i + 1] != null)
                {
                    info.Details.Add(new GenericDuoCBO<string, string>(details[i], details[i + 1]));
                }
            }
            return info;
        }

        private NetDataObject Search(AlbumMemberSearcher searcher)
        {
            OrderedDictionary found = new OrderedDictionary();
            foreach (StoredMember stored in members.Values)
            {
                if (found.Count <= MaxSearchResults && searcher.EvaulateSearch(stored.Member, this))
                {
                    found.Add(stored.Member.Id, stored.Member);
                }
            }
            return Answer(new GenericDuoCBO<int, byte[]>(MaxSearchResults, ArrayTools.BinarySerializeObject(found)));
        }

        /// <summary>
        /// Every version holding all the keys, keyed by its occurrence id (version number *
        /// 5000000000 + member id), until one member more than the limit has been found.
        /// </summary>
        private NetDataObject SearchFullText(string[] keys)
        {
            OrderedDictionary found = new OrderedDictionary();
            int foundMembers = 0;
            foreach (StoredMember stored in members.Values)
            {
                bool hit = false;
                for (int i = 0; keys != null && keys.Length > 0 && foundMembers <= MaxSearchResults && i < stored.Versions.Count; i++)
                {
                    if (stored.Versions[i].Keys.IsSupersetOf(keys))
                    {
                        found.Add((i + 1) * OccurrenceFactor + stored.Member.Id, stored.Member);
                        hit = true;
                    }
                }
                foundMembers += hit ? 1 : 0;
            }
            return Answer(new GenericDuoCBO<int, OrderedDictionary>(MaxSearchResults, found));
        }

        private NetDataObject InsertCustomProperty(CustomPropertyInfo property)
        {
            property.Id = ++lastPropertyId;
            property.TimeStamp = DateTime.Now;
            customProperties.Add(property);
            Log("Added the custom property {0}", property.Name);
            return Answer(property.Id);
        }

        private NetDataObject UpdateCustomProperty(CustomPropertyInfo sent)
        {
            customProperties[customProperties.IndexOf(PropertyOf(sent.Id))] = sent;
            sent.TimeStamp = DateTime.Now;
            Log("Changed the custom property {0}", sent.Name);
            return Answer(sent);
        }

        private NetDataObject RemoveCustomProperty(ushort id)
        {
            CustomPropertyInfo stored = PropertyOf(id);
            customProperties.Remove(stored);
            foreach (StoredMember member in members.Values)
            {
                member.Member.CustomProperties.Remove(id);
            }
            Log("Removed the custom property {0}", stored.Name);
            return Acknowledge();
        }

        private NetDataObject InsertCategory(CategoryItem category)
        {
            category.Id = ++lastCategoryId;
            category.DateOfInsertToSystem = category.TimeStamp = DateTime.Now;
            category.UserRights = category.UserRights ?? new Dictionary<ushort, bool>();
            categories.Add(category.Id, category);
            Log("Added the category {0}", category.Name);
            return Answer(category.Id);
        }

        private NetDataObject UpdateCategory(CategoryItem sent)
        {
            CategoryItem stored = CategoryOf(sent.Id);
            stored.Name = sent.Name;
            stored.Comment = sent.Comment;
            stored.IsPublic = sent.IsPublic;
            stored.UserRights = sent.UserRights ?? new Dictionary<ushort, bool>();
            stored.TimeStamp = DateTime.Now;
            Log("Changed the category {0}", stored.Name);
            return Answer(stored);
        }

        private NetDataObject RemoveCategory(uint id)
        {
            CategoryItem stored = CategoryOf(id);
            List<uint> albumIds = new List<uint>();
            foreach (AlbumItem album in albums.Values)
            {
                if (album.CategoryId == id)
                {
                    albumIds.Add(album.Id);
                }
            }
            albumIds.ForEach(RemoveAlbumAndMembers);
            categories.Remove(id);
            Log("Removed the category {0} with {1} album(s)", stored.Name, albumIds.Count);
            return Acknowledge();
        }

        private NetDataObject InsertAlbum(AlbumItem album)
        {
            CategoryItem category = CategoryOf(album.CategoryId);
            album.Id = ++lastAlbumId;
            album.DateOfInsertToSystem = album.TimeStamp = DateTime.Now;
            albums.Add(album.Id, album);
            Log("Added the album {0} to category {1}", album.Name, category.Name);
            return Answer(album.Id);
        }

        private NetDataObject UpdateAlbum(AlbumItem sent, bool moveToCategory)
        {
            AlbumItem stored = AlbumOf(sent.Id);
            if (moveToCategory)
            {
                stored.CategoryId = CategoryOf(sent.CategoryId).Id;
                Log("Moved the album {0} to category {1}", stored.Name, GetCategoryById(stored.CategoryId).Name);
            }
            else
            {
                stored.Name = sent.Name;
                stored.Comment = sent.Comment;
                Log("Changed the album {0}", stored.Name);
            }
            stored.TimeStamp = DateTime.Now;
            return Answer(stored);
        }

        private void RemoveAlbumAndMembers(uint albumId)
        {
            foreach (object memberId in MembersOf(albumId).Keys)
            {
                members.Remove((uint)memberId);
            }
            albums.Remove(albumId);
        }

        private AlbumMember UpdateMember(AlbumMember sent)
        {
            AlbumMember stored = MemberOf(sent.Id).Member;
            stored.Name = sent.Name;
            stored.Comment = sent.Comment;
            stored.CustomProperties = sent.CustomProperties ?? new Dictionary<ushort, object>();
            stored.TimeStamp = DateTime.Now;
            Log("Changed {0}", stored.Name);
            return stored;
        }

        private NetDataObject UpdateCurrentVersion(AlbumMember sent)
        {
            StoredMember stored = MemberOf(sent.Id);
            VersionOf(stored, sent.CurrentVersionNumber);
            stored.Member.CurrentVersionNumber = sent.CurrentVersionNumber;
            stored.Member.FileSize = stored.Current.File.Length;
            stored.Member.TimeStamp = DateTime.Now;
            Log("Made version {0} of {1} the current one", sent.CurrentVersionNumber, stored.Member.Name);
            return AnswerMember(stored.Member);
        }

        /// <summary>
        /// Applies operation to the current version of a picture and stores the result as a new
        /// current version, indexed as the version it came from.
        /// </summary>
        private NetDataObject EditImage(byte[] sent, string what, Func<Image, Image> operation)
        {
            StoredMember stored = MemberOf(ReadMember(sent).Id);
            string name = stored.Member.Name;
            if (Media.GetMediaType(name) != MediaType.Picture)
            {
                throw new NoticeException(name + " is not a picture.");
            }
            byte[] file = ImageEditor.Edit(stored.Current.File, name, operation);
            byte[] thumb;
            byte[] middleThumb;
            ImageEditor.MakeThumbnails(file, Path.GetExtension(name), out thumb, out middleThumb);
            AddVersion(stored, file, thumb, middleThumb, new HashSet<string>(stored.Current.Keys));
            Log("{0} {1} into version {2}", what, name, stored.Member.LastVersionNumber);
            return AnswerMember(stored.Member);
        }

        private NetDataObject UpdateUser(GenericDuoCBO<UserItem, bool> request)
        {
            if (request.FirstObject.Id != user.Id)
            {
                throw new NoticeException("Only the logged-in user can be changed.");
            }
            user.FullName = request.FirstObject.FullName;
            if (request.SecondObject)
            {
                user.PasswordAsHash = request.FirstObject.PasswordAsHash;
            }
            Log("Changed the details of {0}", user.Identity.Name);
            return Answer(user);
        }
    }
}
