/*
 * Defines the serializable reply to a server command: the command code it answers, a result code
 * and a name. Its nested factory registers with ReaL.ProtocolBroker using the arguments "gi" and
 * 4, and CreateInstance draws instances from that factory. WritePacket emits the base protocol
 * part and then name, command and result. ReadPacket reads those three back in that order, so the
 * two static methods must change together.
 */
using UnityEngine;

[System.Serializable]
public class SWServerCommandAck : ReaL.Protocol 
{
	public class Factory : ReaL.ProtocolFactory
	{
		public static Factory selfInstance = null;
		public static long count = 0;	
		
		public static void Init()
		{
			selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory("gi", 4, new Factory());
		}
		
		public static Factory Instance()
		{
			return selfInstance;
		}
		
		public override string repository_id()
		{
			return "SWServerCommandAck";
		}
		
		public override ReaL.Protocol Create()
		{
			return new SWServerCommandAck();
		}
	}
	
			    public eServerCommand 	m_eCommand;
			    public eServerCommandResult 	m_eResult;
			    public string 	m_Name = string.Empty;
	
	public static SWServerCommandAck CreateInstance()
	{
		return (SWServerCommandAck) Factory.Instance().getProtocol();
	}
	
	public override ReaL.Protocol Create()
	{
		System.Console.Write("ProtocolCreate");
		return new SWServerCommandAck();
	}
	
	
	public override string repository_id()
	{
		return "SWServerCommandAck";
	}
	
	
	public override void Init()
	{
		Init(this);
	}
		
	/// <summary>
	/// Puts back the defaults a fresh message gets, so calling Init clears any earlier reply; the
	/// result starts as eSERVER_COMMAND_RESULT_NOT_REGISTERD until someone sets it.
	/// </summary>
	public static void Init(SWServerCommandAck self)
	{			
				self.m_Name = string.Empty;
				self.m_eCommand = eServerCommand.eSERVER_COMMAND_START;
				self.m_eResult = eServerCommandResult.eSERVER_COMMAND_RESULT_NOT_REGISTERD;
			}
	
	public override ReaL.ProtocolFactory factoryObject()
	{
		return SWServerCommandAck.Factory.Instance();
	}
	
	public void CopyFrom(SWServerCommandAck arg)
	{
					m_Name = arg.m_Name;
					m_eCommand = arg.m_eCommand;
					m_eResult = arg.m_eResult;
				}
	
	public bool Compare(SWServerCommandAck arg)
	{
		bool result = true;
					result &= m_Name == arg.m_Name;
					result &= m_eCommand == arg.m_eCommand;
					result &= m_eResult == arg.m_eResult;
				return result;
	}
	
	public override void WritePacket(ReaL.Packet packet)	
	{
		ReaL.Protocol.Write(packet, this);
		Write(packet, this);
	}
	
	public override void ReadPacket(ReaL.Packet packet)
	{
		SWServerCommandAck arg = this;
		Read(packet, ref arg);
	}                    
    
	public static void Write(ReaL.Packet packet, SWServerCommandAck arg)
	{   
				ReaL.Protocol.Write(packet, arg.m_Name);
				ReaL.Protocol.Write(packet, (char) arg.m_eCommand);
				ReaL.Protocol.Write(packet, (char) arg.m_eResult);
			}
	
	public static void Read(ReaL.Packet packet, ref SWServerCommandAck arg)
	{	
				ReaL.Protocol.Read(packet, ref arg.m_Name);
				char _m_eCommand = (char) 0;
					ReaL.Protocol.Read(packet, ref _m_eCommand);
					arg.m_eCommand = (eServerCommand) _m_eCommand;
				// Both enums travel as char values, so each is read into a char temporary and then
				// cast back, because the enum field itself can't be passed by ref as a char.
				char _m_eResult = (char) 0;
					ReaL.Protocol.Read(packet, ref _m_eResult);
					arg.m_eResult = (eServerCommandResult) _m_eResult;
				}
}
