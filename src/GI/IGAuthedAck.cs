/*
 * Defines a reply message whose whole payload is one Properties list of section, key and value
 * entries. The nested factory registers with "gi" and 7 and serves CreateInstance. Every operation
 * hands off to Properties: Init clears the list, CopyFrom deep-copies it, Compare checks it entry
 * by entry in order, and Write and Read encode it as a count followed by the entries.
 */
using UnityEngine;

namespace GI
{
	/// <summary>
	/// 인증서를 요청하여 받은 Snallet 응답 프로토콜
 	/// </summary>
	[System.Serializable]
	public class IGAuthedAck : ReaL.Protocol 
	{
		public class Factory : ReaL.ProtocolFactory
		{
			public static Factory selfInstance = null;
			public static long count = 0;	
			
			public static void Init()
			{
				selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory("gi", 7, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "GI.IGAuthedAck";
			}
			
			public override ReaL.Protocol Create()
			{
				return new IGAuthedAck();
			}
		}
		
				//! 인증서를 가진 Gatekeeper로 갈떄 전송될 속성이다. 	
			    public GI.Properties 	m_Properties = new GI.Properties();
		
		public static IGAuthedAck CreateInstance()
		{
			return (IGAuthedAck) Factory.Instance().getProtocol();
		}
		
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new IGAuthedAck();
		}
		
		
		public override string repository_id()
		{
			return "GI.IGAuthedAck";
		}
		
		
		public override void Init()
		{
			Init(this);
		}
			
		public static void Init(IGAuthedAck self)
		{			
					self.m_Properties.Init();
				}
		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return IGAuthedAck.Factory.Instance();
		}
		
		public void CopyFrom(IGAuthedAck arg)
		{
						m_Properties.CopyFrom(arg.m_Properties);
					}
		
		public bool Compare(IGAuthedAck arg)
		{
			bool result = true;
						result &= m_Properties.Compare(arg.m_Properties);
					return result;
		}
		
		public override void WritePacket(ReaL.Packet packet)	
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			IGAuthedAck arg = this;
			Read(packet, ref arg);
		}                    
        
    
		public static void Write(ReaL.Packet packet, IGAuthedAck arg)
		{   
					GI.Properties.Write(packet, arg.m_Properties);
				}
		
		/// <summary>
		/// Properties.Read clears the list and refills it, so whatever it held before is dropped.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref IGAuthedAck arg)
		{	
					GI.Properties.Read(packet, ref arg.m_Properties);
				}
	}
}
