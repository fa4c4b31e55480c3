/*
 * A growable byte buffer that starts as 1024 zero bytes. Writes through the indexer or Relpace
 * enlarge it; reads never do.
 */
using System;

/* *************************************************************************
 * 버퍼 처리
 * ***************************************************************************/

namespace ReaL
{
    [Serializable() ]
    public class ResizableByteArray
    {
        public byte[] _ByteList = new byte[1024];


        /// <summary>
        /// Setting an index past the end resizes the array to exactly index+1 and keeps the
        /// existing bytes. Getting such an index throws IndexOutOfRangeException.
        /// </summary>
        public byte this[int index]
        {
            get
            {
                return _ByteList[index];
            }
            set
            {
                if (_ByteList.GetLength(0) <= index)
                {
                    System.Array.Resize(ref _ByteList, index + 1);
                }

                _ByteList[index] = value;
            }
        }

        /// <summary>
        /// The array length, not the number of bytes written: a fresh buffer reports 1024.
        /// </summary>
        public int Count
        {
            get 
            {
                return _ByteList.GetLength(0);
            }
        }

        /// <summary>
        /// Returns the backing array itself, so later writes show through it.
        /// </summary>
        public byte[] ToArray()
        {
            return _ByteList;
        }


        public bool Relpace(int index, byte[] data, int size)
        {
            if (_ByteList.GetLength(0) <= (index + size))
            {
                System.Array.Resize(ref _ByteList, index + size);
            }

            for (int i = 0; i < size; i++)
            {
                _ByteList[index + i] = data[i];
            }

            return true;
        }

        /// <summary>
        /// Zeroes the contents but keeps the current length.
        /// </summary>
        public void Init()
        {
            System.Array.Clear(_ByteList, 0, _ByteList.Length);
        }
    };
};
