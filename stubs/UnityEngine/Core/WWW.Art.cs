// Stand-in for UnityEngine.WWW: the art a download gives (textures, audio clips), as blank placeholders.
using System.IO;

namespace UnityEngine
{
    public partial class WWW
    {
        public Texture2D texture { get { return textureNonReadable; } }
        public Texture2D textureNonReadable
        {
            get
            {
                var t = (Texture2D)Object.CreatePlaceholder(typeof(Texture2D), Path.GetFileNameWithoutExtension(urlValue ?? ""));
                return t;
            }
        }
    }
}
