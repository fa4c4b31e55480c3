/*
 * Defines a serializable request message that carries a server command code and a name. A nested
 * factory registers itself with ReaL.ProtocolBroker and then supplies instances. Factory.Init must
 * run before CreateInstance or factoryObject return anything usable, because both go through the
 * static selfInstance. WritePacket writes the base protocol part and then the name and command,
 * and ReadPacket fills the same two fields back in the same order.
 */
using UnityEngine;

[System.Serializable]
public class WSServerCommandReq : ReaL.Protocol 
{
	public class Factory : ReaL.ProtocolFactory
	{
		public static Factory selfInstance = null;
		public static long count = 0;	
		
		public static void Init()
		{
			// The broker's return value is cast back to Factory and kept in selfInstance; until
			// this runs, Instance() returns null and CreateInstance throws a
			// NullReferenceException.
			selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory("gi", 3, new Factory());
		}
		
		public static Factory Instance()
		{
			return selfInstance;
		}
		
		public override string repository_id()
		{
			return "WSServerCommandReq";
		}
		
		public override ReaL.Protocol Create()
		{
			return new WSServerCommandReq();
		}
	}
	
			    public eServerCommand 	m_eCommand;
			    public string 	m_Name = string.Empty;
	
	public static WSServerCommandReq CreateInstance()
	{
		return (WSServerCommandReq) Factory.Instance().getProtocol();
	}
	
	public override ReaL.Protocol Create()
	{
		System.Console.Write("ProtocolCreate");
		return new WSServerCommandReq();
	}
	
	
	public override string repository_id()
	{
		return "WSServerCommandReq";
	}
	
	
	public override void Init()
	{
		Init(this);
	}
		
	public static void Init(WSServerCommandReq self)
	{			
				self.m_Name = string.Empty;
				self.m_eCommand = eServerCommand.eSERVER_COMMAND_START;
			}
	
	public override ReaL.ProtocolFactory factoryObject()
	{
		return WSServerCommandReq.Factory.Instance();
	}
	
	public void CopyFrom(WSServerCommandReq arg)
	{
					m_Name = arg.m_Name;
					m_eCommand = arg.m_eCommand;
				}
	
	public bool Compare(WSServerCommandReq arg)
	{
		bool result = true;
					result &= m_Name == arg.m_Name;
					result &= m_eCommand == arg.m_eCommand;
				return result;
	}
	
	public override void WritePacket(ReaL.Packet packet)	
	{
		ReaL.Protocol.Write(packet, this);
		Write(packet, this);
	}
	
	public override void ReadPacket(ReaL.Packet packet)
	{
		WSServerCommandReq arg = this;
		Read(packet, ref arg);
	}                    
    
	public static void Write(ReaL.Packet packet, WSServerCommandReq arg)
	{   
				ReaL.Protocol.Write(packet, arg.m_Name);
				// The enum crosses the wire as a char, so Read below must read a char and cast it
				// back; keep the field order identical on both sides.
				ReaL.Protocol.Write(packet, (char) arg.m_eCommand);
			}
	
	public static void Read(ReaL.Packet packet, ref WSServerCommandReq arg)
	{	
				ReaL.Protocol.Read(packet, ref arg.m_Name);
				char _m_eCommand = (char) 0;
					ReaL.Protocol.Read(packet, ref _m_eCommand);
					arg.m_eCommand = (eServerCommand) _m_eCommand;
				}
}
