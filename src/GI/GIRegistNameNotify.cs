/*
 * Defines a notification message whose payload is one Properties list. Its factory registers with
 * "gi" and 8, and both CreateInstance and factoryObject rely on that registration having happened.
 * After the base protocol part, WritePacket emits an int count and then three strings per entry,
 * and ReadPacket rebuilds the list from that count.
 */
using UnityEngine;

namespace GI
{
	/// <summary>
	/// 인증된 서버가 gate keeper에게 전달하여 내부 등록 레지스트리에 해당 이름으로 등록한다.
	/// (Windows service명칭) 이름은 레지스트리리스트 에서 identifer (구분자)로 사용된다.
 	/// </summary>
	[System.Serializable]
	public class GIRegistNameNotify : ReaL.Protocol 
	{
		public class Factory : ReaL.ProtocolFactory
		{
			public static Factory selfInstance = null;
			public static long count = 0;	
			
			public static void Init()
			{
				selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory("gi", 8, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "GI.GIRegistNameNotify";
			}
			
			public override ReaL.Protocol Create()
			{
				return new GIRegistNameNotify();
			}
		}
		
				//! 인증서를 가진 Gatekeeper로 갈떄 전송될 속성이다. gatekeeper에 레지스트리로 등록될 속성리스트
			    public GI.Properties 	m_Properties = new GI.Properties();
		
		public static GIRegistNameNotify CreateInstance()
		{
			return (GIRegistNameNotify) Factory.Instance().getProtocol();
		}
		
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GIRegistNameNotify();
		}
		
		
		public override string repository_id()
		{
			return "GI.GIRegistNameNotify";
		}
		
		
		public override void Init()
		{
			Init(this);
		}
			
		/// <summary>
		/// Leaves an empty list, so a message written without adding entries still encodes a count
		/// of zero and nothing after it.
		/// </summary>
		public static void Init(GIRegistNameNotify self)
		{			
					self.m_Properties.Init();
				}
		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return GIRegistNameNotify.Factory.Instance();
		}
		
		/// <summary>
		/// Copies entry by entry into new Property objects, so later edits to the source message's
		/// entries do not show up here.
		/// </summary>
		public void CopyFrom(GIRegistNameNotify arg)
		{
						m_Properties.CopyFrom(arg.m_Properties);
					}
		
		public bool Compare(GIRegistNameNotify arg)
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
			GIRegistNameNotify arg = this;
			Read(packet, ref arg);
		}                    
        
    
		/// <summary>
		/// With two entries this emits 2 followed by six strings: section, key and value for each
		/// entry, in list order.
		/// </summary>
		public static void Write(ReaL.Packet packet, GIRegistNameNotify arg)
		{   
					GI.Properties.Write(packet, arg.m_Properties);
				}
		
		public static void Read(ReaL.Packet packet, ref GIRegistNameNotify arg)
		{	
					GI.Properties.Read(packet, ref arg.m_Properties);
				}
	}
}
