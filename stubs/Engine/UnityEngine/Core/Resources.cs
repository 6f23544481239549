// Stand-in for UnityEngine.Resources: LoadAll reads Resources/<path>/*.json beside the program into new assets.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder))
                return new Object[0];
            // Each call builds fresh assets, whereas Unity returns the already loaded ones again.
            return Directory.GetFiles(folder, "*.json").OrderBy(f => f, StringComparer.Ordinal).Select(file =>
            {
                ScriptableObject asset = ScriptableObject.CreateInstance(systemTypeInstance);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
                asset.name = Path.GetFileNameWithoutExtension(file);
                return (Object)asset;
            }).ToArray();
        }
    }
}
