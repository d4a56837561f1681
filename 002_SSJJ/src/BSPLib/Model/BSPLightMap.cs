/*
 * Pixel buffer using 4 bytes per pixel that serves either as a single 128 by 128 tile or as an
 * atlas built from such tiles, placed 8 per row.
 */
namespace BSPLib.Model
{
    public class BSPLightMap
    {
        public const int DataSize = (128 * 128 * 3);
        public int LightMapIndex;
        public byte[] Data;
        public int NumLightMap;

        public BSPLightMap()
        {
            this.Data = new byte[65536];
            NumLightMap = 1;
        }

        public BSPLightMap(int num)
        {
            NumLightMap = num;
            this.Data = new byte[NumLightMap * 128 * 128 * 4];
        }

        /// <summary>
        /// Copies all of other.Data into this buffer starting at byte position, so this buffer
        /// needs room for position + other.Data.Length bytes.
        /// </summary>
        public void Copy(BSPLightMap other,int position)
        {
            for (int i = position; i < position + other.Data.Length; i++)
            {
                this.Data[i] = other.Data[i - position];
            }
        }

        /// <summary>
        /// Places other's 128 by 128 tile at row LightMapIndex / 8 and column LightMapIndex % 8 of
        /// an atlas 4096 bytes wide. For index 10 (row 1, column 2), the first byte lands at 524288
        /// + 1024 = 525312.
        /// </summary>
        public void Copy(BSPLightMap other)
        {
            int VerticalNum = other.LightMapIndex / 8;
            int HorinMaleNum = other.LightMapIndex % 8;
            for (int i = 0; i < 128; i++)
            {
                int poisition = VerticalNum * 128 * 128 * 4 * 8 + i * 8 * 128 * 4 + HorinMaleNum * 128 * 4;
                for (int j = 0; j < 128; j++)
                {
                    this.Data[poisition + j * 4] = other.Data[i * 128 * 4 + j * 4];
                    this.Data[poisition + j * 4 + 1] = other.Data[i * 128 * 4 + j * 4 + 1];
                    this.Data[poisition + j * 4 + 2] = other.Data[i * 128 * 4 + j * 4 + 2];
                    this.Data[poisition + j * 4 + 3] = other.Data[i * 128 * 4 + j * 4 + 3];
                }
            }
        }
    }
}
