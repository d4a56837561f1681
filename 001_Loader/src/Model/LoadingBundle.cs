/*
 * Names one asset bundle path to load and whether its assets are also parsed, which defaults to
 * off.
 */
namespace Loader.Model
{
    public class LoadingBundle
    {
        // ab path
        public string Path;
        // 是否解析 AssetBundle, 默认 false，不解析
        public bool ParseAssets;

        public LoadingBundle(string path, bool parseAssets=false)
        {
            Path = path;
            ParseAssets = parseAssets;
        }
    }
}
