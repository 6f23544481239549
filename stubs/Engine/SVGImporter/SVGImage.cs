// Stand-in for SVGImporter.SVGImage (SVG Importer): a UI graphic showing an SVGAsset; holds the asset, nothing is drawn.
using UnityEngine.UI;

namespace SVGImporter
{
    public class SVGImage : Graphic
    {
        private SVGAsset m_VectorGraphics;

        public SVGAsset vectorGraphics
        {
            get { return m_VectorGraphics; }
            set { m_VectorGraphics = value; }
        }

        public override string ToString()
        {
            string assetName = m_VectorGraphics != null ? m_VectorGraphics.name : "none";
            return $"SVGImage[vectorGraphics={assetName}]";
        }
    }
}
