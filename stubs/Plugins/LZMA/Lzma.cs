// Stands in for the LZMA SDK types that src/SevenZip/Compression/RangeCoder/BitTreeDecoder.cs and
// CPackage.DecompressStreamLZMA name: the range decoder, the adaptive bit decoder and the LZMA
// stream decoder ("LZMA alone" streams: 5 property bytes, then the packed data).
using System.IO;

namespace SevenZip
{
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }
}

namespace SevenZip.Compression.RangeCoder
{
    /// <summary>Binary range decoder over a byte stream.</summary>
    public class Decoder
    {
        const uint kTop = 1u << 24;
        internal uint Range;
        internal uint Code;
        Stream m_Stream;

        public void Init(Stream stream)
        {
            m_Stream = stream;
            Code = 0;
            Range = 0xFFFFFFFF;
            for (int i = 0; i < 5; i++)
            {
                Code = (Code << 8) | NextByte();
            }
        }

        uint NextByte()
        {
            int b = m_Stream.ReadByte();
            // A read past the end of the input throws EndOfStreamException here. The LZMA SDK's
            // range decoder casts the -1 from ReadByte to a byte and goes on as if it had read
            // 0xFF bytes, so there truncated input is not reported at this point.
            if (b < 0)
            {
                throw new EndOfStreamException("LZMA data ends early");
            }
            return (uint)b;
        }

        internal void Normalize()
        {
            if (Range < kTop)
            {
                Range <<= 8;
                Code = (Code << 8) | NextByte();
            }
        }

        /// <summary>Bits with probability one half, highest first.</summary>
        public uint DecodeDirectBits(int numTotalBits)
        {
            uint result = 0;
            for (int i = 0; i < numTotalBits; i++)
            {
                Range >>= 1;
                uint bit = Code >= Range ? 1u : 0u;
                Code -= Range & (0u - bit);
                result = (result << 1) | bit;
                Normalize();
            }
            return result;
        }
    }

    /// <summary>One adaptive bit: an 11-bit probability of 0 that moves 1/32 toward each result.</summary>
    public struct BitDecoder
    {
        uint Prob;

        public void Init()
        {
            Prob = 1024;
        }

        public uint Decode(Decoder d)
        {
            uint bound = (d.Range >> 11) * Prob;
            uint bit;
            if (d.Code < bound)
            {
                d.Range = bound;
                Prob += (2048 - Prob) >> 5;
                bit = 0;
            }
            else
            {
                d.Range -= bound;
                d.Code -= bound;
                Prob -= Prob >> 5;
                bit = 1;
            }
            d.Normalize();
            return bit;
        }
    }
}

namespace SevenZip.Compression.LZMA
{
    using RangeCoder;

    public class Decoder
    {
        int m_Lc, m_Lp, m_Pb;
        uint m_DictSize;

        public void SetDecoderProperties(byte[] properties)
        {
            if (properties.Length < 5 || properties[0] >= 9 * 5 * 5)
            {
                // Bad properties throw ArgumentException here, where the LZMA SDK throws its own
                // InvalidParamException. The accepted range is the same: a first byte below 9 * 5
                // * 5 = 225 splits into lc = b % 9, lp = b / 9 % 5 and pb = b / 45, so 93 gives lc
                // 3, lp 0, pb 2.
                throw new System.ArgumentException("Invalid LZMA properties");
            }
            m_Lc = properties[0] % 9;
            m_Lp = properties[0] / 9 % 5;
            m_Pb = properties[0] / 45;
            m_DictSize = System.BitConverter.ToUInt32(properties, 1);
        }

        static BitDecoder[] Probs(int n)
        {
            BitDecoder[] p = new BitDecoder[n];
            for (int i = 0; i < n; i++)
            {
                p[i].Init();
            }
            return p;
        }

        // numBits bits through a binary tree of probabilities at p[start + 1 ...], highest bit first.
        static uint Tree(BitDecoder[] p, int start, int numBits, RangeCoder.Decoder rc)
        {
            uint m = 1;
            for (int i = 0; i < numBits; i++)
            {
                m = (m << 1) | p[start + m].Decode(rc);
            }
            return m - (1u << numBits);
        }

        // As Tree, lowest bit first.
        static uint Reverse(BitDecoder[] p, int start, int numBits, RangeCoder.Decoder rc)
        {
            uint m = 1, result = 0;
            for (int i = 0; i < numBits; i++)
            {
                uint bit = p[start + m].Decode(rc);
                m = (m << 1) | bit;
                result |= bit << i;
            }
            return result;
        }

        // Length probabilities: [0] choice, [1] choice2, then 16 low trees, 16 mid trees (8 each), high tree (256).
        static uint Length(BitDecoder[] p, uint posState, RangeCoder.Decoder rc)
        {
            if (p[0].Decode(rc) == 0)
            {
                return Tree(p, 2 + (int)posState * 8, 3, rc);
            }
            if (p[1].Decode(rc) == 0)
            {
                return 8 + Tree(p, 2 + 128 + (int)posState * 8, 3, rc);
            }
            return 16 + Tree(p, 2 + 256, 8, rc);
        }

