using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Raltanex.Common.CBO;
using Raltanex.Common.Enums;
using Raltanex.Common.Lexicon;
using Raltanex.MyRepositoryData;
using Raltanex.MyRepositoryData.Errors;
using Raltanex.MyRepositoryNetwork;
using Raltanex.MyRepositoryServer;
using Raltanex.Utils;
using Xunit;

namespace MyRepository.Tests
{
    /// <summary>
    /// The client's network layer against the repository server stand-in, on a free loopback port.
    /// </summary>
    public class NetworkTests : IDisposable
    {
        private readonly RepositoryServer server = new RepositoryServer(0, "admin", "secret", "Administrator");
        private readonly TcpNetClient client;

        public NetworkTests()
        {
            server.Start();
            client = new TcpNetClient(IPAddress.Loopback, server.Port);
        }

        public void Dispose()
        {
            if (client.Connected)
            {
                client.StopClient();
            }
            server.Stop();
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Assert.Throws<AuthenticationException>(() => client.Connect(new UserItem("admin", "wrong"), 5));
            Assert.False(client.Connected);
        }

        [Fact]
        public void InsertedFileComesBackUnchanged()
        {
            GenericDuoCBO<uint, byte> login = client.Connect(new UserItem("Admin", "secret"), 5);
            Assert.Equal(server.RepositoryIdentity, login.FirstObject);
            Assert.Equal(1, login.SecondObject);
            byte[] file = new byte[150000];
            new Random(7).NextBytes(file);
            AlbumMember member = Insert(MptCommandsEnum.InsertAlbumMember, new AlbumMember { AlbumId = NewAlbum(), Name = "data.bin" }, file);
            Assert.Equal(file.Length, member.FileSize);

            string target = Path.GetTempFileName();
            try
            {
                client.SendDataCommand(MptCommandsEnum.GetAlbumMemberFile,
                    ArrayTools.BinarySerializeObject(new GenericTrio<uint, uint, short>(member.AlbumId, member.Id, 1)));
                client.ReceiveFile(null, target);
                Assert.Equal(file, File.ReadAllBytes(target));
            }
            finally
            {
                File.Delete(target);
            }
        }

        [Fact]
        public void RefusedRequestCarriesItsMessageAndKeepsTheConnection()
        {
            client.Connect(new UserItem("admin", "secret"), 5);
            NetDataObject answer = Request(MptCommandsEnum.RemoveAlbum, 42u);
            Assert.Equal(MptCommandsEnum.ServerPublicError, answer.Command);
            Assert.Equal("The album 42 does not exist.", (string)ArrayTools.BinaryDeserializeObject(answer.ByteData));
            Assert.Empty(Ask<OrderedDictionary>(MptCommandsEnum.GetAlbums, null));
        }

        [Fact]
        public void SearchOverTheLimitGivesOneMemberMore()
        {
            client.Connect(new UserItem("admin", "secret"), 5);
            server.MaxSearchResults = 2;
            uint album = NewAlbum();
            foreach (string name in new[] { "a.txt", "b.jpg", "c.txt", "d.txt", "e.txt" })
            {
                Insert(MptCommandsEnum.InsertAlbumMember, new AlbumMember { AlbumId = album, Name = name }, new byte[] { 1 });
            }
            AlbumMemberSearcher searcher = new AlbumMemberSearcher();
            searcher.AddCriterium("Name", IntegratedPropertyEnum.Name, ".TXT", SearchOperatorEnum.EndsWith);

            GenericDuoCBO<int, byte[]> result = Ask<GenericDuoCBO<int, byte[]>>(MptCommandsEnum.Search, searcher);
            Assert.Equal(2, result.FirstObject);
            Assert.Equal(new[] { 1u, 3u, 4u }, AlbumMembersCache.BinaryDeserializeAlbumMembers(result.SecondObject).Keys.Cast<uint>().ToArray());
        }

        [Fact]
        public void FullTextFindsVersionsByNameAndBySentKeys()
        {
            client.Connect(new UserItem("admin", "secret"), 5);
            uint album = NewAlbum();
            Insert(MptCommandsEnum.InsertAlbumMember, new AlbumMember { AlbumId = album, Name = "other.txt" }, Encoding.UTF8.GetBytes("Nothing here"));
            AlbumMember member = Insert(MptCommandsEnum.InsertAlbumMember, new AlbumMember { AlbumId = album, Name = "Sunset at Dévín.jpg" }, new byte[] { 1 }, "holiday");
            Insert(MptCommandsEnum.InsertVersion, member, new byte[] { 2 }, "edited");

            Assert.Equal(new[] { "2:1", "2:2" }, FullText("devin"));
            Assert.Equal(new[] { "2:1" }, FullText("Holiday, sunset"));
            Assert.Equal(new[] { "1:1" }, FullText("nothing"));
        }

        private NetDataObject Request(MptCommandsEnum command, object data)
        {
            client.SendDataCommand(command, data == null ? null : ArrayTools.BinarySerializeObject(data));
            return client.Receive();
        }

        private T Ask<T>(MptCommandsEnum command, object data)
        {
            return Content<T>(Request(command, data));
        }

        private static T Content<T>(NetDataObject answer)
        {
            Assert.Equal(MptCommandsEnum.ServerResponse, answer.Command);
            return (T)ArrayTools.BinaryDeserializeObject(answer.ByteData);
        }

        private uint NewAlbum()
        {
            uint category = Ask<uint>(MptCommandsEnum.InsertCategoryItem, new CategoryItem { Name = "Trips", IsPublic = true });
            return Ask<uint>(MptCommandsEnum.InsertAlbum, new AlbumItem { CategoryId = category, Name = "Summer" });
        }

        /// <summary>
        /// The insert sequence of ClientLogic.InsertAlbumMember, without thumbnails.
        /// </summary>
        private AlbumMember Insert(MptCommandsEnum command, AlbumMember member, byte[] file, params string[] keys)
        {
            byte[] serializedMember = AlbumMembersCache.BinarySerializeAlbumMember(member);
            Assert.Equal(MptCommandsEnum.ServerResponse,
                Request(command, new GenericDuoCBO<byte[], List<string>>(serializedMember, new List<string>(keys))).Command);
            client.SendCommand(MptCommandsEnum.SendThumbnail);
            client.SendCommand(MptCommandsEnum.SendThumbnail);
            client.SendStream(MptCommandsEnum.SendFile, new MemoryStream(file), null);
            return Content<AlbumMember>(client.Receive());
        }

        /// <summary>
        /// The hits of a full-text search as "memberId:version", decoded as ClientLogic.SearchFulltext does.
        /// </summary>
        private string[] FullText(string phrase)
        {
            string[] keys = Lexicon.GetNormalizedKeysFromText(new StringBuilder(phrase)).ToArray();
            GenericDuoCBO<int, OrderedDictionary> result = Ask<GenericDuoCBO<int, OrderedDictionary>>(MptCommandsEnum.SearchFullText, keys);
            List<string> hits = new List<string>();
            foreach (object occurrenceId in result.SecondObject.Keys)
            {
                short version = (short)((long)occurrenceId / 5000000000);
                uint memberId = (uint)((long)occurrenceId - ((long)version * 5000000000));
                Assert.Equal(memberId, ((AlbumMember)result.SecondObject[occurrenceId]).Id);
                hits.Add(memberId + ":" + version);
            }
            return hits.ToArray();
        }
    }
}
