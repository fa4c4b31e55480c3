/*
 * Collects received bytes and extracts complete frames into a Packet, skipping leading bytes that
 * cannot start a header and dropping frames that fail the checks. addBuffer and readPacket lock
 * the same instance, so neither can change _Buffer while the other is running.
 */
using System;
using System.Collections.Generic;

namespace ReaL
{
	[System.Serializable] 
	public class PacketBuffer {

		private List <byte> _Buffer = new List<byte>();

		public PacketBuffer () 
		{
		}


		public void Init()
		{
			_Buffer.Clear();
		}

		public bool addBuffer( byte[] pBuff, int size ) 
		{ 
			lock(this) 
			{ 
				// Only the local copy of pBuff is resized, so just the first size bytes are
				// appended (padded with zeros if size exceeds the array), and the caller's array
				// stays unchanged.
				System.Array.Resize<byte> (ref pBuff, size);

				_Buffer.AddRange(pBuff);
            }
			return true;
		    }

	    public bool readPacket( ref Packet readPacket )
	    {
			lock(this) 
			{ 

		    if (_Buffer.Count == 0)
		        return false;
				int removeSize = 0;

	        readPacket.clear();
	        List<byte> buff = new List<byte>();
		    buff.AddRange(_Buffer);
	        readPacket.copyToBuffer(buff);



	        // Drops one leading byte at a time until the remaining bytes begin with a header
	        // prefix; two stray bytes before the start marker give removeSize 2.
	        do
	        {
	            try {
	                if (readPacket.isValidPacketHeader())
	                    break;
					buff.RemoveAt(0);
					removeSize++;
	            }
	            catch( Exception exc)
	            {
	                UnityEngine.Debug.LogError(exc);
	                break;
	            }
	            readPacket.copyToBuffer(buff);
	        }
	        while (buff.Count > 0 );

	        if (buff.Count == 0)
	            return false;

	        int endPos = 0;
	        try {
	            endPos = readPacket.isValidPacket();
	        }
	        catch( Exception )
	        {
	            // On a malformed frame the stray bytes and the start byte itself are removed, so
	            // the next call searches from the following byte; the exception is then rethrown.
	            _Buffer.RemoveRange(0, removeSize + 1);
	            throw;
	        }

	        if ( endPos > 0 ) {                    
	            // Removes the stray prefix and the whole frame: removeSize 2 and a 34-byte frame
	            // remove 36 bytes and leave any following frame at the front.
	            _Buffer.RemoveRange(0, endPos + removeSize);
	            return true;
	        }
	        else
	        {
	            // When the bytes past the prefix already cover getPacketSize() but no frame was
	            // accepted, that many bytes plus the prefix are discarded; otherwise everything
	            // stays until more data arrives.
	            if (_Buffer.Count - removeSize >= readPacket.getPacketSize())
	            {
					endPos = readPacket.getPacketSize();
					_Buffer.RemoveRange(0, endPos + removeSize);
	            }
	        }
			}
		    return false;
	    }
}
}
