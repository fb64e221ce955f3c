using System;
using System.Text;

/// <summary>
/// Growable byte buffer with a reader index and a writer index. Every number is big-endian, the
/// same order as the 2-byte frame header; a string is an int32 byte count followed by its UTF-8
/// bytes. Reading past the written bytes throws.
/// </summary>
public class ByteBuffer
{
    private byte[] m_Buf;
    private int m_ReaderIndex;
    private int m_WriterIndex;
    private int m_MarkReader;

    private ByteBuffer(int capacity)
    {
        m_Buf = new byte[capacity > 0 ? capacity : 16];
    }

    public static ByteBuffer Allocate(int capacity)
    {
        return new ByteBuffer(capacity);
    }

    private void EnsureWritable(int count)
    {
        if (m_WriterIndex + count <= m_Buf.Length)
        {
            return;
        }
        int size = m_Buf.Length * 2;
        while (size < m_WriterIndex + count)
        {
            size *= 2;
        }
        byte[] buf = new byte[size];
        Array.Copy(m_Buf, buf, m_WriterIndex);
        m_Buf = buf;
    }

    private void CheckReadable(int count)
    {
        if (count < 0 || m_ReaderIndex + count > m_WriterIndex)
        {
            throw new IndexOutOfRangeException(string.Format("ByteBuffer read {0} at {1}, {2} written", count, m_ReaderIndex, m_WriterIndex));
        }
    }

    //大端写入
    private void WriteNumber(long value, int size)
    {
        EnsureWritable(size);
        for (int i = size - 1; i >= 0; i--)
        {
            m_Buf[m_WriterIndex + i] = (byte)(value & 0xFF);
            value >>= 8;
        }
        m_WriterIndex += size;
    }

    private long ReadNumber(int size)
    {
        CheckReadable(size);
        long value = 0;
        for (int i = 0; i < size; i++)
        {
            value = (value << 8) | m_Buf[m_ReaderIndex + i];
        }
        m_ReaderIndex += size;
        return value;
    }

    /// <summary>
    /// The frame header: the payload length as 2 bytes.
    /// </summary>
    public void WritePackTop(int len)
    {
        WriteNumber(len, 2);
    }

    public void WriteBytes(byte[] bytes)
    {
        EnsureWritable(bytes.Length);
        Array.Copy(bytes, 0, m_Buf, m_WriterIndex, bytes.Length);
        m_WriterIndex += bytes.Length;
    }

    public void WriteByte(byte value)
    {
        WriteNumber(value, 1);
    }

    public void WriteShort(short value)
    {
        WriteNumber(value, 2);
    }

    public void WriteInt(int value)
    {
        WriteNumber(value, 4);
    }

    public void WriteLong(long value)
    {
        WriteNumber(value, 8);
    }

    public void WriteString(string value)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(value);
        WriteInt(bytes.Length);
        WriteBytes(bytes);
    }

    public byte ReadByte()
    {
        return (byte)ReadNumber(1);
    }

    public short ReadShort()
    {
        return (short)ReadNumber(2);
    }

    public int ReadInt()
    {
        return (int)ReadNumber(4);
    }

    public long ReadLong()
    {
        return ReadNumber(8);
    }

    /// <summary>
    /// Reads count bytes (1 to 4) as one unsigned number.
    /// </summary>
    public int ReadSingleInt(int count)
    {
        return (int)ReadNumber(count);
    }

    public string ReadString()
    {
        int len = ReadInt();
        CheckReadable(len);
        string value = Encoding.UTF8.GetString(m_Buf, m_ReaderIndex, len);
        m_ReaderIndex += len;
        return value;
    }

    public void MarkReaderIndex()
    {
        m_MarkReader = m_ReaderIndex;
    }

    public void ResetReaderIndex()
    {
        m_ReaderIndex = m_MarkReader;
    }

    public int GetReaderIndex()
    {
        return m_ReaderIndex;
    }

    /// <summary>
    /// Clamped to the written bytes, so skipping a whole message never passes the end.
    /// </summary>
    public void SetReaderIndex(int index)
    {
        m_ReaderIndex = Math.Max(0, Math.Min(index, m_WriterIndex));
    }

    /// <summary>
    /// Drops the bytes already read and moves the unread ones to the front.
    /// </summary>
    public void DiscardReadBytes()
    {
        if (m_ReaderIndex == 0)
        {
            return;
        }
        int left = m_WriterIndex - m_ReaderIndex;
        Array.Copy(m_Buf, m_ReaderIndex, m_Buf, 0, left);
        m_WriterIndex = left;
        m_MarkReader = Math.Max(0, m_MarkReader - m_ReaderIndex);
        m_ReaderIndex = 0;
    }

    /// <summary>
    /// The unread bytes (for a buffer only written to: everything written).
    /// </summary>
    public byte[] ToArray()
    {
        byte[] bytes = new byte[m_WriterIndex - m_ReaderIndex];
        Array.Copy(m_Buf, m_ReaderIndex, bytes, 0, bytes.Length);
        return bytes;
    }

    public byte[] GetBytes()
    {
        return ToArray();
    }

    public void Clear()
    {
        m_ReaderIndex = 0;
        m_WriterIndex = 0;
        m_MarkReader = 0;
    }
}
