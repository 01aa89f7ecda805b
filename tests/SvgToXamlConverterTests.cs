/*
 * Tests SvgToXamlConverter.Convert against a temporary folder tree made for each test instance and
 * deleted afterwards. They cover a missing path, an SVG-free folder writing a brush dictionary
 * into an output folder, and a dictionary path given without an output folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnifiedUI.Utils.Svg;
using Xunit;

namespace Tests
{
    // One class: OutputDir is static, and xunit runs classes in parallel.
    // Converting an SVG needs WPF, which does not load under Mono, so these reach only the paths without SVG files.
    public class SvgToXamlConverterTests : IDisposable
    {
        /// <summary>
        /// A GUID-named root keeps each instance's folders apart, since xunit builds a new instance
        /// for every test.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public SvgToXamlConverterTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "icons"));
            Directory.CreateDirectory(Path.Combine(root, "out"));
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        [Fact]
        public void MissingPathGivesNull()
        {
            Assert.Null(SvgToXamlConverter.Convert(Path.Combine(root, "missing")));
        }

        [Fact]
        public void FolderWithoutSvgWritesDictionaryOfBasicBrushes()
        {
            // The "/r:Icons" argument names the dictionary, which the test expects as Icons.xaml
            // in the out folder.
            var files = SvgToXamlConverter.Convert(Path.Combine(root, "icons"), Path.Combine(root, "out"), true, true, "/r:Icons");

            Assert.Empty(files);
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            XElement dictionary = XDocument.Load(Path.Combine(root, "out", "Icons.xaml")).Root;
            Assert.Equal("ResourceDictionary", dictionary.Name.LocalName);
            var brushes = dictionary.Elements().Where(e => e.Name.LocalName == "SolidColorBrush").ToDictionary(e => (string)e.Attribute(x + "Key"), e => (string)e.Attribute("Color"));
            // Twelve brushes are expected even though the folder holds no SVG files.
            Assert.Equal(12, brushes.Count);
            Assert.Equal("#FFE5EEF4", brushes["ForegroundBrush"]);
            Assert.Equal("#FFE51111", brushes["StatusDangerBrush"]);
        }

        [Fact]
        public void WithoutOutputFolderDictionaryIsWrittenAtItsPath()
        {
            SvgToXamlConverter.Convert(Path.Combine(root, "icons"), null, false, true, "/r:" + Path.Combine(root, "Colors.dict"));

            // The ".dict" extension from the /r: path becomes ".xaml", beside the given path.
            Assert.True(File.Exists(Path.Combine(root, "Colors.xaml")));
        }
    }
}
