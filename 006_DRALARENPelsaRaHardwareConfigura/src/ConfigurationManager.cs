/*
 * Produces the firmware configuration table and the diagnostics XML for a set of options by
 * filling templates with per-option snippets. The constructor reads both templates at once,
 * picking the Freedom or standard table folder. BuildConfiguration loads any missing Config
 * snippets, writes the filled table with its header completed, then calls BuildDiagnostics. That
 * method loads missing Diagnostics snippets and writes the filled diagnostics template. Snippets
 * load only when an item has none, so an item reused across builds keeps its first set. Each
 * option's snippets rewrite the accumulated text in turn, in the order OptionMap.Values yields
 * them.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class ConfigurationManager
    {
        /// <summary>
        /// The initializer is overwritten by the constructor in every case.
        /// </summary>
        private readonly string _configurationTableFolder = "Hardware Configuration\\Configuration Table\\";
        private const string ConfigurationTableTemplateFileName = "ConfigurationTableTemplate.fw";
        private const string DiagnosticsFolder = "Hardware Configuration\\Diagnostics\\";
        private const string DiagnosticsTemplateFileName = "DiagnosticsTemplate.xml";
        private const string SnippetFileExtension = ".snp";

        private readonly string _inputPathName;
        private readonly string _outputPathName;

        /// <summary>
        /// Static but assigned per instance, so constructing another manager replaces the file
        /// operation used by every existing manager.
        /// </summary>
        private static IFileOperation _fileOperation;
        private readonly string _configTableTemplate;
        private readonly string _diagnosticsTemplate;

        public ConfigurationManager(bool isFreedomFirmware, string inputPathName, string outputPathName, IFileOperation fileOperation)
        {
            _configurationTableFolder = isFreedomFirmware ? "Hardware Configuration\\Freedom Configuration Table\\" : "Hardware Configuration\\Configuration Table\\";
            _inputPathName = inputPathName;
            _outputPathName = outputPathName;
            _fileOperation = fileOperation;
            // Both templates are read here, so they must exist before any build. Paths are plain
            // concatenations, so inputPathName needs a trailing separator.
            _configTableTemplate = fileOperation.Read(_inputPathName + _configurationTableFolder + ConfigurationTableTemplateFileName);
            _diagnosticsTemplate = fileOperation.Read(_inputPathName + DiagnosticsFolder + DiagnosticsTemplateFileName);
        }

        public void BuildConfiguration(OptionMap options)
        {
            foreach (Item item in options.Values)
            {
                if (item.GetSnippets(SnippetType.Config) == null)
                {
                    item.SetSnippets(SnippetType.Config, new SnippetList(_fileOperation.Read(GetFileName(item))));
                }
            }
            _fileOperation.Write(_outputPathName + ConfigurationFile.RelativePath + ConfigurationFile.Name,
                          BuildConfigTableText(options, SnippetType.Config));

            // Building the configuration also regenerates diagnostics, so callers get both files.
            BuildDiagnostics(options);
        }

        public void BuildDiagnostics(OptionMap options)
        {
            foreach (Item item in options.Values)
            {
                if (item.GetSnippets(SnippetType.Diagnostics) == null)
                {
                    // Diagnostics snippets are looked up only by concrete class name, with no
                    // group fallback; AltGasMfc reads Hardware
                    // Configuration\Diagnostics\AltGasMfc.snp under the input path.
                    item.SetSnippets(SnippetType.Diagnostics,
                                     new SnippetList(
                                         _fileOperation.Read(string.Format(
                                             SnippetFileNamePattern(DiagnosticsFolder),
                                             item.GetType().Name))));
                }
            }
            _fileOperation.Write(_outputPathName + DiagnosticsFile.Name,
                          BuildConfigurationText(_diagnosticsTemplate, options, SnippetType.Diagnostics));
        }

        /// <summary>
        /// Prefers a snippet file named after the concrete class, such as AltGasMfc.snp, and uses
        /// the item's Group name when that file does not exist.
        /// </summary>
        private string GetFileName(Item item)
        {
            var snippetFileNamePattern = SnippetFileNamePattern(_configurationTableFolder);
            var fileName = string.Format(snippetFileNamePattern, item.GetType().Name);
            if (!_fileOperation.Exists(fileName))
            {
                fileName = string.Format(snippetFileNamePattern, item.Group);
            }
            return fileName;
        }

        private string BuildConfigTableText(OptionMap options, SnippetType snippetType)
        {
            string body = BuildConfigTableBody(options, snippetType);
            // The header is filled after all snippets are applied so the line count covers the
            // final body; options.ToString() supplies the name.
            return ConfigurationTableBuilder.FillHeader(body, options.ToString());
        }

        private string BuildConfigTableBody(OptionMap options, SnippetType snippetType)
        {
            return BuildConfigurationText(_configTableTemplate, options, snippetType);
        }

        /// <summary>
        /// Null entries are skipped. Every other entry must be an Item whose snippets of this type
        /// are loaded, which both Build methods arrange beforehand.
        /// </summary>
        private string BuildConfigurationText(string template, OptionMap options, SnippetType snippetType)
        {
            string body = template;
            foreach (IOption option in options.Values)
            {
                if (option != null)
                {
                    ReplaceTags(option, ref body, snippetType);
                }
            }
            return body;
        }

        private static void ReplaceTags(IOption option, ref string configurationText, SnippetType snippetType)
        {
            var item = (Item) option;
            configurationText = item.GetSnippets(snippetType).ReplaceIn(configurationText);
        }

        private string SnippetFileNamePattern(string folderName)
        {
            // Returns a format pattern whose {0} takes the snippet's base name, giving input path
            // + folder + name + ".snp".
            return _inputPathName + folderName + "{0}" + SnippetFileExtension;
        }
    }
}