        /// <summary>Decodes outSize bytes (or up to the end marker when outSize is negative).</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            RangeCoder.Decoder rc = new RangeCoder.Decoder();
            rc.Init(inStream);
            const int lenProbs = 2 + 256 + 256;
            BitDecoder[] isMatch = Probs(12 << 4), isRep = Probs(12), isRepG0 = Probs(12), isRepG1 = Probs(12),
                isRepG2 = Probs(12), isRep0Long = Probs(12 << 4), posSlot = Probs(4 << 6), posSpec = Probs(114),
                align = Probs(16), lenDec = Probs(lenProbs), repLenDec = Probs(lenProbs),
                literal = Probs(0x300 << (m_Lc + m_Lp));
            long windowSize = System.Math.Max(m_DictSize, 1u);
            if (outSize >= 0)
            {
                windowSize = System.Math.Max(1, System.Math.Min(windowSize, outSize));
            }
            byte[] window = new byte[windowSize];
            long pos = 0;
            uint state = 0, rep0 = 0, rep1 = 0, rep2 = 0, rep3 = 0;
            uint pbMask = (1u << m_Pb) - 1, lpMask = (1u << m_Lp) - 1;
            byte prev = 0;
            while (outSize < 0 || pos < outSize)
            {
                uint posState = (uint)pos & pbMask;
                if (isMatch[(state << 4) + posState].Decode(rc) == 0)
                {
                    int b = 0x300 * (int)((((uint)pos & lpMask) << m_Lc) + ((uint)prev >> (8 - m_Lc)));
                    uint symbol = 1;
                    if (state >= 7)
                    {
                        uint match = window[(pos - rep0 - 1) % windowSize];
                        while (symbol < 0x100)
                        {
                            uint matchBit = (match >> 7) & 1;
                            match <<= 1;
                            uint bit = literal[b + ((1 + matchBit) << 8) + symbol].Decode(rc);
                            symbol = (symbol << 1) | bit;
                            if (bit != matchBit)
                            {
                                break;
                            }
                        }
                    }
                    while (symbol < 0x100)
                    {
                        symbol = (symbol << 1) | literal[b + symbol].Decode(rc);
                    }
                    prev = (byte)symbol;
                    window[pos % windowSize] = prev;
                    outStream.WriteByte(prev);
                    pos++;
                    state = state < 4 ? 0 : state < 10 ? state - 3 : state - 6;
                    continue;
                }
                uint len;
                if (isRep[state].Decode(rc) == 1)
                {
                    if (pos == 0)
                    {
                        throw new InvalidDataException("LZMA data error");
                    }
                    if (isRepG0[state].Decode(rc) == 0)
                    {
                        if (isRep0Long[(state << 4) + posState].Decode(rc) == 0)
                        {
                            state = state < 7 ? 9u : 11u;
                            prev = window[(pos - rep0 - 1) % windowSize];
                            window[pos % windowSize] = prev;
                            outStream.WriteByte(prev);
                            pos++;
                            continue;
                        }
                    }
                    else
                    {
                        uint dist;
                        if (isRepG1[state].Decode(rc) == 0)
                        {
                            dist = rep1;
                        }
                        else
                        {
                            if (isRepG2[state].Decode(rc) == 0)
                            {
                                dist = rep2;
                            }
                            else
                            {
                                dist = rep3;
                                rep3 = rep2;
                            }
                            rep2 = rep1;
                        }
                        rep1 = rep0;
                        rep0 = dist;
                    }
                    len = Length(repLenDec, posState, rc);
                    state = state < 7 ? 8u : 11u;
                }
                else
                {
                    rep3 = rep2;
                    rep2 = rep1;
                    rep1 = rep0;
                    len = Length(lenDec, posState, rc);
                    state = state < 7 ? 7u : 10u;
                    uint slot = Tree(posSlot, (int)System.Math.Min(len, 3) << 6, 6, rc);
                    if (slot < 4)
                    {
                        rep0 = slot;
                    }
                    else
                    {
                        int direct = (int)(slot >> 1) - 1;
                        rep0 = (2 | (slot & 1)) << direct;
                        if (slot < 14)
                        {
                            rep0 += Reverse(posSpec, (int)(rep0 - slot) - 1, direct, rc);
                        }
                        else
                        {
                            rep0 += rc.DecodeDirectBits(direct - 4) << 4;
                            rep0 += Reverse(align, 0, 4, rc);
                        }
                    }
                    if (rep0 == 0xFFFFFFFF)
                    {
                        break;
                    }
                }
                // Corrupt data throws InvalidDataException in this stub, both here and for a
                // repeat at position 0. The LZMA SDK throws its own DataErrorException instead, so
                // a catch written for one type does not see the other.
                if (rep0 >= pos || rep0 >= windowSize)
                {
                    throw new InvalidDataException("LZMA data error");
                }
                for (uint i = 0; i < len + 2 && (outSize < 0 || pos < outSize); i++)
                {
                    prev = window[(pos - rep0 - 1) % windowSize];
                    window[pos % windowSize] = prev;
                    outStream.WriteByte(prev);
                    pos++;
                }
            }
            if (progress != null)
            {
                progress.SetProgress(inStream.Position, pos);
            }
        }
    }
}
