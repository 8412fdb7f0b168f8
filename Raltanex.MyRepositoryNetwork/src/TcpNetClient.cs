using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

using Raltanex.Common.CBO;
using Raltanex.Common.Interfaces;
using Raltanex.MyRepositoryData.Errors;
using Raltanex.Utils;
using Raltanex.Utils.Exceptions;

namespace Raltanex.MyRepositoryNetwork
{
	/// <summary>
	/// The client's connection to the repository server. Each request is answered by one
	/// message; a failed read or write closes the connection. Made with no address, it stays
	/// offline.
	/// </summary>
	public class TcpNetClient
	{
		private readonly IPAddress remoteIp;
		private readonly int port;
		private TcpClient tcpClient;
		private NetworkStream stream;

		public TcpNetClient(IPAddress remoteIp, int port)
		{
			this.remoteIp = remoteIp;
			this.port = port;
		}

		/// <summary>
		/// Raised when the connection comes up and when it goes down.
		/// </summary>
		public event EventHandler OnlineStatusChanged;

		public bool Connected
		{
			get { return tcpClient != null && tcpClient.Connected; }
		}

		public IPEndPoint RemoteIPEndPoint
		{
			get { return remoteIp == null ? null : new IPEndPoint(remoteIp, port); }
		}

		/// <summary>
		/// Connects, waiting at most timeout seconds, and logs the user in. Returns the identity
		/// of the repository and the version of the server; throws AuthenticationException when
		/// the server refuses the user.
		/// </summary>
		public GenericDuoCBO<uint, byte> Connect(UserItem user, int timeout)
		{
			tcpClient = new TcpClient(AddressFamily.InterNetwork);
			IAsyncResult connecting = tcpClient.BeginConnect(remoteIp, port, null, null);
			if (!connecting.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(timeout)))
			{
				tcpClient.Close();
				tcpClient = null;
				throw new TimeoutException();
			}
			try
			{
				tcpClient.EndConnect(connecting);
			}
			catch
			{
				tcpClient.Close();
				tcpClient = null;
				throw;
			}
			tcpClient.NoDelay = true;
			stream = tcpClient.GetStream();
			SendDataCommand(MptCommandsEnum.AutenticationRequest, ArrayTools.BinarySerializeObject(user));
			NetDataObject answer = Receive();
			if (answer.Command != MptCommandsEnum.AutenticationSuccess)
			{
				Close();
				throw new AuthenticationException();
			}
			RaiseOnlineStatusChanged();
			return (GenericDuoCBO<uint, byte>)ArrayTools.BinaryDeserializeObject(answer.ByteData);
		}

		public void StopClient()
		{
			Close();
			RaiseOnlineStatusChanged();
		}

		public void SendCommand(MptCommandsEnum command)
		{
			SendDataCommand(command, null);
		}

		public void SendDataCommand(MptCommandsEnum command, byte[] data)
		{
			Transfer(delegate { NetDataObject.Write(stream, command, data); });
		}

		public void SendStream(MptCommandsEnum command, Stream data, IProgressable progress)
		{
			Transfer(delegate { NetDataObject.Write(stream, command, data, progress); });
		}

		public void SendFile(string fileName, IProgressable progress)
		{
			using (FileStream file = File.OpenRead(fileName))
			{
				SendStream(MptCommandsEnum.SendFile, file, progress);
			}
		}

		public NetDataObject Receive()
		{
			NetDataObject received = null;
			Transfer(delegate { received = NetDataObject.Read(stream); });
			return received;
		}

		/// <summary>
		/// Receives a file into targetFile. A refusal from the server is thrown as a
		/// NoticeException, and a cancelled download leaves no file behind.
		/// </summary>
		public void ReceiveFile(IProgressable progress, string targetFile)
		{
			Transfer(delegate
			{
				long length;
				if (NetDataObject.ReadHeader(stream, out length) == MptCommandsEnum.ServerPublicError)
				{
					using (MemoryStream message = new MemoryStream())
					{
						NetDataObject.ReadData(stream, length, message, null);
						throw new NoticeException((string)ArrayTools.BinaryDeserializeObject(message.ToArray()));
					}
				}
				try
				{
					using (FileStream file = File.Create(targetFile))
					{
						NetDataObject.ReadData(stream, length, file, progress);
					}
				}
				catch
				{
					File.Delete(targetFile);
					throw;
				}
			});
		}

		/// <summary>
		/// Runs a read or write; when the connection fails under it, closes the connection and
		/// tells so before the failure goes on.
		/// </summary>
		private void Transfer(Action transfer)
		{
			try
			{
				transfer();
			}
			catch (IOException)
			{
				StopClient();
				throw;
			}
			catch (ObjectDisposedException)
			{
				StopClient();
				throw;
			}
		}

		private void Close()
		{
			if (tcpClient != null)
			{
				tcpClient.Close();
				tcpClient = null;
			}
		}

		private void RaiseOnlineStatusChanged()
		{
			if (OnlineStatusChanged != null)
			{
				OnlineStatusChanged(this, EventArgs.Empty);
			}
		}
	}
}
