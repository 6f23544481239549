// Stand-in for SVGImporter.SVGAsset (SVG Importer): an imported vector graphic asset; known here only by its name.
using UnityEngine;

namespace SVGImporter
{
    public class SVGAsset : ScriptableObject
    {
    }
}
