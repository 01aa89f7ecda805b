// Stand-in for SharpVectors, which no registry serves: only the members that SvgToXamlConverter uses.
using System.Globalization;
using System.IO;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml.Linq;
using SharpVectors.Renderers.Wpf;

namespace SharpVectors.Renderers.Wpf
{
    /// <summary>
    /// Settings of the drawing conversion.
    /// </summary>
    public class WpfDrawingSettings
    {
        public CultureInfo CultureInfo { get; set; }
        public CultureInfo NeutralCultureInfo { get { return CultureInfo.InvariantCulture; } }
        public bool IncludeRuntime { get; set; }
        public bool TextAsGeometry { get; set; }
        public bool OptimizePath { get; set; }
    }
}

namespace SharpVectors.Converters
{
    /// <summary>
    /// Reads an SVG file as a WPF drawing group.
    /// </summary>
    public class FileSvgReader
    {
        private readonly WpfDrawingSettings settings;

        public FileSvgReader(WpfDrawingSettings settings)
        {
            this.settings = settings;
        }

        public bool SaveXaml { get; set; }
        public bool UseFrameXamlWriter { get; set; }

        /// <summary>
        /// Builds a drawing group with a geometry drawing for each path element of the SVG file and,
        /// when <see cref="SaveXaml"/> is set, writes it to the file named after it in the output directory.
        /// </summary>
        /// <param name="svgFileName">SVG file to read, whatever its extension.</param>
        /// <param name="outputDirectory">Directory where the XAML file is written.</param>
        public DrawingGroup Read(string svgFileName, DirectoryInfo outputDirectory)
        {
            XElement svg = XDocument.Load(svgFileName).Root;
            DrawingGroup drawing = new DrawingGroup();

            foreach (XElement element in svg.Descendants(svg.Name.Namespace + "path"))
            {
                Brush fill = element.Attribute("fill") == null ? null
                    : (Brush)new BrushConverter().ConvertFromString(null, settings.CultureInfo, element.Attribute("fill").Value);
                drawing.Children.Add(new GeometryDrawing(fill, null, Geometry.Parse((string)element.Attribute("d"))));
            }

            if (SaveXaml)
                File.WriteAllText(Path.Combine(outputDirectory.FullName, Path.GetFileNameWithoutExtension(svgFileName) + ".xaml"), XamlWriter.Save(drawing));

            return drawing;
        }
    }
}
