using System;
using System.IO;
using System.Collections.Generic;
using SharpVectors.Converters;
using XamlTune;
using SharpVectors.Renderers.Wpf;
using System.Windows.Markup;
using System.Windows.Media;
using System.Text;

namespace UnifiedUI.Utils.Svg
{
    /// <summary>
    /// Presentation SVG files to XAML files converter.
    /// </summary>
    public static class SvgToXamlConverter
    {
        #region Fields

        private const string svgExtension = ".svg";
        private const string xamlExtension = ".xaml";

        private const string header = "<ResourceDictionary xmlns=\"{0}\" xmlns:x=\"{1}\" xmlns:system=\"{2}\">";
        private const string footer = "</ResourceDictionary>";

        private const string controlTemplateOpeningPattern = "<ControlTemplate x:Key=\"{0}\">";
        private const string drawingImageOpeningPattern = "<DrawingImage x:Key=\"{0}\"><DrawingImage.Drawing>";
        private const string controlTemplateEndingPattern = "</ControlTemplate>";
        private const string drawingImageEndingPattern = "</DrawingImage.Drawing></DrawingImage>";

        private const string resourcePattern = "<ResourceDictionary Source=\"{0}\"/>";

        private const string templateBindindForeground = "{TemplateBinding Foreground}";

        private const string dynamicMainBrush = "{DynamicResource MainBrush}";
        private const string dynamicBasicRedBrush = "{DynamicResource BasicRedBrush}";
        private const string dynamicBasicOrangeBrush = "{DynamicResource BasicOrangeBrush}";
        private const string dynamicBasicYellowBrush = "{DynamicResource BasicYellowBrush}";
        private const string dynamicBasicGreenBrush = "{DynamicResource BasicGreenBrush}";
        private const string dynamicBasicBlueBrush = "{DynamicResource BasicBlueBrush}";
        private const string dynamicBasicPurpleBrush = "{DynamicResource BasicPurpleBrush}";
        private const string dynamicStatusConfigBrush = "{DynamicResource StatusConfigBrush}";
        private const string dynamicStatusSuccessBrush = "{DynamicResource StatusSuccessBrush}";
        private const string dynamicStatusInfoBrush = "{DynamicResource StatusInfoBrush}";
        private const string dynamicStatusWarningBrush = "{DynamicResource StatusWarningBrush}";
        private const string dynamicStatusDangerBrush = "{DynamicResource StatusDangerBrush}";
        private const string dynamicQualitative01Brush = "{DynamicResource Qualitative01Brush}";
        private const string dynamicQualitative02Brush = "{DynamicResource Qualitative02Brush}";
        private const string dynamicQualitative03Brush = "{DynamicResource Qualitative03Brush}";
        private const string dynamicQualitative07Brush = "{DynamicResource Qualitative07Brush}";

