// A stand-in for the repository server, which the project does not hold: it listens on
// 127.0.0.1 only and serves each connection on its own thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Raltanex.Common.CBO;
using Raltanex.MyRepositoryData;
using Raltanex.MyRepositoryNetwork;
using Raltanex.Utils;
using Raltanex.Utils.Exceptions;

namespace Raltanex.MyRepositoryServer
{
    /// <summary>
    /// The repository server stand-in: a loopback listener over an in-memory Repository. Every
    /// request gets one answer; an insert and a voice comment are acknowledged first, then their
    /// contents are read and the result is answered.
    /// </summary>
    public class RepositoryServer
    {
        /// <summary>
        /// Serves a framed request protocol over an in-memory Repository on the loopback address.
        /// Start binds the listener and writes back the real port when 0 was asked for. An
        /// accepting background thread hands each client to its own Serve thread, and keeps the
        /// client in connections so Stop can close it. Serve keeps the logged-in user per
        /// connection and writes one answer per request: a NoticeException or other failure becomes
        /// an error answer, while I/O errors end the thread. Every repository call holds the
        /// repository lock. An insert or voice comment is checked, acknowledged with
        /// ServerResponse, then gets one or three content frames before its result.
        /// </summary>
        private readonly Repository repository;
        private readonly List<TcpClient> connections = new List<TcpClient>();
        private TcpListener listener;

        public RepositoryServer(int port, string userName, string password, string fullName)
        {
            Port = port;
            repository = new Repository(userName, password, fullName);
        }

        /// <summary>
        /// The port listened on; after Start, the one actually taken when 0 was asked for.
        /// </summary>
        public int Port { get; private set; }

        public uint RepositoryIdentity => repository.Identity;

        /// <summary>
        /// The most members a search returns (one more tells that the limit was hit).
        /// </summary>
        public int MaxSearchResults
        {
            get { return repository.MaxSearchResults; }
            set { repository.MaxSearchResults = value; }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread accepting = new Thread(Accept);
            accepting.IsBackground = true;
            accepting.Start(listener);
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
            lock (connections)
            {
                foreach (TcpClient connection in connections)
                {
                    connection.Close();
                }
                connections.Clear();
            }
        }

        private void Accept(object state)
        {
            TcpListener acceptor = (TcpListener)state;
            try
            {
                while (true)
                {
                    TcpClient connection = acceptor.AcceptTcpClient();
                    lock (connections)
                    {
                        connections.Add(connection);
                    }
                    Thread serving = new Thread(Serve);
                    serving.IsBackground = true;
                    serving.Start(connection);
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                // Stop closed the listener
            }
        }

        private void Serve(object state)
        {
            TcpClient connection = (TcpClient)state;
            try
            {
                connection.NoDelay = true;
                NetworkStream stream = connection.GetStream();
                UserItem user = null;
                while (true)
                {
                    NetDataObject request = NetDataObject.Read(stream);
                    if (request == null)
                    {
                        continue;
                    }
                    NetDataObject answer;
                    try
                    {
                        answer = Handle(stream, ref user, request);
                    }
                    catch (IOException)
                    {
                        throw;
                    }
                    catch (NoticeException e)
                    {
                        answer = Repository.Error(e.Message);
                    }
                    catch (Exception e)
                    {
                        answer = Repository.Error("The server could not do " + request.Command + ": " + e.Message);
                    }
                    if (answer != null)
                    {
                        NetDataObject.Write(stream, answer.Command, answer.ByteData);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
                // the connection closed: its thread ends quietly
            }
            finally
            {
                connection.Close();
                lock (connections)
                {
                    connections.Remove(connection);
                }
            }
        }

        /// <summary>
        /// The answer to a request, or null when the client cancelled the contents that followed it.
        /// </summary>
        private NetDataObject Handle(Stream stream, ref UserItem user, NetDataObject request)
        {
            MptCommandsEnum command = request.Command;
            if (command == MptCommandsEnum.AutenticationRequest)
            {
                lock (repository)
                {
                    user = repository.LogIn((UserItem)ArrayTools.BinaryDeserializeObject(request.ByteData));
                }
                return user == null ? Repository.Error("The user name or the password is wrong.")
                    : new NetDataObject(MptCommandsEnum.AutenticationSuccess,
                        ArrayTools.BinarySerializeObject(new GenericDuoCBO<uint, byte>(repository.Identity, Repository.Version)));
            }
            if (user == null)
            {
                return Repository.Error("Log in first.");
            }
            bool voice = command == MptCommandsEnum.AppendVoiceComment;
            bool newVersion = command == MptCommandsEnum.InsertVersion;
            if (!voice && !newVersion && command != MptCommandsEnum.InsertAlbumMember && command != MptCommandsEnum.InsertOnlyToRepository)
            {
                lock (repository)
                {
                    return repository.Handle(user, command, request.ByteData);
                }
            }

            // an insert or a voice comment: acknowledged, then its contents follow
            GenericDuoCBO<byte[], List<string>> insert = voice ? new GenericDuoCBO<byte[], List<string>>(request.ByteData, null)
                : (GenericDuoCBO<byte[], List<string>>)ArrayTools.BinaryDeserializeObject(request.ByteData);
            AlbumMember sent = AlbumMembersCache.BinaryDeserializeAlbumMember(insert.FirstObject);
            lock (repository)
            {
                repository.CheckTarget(sent, voice || newVersion);
            }
            NetDataObject.Write(stream, MptCommandsEnum.ServerResponse, (byte[])null);
            byte[][] contents = new byte[voice ? 1 : 3][];
            for (int i = 0; i < contents.Length; i++)
            {
                NetDataObject content = NetDataObject.Read(stream);
                if (content == null)
                {
                    return null;
                }
                contents[i] = content.ByteData;
            }
            lock (repository)
            {
                return voice ? repository.AppendVoiceComment(user, sent, contents[0])
                    : repository.Insert(user, sent, newVersion, insert.SecondObject, contents[0], contents[1], contents[2]);
            }
        }
    }
}
