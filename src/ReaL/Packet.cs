/*
 * Builds and parses one framed message: two start markers, a version byte, a 32-bit compressed
 * size at offset 3, a 32-bit data size at offset 7, the payload from offset 11, then a flag byte
 * and two end markers. A sender calls setValidPacketHeader, appends payload with writeData and
 * finishes with setValidPacket, which fills in the sizes, encrypts the payload and writes the
 * tail. A receiver loads raw bytes through copyToBuffer, lets isValidPacket check and decode the
 * frame in place, then consumes the payload in order with readData. Encryption settings are static
 * and shared by every Packet.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ReaL
{
	[System.Serializable] 
	public class Packet
	{
		public enum EncryptType
		{
			Encrypt_None = 0,
			Encrypt_XOR = 1,
			Encrypt_AES128 = 2
		}

		/// <summary>
		/// setValidPacket refuses frames whose end position goes past 8192 - 100 = 8092 bytes.
		/// </summary>
		static int nMaxBufferSize = 1024*8;
		
		static byte JS_PACKET_START1 = 0xff;
		static byte JS_PACKET_START2 = 0xfe;
		
		static byte JS_PROTOCOL_VER    = 0x01;
		
		static byte JS_PACKET_END1   = 0xfe;
		static byte JS_PACKET_END2   = 0xff;
		
		private int packetStartPosition;
		private int packetEndPosition;

		public ResizableByteArray buffer;

		/// <summary>
		/// compressSize, dataSize and dataField are byte offsets into buffer (3, 7 and 11 after
		/// clear), not sizes; the sizes themselves are stored in the buffer at those offsets.
		/// </summary>
		private int compressSize;
		private int dataSize;
		private int dataField;
		private int readPosition;
		private int writePosition;
		private int endOfDataField;
		/// <summary>
		/// Number of bytes known to be in buffer, set by copyToBuffer and increased by writeData;
		/// isValidPacketTail waits until it covers the whole frame.
		/// </summary>
		private int receivedSize;

		static bool mEnableEncrypt = false;
		static EncryptType mEncryptType = EncryptType.Encrypt_None;
		static string mEncryptKey = string.Empty;
		/// <summary>
		/// Filled by SetEncrypt with the key's bytes in the default encoding; while it is still
		/// null, turning on XOR encryption makes DoEncrypt and DoDecrypt throw.
		/// </summary>
		static byte[] XORKeys = null;


		public Packet () 
		{ 
			clear(); 
		}

		public Packet(ref Packet source) 
		{
			clear(); 
		}

		/// <summary>
		/// Throws when the first bytes are not a header prefix; otherwise returns the frame length
		/// from isValidPacketTail, or 0 while the frame is incomplete or its end markers do not
		/// match.
		/// </summary>
		public int isValidPacket() {
		    if (!isValidPacketHeader()) {   
				Console.WriteLine("isValidPacketHeader() == false ");         
		        throw new Exception();
		   };
    
		    return isValidPacketTail();
		}
    
		public bool isValidPacketHeader() {
			// A one- or two-byte prefix of the header is accepted, so a header split across
			// network reads is kept rather than discarded; from three bytes on, the version byte
			// must match as well.
			if (buffer.Count == 1 && buffer[packetStartPosition] == JS_PACKET_START1) {
				return true;
			}
			else if (buffer.Count == 2 && buffer[packetStartPosition] == JS_PACKET_START1 && buffer[packetStartPosition + 1] == JS_PACKET_START2 ) {
				return true;
			}
			else if (buffer.Count >= 3 && buffer[packetStartPosition] == JS_PACKET_START1 && buffer[packetStartPosition + 1] == JS_PACKET_START2 && buffer[packetStartPosition + 2] == JS_PROTOCOL_VER ) {
				return true;
			}
			return false;

		}
    
		public int isValidPacketTail() {
			// Nothing is decided while the buffer holds 15 bytes or fewer (the dataSize offset 7
			// plus 8).
			if (buffer.Count <= (dataSize + 8))
				return 0;

			int toEnd = 0;

			int nHeaderCompressSize = GetCompressSize();
			int nHeaderDataSize = GetDataSize();
			// an LZF back reference expands at most 3 input bytes into 264 output bytes
			if (nHeaderCompressSize < 0 || nHeaderDataSize < 0
				|| nHeaderCompressSize > int.MaxValue - dataField - 3
				|| nHeaderDataSize > int.MaxValue - dataField - 3
				|| (nHeaderCompressSize > 0 && (long)nHeaderDataSize > (long)nHeaderCompressSize * 88))
			{
				// Throws instead of returning 0, so PacketBuffer discards the start byte and
				// resynchronises rather than waiting for a length that cannot be valid.
				Console.WriteLine("invalid packet size");
				throw new Exception();
			}

			if (GetCompressSize() > 0)
			{
			    // A compressed frame ends after its compressed bytes: a compressed size of 50 puts
			    // packetEndPosition at 61 and the frame length at 64.
			    packetEndPosition = dataField + GetCompressSize() ;
				toEnd = packetEndPosition + 3;

                if (getPacketSize() > receivedSize) 
					return 0;
			}
			else
			{
				// For example, 20 payload bytes put the flag at 31, the end markers at 32 and 33,
				// and make the frame length 34.
				packetEndPosition = dataField + GetDataSize() ;
				toEnd = packetEndPosition + 3;
                if (getPacketSize() > receivedSize) 
			        return 0;
			}

			// Only the two end markers are checked; the flag byte at packetEndPosition is not
			// inspected.
			if (buffer[packetEndPosition+1] ==  JS_PACKET_END1 
				&& buffer[packetEndPosition+2] ==  JS_PACKET_END2) {
							

				if (GetCompressSize() > 0)
				{
					byte[] compressData = new byte[GetCompressSize()];
					byte[] depressData = new byte[GetDataSize()];
					Array.Copy( buffer.ToArray(), dataField, compressData,0,GetCompressSize() );
					DoDecrypt(compressData, GetCompressSize());
					int nUncompressSize = Lzf.lzf.Decompress(compressData, GetCompressSize(), depressData, GetDataSize());
					if (nUncompressSize != GetDataSize())
					{
						Console.WriteLine("decompress Failure");
						throw new Exception();
					
					}
					// The decompressed payload overwrites the compressed one in place and
					// packetEndPosition moves to match, but toEnd keeps the compressed frame
					// length because that is the number of raw bytes the caller must drop.
					buffer.Relpace( dataField, depressData, nUncompressSize);
					packetEndPosition = dataField + GetDataSize() ;
				}
				else
				{
					byte[] encryptData = new byte[GetDataSize()];
					Array.Copy( buffer.ToArray(), dataField, encryptData, 0, GetDataSize() );
					DoDecrypt(encryptData, GetDataSize());
					buffer.Relpace( dataField, encryptData, GetDataSize());
				}

				endOfDataField = dataField + getDataSize();

				return toEnd;
			}
			return 0;
		}

		public int getDataSize() {
			return BitConverter.ToInt32(buffer.ToArray(), dataSize);
		}

		/// <summary>
		/// Frame length including header and three-byte tail; it is meaningful once setValidPacket
		/// or isValidPacketTail has set packetEndPosition.
		/// </summary>
		public int getPacketSize() { 
			return packetEndPosition + 3 - packetStartPosition; 
		}

		private int getReceivedSize() { 
			return receivedSize; 
		}

		public int getReadRemindSize() { 
			return endOfDataField - readPosition;
		}

    
		/// <summary>
		/// Resets the offsets to the fixed layout and reinitialises the same buffer object through
		/// Init; call it before building or parsing another frame.
		/// </summary>
		public void clear() {
			packetStartPosition = 0;
			dataField = 11;
			compressSize = 3;
			dataSize = 7;
			readPosition = dataField;
			writePosition = dataField;
			endOfDataField = dataField;
			
			if (buffer == null)
				buffer = new ResizableByteArray();
			buffer.Init();
		    receivedSize = 0; 
		}

		public byte[] getPacketBuffer()
		{
			return buffer.ToArray();
		}

		public void setValidPacketHeader() {
		    clear();
			buffer[packetStartPosition] = JS_PACKET_START1;
			buffer[packetStartPosition + 1] = JS_PACKET_START2;
			buffer[packetStartPosition + 2] = JS_PROTOCOL_VER;

			buffer.Relpace(this.compressSize, BitConverter.GetBytes(0) , 4);
			buffer.Relpace(this.dataSize, BitConverter.GetBytes(0), 4);

		}

		/// <summary>
		/// Finishes a frame built with writeData: the data size is the number of bytes written past
		/// offset 11, and an empty payload throws.
		/// </summary>
		public bool setValidPacket(bool bCompress) {
			SetDataSize (writePosition - dataField);
			if (GetDataSize() == 0) {
				Console.WriteLine("No Write PacketData... ");
				throw new Exception();
			}

			byte flag = 1;

			bCompress = false;
			if (bCompress) {
				byte[] originData = new byte[GetDataSize()];
				byte[] compressData = new byte[GetDataSize() + 1024];
				Array.Copy(buffer.ToArray(), dataField, originData, 0, GetDataSize());
		        int compressSize = Lzf.lzf.Compress(originData, GetDataSize(), compressData, GetDataSize() + 1024);
				DoEncrypt(compressData, compressSize);
				buffer.Relpace(dataField, compressData, compressSize);
				SetCompressSize (compressSize);
				packetEndPosition = dataField + GetCompressSize();
				if (packetEndPosition - packetStartPosition > nMaxBufferSize - 100)
			        return false;
			}
			else
			{
				// The payload is encrypted in place when encryption is on, and the compressed-size
				// field is set to 0, which tells the reader the frame is not compressed.
				byte[] originData = new byte[GetDataSize()];
				Array.Copy(buffer.ToArray(), dataField, originData, 0, GetDataSize());
				DoEncrypt(originData, GetDataSize());
				buffer.Relpace(dataField, originData, GetDataSize());
				SetCompressSize(0);
		        packetEndPosition = writePosition;
				// Returns false once the frame passes 8092 bytes, that is, more than 8081 payload
				// bytes; by then the payload has already been encrypted and the sizes written.
				if (packetEndPosition - packetStartPosition > nMaxBufferSize - 100)
					return false;
			}

			// The tail, right after the payload, is flag byte 1 followed by the two end markers.
			buffer[packetEndPosition ] = flag;
			buffer[packetEndPosition+1] = JS_PACKET_END1;
			buffer[packetEndPosition+2] = JS_PACKET_END2;
			
			return true;
		}

		/// <summary>
		/// Replaces the buffer content with the given bytes and records their count for the
		/// completeness check; the offsets are not reset here, which is why PacketBuffer calls
		/// clear first.
		/// </summary>
		public void copyToBuffer(List <byte> buff)
		{
		    receivedSize = buff.Count;
			buffer.Init();
			buffer.Relpace(0, buff.ToArray(), buff.Count);
		}
    
		public bool isReadPosition() {
			if (readPosition != dataField) {
				Console.WriteLine("not read buffer position... (Packet:%x) ", this);
			   throw new Exception();
			}
			return true;
		}

		public void readData(out byte[] buffered, int size) {
			// A read must have a non-negative size and stay within both the header's data size and
			// endOfDataField; otherwise it logs through UnityEngine.Debug and throws.
			if (size < 0 || readPosition + size > dataField + getDataSize() || readPosition + size > endOfDataField) {
				UnityEngine.Debug.LogError("error readdata In Packet::readData( readPos:" + readPosition + ") " );
				UnityEngine.Debug.LogError("StackTrace: ");
				UnityEngine.Debug.LogError("error occured reading in buffer...");
				throw new Exception();
			}
		    buffered = new byte[size];
		    Array.Copy(buffer.ToArray(), readPosition, buffered, 0, size);
			readPosition += size;
		}

		public void writeData(byte[] buff, int size) {
			buffer.Relpace(writePosition, buff, size);
			writePosition += size;
			receivedSize+=size;
		}

		public int GetCompressSize()
		{
			return BitConverter.ToInt32( buffer.ToArray(), compressSize);
		}

		public void SetCompressSize(int size)
		{
			buffer.Relpace(compressSize , BitConverter.GetBytes(size),4);
		}


		public int GetDataSize()
		{
			return BitConverter.ToInt32( buffer.ToArray(), dataSize);
		}

		public void SetDataSize(int size)
		{
			buffer.Relpace(dataSize , BitConverter.GetBytes(size),4);
		}

		

		public static void SetEnableEncrypt(bool bFlag)
		{
			mEnableEncrypt = bFlag;
		}

		/// <summary>
		/// Static, so the setting applies to every Packet; both peers need the same type and key
		/// for the payloads to decode.
		/// </summary>
		public static void SetEncrypt(EncryptType eType, string szKey)
		{
			mEncryptType = eType;
			mEncryptKey = szKey;
			XORKeys = Encoding.Default.GetBytes(szKey);
		}

		/// <summary>
		/// XORs byte i with key byte i modulo the key length, and only when SetEnableEncrypt(true)
		/// was called. XOR is its own inverse, so DoDecrypt runs the identical loop to undo it.
		/// </summary>
		static void DoEncrypt(byte[] kData, int iLength)
		{
		    if(!mEnableEncrypt) 
			return;
    
			if(mEncryptType == EncryptType.Encrypt_XOR)
			{
				for(int i=0; i<iLength; ++i)
				{
					kData[i] = (byte)(kData[i] ^ XORKeys[i % mEncryptKey.Length]);
				}
			}
			else if(mEncryptType == EncryptType.Encrypt_AES128)
			{
			}
		}


		static void DoDecrypt(byte[] kData, int iLength)
		{
		    if(!mEnableEncrypt) 
			return;
    
			if(mEncryptType == EncryptType.Encrypt_XOR)
			{
				for(int i=0; i<iLength; ++i)
				{
					kData[i] = (byte)(kData[i] ^ XORKeys[i % mEncryptKey.Length]);
				}
			}
			else if(mEncryptType == EncryptType.Encrypt_AES128)
			{
			}
		}







	}
}
