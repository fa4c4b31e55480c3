/*
 * Holds a growable list of SystemDateTime values and provides a deep copy, an element-wise
 * comparison and a count-prefixed packet encoding.
 */
using System;
using System.Collections.Generic;

namespace IDL {
[System.Serializable]
public class SystemDateTimeList 
{
	public List<IDL.SystemDateTime> elementVector = new List<IDL.SystemDateTime>();

	public SystemDateTimeList() {
		Init();
	}
	public void Init() {

		elementVector.Clear();
	}
	/// <summary>
	/// Deep copy: each element is copied into a new SystemDateTime, so later changes to arg's
	/// elements do not show up here.
	/// </summary>
	public void CopyFrom(IDL.SystemDateTimeList arg) {
		Init();
		foreach (IDL.SystemDateTime ele in arg.elementVector)
		{
			IDL.SystemDateTime temp_ele = new IDL.SystemDateTime();
			temp_ele.CopyFrom(ele);
			elementVector.Add(temp_ele);
		}
	}
	public bool Compare(IDL.SystemDateTimeList arg) {
		// Lists of different length differ at once, and two empty lists compare equal.
		if (elementVector.Count != arg.elementVector.Count) {
			return false;
		}
		bool equals = true;
		int i = 0;
		for(i=0;i<elementVector.Count ;i++)
		{
			IDL.SystemDateTime lval = elementVector[i];
			IDL.SystemDateTime rval = arg.elementVector[i];
			equals &= lval.Compare(rval);
			
		}
		
		return equals;
	}
	public static void Write(ReaL.Packet packet, IDL.SystemDateTimeList arg) { 

		// The wire form is the int count followed by each element's eight shorts, written through
		// the static SystemDateTime.Write rather than WritePacket.
		ReaL.Protocol.Write(packet, arg.elementVector.Count);
		int i = 0;
		for(i=0;i<arg.elementVector.Count;i++)
		{
			IDL.SystemDateTime element = arg.elementVector[i];
			IDL.SystemDateTime.Write(packet, element);
		}	
	}
	public static void Read(ReaL.Packet packet, ref IDL.SystemDateTimeList arg) { 
		int i = 0, size = 0;
		// Clears first, so afterwards the list holds exactly the number of freshly allocated
		// elements given by the count read from the packet.
		arg.elementVector.Clear();
		ReaL.Protocol.Read(packet, ref size); 
		for(i=0;i<size;i++) { 

			IDL.SystemDateTime element = new IDL.SystemDateTime(); 
			IDL.SystemDateTime.Read(packet, ref element);
			arg.elementVector.Add(element); 
		}
	}
}}