        private const string explicitDynamicForegroundColor = "Color=\"{DynamicResource ForegroundColor}\"";
        private const string explicitDynamicForegroundBrush = "Brush=\"{DynamicResource ForegroundBrush}\"";
        private const string explicitDynamicMainColor = "Color=\"{DynamicResource MainColor}\"";
        private const string explicitDynamicMainBrush = "Brush=\"{DynamicResource MainBrush}\"";
        private const string explicitDynamicBasicRedColor = "Color=\"{DynamicResource BasicRedColor}\"";
        private const string explicitDynamicBasicRedBrush = "Brush=\"{DynamicResource BasicRedBrush}\"";
        private const string explicitDynamicBasicOrangeColor = "Color=\"{DynamicResource BasicOrangeColor}\"";
        private const string explicitDynamicBasicOrangeBrush = "Brush=\"{DynamicResource BasicOrangeBrush}\"";
        private const string explicitDynamicBasicYellowColor = "Color=\"{DynamicResource BasicYellowColor}\"";
        private const string explicitDynamicBasicYellowBrush = "Brush=\"{DynamicResource BasicYellowBrush}\"";
        private const string explicitDynamicBasicGreenColor = "Color=\"{DynamicResource BasicGreenColor}\"";
        private const string explicitDynamicBasicGreenBrush = "Brush=\"{DynamicResource BasicGreenBrush}\"";
        private const string explicitDynamicBasicBlueColor = "Color=\"{DynamicResource BasicBlueColor}\"";
        private const string explicitDynamicBasicBlueBrush = "Brush=\"{DynamicResource BasicBlueBrush}\"";
        private const string explicitDynamicBasicPurpleColor = "Color=\"{DynamicResource BasicPurpleColor}\"";
        private const string explicitDynamicBasicPurpleBrush = "Brush=\"{DynamicResource BasicPurpleBrush}\"";
        private const string explicitDynamicStatusConfigColor = "Color=\"{DynamicResource StatusConfigColor}\"";
        private const string explicitDynamicStatusConfigBrush = "Brush=\"{DynamicResource StatusConfigBrush}\"";
        private const string explicitDynamicStatusSuccessColor = "Color=\"{DynamicResource StatusSuccessColor}\"";
        private const string explicitDynamicStatusSuccessBrush = "Brush=\"{DynamicResource StatusSuccessBrush}\"";
        private const string explicitDynamicStatusInfoColor = "Color=\"{DynamicResource StatusInfoColor}\"";
        private const string explicitDynamicStatusInfoBrush = "Brush=\"{DynamicResource StatusInfoBrush}\"";
        private const string explicitDynamicStatusWarningColor = "Color=\"{DynamicResource StatusWarningColor}\"";
        private const string explicitDynamicStatusWarningBrush = "Brush=\"{DynamicResource StatusWarningBrush}\"";
        private const string explicitDynamicStatusDangerColor = "Color=\"{DynamicResource StatusDangerColor}\"";
        private const string explicitDynamicStatusDangerBrush = "Brush=\"{DynamicResource StatusDangerBrush}\"";
        private const string explicitDynamicQualitative01Color = "Color=\"{DynamicResource Qualitative01Color}\"";
        private const string explicitDynamicQualitative01Brush = "Brush=\"{DynamicResource Qualitative01Brush}\"";
        private const string explicitDynamicQualitative02Color = "Color=\"{DynamicResource Qualitative02Color}\"";
        private const string explicitDynamicQualitative02Brush = "Brush=\"{DynamicResource Qualitative02Brush}\"";
        private const string explicitDynamicQualitative03Color = "Color=\"{DynamicResource Qualitative03Color}\"";
        private const string explicitDynamicQualitative03Brush = "Brush=\"{DynamicResource Qualitative03Brush}\"";
        private const string explicitDynamicQualitative07Color = "Color=\"{DynamicResource Qualitative07Color}\"";
        private const string explicitDynamicQualitative07Brush = "Brush=\"{DynamicResource Qualitative07Brush}\"";

        #endregion

        #region NameSpaces

        private static Uri presentationUri { get { return new Uri("http://schemas.microsoft.com/winfx/2006/xaml/presentation"); } }
        private static Uri xamlUri { get { return new Uri("http://schemas.microsoft.com/winfx/2006/xaml"); } }
        private static Uri mscorlibNamespace { get { return new Uri("clr-namespace:System;assembly=mscorlib"); } }

        #endregion

        /// <summary>
        /// Root directory where drawing images and control templates will be created.
        /// </summary>
        public static string OutputDir { get; set; }

