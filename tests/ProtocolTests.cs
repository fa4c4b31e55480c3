/*
 * Round-trips protocol messages through the packet layer: WritePacket fills a Packet,
 * setValidPacket frames it, PacketBuffer.readPacket cuts frames out of a byte stream and
 * ProtocolBroker.createProtocol rebuilds the typed message. Wire and ReadBack wrap that path, and
 * the tests around them check tags and field equality, streams split at any byte, recovery after a
 * bad frame, null results for leftover bytes or unknown groups, XOR-encrypted and LZF-compressed
 * frames, parser routing and the console logger. The frame seen here is an 11-byte header (3
 * bytes, then the compressed size at offset 3 and the data size at offset 7), the data, and a
 * 3-byte tail. Encryption is process-wide state, so the one test that enables it turns it off
 * again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ReaL;
using Xunit;

/// <summary>
/// The Engine collection keeps these tests from running in parallel with the table tests, which
/// share static state with them.
/// </summary>
[Collection("Engine")]
public class ProtocolTests
{
	/// <summary>
	/// Every test instance registers the protocol factories first; Protocols.Init makes repeated
	/// calls harmless.
	/// </summary>
	public ProtocolTests()
	{
		Protocols.Init();
	}

	// the bytes a sender puts on the wire for a finished packet
	public static byte[] Wire(Packet packet)
	{
		return packet.getPacketBuffer().Take(packet.getPacketSize()).ToArray();
	}

	/// <summary>
	/// Asserts that framing succeeds, so a message too large for one packet fails here rather than
	/// producing a truncated wire image.
	/// </summary>
	public static byte[] Wire(Protocol message)
	{
		Packet packet = new Packet();
		message.WritePacket(packet);
		Assert.True(packet.setValidPacket(true));
		return Wire(packet);
	}

	/// <summary>
	/// Expects exactly one complete frame in the bytes; createProtocol may still return null, which
	/// several tests check.
	/// </summary>
	public static Protocol ReadBack(byte[] wire)
	{
		PacketBuffer buffer = new PacketBuffer();
		buffer.addBuffer(wire, wire.Length);
		Packet packet = new Packet();
		Assert.True(buffer.readPacket(ref packet));
		return ProtocolBroker.createProtocol(packet);
	}

	static WSServerCommandReq Command(string name)
	{
		WSServerCommandReq req = WSServerCommandReq.CreateInstance();
		req.m_Name = name;
		// A nonzero enum value, so a command field dropped on write or read would show up in
		// Compare.
		req.m_eCommand = (eServerCommand)2;
		return req;
	}

	static GI.Property Property(string section, string key, string value)
	{
		GI.Property property = GI.Property.CreateInstance();
		property.m_section = section;
		property.m_key = key;
		property.m_value = value;
		return property;
	}

	[Fact]
	public void EveryMessageIsReadBackEqualWithItsTag()
	{
		ServerStatusInfo status = ServerStatusInfo.CreateInstance();
		// A nonzero status and a non-ASCII name check both the enum field and the multi-byte
		// string encoding.
		status.m_eServerStatus = (eServerStatus)3;
		status.m_Name = "게이트 1";
		WSServerStatusReq statusReq = WSServerStatusReq.CreateInstance();
		statusReq.m_Servers.elementVector.Add(status);
		SWServerStatusAck statusAck = SWServerStatusAck.CreateInstance();
		// The ack gets a copy of the request's list plus one default element, so it carries two
		// entries, one of them all defaults.
		statusAck.m_Servers.CopyFrom(statusReq.m_Servers);
		statusAck.m_Servers.elementVector.Add(ServerStatusInfo.CreateInstance());
		SWServerCommandAck commandAck = SWServerCommandAck.CreateInstance();
		commandAck.m_Name = "lobby";
		commandAck.m_eCommand = (eServerCommand)4;
		commandAck.m_eResult = (eServerCommandResult)1;
		GI.GIAuthReq auth = GI.GIAuthReq.CreateInstance();
		auth.m_ServerType = "gate";
		auth.m_ServerServiceName = "svc";
		auth.m_ServerLocal = "kr";
		GI.IGAuthedAck authed = GI.IGAuthedAck.CreateInstance();
		authed.m_Properties.elementVector.Add(Property("s", "k", "v"));
		GI.GIRegistNameNotify notify = GI.GIRegistNameNotify.CreateInstance();
		notify.m_Properties.elementVector.Add(Property("a", "b", ""));
		notify.m_Properties.elementVector.Add(Property("c", "d", "e"));
		IDL.DirtyFlag flag = IDL.DirtyFlag.CreateInstance();
		flag.m_Flag = (IDL.eDirtyFlag)1;
		IDL.SystemDateTime time = IDL.SystemDateTime.CreateInstance();
		time.wYear = 2024;
		time.wMonth = 12;
		// A negative millisecond value checks that the signed field survives the round trip.
		time.wMilliseconds = -1;

		Protocol[] messages = { status, statusReq, statusAck, Command("lobby"), commandAck,
			Property("sec", "key", "val"), auth, authed, notify, flag, time };
		for (int i = 0; i < messages.Length; i++)
		{
			// Distinct tags (1000, 1001, ...) show that each frame carries its own message's tag
			// and not a neighbour's.
			messages[i].m_nTag = 1000 + i;
			Protocol back = ReadBack(Wire(messages[i]));
			Assert.IsType(messages[i].GetType(), back);
			Assert.Equal(1000 + i, back.m_nTag);
			// Compare is declared per type with a parameter of that type, so dynamic dispatch
			// picks the right overload; the repository id names the failing message.
			Assert.True(((dynamic)back).Compare((dynamic)messages[i]), messages[i].repository_id());
		}
	}

	// The list types
	[Fact]
	public void ListTypesWriteReadCopyAndCompare()
	{
		IDL.SystemDateTimeList times = new IDL.SystemDateTimeList();
		times.elementVector.Add(new IDL.SystemDateTime { wYear = 2001, wSecond = 59 });
		times.elementVector.Add(new IDL.SystemDateTime { wDay = 31 });
		IDL.ByteList bytes = new IDL.ByteList();
		bytes.elementVector.AddRange(new byte[] { 0, 1, 255 });
		IDL.StringList strings = new IDL.StringList();
		strings.elementVector.AddRange(new[] { "", "한글", "abc" });
		IDL.LongList ints = new IDL.LongList();
		ints.elementVector.AddRange(new[] { int.MinValue, -1, int.MaxValue });
		IDL.LongLongList longs = new IDL.LongLongList();
		longs.elementVector.AddRange(new[] { long.MinValue, 1L << 40 });
		IDL.FloatList floats = new IDL.FloatList();
		floats.elementVector.AddRange(new[] { 1.5f, -0.25f });
		IDL.DoubleList doubles = new IDL.DoubleList();
		doubles.elementVector.AddRange(new[] { Math.PI, -1e300 });
		IDL.VarBinary binary = new IDL.VarBinary();
		// Writing at index 65535 shows the buffer holds at least 65536 bytes, which is why this
		// packet needs the hand-made tail below.
		binary.elementVector[0] = 7;
		binary.elementVector[65535] = 9;

		Packet packet = new Packet();
		packet.setValidPacketHeader();
		IDL.SystemDateTimeList.Write(packet, times);
		IDL.ByteList.Write(packet, bytes);
		IDL.StringList.Write(packet, strings);
		IDL.LongList.Write(packet, ints);
		IDL.LongLongList.Write(packet, longs);
		IDL.FloatList.Write(packet, floats);
		IDL.DoubleList.Write(packet, doubles);
		IDL.VarBinary.Write(packet, binary);
		// 64 KB is more than setValidPacket sends in one packet (it writes no tail), so frame it here
		Assert.False(packet.setValidPacket(true));
		// The data starts after the 11-byte header, so the frame ends at 11 plus the data size and
		// the 3-byte tail is appended by hand.
		int end = 11 + packet.GetDataSize();
		byte[] wire = packet.getPacketBuffer().Take(end).Concat(new byte[] { 1, 0xfe, 0xff }).ToArray();

		PacketBuffer buffer = new PacketBuffer();
		buffer.addBuffer(wire, wire.Length);
		Packet read = new Packet();
		Assert.True(buffer.readPacket(ref read));
		IDL.SystemDateTimeList times2 = new IDL.SystemDateTimeList();
		IDL.ByteList bytes2 = new IDL.ByteList();
		IDL.StringList strings2 = new IDL.StringList();
		IDL.LongList ints2 = new IDL.LongList();
		IDL.LongLongList longs2 = new IDL.LongLongList();
		IDL.FloatList floats2 = new IDL.FloatList();
		IDL.DoubleList doubles2 = new IDL.DoubleList();
		IDL.VarBinary binary2 = new IDL.VarBinary();
		IDL.SystemDateTimeList.Read(read, ref times2);
		IDL.ByteList.Read(read, ref bytes2);
		IDL.StringList.Read(read, ref strings2);
		IDL.LongList.Read(read, ref ints2);
		IDL.LongLongList.Read(read, ref longs2);
		IDL.FloatList.Read(read, ref floats2);
		IDL.DoubleList.Read(read, ref doubles2);
		IDL.VarBinary.Read(read, ref binary2);
		// Each Read consumed exactly what its Write produced, since no byte is left after the last
		// list.
		Assert.Equal(0, read.getReadRemindSize());

		Assert.True(times2.Compare(times) && bytes2.Compare(bytes) && strings2.Compare(strings) && ints2.Compare(ints)
			&& longs2.Compare(longs) && floats2.Compare(floats) && doubles2.Compare(doubles) && binary2.Compare(binary));

		IDL.SystemDateTimeList timesCopy = new IDL.SystemDateTimeList();
		timesCopy.CopyFrom(times2);
		// Changing the source after the copy must not reach the copy, so CopyFrom copies the
		// elements and not just their references.
		times2.elementVector[0].wYear = 1999;
		Assert.True(timesCopy.Compare(times));
		Assert.False(times2.Compare(times));
		IDL.StringList stringsCopy = new IDL.StringList();
		stringsCopy.CopyFrom(strings2);
		stringsCopy.elementVector.RemoveAt(2);
		Assert.False(stringsCopy.Compare(strings));
		IDL.ByteList bytesCopy = new IDL.ByteList();
		bytesCopy.CopyFrom(bytes2);
		IDL.LongList intsCopy = new IDL.LongList();
		intsCopy.CopyFrom(ints2);
		IDL.LongLongList longsCopy = new IDL.LongLongList();
		longsCopy.CopyFrom(longs2);
		IDL.FloatList floatsCopy = new IDL.FloatList();
		floatsCopy.CopyFrom(floats2);
		IDL.DoubleList doublesCopy = new IDL.DoubleList();
		doublesCopy.CopyFrom(doubles2);
		Assert.True(bytesCopy.Compare(bytes) && intsCopy.Compare(ints) && longsCopy.Compare(longs)
			&& floatsCopy.Compare(floats) && doublesCopy.Compare(doubles));

		// CopyFrom leaves its source as it was
		IDL.VarBinary binaryCopy = new IDL.VarBinary();
		binaryCopy.CopyFrom(binary2);
		Assert.True(binaryCopy.Compare(binary));
		Assert.True(binary2.Compare(binary));
		binaryCopy.elementVector[1] = 1;
		Assert.False(binaryCopy.Compare(binary));
	}

	[Theory]
	[InlineData(1)]
	[InlineData(5)]
	[InlineData(4096)]
	public void StreamSplitOrJoinedGivesEveryPacket(int readSize)
	{
		// The middle message is of another group, so one stream mixes both factories registered by
		// Protocols.Init.
		Protocol[] messages = { Command("one"), IDL.SystemDateTime.CreateInstance(), Command("three") };
		for (int i = 0; i < messages.Length; i++)
			messages[i].m_nTag = i + 1;
		// bytes before the first header are skipped, however the stream is split
		byte[] wire = new byte[] { 0, 0xff, 0x13, 0xfe }.Concat(messages.SelectMany(m => Wire(m))).ToArray();

		PacketBuffer buffer = new PacketBuffer();
		Packet packet = new Packet();
		List<Protocol> got = new List<Protocol>();
		// A read size of 1 splits every header field, 5 splits them at odd places, and 4096
		// delivers the whole stream at once, so readPacket must yield several packets from one
		// buffer.
		for (int i = 0; i < wire.Length; i += readSize)
		{
			byte[] part = wire.Skip(i).Take(readSize).ToArray();
			buffer.addBuffer(part, part.Length);
			// The same Packet is reused for every read; createProtocol is called before the next
			// readPacket overwrites it.
			while (buffer.readPacket(ref packet))
				got.Add(ProtocolBroker.createProtocol(packet));
		}
		Assert.Equal(new long[] { 1, 2, 3 }, got.Select(p => p.m_nTag));
		Assert.Equal("three", ((WSServerCommandReq)got[2]).m_Name);
	}

	// a packet with bad size fields or bad compressed data throws once; the packet after it is read
	[Fact]
	public void BadPacketIsDroppedAndTheNextIsRead()
	{
		byte[] good = Wire(Command("next"));
		byte[] badSize = Wire(Command("bad"));
		// Overwrites the data size field at offset 7 with -1.
		BitConverter.GetBytes(-1).CopyTo(badSize, 7);
		// A frame whose header claims 2 compressed bytes expanding to 100, followed by the two
		// data bytes and the tail.
		byte[] badData = good.Take(3).Concat(BitConverter.GetBytes(2)).Concat(BitConverter.GetBytes(100))
			.Concat(new byte[] { 0x20, 0, 1, 0xfe, 0xff }).ToArray();
		foreach (byte[] bad in new[] { badSize, badData })
		{
			byte[] wire = bad.Concat(good).ToArray();
			PacketBuffer buffer = new PacketBuffer();
			buffer.addBuffer(wire, wire.Length);
			Packet packet = new Packet();
			// The first read throws but must also drop the bad frame, since the second read
			// returns the good packet that follows it.
			Assert.ThrowsAny<Exception>(() => buffer.readPacket(ref packet));
			Assert.True(buffer.readPacket(ref packet));
			Assert.Equal("next", ((WSServerCommandReq)ProtocolBroker.createProtocol(packet)).m_Name);
		}

		// bytes before a header, the read ends inside its data size field (143: 0x8f)
		byte[] split = new byte[] { 0, 0, 0 }.Concat(Wire(Command(new string('n', 60)))).ToArray();
		PacketBuffer parts = new PacketBuffer();
		Packet read = new Packet();
		// Gives 3 junk bytes and the packet's first 8 bytes: its 3-byte prefix, the 4-byte
		// compressed size and one byte of the data size.
		parts.addBuffer(split, 3 + 8);
		Assert.False(parts.readPacket(ref read));
		// The remaining bytes complete the frame, so the same buffer now yields the 60-character
		// name.
		parts.addBuffer(split.Skip(11).ToArray(), split.Length - 11);
		Assert.True(parts.readPacket(ref read));
		Assert.Equal(60, ((WSServerCommandReq)ProtocolBroker.createProtocol(read)).m_Name.Length);
	}

	/// <summary>
	/// Builds a body from a short, the long 1, a ulong and an int, letting a test choose the short
	/// and ulong that createProtocol reads; both uses below expect null, one with an arbitrary hash
	/// and one with the PJWHash of "gi" and index 99.
	/// </summary>
	static byte[] HeaderAndInt(short index, ulong hash)
	{
		Packet packet = new Packet();
		packet.setValidPacketHeader();
		Protocol.Write(packet, index);
		Protocol.Write(packet, 1L);
		Protocol.Write(packet, hash);
		Protocol.Write(packet, 0);
		packet.setValidPacket(true);
		return Wire(packet);
	}

	[Fact]
	public void LeftoverBytesOrUnknownGroupGiveNull()
	{
		Packet packet = new Packet();
		Command("x").WritePacket(packet);
		// One byte left after a complete message makes createProtocol return null.
		Protocol.Write(packet, (byte)1);
		packet.setValidPacket(true);
		Assert.Null(ReadBack(Wire(packet)));

		Assert.Null(ReadBack(HeaderAndInt(0, 12345)));
		Assert.Null(ReadBack(HeaderAndInt(99, ProtocolBroker.PJWHash("gi"))));
	}

	[Fact]
	public void StringLengthOutOfRangeThrows()
	{
		// Each length is followed by a single char: -2 is negative and 3 is longer than what
		// follows, and both must raise FormatException on read.
		foreach (int length in new[] { -2, 3 })
		{
			Packet packet = new Packet();
			Protocol.Write(packet, (Protocol)Command(""));
			Protocol.Write(packet, length);
			Protocol.Write(packet, 'A');
			packet.setValidPacket(true);
			Assert.Throws<FormatException>(() => ReadBack(Wire(packet)));
		}
	}

	[Fact]
	public void XorEncryptedPacketIsReadBack()
	{
		WSServerCommandReq req = Command("secret name");
		req.m_nTag = 9;
		byte[] plain = Wire(req);
		// The XOR key is set globally, so every Wire call until the finally block produces
		// encrypted data.
		Packet.SetEnableEncrypt(true);
		Packet.SetEncrypt(Packet.EncryptType.Encrypt_XOR, "key");
		try
		{
			byte[] wire = Wire(req);
			// The 11-byte header stays in clear and only the data part, excluding the 3-byte tail,
			// changes.
			Assert.Equal(plain.Take(11), wire.Take(11));
			Assert.NotEqual(plain.Skip(11).Take(plain.Length - 14), wire.Skip(11).Take(plain.Length - 14));
			WSServerCommandReq back = (WSServerCommandReq)ReadBack(wire);
			Assert.True(back.Compare(req));
			Assert.Equal(9, back.m_nTag);
		}
		finally
		{
			Packet.SetEnableEncrypt(false);
		}
	}

	// A peer compresses the data part and puts its size in the header
	[Fact]
	public void CompressedPacketFromPeerIsDecompressed()
	{
		// Six hundred bytes of a repeating pattern, so LZF output lands well under a tenth of the
		// input.
		WSServerCommandReq req = Command(string.Concat(Enumerable.Repeat("abcabc", 100)));
		req.m_nTag = 5;
		byte[] plain = Wire(req);
		int size = plain.Length - 14;
		// The output buffer gets 1024 bytes of slack beyond the input size.
		byte[] compressed = new byte[size + 1024];
		int compressedSize = Lzf.lzf.Compress(plain.Skip(11).Take(size).ToArray(), size, compressed, compressed.Length);
		Assert.InRange(compressedSize, 1, size / 10);
		// Rebuilds the frame around the compressed data: the original 3-byte prefix,
		// compressedSize at offset 3, the uncompressed size at offset 7, then the tail.
		byte[] wire = plain.Take(3).Concat(BitConverter.GetBytes(compressedSize)).Concat(BitConverter.GetBytes(size))
			.Concat(compressed.Take(compressedSize)).Concat(new byte[] { 1, 0xfe, 0xff }).ToArray();

		WSServerCommandReq back = (WSServerCommandReq)ReadBack(wire);
		Assert.True(back.Compare(req));
		Assert.Equal(5, back.m_nTag);
	}

	/// <summary>
	/// Overrides one handler only; ProtocolParse returns true for a message of this parser's group
	/// and false for one of another group, as the test below checks.
	/// </summary>
	class GiRouter : gi_Parser<List<string>>
	{
		public override void ParseWSServerCommandReq(WSServerCommandReq protocol, List<string> arg) { arg.Add(protocol.m_Name); }
	}

	class IdlRouter : idlbase_Parser<List<string>>
	{
		public override void ParseDirtyFlag(IDL.DirtyFlag protocol, List<string> arg) { arg.Add("flag " + protocol.m_Flag); }
	}

	[Fact]
	public void ParsersRouteByRepositoryId()
	{
		List<string> seen = new List<string>();
		Protocol req = ReadBack(Wire(Command("lobby")));
		Protocol flag = ReadBack(Wire(IDL.DirtyFlag.CreateInstance()));
		Assert.True(new GiRouter().ProtocolParse(req, seen));
		Assert.True(new IdlRouter().ProtocolParse(flag, seen));
		// A message of the other group is rejected and adds nothing to the list.
		Assert.False(new GiRouter().ProtocolParse(flag, seen));
		Assert.False(new IdlRouter().ProtocolParse(req, seen));
		Assert.Equal(new[] { "lobby", "flag eDIRTY_NONE" }, seen);
	}

	[Fact]
	public void LoggerSendsConsoleOutputToADatedFile()
	{
		// Logger.Init redirects Console.Out, so the original writer is kept and restored after
		// Dispose.
		TextWriter console = Console.Out;
		string marker = "log line " + Guid.NewGuid();
		Timer timer;
		try
		{
			Logger.Init();
			Console.WriteLine(marker);
			// The logger and its timer are private, so reflection reads the static logger field
			// and then its instance timer field.
			object logger = typeof(Logger).GetField("logger", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			timer = (Timer)typeof(Logger).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(logger);
		}
		finally
		{
			Logger.Dispose();
			Console.SetOut(console);
		}
		// The test expects Change to report failure once Dispose has run.
		Assert.False(timer.Change(Timeout.Infinite, Timeout.Infinite));

		// Log files are searched recursively from the parent of the executable's directory and
		// matched by today's date and the process id in the file name.
		string exeDir = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);
		string day = DateTime.Now.ToString("yyyy-MM-dd");
		string[] logs = Directory.GetFiles(Path.GetDirectoryName(exeDir), "*.xml", SearchOption.AllDirectories)
			.Where(f => f.Contains(day) && f.EndsWith("-" + Environment.ProcessId + ".xml")).ToArray();
		Assert.Contains(logs, f => File.ReadAllText(f).Contains(marker));
	}
}

public static class Protocols
{
	/// <summary>
	/// Guards the check-then-init so two test constructors running at once do not both run
	/// idlbase_Init.
	/// </summary>
	static object s_Lock = new object();

	// gi_Init and idlbase_Init, once per process
	public static void Init()
	{
		GateServer.InitProtocols();
		lock (s_Lock)
		{
			if (IDL.DirtyFlag.Factory.Instance() == null)
				idlbase_Init.Init();
		}
	}
}
