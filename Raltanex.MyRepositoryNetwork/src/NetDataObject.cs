using System;
using System.IO;

using Raltanex.Common.Interfaces;

namespace Raltanex.MyRepositoryNetwork
{
	/// <summary>
	/// One message between client and server: a command code and its data. Both ends read and
	/// write messages only through this class, so the framing exists once. On the wire a message
	/// is the command (4 bytes), the data's length (8 bytes), then the data in chunks, each one
	/// its length (4 bytes) and its bytes; a chunk of length 0 ends the message, one of length
	/// -1 tells that the sender cancelled it.
	/// </summary>
	public class NetDataObject
	{
		private const int ChunkSize = 65536;
		private const int CancelledChunk = -1;

		public NetDataObject(MptCommandsEnum command, byte[] byteData)
		{
			Command = command;
			ByteData = byteData ?? new byte[0];
		}

		public MptCommandsEnum Command { get; private set; }

		public byte[] ByteData { get; private set; }

		public int DataLength
		{
			get { return ByteData.Length; }
		}

		/// <summary>
		/// Writes a message whose data is the rest of data (none when null). progress, when
		/// given, takes a step a chunk; when a step throws, the message is closed as cancelled
		/// and the exception goes on to the caller.
		/// </summary>
		public static void Write(Stream network, MptCommandsEnum command, Stream data, IProgressable progress)
		{
			long length = data == null ? 0 : data.Length - data.Position;
			BinaryWriter writer = new BinaryWriter(network);
			writer.Write((int)command);
			writer.Write(length);
			if (progress != null)
			{
				progress.Init((int)((length + ChunkSize - 1) / ChunkSize), null);
			}
			byte[] buffer = new byte[ChunkSize];
			int read;
			while (data != null && (read = data.Read(buffer, 0, buffer.Length)) > 0)
			{
				writer.Write(read);
				writer.Write(buffer, 0, read);
				if (progress != null)
				{
					try
					{
						progress.PerformStep();
					}
					catch
					{
						writer.Write(CancelledChunk);
						writer.Flush();
						throw;
					}
				}
			}
			writer.Write(0);
			writer.Flush();
		}

		public static void Write(Stream network, MptCommandsEnum command, byte[] data)
		{
			using (MemoryStream ms = new MemoryStream(data ?? new byte[0]))
			{
				Write(network, command, ms, null);
			}
		}

		/// <summary>
		/// Reads the command and the length that open a message.
		/// </summary>
		public static MptCommandsEnum ReadHeader(Stream network, out long length)
		{
			BinaryReader reader = new BinaryReader(network);
			MptCommandsEnum command = (MptCommandsEnum)reader.ReadInt32();
			length = reader.ReadInt64();
			return command;
		}

		/// <summary>
		/// Reads the data of a message into target. progress, when given, takes a step a chunk;
		/// when a step throws, the rest of the message is still read, so that the next message
		/// can be, and the exception then goes on. Returns false when the sender cancelled.
		/// </summary>
		public static bool ReadData(Stream network, long length, Stream target, IProgressable progress)
		{
			BinaryReader reader = new BinaryReader(network);
			if (progress != null)
			{
				progress.Init((int)((length + ChunkSize - 1) / ChunkSize), null);
			}
			Exception stepFailure = null;
			int chunk;
			while ((chunk = reader.ReadInt32()) > 0)
			{
				byte[] bytes = reader.ReadBytes(chunk);
				if (bytes.Length < chunk)
				{
					throw new EndOfStreamException();
				}
				if (stepFailure == null)
				{
					target.Write(bytes, 0, bytes.Length);
					if (progress != null)
					{
						try
						{
							progress.PerformStep();
						}
						catch (Exception e)
						{
							stepFailure = e;
						}
					}
				}
			}
			if (stepFailure != null)
			{
				throw stepFailure;
			}
			return chunk != CancelledChunk;
		}

		/// <summary>
		/// Reads a whole message into memory. A message that the sender cancelled comes back as
		/// null.
		/// </summary>
		public static NetDataObject Read(Stream network)
		{
			long length;
			MptCommandsEnum command = ReadHeader(network, out length);
			using (MemoryStream data = new MemoryStream())
			{
				return ReadData(network, length, data, null) ? new NetDataObject(command, data.ToArray()) : null;
			}
		}
	}
}
