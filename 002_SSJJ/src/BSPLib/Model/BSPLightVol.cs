/*
 * Holds three ambient bytes, three directional bytes and two Dir bytes.
 */
namespace BSPLib.Model
{
    public class BSPLightVol
    {
        public const int DataSize =8;
        public byte[] Ambient = new byte[3];
        public byte[] Directional = new byte[3];
        public byte[] Dir = new byte[2];
    }
}
