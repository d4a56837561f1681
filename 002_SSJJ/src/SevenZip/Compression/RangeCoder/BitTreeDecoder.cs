/*
 * Decodes LZMA bit-tree symbols through a range decoder, using one adaptive BitDecoder model for
 * each node of a binary tree of NumBitLevels levels. Decode reads the bits most significant first.
 * ReverseDecode reads them least significant first. For example, with 3 levels and bits 1,1,0,
 * Decode gives 6 and ReverseDecode gives 3. The static ReverseDecode walks a slice of an outside
 * array starting at startIndex.
 */
namespace SevenZip.Compression.RangeCoder
{
  struct BitTreeDecoder
  {
    BitDecoder[] Models;
    int NumBitLevels;
 
    public BitTreeDecoder(int numBitLevels)
    {
      NumBitLevels = numBitLevels;
      // There are 2^n slots. Index 0 is never used, because the tree's root is node 1.
      Models = new BitDecoder[1 << numBitLevels];
    }
 
    public void Init()
    {
      for (uint i = 1; i < (1 << NumBitLevels); i++)
        Models[i].Init();
    }
 
    public uint Decode(Compression.RangeCoder.Decoder rangeDecoder)
    {
      uint m = 1;
			for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--)
        m = (m << 1) + Models[m].Decode(rangeDecoder);
      // Subtracting 2^n removes the leading marker bit. For example, 14 - 8 gives 6.
      return m - ((uint)1 << NumBitLevels);
    }
 
    public uint ReverseDecode(Compression.RangeCoder.Decoder rangeDecoder)
    {
      uint m = 1;
      uint symbol = 0;
      for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
      {
        uint bit = Models[m].Decode(rangeDecoder);
        m <<= 1;
        m += bit;
        // The bit from step i lands at bit i of the result, while m still walks the tree in the
        // same way as in Decode.
        symbol |= (bit << bitIndex);
      }
      return symbol;
    }
 
    public static uint ReverseDecode(BitDecoder[] Models, uint startIndex, 
				Compression.RangeCoder.Decoder rangeDecoder, int NumBitLevels)
    {
      uint m = 1;
      uint symbol = 0;
      for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
      {
        // Node m is offset by startIndex, so several trees can share one model array.
        uint bit = Models[startIndex + m].Decode(rangeDecoder);
        m <<= 1;
        m += bit;
        symbol |= (bit << bitIndex);
      }
      return symbol;
    }
  }
}
