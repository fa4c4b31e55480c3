/*
 * Holds a fixed 65536-byte buffer that is always copied, compared and sent whole, however many of
 * its bytes are meaningful.
 */
using System;

namespace IDL {
[System.Serializable]
public class VarBinary 
{
	public byte[] elementVector = new byte[65536];

	public VarBinary() {
		int i = 0;
		for(i=0;i<65536;i++)
		{
			elementVector[i] = 0;
		}
		Init();
	}
	public void Init() {
		int i = 0;
		for(i=0;i<65536;i++)
		{
			elementVector[i] = 0;
		}
	}
	public void CopyFrom(IDL.VarBinary arg) {
		int i = 0;
		for(i=0;i<65536;i++)
		{
			// Copies the values into this object's own array, so CopyFrom does not make the two
			// objects share one array.
			elementVector[i] = arg.elementVector[i];
		}
	}
	public bool Compare(IDL.VarBinary arg) {
		bool equals = true;
		int i = 0;
		for(i=0;i<65536;i++)
		{
			byte lval = elementVector[i];
			byte rval = arg.elementVector[i];
			equals &= lval == rval;
			
		}
		
		return equals;
	}
	/// <summary>
	/// Performs 65536 byte writes, one per element, even when most bytes are zero; Read performs
	/// the same number of reads, which keeps both sides aligned.
	/// </summary>
	public static void Write(ReaL.Packet packet, IDL.VarBinary arg) { 
		int i = 0;
		for(i=0;i<65536;i++)
		{
			byte element = arg.elementVector[i];
			ReaL.Protocol.Write(packet, element);
		}	
	}
	public static void Read(ReaL.Packet packet, ref IDL.VarBinary arg) { 
		int i = 0;
		for(i=0;i<65536;i++) { 

			byte element = 0;
			ReaL.Protocol.Read(packet, ref element);
			arg.elementVector[i] = element; 
		}
	}
}}
