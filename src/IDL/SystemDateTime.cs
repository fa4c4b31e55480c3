/*
 * Defines an eight-field timestamp message for the ReaL protocol system. A nested Factory
 * registers with ReaL.ProtocolBroker under "idlbase" and 1 and creates new instances. The static
 * Write and Read move the fields as shorts in one fixed order, and WritePacket and ReadPacket wrap
 * them for use on a packet. CopyFrom and Compare work field by field.
 */
using System;

namespace IDL {
[System.Serializable]
public class SystemDateTime : ReaL.Protocol {

	/// <summary>
	/// Write and Read use these eight shorts in declaration order; changing the order on one side
	/// alone would shift every later field on the wire.
	/// </summary>
	public short wYear;
	public short wMonth;
	public short wDayOfWeek;
	public short wDay;
	public short wHour;
	public short wMinute;
	public short wSecond;
	public short wMilliseconds;

	public SystemDateTime () {
	}

	/// <summary>
	/// Factory.Init must have run first, because Instance returns the stored selfInstance, which
	/// stays null until registration.
	/// </summary>
	public static SystemDateTime CreateInstance() {
		return (SystemDateTime)IDL.SystemDateTime.Factory.Instance().getProtocol();
	}

	public override ReaL.Protocol Create() {
		// Goes to Console, which Logger may have redirected into its hourly log file.
		Console.Write("ProtocolCreate");
		return new IDL.SystemDateTime();
	}

	public override string repository_id() {
		return "IDL.SystemDateTime";
	}

	public override void Init () {
		Init(this);
	}

	public static void Init( IDL.SystemDateTime self ) {

		self.wYear = 0;
		self.wMonth = 0;
		self.wDayOfWeek = 0;
		self.wDay = 0;
		self.wHour = 0;
		self.wMinute = 0;
		self.wSecond = 0;
		self.wMilliseconds = 0;
	}

	public override ReaL.ProtocolFactory factoryObject() {
		return IDL.SystemDateTime.Factory.Instance();
	}

	public void CopyFrom(IDL.SystemDateTime arg) {

		wYear = arg.wYear;
		wMonth = arg.wMonth;
		wDayOfWeek = arg.wDayOfWeek;
		wDay = arg.wDay;
		wHour = arg.wHour;
		wMinute = arg.wMinute;
		wSecond = arg.wSecond;
		wMilliseconds = arg.wMilliseconds;

	}
	/// <summary>
	/// Uses &amp;= so all eight fields are checked without short-circuiting; the result is true
	/// only when every pair is equal.
	/// </summary>
	public bool Compare(IDL.SystemDateTime arg) {
		bool equals = true;

		equals &= wYear == arg.wYear;
		equals &= wMonth == arg.wMonth;
		equals &= wDayOfWeek == arg.wDayOfWeek;
		equals &= wDay == arg.wDay;
		equals &= wHour == arg.wHour;
		equals &= wMinute == arg.wMinute;
		equals &= wSecond == arg.wSecond;
		equals &= wMilliseconds == arg.wMilliseconds;

		return equals;
	}

	///
	/// send
	///

	public override void WritePacket(ReaL.Packet packet) 
	{
		// The base ReaL.Protocol.Write runs on the whole object first and the eight fields follow;
		// ReadPacket reads only the eight fields.
		ReaL.Protocol.Write( packet, this );
		Write(packet, this);
	}

	///
	/// receive
	///

	public override void ReadPacket(ReaL.Packet packet) 
	{
		IDL.SystemDateTime data = this;
		// Read takes a ref parameter, so this object is passed through a local and its fields are
		// filled in place.
		Read(packet, ref data );
	}


	public static void Write(ReaL.Packet packet, IDL.SystemDateTime arg) { 

		ReaL.Protocol.Write(packet, arg.wYear);
		ReaL.Protocol.Write(packet, arg.wMonth);
		ReaL.Protocol.Write(packet, arg.wDayOfWeek);
		ReaL.Protocol.Write(packet, arg.wDay);
		ReaL.Protocol.Write(packet, arg.wHour);
		ReaL.Protocol.Write(packet, arg.wMinute);
		ReaL.Protocol.Write(packet, arg.wSecond);
		ReaL.Protocol.Write(packet, arg.wMilliseconds);
	}

	public static void Read(ReaL.Packet packet, ref IDL.SystemDateTime arg) { 

		ReaL.Protocol.Read(packet, ref arg.wYear);
		ReaL.Protocol.Read(packet, ref arg.wMonth);
		ReaL.Protocol.Read(packet, ref arg.wDayOfWeek);
		ReaL.Protocol.Read(packet, ref arg.wDay);
		ReaL.Protocol.Read(packet, ref arg.wHour);
		ReaL.Protocol.Read(packet, ref arg.wMinute);
		ReaL.Protocol.Read(packet, ref arg.wSecond);
		ReaL.Protocol.Read(packet, ref arg.wMilliseconds);
	}
	
	public class Factory : ReaL.ProtocolFactory
	{

		public static long count = 0;

		public static IDL.SystemDateTime.Factory selfInstance = null;

		public Factory() {

		}

		public static void Init() {
			
			// Stores whatever object the broker returns from registration, cast back to this
			// Factory type, as the instance that Instance() later hands out.
			IDL.SystemDateTime.Factory.selfInstance = (IDL.SystemDateTime.Factory) ReaL.ProtocolBroker.registProtocolFactory("idlbase",1, new IDL.SystemDateTime.Factory());
		}
		
		public static IDL.SystemDateTime.Factory Instance() {
			return IDL.SystemDateTime.Factory.selfInstance;
		}
		
		public override string repository_id() {
			return "IDL.SystemDateTime";
		}
	
		public override ReaL.Protocol Create() {
			return new IDL.SystemDateTime();
		}


	}
}}