        /// <summary>
        /// Converts SVG files into XAML files. This method creates two resource dictionaries from a directory: one containing Canvas as a control template
        /// and one with path geometry as a drawing brush.
        /// </summary>
        /// <param name="fileOrDirectoryPath">SVG file path or directory containing SVG files.</param>
        /// <param name="outputDirectoryPath">Output directory for generated XAML files.</param>
        /// <param name="isResource">Specifies wether or not the generating la XAML resource dictionary is needed.</param>
        public static List<string> Convert(string fileOrDirectoryPath, string outputDirectoryPath = null,
            bool addDrawingGroupConversion = false, bool isResource = false, string resourceDictionaryFilePath = null)
        {
            #region Basic Colors

            var basicColors = new Dictionary<string, string>();
            basicColors.Add("ForegroundBrush", "#FFE5EEF4");
            basicColors.Add("BasicRedBrush", "#FFF23B6A");
            basicColors.Add("BasicOrangeBrush", "#FFED7E0B");
            basicColors.Add("BasicYellowBrush", "#FFFED22A");
            basicColors.Add("BasicGreenBrush", "#FF6CDE34");
            basicColors.Add("BasicBlueBrush", "#FF4A90E2");
            basicColors.Add("BasicPurpleBrush", "#FFD64EF2");
            basicColors.Add("StatusConfigBrush", "#FF7C878F");
            basicColors.Add("StatusSuccessBrush", "#FF009900");
            basicColors.Add("StatusInfoBrush", "#FF007ACC");
            basicColors.Add("StatusWarningBrush", "#FFF79905");
            basicColors.Add("StatusDangerBrush", "#FFE51111");

            #endregion

            List<string> convertedFiles = new List<string>();

            // Output directory
            OutputDir = outputDirectoryPath;

            #region File or Directory

            // If single file, just convert it and return
            if (string.Equals(Path.GetExtension(fileOrDirectoryPath), svgExtension, StringComparison.OrdinalIgnoreCase))
            {
                convertedFiles.Add(ConvertAndSaveSvgInXamlAsCanvas(fileOrDirectoryPath));

                if (addDrawingGroupConversion)
                    convertedFiles.Add(ConvertAndSaveSvgInXamlAsDrawingGroup(fileOrDirectoryPath));

            }
            // Check if path exists
            else if (!Directory.Exists(fileOrDirectoryPath))
            {
                Console.WriteLine("Directory '{0}' not exists.", fileOrDirectoryPath);
                return null;
            }
            // If path exists, browse all the files
            else
            {
                foreach (string svgFile in Directory.GetFiles(fileOrDirectoryPath, "*" + svgExtension, SearchOption.AllDirectories))
                {
                    convertedFiles.Add(ConvertAndSaveSvgInXamlAsCanvas(svgFile));

                    if (addDrawingGroupConversion)
                        convertedFiles.Add(ConvertAndSaveSvgInXamlAsDrawingGroup(svgFile));
                }
            }

            #endregion

            #region Debug

            foreach (var item in convertedFiles)
                Console.WriteLine(Path.GetFileName(item));

            #endregion

            #region Generate ResourceDictionary

            // If we want to create a resource dictionnary with all the generated XAML in it
            if (isResource)
            {
                // Remove Custom Path
                resourceDictionaryFilePath = resourceDictionaryFilePath.Substring(3);

                // If an output directory has been specified
                if (!string.IsNullOrEmpty(OutputDir))
                    resourceDictionaryFilePath = Path.Combine(OutputDir, Path.ChangeExtension(Path.GetFileName(resourceDictionaryFilePath), xamlExtension));
                else
                    resourceDictionaryFilePath = Path.ChangeExtension(resourceDictionaryFilePath, xamlExtension);

                StringBuilder xaml = new StringBuilder();

                // Define namespaces
                xaml.AppendLine(string.Format(header, presentationUri.ToString(), xamlUri.ToString(), mscorlibNamespace.ToString()));

                xaml.AppendLine();
                xaml.AppendLine();

                // Comments
                xaml.AppendLine(@"<!-- DO NOT EDIT -->");
                xaml.AppendLine(@"<!-- This file is automatically generated by UnifiedUI.Tools.SvgToXamlConverter -->");
                xaml.AppendLine();
                xaml.AppendLine();
                xaml.AppendLine(@"<!-- Canvas generated using XamlTune -->");
                xaml.AppendLine(@"<!-- Copyright (c) 2008, Ucaya -->");
                xaml.AppendLine(@"<!-- All rights reserved. -->");
                xaml.AppendLine();
                xaml.AppendLine();
                xaml.AppendLine(@"<!-- DrawingBrushes generated using SharpVector -->");
                xaml.AppendLine(@"<!-- Copyright (c) 2010, SharpVectorGraphics -->");
                xaml.AppendLine(@"<!-- All rights reserved. -->");
                xaml.AppendLine();
                xaml.AppendLine();

                // Basic Brushes
                xaml.AppendLine(@"<!-- Basic Brushes -->");

                foreach (var color in basicColors)
                    xaml.AppendLine("<SolidColorBrush x:Key=\"" + color.Key + "\" Color=\"" + color.Value + "\" /> ");
                
                xaml.AppendLine();
                xaml.AppendLine();

                // Icons
                xaml.AppendLine(@"<!-- Icons -->");

                // Removes some garbages from generated files
                foreach (string convertedFile in convertedFiles)
                {
                    if (!string.IsNullOrEmpty(convertedFile))
                    {
                        string xamlContent = File.ReadAllText(convertedFile);

                        xamlContent = xamlContent.Replace("PixelsPerDip=\"1\" ", string.Empty);
                        xamlContent = xamlContent.Replace("PixelsPerDip=\"1.25\" ", string.Empty);
                        xamlContent = xamlContent.Replace("PixelsPerDip=\"1.5\" ", string.Empty);
                        xamlContent = xamlContent.Replace("Width=\"0\" ", "Width=\"16\" ");
                        xamlContent = xamlContent.Replace("Height=\"0\" ", "Height=\"16\" ");

                        xaml.AppendLine();
                        
                        if (xamlContent.Contains("</Canvas>"))
                        {
                            xaml.AppendLine(string.Format(controlTemplateOpeningPattern, Path.GetFileNameWithoutExtension(convertedFile)));

                            // Canvas Case
                            xamlContent = xamlContent.Replace("<Canvas Width=\"16\" Height=\"16\"", "<Canvas Width=\"16\" Height=\"16\" UseLayoutRounding=\"True\"");

                            xamlContent = xamlContent.Replace("#FFE5EEF4", templateBindindForeground);

                            xamlContent = xamlContent.Replace("#FF2EA2EC", dynamicMainBrush);
                            xamlContent = xamlContent.Replace("#FFF23B6A", dynamicBasicRedBrush);
                            xamlContent = xamlContent.Replace("#FFED7E0B", dynamicBasicOrangeBrush);
                            xamlContent = xamlContent.Replace("#FFFED22A", dynamicBasicYellowBrush);
                            xamlContent = xamlContent.Replace("#FF6CDE34", dynamicBasicGreenBrush);
                            xamlContent = xamlContent.Replace("#FF4A90E2", dynamicBasicBlueBrush);
                            xamlContent = xamlContent.Replace("#FFD64EF2", dynamicBasicPurpleBrush);
                            xamlContent = xamlContent.Replace("#FF7C878F", dynamicStatusConfigBrush);
                            xamlContent = xamlContent.Replace("#FFE51111", dynamicStatusDangerBrush);
                            xamlContent = xamlContent.Replace("#FF007ACC", dynamicStatusInfoBrush);
                            xamlContent = xamlContent.Replace("#FFF79905", dynamicStatusWarningBrush);
                            xamlContent = xamlContent.Replace("#FF009900", dynamicStatusSuccessBrush);
                            xamlContent = xamlContent.Replace("#FF77AADD", dynamicQualitative01Brush);
                            xamlContent = xamlContent.Replace("#FFEE8866", dynamicQualitative02Brush);
                            xamlContent = xamlContent.Replace("#FFEEDD88", dynamicQualitative03Brush);
                            xamlContent = xamlContent.Replace("#FFBBCC33", dynamicQualitative07Brush);

                            xaml.AppendLine(xamlContent);

                            xaml.AppendLine(controlTemplateEndingPattern);
                        }
                        else
                        {
                            xaml.AppendLine(string.Format(drawingImageOpeningPattern, Path.GetFileNameWithoutExtension(convertedFile)));
                            xamlContent = xamlContent.Replace("Color=\"#FFE5EEF4\"", explicitDynamicForegroundColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FFE5EEF4\"", explicitDynamicForegroundBrush);

                            xamlContent = xamlContent.Replace("Color=\"#FF2EA2EC\"", explicitDynamicMainColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FF2EA2EC\"", explicitDynamicMainBrush);
                            xamlContent = xamlContent.Replace("Color=\"#FFF23B6A\"", explicitDynamicBasicRedColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FFF23B6A\"", explicitDynamicBasicRedBrush);
                            xamlContent = xamlContent.Replace("Color=\"#FFED7E0B\"", explicitDynamicBasicOrangeColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FFED7E0B\"", explicitDynamicBasicOrangeBrush);
                            xamlContent = xamlContent.Replace("Color=\"#FFFED22A\"", explicitDynamicBasicYellowColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FFFED22A\"", explicitDynamicBasicYellowBrush);
                            xamlContent = xamlContent.Replace("Color=\"#FF6CDE34\"", explicitDynamicBasicGreenColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FF6CDE34\"", explicitDynamicBasicGreenBrush);
                            xamlContent = xamlContent.Replace("Color=\"#FF4A90E2\"", explicitDynamicBasicBlueColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FF4A90E2\"", explicitDynamicBasicBlueBrush);
                            xamlContent = xamlContent.Replace("Color=\"#FFD64EF2\"", explicitDynamicBasicPurpleColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FFD64EF2\"", explicitDynamicBasicPurpleBrush);
                            xamlContent = xamlContent.Replace("Color=\"#FF7C878F\"", explicitDynamicStatusConfigColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FF7C878F\"", explicitDynamicStatusConfigBrush);
                            xamlContent = xamlContent.Replace("Color=\"#FFE51111\"", explicitDynamicStatusDangerColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FFE51111\"", explicitDynamicStatusDangerBrush);
                            xamlContent = xamlContent.Replace("Color=\"#FF007ACC\"", explicitDynamicStatusInfoColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FF007ACC\"", explicitDynamicStatusInfoBrush);
                            xamlContent = xamlContent.Replace("Color=\"#FF009900\"", explicitDynamicStatusSuccessColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FF009900\"", explicitDynamicStatusSuccessBrush);
                            xamlContent = xamlContent.Replace("Color=\"#FFF79905\"", explicitDynamicStatusWarningColor);
                            xamlContent = xamlContent.Replace("Brush=\"#FFF79905\"", explicitDynamicStatusWarningBrush);
                            xamlContent = xamlContent.Replace("Color=\"#FF77AADD\"", explicitDynamicQualitative01Color);
                            xamlContent = xamlContent.Replace("Brush=\"#FF77AADD\"", explicitDynamicQualitative01Brush);
                            xamlContent = xamlContent.Replace("Color=\"#FFEE8866\"", explicitDynamicQualitative02Color);
                            xamlContent = xamlContent.Replace("Brush=\"#FFEE8866\"", explicitDynamicQualitative02Brush);
                            xamlContent = xamlContent.Replace("Color=\"#FFEEDD88\"", explicitDynamicQualitative03Color);
                            xamlContent = xamlContent.Replace("Brush=\"#FFEEDD88\"", explicitDynamicQualitative03Brush);
                            xamlContent = xamlContent.Replace("Color=\"#FFBBCC33\"", explicitDynamicQualitative07Color);
                            xamlContent = xamlContent.Replace("Brush=\"#FFBBCC33\"", explicitDynamicQualitative07Brush);
                            xaml.AppendLine(xamlContent);
                            xaml.AppendLine(drawingImageEndingPattern);
                        }


                        // Cleaning unused files from disk.
                        try
                        {
                            File.Delete(convertedFile);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Error when removing file: '{0}'", convertedFile);
                            Console.WriteLine("Error: '{0}'", ex.Message);
                            Console.WriteLine("Error: '{0}'", ex.InnerException);
                            return null;
                        }
                    }
                }

                xaml.AppendLine(footer);

                File.WriteAllText(resourceDictionaryFilePath, xaml.ToString());
                Console.WriteLine("ResourceDictionnary created: '{0}'", resourceDictionaryFilePath);
            }

            #endregion

            return convertedFiles;
        }

