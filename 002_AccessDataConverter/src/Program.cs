/*
 * Runs a one-shot data conversion from a Windows Forms startup. It collects settings from the app
 * config and from key=value command-line arguments into one Configurations object, then sets up
 * logging. It finds importers and exporters in the executing assembly, in plugin assemblies and,
 * for importers only, in JSON profile files. The user picks one of each and fills in any required
 * parameters that are still empty. The importer's rows are then handed to the exporter. Main
 * returns 0 on success, 1 on any cancel, -9001 when either list is empty and -9000 on any
 * exception.
 */
using AccessDataConverter.Core;
using AccessDataConverter.DataImporters;
using AccessDataConverter.Helpers;
using AccessDataConverter.Loggers;
using AccessDataConverter.UI;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace AccessDataConverter
{
    static class Program
    {
        /// <summary>
        /// These are keys into the merged configuration. "Importer" and "Exporter" are read as
        /// filters while loading, and after selection they are overwritten with the chosen ids.
        /// </summary>
        private const string PARAM_SYSLOG = "SysLog";
        private const string PARAM_IMPORTER_PROFILE_FOLDER = "ImporterProfileFolder";
        private const string PARAM_PLUGIN_SEARCH_PATTERN = "PluginSearchPattern";
        private const string PARAM_IMPORTER_ID = "Importer";
        private const string PARAM_EXPORTER_ID = "Exporter";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Log log = new Log();
            Configurations configs = new Configurations();
            try
            {
                // App settings are merged first and arguments second. InitLog must come after both
                // because it reads SysLog and the logger factory keys from the merged result.
                ImportAppConfigs(configs, log);
                ParseProgramArguments(configs, args, log);
                InitLog(log, configs);

                // The loaders are lazy iterators, so ToList is what actually scans assemblies and
                // profiles and writes their Debug lines. It runs after InitLog, so the file and
                // factory loggers are already attached by then.
                List<IDataImporter> dataImporters = LoadImporters(configs, log).ToList();
                List<IDataExporter> dataExporters = LoadExpoerters(configs, log).ToList();

                // An Importer or Exporter id that matches nothing gives an empty list and ends
                // here with -9001. No message box is shown in that case.
                if (dataImporters.Count <= 0 || dataExporters.Count <= 0)
                {
                    return -9001;
                }

                IDataImporter dataImporter = null;
                IDataExporter dataExporter = null;

                using (ImportExportSelector ies = new ImportExportSelector(dataImporters, dataExporters))
                {
                    // The dialog reopens until both ids are non-null. Closing it with Cancel at
                    // any round exits with 1.
                    while (ies.DataImporterId == null || ies.DataExporterId == null)
                    {
                        if (ies.ShowDialog() == DialogResult.Cancel)
                        {
                            return 1;
                        }
                        if (ies.DataImporterId == null || ies.DataExporterId == null)
                        {
                            MessageBox.Show("Please select a Data Importer and a Data Exporter to proceed.");
                        }
                    }
                    // The chosen ids are written back into configs, which the ConversionContext
                    // built below holds.
                    configs.SetValue(PARAM_IMPORTER_ID, ies.DataImporterId);
                    configs.SetValue(PARAM_EXPORTER_ID, ies.DataExporterId);
                    // The instances are taken out before the using block disposes the selector.
                    dataImporter = ies.DataImporter;
                    dataExporter = ies.DataExporter;
                }

                ConversionContext context = new ConversionContext(configs, dataImporter, dataExporter, log);

                // Only required parameters with no configured value are asked for. Values already
                // given in app settings or arguments are skipped. A key required by both the
                // importer and the exporter is added twice.
                List<IParameter> uiParams = new List<IParameter>();
                foreach (IParameter param in dataImporter.GetRequiredParameters())
                {
                    if (configs[param.Key].HasNothing())
                    {
                        uiParams.Add(param);
                    }
                }
                foreach (IParameter param in dataExporter.GetRequiredParameters())
                {
                    if (configs[param.Key].HasNothing())
                    {
                        uiParams.Add(param);
                    }
                }

                // After OK, each parameter's Value, as the editor leaves it, is copied into
                // configs under its Key. This is how the values become visible through the
                // context.
                if (uiParams.Count > 0)
                {
                    InputParamEditor ipe = new InputParamEditor(uiParams)
                    {
                        Text = $"Converter: {dataImporter.Name} to {dataExporter.Name}"
                    };
                    if (ipe.ShowDialog() == DialogResult.Cancel)
                    {
                        return 1;
                    }
                    foreach (IParameter param in uiParams)
                    {
                        configs.SetValue(param.Key, param.Value);
                    }
                }

                // The imported sequence is passed straight to the exporter without being
                // materialized. Any deferred import work therefore runs while the exporter
                // enumerates, and still inside this try.
                IEnumerable<TabulatedData> data = context.DataImporter.ImportData(context);
                context.DataExporter.ExporData(context, data);
            }
            catch (Exception exc)
            {
                // The user sees only the message, while the log gets exc.ToString() with the stack
                // trace.
                MessageBox.Show(exc.Message);
                log.Error($"EXCEPTION: {exc}");
                return -9000;
            }
            return 0;
        }

        /// <summary>
        /// Every appSettings key is copied into a fresh Configurations, which is then merged into
        /// configs as a whole.
        /// </summary>
        private static void ImportAppConfigs(Configurations configs, ILog log)
        {
            Configurations confs = new Configurations();
            foreach (string key in ConfigurationManager.AppSettings.AllKeys)
            {
                confs.SetValue(key, ConfigurationManager.AppSettings[key]);
            }
            configs.MergeFrom(confs);
        }

        /// <summary>
        /// Arguments of the form key=value are split at the first '=' and both sides are trimmed.
        /// For example, " Importer = Csv " gives key "Importer" and value "Csv", and "a=b=c" gives
        /// key "a" and value "b=c". An argument with no '=' (pos -1) or starting with '=' (pos 0)
        /// is ignored.
        /// </summary>
        private static void ParseProgramArguments(Configurations configs, string[] args, ILog log)
        {
            Configurations confs = new Configurations();
            foreach (string arg in args)
            {
                int pos = arg.IndexOf('=');
                if (pos > 0 && pos < arg.Length)
                {
                    string key = arg.Substring(0, pos).Trim();
                    string value = arg.Substring(pos + 1).Trim();
                    confs.SetValue(key, value);
                }
            }
            configs.MergeFrom(confs);
        }

        /// <summary>
        /// Importers are yielded from three sources in a fixed order: the executing assembly,
        /// plugin assemblies, then profile files. Each candidate passes only if the Importer key is
        /// null or empty, or equals its Id exactly (ordinal, case-sensitive).
        /// </summary>
        private static IEnumerable<IDataImporter> LoadImporters(Configurations configs, ILog log)
        {
            log.Debug("========== Data Importers ==========");

            log.Debug("Main Assembly:");
            foreach (IDataImporter dataImporter in PluginLoader.LoadImplementedTypes<IDataImporter>(Assembly.GetExecutingAssembly(), true))
            {
                if (string.IsNullOrEmpty(configs[PARAM_IMPORTER_ID]) || configs[PARAM_IMPORTER_ID] == dataImporter.Id)
                {
                    LogDataImporter(log, dataImporter);
                    yield return dataImporter;
                }
            }

            string assemblySearchPattern = configs[PARAM_PLUGIN_SEARCH_PATTERN];
            if (assemblySearchPattern.HasValue())
            {
                // A relative pattern is resolved against the executable's folder before it is
                // split. For example, "Plugins\*.dll" becomes the folder <exeDir>\Plugins and the
                // name pattern "*.dll". If that folder does not exist, Directory.GetFiles throws
                // and Main ends with -9000.
                if (!Path.IsPathRooted(assemblySearchPattern))
                {
                    assemblySearchPattern = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), assemblySearchPattern);
                }
                string namePattern = Path.GetFileName(assemblySearchPattern);
                string folderPattern = Path.GetDirectoryName(assemblySearchPattern);
                foreach (string assemblyPath in Directory.GetFiles(folderPattern, namePattern))
                {
                    // Files that fail to load or hold no IDataImporter implementation come back as
                    // null. They are skipped without a log line.
                    Assembly pluginAssembly = TryLoadIfContainsImplementedTypes<IDataImporter>(assemblyPath);
                    if (pluginAssembly != null)
                    {
                        log.Debug("Plugin Assembly (" + assemblyPath + "):");
                        foreach (IDataImporter dataImporter in PluginLoader.LoadImplementedTypes<IDataImporter>(pluginAssembly, true))
                        {
                            if (string.IsNullOrEmpty(configs[PARAM_IMPORTER_ID]) || configs[PARAM_IMPORTER_ID] == dataImporter.Id)
                            {
                                LogDataImporter(log, dataImporter);
                                yield return dataImporter;
                            }
                        }
                    }
                }
            }

            // With no ImporterProfileFolder set, profiles are read from a "Configs" folder beside
            // the executable.
            string profileFolder = configs[PARAM_IMPORTER_PROFILE_FOLDER];
            if (profileFolder.HasNothing())
            {
                profileFolder = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Configs");
            }
            log.Debug("Importer Profiles (" + profileFolder.NullDefault() + "):");
            foreach (string profilePath in Directory.GetFiles(profileFolder, "*.importprofile"))
            {
                IDataImporter importer;
                try
                {
                    // Each *.importprofile file is deserialized from JSON into a
                    // UniversalDataImportProfile that backs a UniversalDataImporter. A file that
                    // fails to read, parse or construct is logged and skipped, so one bad profile
                    // does not stop the others.
                    importer = new UniversalDataImporter(File.ReadAllText(profilePath).DeserializeFromJson<UniversalDataImportProfile>());
                }
                catch (Exception e)
                {
                    log.Debug("Error loading profile (" + profilePath + "): " + e.Message);
                    continue;
                }
                if (string.IsNullOrEmpty(configs[PARAM_IMPORTER_ID]) || configs[PARAM_IMPORTER_ID] == importer.Id)
                {
                    LogDataImporter(log, importer);
                    yield return importer;
                }
            }

            log.Debug("====================================");
            log.Debug(string.Empty);
        }

        /// <summary>
        /// Mirrors LoadImporters with the Exporter key as the filter, but it has only the assembly
        /// and plugin sources, with no profile files.
        /// </summary>
        private static IEnumerable<IDataExporter> LoadExpoerters(Configurations configs, ILog log)
        {
            log.Debug("========== Data Exporters ==========");

            log.Debug("Main Assembly:");
            foreach (IDataExporter dataExporter in PluginLoader.LoadImplementedTypes<IDataExporter>(Assembly.GetExecutingAssembly(), true))
            {
                if (string.IsNullOrEmpty(configs[PARAM_EXPORTER_ID]) || configs[PARAM_EXPORTER_ID] == dataExporter.Id)
                {
                    LogDataExporter(log, dataExporter);
                    yield return dataExporter;
                }
            }

            string assemblySearchPattern = configs[PARAM_PLUGIN_SEARCH_PATTERN];
            if (assemblySearchPattern.HasValue())
            {
                if (!Path.IsPathRooted(assemblySearchPattern))
                {
                    assemblySearchPattern = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), assemblySearchPattern);
                }
                string namePattern = Path.GetFileName(assemblySearchPattern);
                string folderPattern = Path.GetDirectoryName(assemblySearchPattern);
                foreach (string assemblyPath in Directory.GetFiles(folderPattern, namePattern))
                {
                    Assembly pluginAssembly = TryLoadIfContainsImplementedTypes<IDataExporter>(assemblyPath);
                    if (pluginAssembly != null)
                    {
                        log.Debug("Plugin Assembly (" + assemblyPath + "):");
                        foreach (IDataExporter dataExporter in PluginLoader.LoadImplementedTypes<IDataExporter>(pluginAssembly, true))
                        {
                            if (string.IsNullOrEmpty(configs[PARAM_EXPORTER_ID]) || configs[PARAM_EXPORTER_ID] == dataExporter.Id)
                            {
                                LogDataExporter(log, dataExporter);
                                yield return dataExporter;
                            }
                        }
                    }
                }
            }

            log.Debug("====================================");
            log.Debug(string.Empty);
        }

        /// <summary>
        /// PluginLoader.ContainsImplementedType is consulted before Assembly.LoadFile, so only
        /// files it reports as holding a T implementation are loaded. Any exception from either
        /// call is swallowed and yields null.
        /// </summary>
        private static Assembly TryLoadIfContainsImplementedTypes<T>(string assemblyFilepath)
        {
            try
            {
                if (PluginLoader.ContainsImplementedType<T>(assemblyFilepath))
                {
                    return Assembly.LoadFile(assemblyFilepath);
                }
            }
            catch
            {
            }
            return null;
        }

        private static void InitLog(ILog log, Configurations configs)
        {
            // The file logger and the config dump are set up only when SysLog is non-empty.
            if (!string.IsNullOrEmpty(configs[PARAM_SYSLOG]))
            {
                string logFilePath = configs[PARAM_SYSLOG];
                if (!Path.IsPathRooted(logFilePath))
                {
                    logFilePath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), logFilePath);
                }
                // When the resolved SysLog path is an existing folder, the log file is named after
                // the executable. For example, SysLog=Logs with Conv.exe gives
                // <exeDir>\Logs\Conv.log.
                if (Directory.Exists(logFilePath))
                {
                    logFilePath = Path.Combine(logFilePath, Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName) + ".log");
                }
                try
                {
                    // The previous log is deleted so each run starts a new file. Failures such as
                    // the file being locked are ignored, and in that case the FileLogger receives
                    // the old path unchanged.
                    File.Delete(logFilePath);
                }
                catch
                {
                }
                log.AddLogger(new FileLogger(logFilePath));

                log.Debug("========== Config Parameters ==========");
                // Every key in configs.ArgKeys is listed, with null values written as "<null>".
                foreach (string key in configs.ArgKeys)
                {
                    log.Debug(key + ": " + (configs[key] ?? "<null>"));
                }
                log.Debug("=======================================");
                log.Debug(string.Empty);
            }

            List<ILogger> loggers = new List<ILogger>();
            // Each logger factory in the executing assembly is enabled by a config entry whose key
            // is the factory's Id. That entry's value is passed to Create. A factory that throws
            // or returns null is silently skipped.
            foreach (ILoggerFactory factory in PluginLoader.LoadImplementedTypes<ILoggerFactory>(Assembly.GetExecutingAssembly(), true))
            {
                if (!string.IsNullOrEmpty(configs[factory.Id]))
                {
                    try
                    {
                        ILogger logger = factory.Create(configs[factory.Id]);
                        if (logger != null)
                        {
                            loggers.Add(logger);
                            log.Debug("Loaded logger " + factory.Id + ": " + configs[factory.Id]);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // New loggers are attached only after the loop, so the "Loaded logger" lines above
            // reach only the file logger, if there is one.
            foreach (ILogger logger in loggers)
            {
                log.AddLogger(logger);
            }
        }

        /// <summary>
        /// Writes the importer's Id, Name, its TargetIds joined with ';', and each required
        /// parameter's Key and Name. GetRequiredParameters is called here and again later in Main.
        /// </summary>
        private static void LogDataImporter(ILog log, IDataImporter dataImporter)
        {
            log.Debug("  Loaded Data Importer: " + dataImporter.Id.NullDefault());
            log.Debug("    Name: " + dataImporter.Name.NullDefault());
            log.Debug("    Targets: " + dataImporter.TargetIds?.Join(";").NullDefault());
            IParameter[] reqParams = dataImporter.GetRequiredParameters().ToArray();
            if (reqParams.Length > 0)
            {
                log.Debug("    Required Params:");
                foreach (IParameter param in reqParams)
                {
                    log.Debug($"      {param.Key.NullDefault()}: {param.Name.NullDefault()}");
                }
            }
        }

        /// <summary>
        /// Same layout as LogDataImporter, but without the Targets line.
        /// </summary>
        private static void LogDataExporter(ILog log, IDataExporter dataExporter)
        {
            log.Debug("  Loaded Data Exporter: " + dataExporter.Id.NullDefault());
            log.Debug("    Name: " + dataExporter.Name.NullDefault());
            IParameter[] reqParams = dataExporter.GetRequiredParameters().ToArray();
            if (reqParams.Length > 0)
            {
                log.Debug("    Required Params:");
                foreach (IParameter param in reqParams)
                {
                    log.Debug($"      {param.Key.NullDefault()}: {param.Name.NullDefault()}");
                }
            }
        }
    }
}
