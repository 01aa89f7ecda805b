// Stand-in for XamlTune, which no registry serves: only the member that SvgToXamlConverter calls.
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace XamlTune
{
    /// <summary>
    /// Loads an SVG file as a WPF canvas.
    /// </summary>
    public static class ConvertUtility
    {
        /// <summary>
        /// Builds a canvas from the SVG file: its size from the svg element, a path for each path element.
        /// </summary>
        /// <param name="fileName">SVG file to load.</param>
        public static Canvas LoadSvg(string fileName)
        {
            XElement svg = XDocument.Load(fileName).Root;
            Canvas canvas = new Canvas();

            if (svg.Attribute("width") != null)
                canvas.Width = double.Parse(svg.Attribute("width").Value.TrimEnd('p', 'x'), System.Globalization.CultureInfo.InvariantCulture);
            if (svg.Attribute("height") != null)
                canvas.Height = double.Parse(svg.Attribute("height").Value.TrimEnd('p', 'x'), System.Globalization.CultureInfo.InvariantCulture);

            foreach (XElement element in svg.Descendants(svg.Name.Namespace + "path"))
            {
                System.Windows.Shapes.Path path = new System.Windows.Shapes.Path();
                path.Data = Geometry.Parse((string)element.Attribute("d"));
                if (element.Attribute("fill") != null)
                    path.Fill = (Brush)new BrushConverter().ConvertFromInvariantString(element.Attribute("fill").Value);
                canvas.Children.Add(path);
            }

            return canvas;
        }
    }
}
