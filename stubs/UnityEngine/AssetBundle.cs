// Stand-in for the Unity engine's AssetBundle. Bundle file format: the bundle's bytes are its main asset itself;
// PNG or JPEG bytes load as a (blank) Texture2D, any other bytes as a TextAsset; an empty file is not a bundle.
namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        public Object mainAsset { get; private set; }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            var req = new AssetBundleCreateRequest { isDone = true };
            if (binary == null || binary.Length == 0) return req;
            bool image = (binary.Length > 3 && binary[0] == 0x89 && binary[1] == 'P') || (binary.Length > 2 && binary[0] == 0xFF && binary[1] == 0xD8);
            req.assetBundle = new AssetBundle { mainAsset = image ? new Texture2D() : (Object)new TextAsset(binary) };
            return req;
        }

        // The assets already taken from the bundle stay usable (the game always passes false).
        public void Unload(bool unloadAllLoadedObjects)
        {
            m_destroyed = true;
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }
}
