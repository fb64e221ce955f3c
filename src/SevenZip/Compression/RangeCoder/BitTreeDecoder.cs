/*
 * Decodes fixed-width symbols from a range coder with a binary tree of adaptive bit models, so
 * Init must run before decoding. Also declares exceptions for bad data and parameters.
 */
namespace SevenZip.Compression.RangeCoder
{
  internal struct BitTreeDecoder
  {
    private BitDecoder[] Models;
    private int NumBitLevels;

    public BitTreeDecoder(int numBitLevels) {
      this.NumBitLevels = numBitLevels;
      // Nodes use indices 1 to 2^n-1; slot 0 is unused, so Init starts at 1.
      this.Models = new BitDecoder[1 << numBitLevels];
    }

    public void Init() {
      for (uint num = 1; num < (1 << this.NumBitLevels); num++)
        this.Models[num].Init();
    }

    public uint Decode(Decoder rangeDecoder) {
      uint num = 1;
      for (int i = NumBitLevels; i > 0; i--)
        num = (num << 1) + Models[num].Decode(rangeDecoder);
      // For 3 levels and bits 1,0,1, num goes 1,3,6,13; removing the leading 8 gives 5.
      return num - ((uint)1 << NumBitLevels);
    }

    public uint ReverseDecode(Decoder rangeDecoder) {
      uint Index = 1;
      uint result = 0;
      for (int i = 0; i < NumBitLevels; i++)
      {
        uint bit = Models[Index].Decode(rangeDecoder);
        Index = (Index << 1) + bit;
        // The first bit is least significant: bits 1,1,0 give 3 as Index walks 1,3,7,14.
        result |= (bit << i);
      }
      return result;
    }

    public static uint ReverseDecode(BitDecoder[] Models, uint startIndex,
        Decoder rangeDecoder, int NumBitLevels)
    {
      uint Index = 1;
      uint result = 0;
      for (int i = 0; i < NumBitLevels; i++)
      {
        // startIndex offsets this tree within a shared model array.
        uint bit = Models[startIndex + Index].Decode(rangeDecoder);
        Index = (Index << 1) + bit;
        result |= (bit << i);
      }
      return result;
    }
  }
}

namespace SevenZip
{
  internal class DataErrorException : System.ApplicationException
  {
    public DataErrorException() : base("Data Error") { }
  }

  internal class InvalidParamException : System.ApplicationException
  {
    public InvalidParamException() : base("Invalid Parameter") { }
  }
}