        /// <summary>
        /// Converts the SVG file into XAML as a canvas using <see cref="XamlTune.ConvertUtility"/>.
        /// </summary>
        /// <param name="inputFile">SVG file to convert.</param>
        /// <returns>Generated XAML file.</returns>
        static string ConvertAndSaveSvgInXamlAsCanvas(string inputFile)
        {
            string outputFile;

            // If an output directory has been specified
            if (!string.IsNullOrEmpty(OutputDir))
                outputFile = Path.Combine(OutputDir, Path.ChangeExtension(Path.GetFileName(inputFile), xamlExtension));
            else
                outputFile = Path.ChangeExtension(inputFile, xamlExtension);

            if (File.Exists(outputFile))
                File.Delete(outputFile);

            using (FileStream stream = File.Create(outputFile))
            {
                XamlWriter.Save(ConvertUtility.LoadSvg(inputFile), stream);
            }

            return outputFile;
        }

        /// <summary>
        /// Convert the SVG file into XAML as an <see cref="SharpVectors.Renderers.Wpf.WpfDrawingRenderer"/> path geometry.
        /// </summary>
        /// <param name="inputFile">SVG file to convert.</param>
        /// <returns>Generated XAML file.</returns>
        static string ConvertAndSaveSvgInXamlAsDrawingGroup(string inputFile)
        {
            string outputDir = OutputDir;
            if (string.IsNullOrEmpty(OutputDir))
                outputDir = Path.GetDirectoryName(inputFile);

            string outputFile = Path.Combine(outputDir, Path.GetFileNameWithoutExtension(inputFile) + ".img" + xamlExtension);

            if (File.Exists(outputFile))
                File.Delete(outputFile);

            try
            {
                WpfDrawingSettings settings = new WpfDrawingSettings();
                settings.CultureInfo = settings.NeutralCultureInfo;
                settings.IncludeRuntime = false;
                settings.TextAsGeometry = false;
                settings.OptimizePath = true;

                FileSvgReader converter = new FileSvgReader(settings);
                converter.SaveXaml = true;
                converter.UseFrameXamlWriter = true;

                // Removes characters from files that make it crash
                string content = File.ReadAllText(inputFile);
                content = content.Replace("-/-", ".");
                content = content.Replace("\uF12D", ".");
                File.WriteAllText(outputFile, content);

                converter.Read(outputFile, new DirectoryInfo(outputDir));

                return outputFile;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error during conversion on file: '{0}'", inputFile);
                Console.WriteLine("Error during conversion: '{0}'", ex.Message);
                Console.WriteLine("Error during conversion: '{0}'", ex.InnerException);
                throw ex;
            }
        }
    }
}
