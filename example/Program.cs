using UnifiedUI.Utils.Svg;

namespace Example
{
    /// <summary>
    /// Converts an SVG file or folder: &lt;svg file or folder&gt; [output folder] [/r:Name]
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            SvgToXamlConverter.Convert(args[0], args.Length > 1 ? args[1] : null, true, args.Length > 2, args.Length > 2 ? args[2] : null);
        }
    }
}
