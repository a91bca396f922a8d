/*
 * Reads a JSON mapping config that defines output modules and named value processors, then turns
 * each source table into at most one quoted CSV file in the output folder. The config path is
 * resolved first, and the modules and a processor lookup keyed by id are built once and shared by
 * every table. Each table goes to the first module whose source fields all exist in it. Each
 * output field is the source value run through that field's processor chain. One timestamp is
 * taken before the loop, so every file name built in a run uses the same time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using AccessDataConverter.Core;
using AccessDataConverter.Helpers;

namespace AccessDataConverter.DataExporters
{
    public class HrisDataExporter : IDataExporter
    {
        public string Id
        {
            get { return "HRIS"; }
        }

        public string Name
        {
            get { return "HRIS Files"; }
        }

        #region Methods

        public IEnumerable<IParameter> GetRequiredParameters()
        {
            yield return new FolderBrowserParameter("OutPath") { Name = "HRIS Folder (output)", Description = "HRIS Files Location" };
        }

        public void ExporData(ConversionContext context, IEnumerable<TabulatedData> sourceData)
        {
            ILog log = context.RootLog.CreateSubLog("EXP." + this.Id);

            #region Find HR mapping file, open and parse config
            // Resolves the config path. An empty setting means "Configs\Exporter.HRIS.config"
            // beside the executable. A relative setting is taken against the executable's folder,
            // not the working directory. A rooted path is used as is. If the result is a folder,
            // the default file name is appended; for example, "Configs" becomes
            // exeDir\Configs\Exporter.HRIS.config.
            string configFilePath = context.Configs["Exporter.HRIS.config"];
            if (string.IsNullOrEmpty(configFilePath))
            {
                DirectoryInfo exeDir = new FileInfo(Process.GetCurrentProcess().MainModule.FileName).Directory;
                configFilePath = Path.Combine(exeDir.FullName, "Configs", "Exporter.HRIS.config");
            }
            else if (!Path.IsPathRooted(configFilePath))
            {
                DirectoryInfo exeDir = new FileInfo(Process.GetCurrentProcess().MainModule.FileName).Directory;
                configFilePath = Path.Combine(exeDir.FullName, configFilePath);
            }

            // check whether path is a dir
            if (Directory.Exists(configFilePath))
            {
                configFilePath = Path.Combine(configFilePath, "Exporter.HRIS.config");
            }

            // Taken once, so all modules format their file names with the same value.
            DateTime timestamp = DateTime.Now;
            var hrisMappingInfo = File.ReadAllText(configFilePath).DeserializeFromJson<HRISMappingInfo>();
            var hrisModuleExporters = hrisMappingInfo.Modules.Select(m => new HrisModuleExporter(m, timestamp)).ToArray();
            // ToDictionary runs at once, so every processor is built before any table is read. An
            // unknown type or a duplicate id throws before any file is written.
            var valueProcessorLut = hrisMappingInfo.ValueProcessors.ToDictionary(
                vp => vp.Id,
                vp => CreateValueProcessor(vp.Id, vp.Type, vp.Content));
            #endregion Parse HR mapping file

            foreach (TabulatedData srcTable in sourceData)
            {
                // find which config can be applied to this table
                var hrisModuleExporter = hrisModuleExporters.FirstOrDefault(m => m.CheckExportable(context, srcTable));
                if (hrisModuleExporter != null)
                {
                    hrisModuleExporter.ExportData(context, srcTable, valueProcessorLut);
                }
            }
        }

        static ValueProcessor CreateValueProcessor(string id, string type, string content)
        {
            // The config gives only the prefix, such as "Mapper"; the suffix is added here.
            // Matching is exact and case-sensitive, and anything else throws ArgumentException.
            switch (type + "ValueProcessor")
            {
                case "MapperValueProcessor":
                    return new MapperValueProcessor(id, content);
                case "DateTimeFormatterValueProcessor":
                    return new DateTimeFormatterValueProcessor(id, content);
                case "ConstantValueProcessor":
                    return new ConstantValueProcessor(id, content);
                case "NullValueProcessor":
                    return new NullValueProcessor(id, content);
                case "NullOrEmptyValueProcessor":
                    return new NullOrEmptyValueProcessor(id, content);
                default:
                    throw new ArgumentException("Unknown 'Value Processor Type': " + type, nameof(type));
            }
        }
        #endregion Methods

        #region Sub-Types

        interface IHrisModuleExporter
        {
            bool CheckExportable(ConversionContext context, TabulatedData srcTable);

            void ExportData(ConversionContext context, TabulatedData srcTable, Dictionary<string, ValueProcessor> valueProcessorLut);
        }

        /// <summary>
        /// Exports one module: it holds that module's config and the run timestamp.
        /// </summary>
        class HrisModuleExporter : IHrisModuleExporter
        {
            readonly DateTime _timestamp;

            protected HRISMappingInfo.ModuleInfo ModuleInfo { get; }

            public HrisModuleExporter(HRISMappingInfo.ModuleInfo moduleInfo, DateTime timestamp)
            {
                this.ModuleInfo = moduleInfo;
                this._timestamp = timestamp;
            }

            public bool CheckExportable(ConversionContext context, TabulatedData srcTable)
            {
                // Only each column's first name is matched. Fields with a null or empty SrcField
                // need no column, since their value comes from processors alone. A module with no
                // fields matches any table.
                HashSet<string> sourceCols = new HashSet<string>(srcTable.Columns.Select(c => c.Names.First()));
                foreach (var fieldMapping in this.ModuleInfo.Fields)
                {
                    if (!string.IsNullOrEmpty(fieldMapping.SrcField) && !sourceCols.Contains(fieldMapping.SrcField))
                    {
                        return false;
                    }
                }

                return true;
            }

            public void ExportData(ConversionContext context, TabulatedData srcTable, Dictionary<string, ValueProcessor> valueProcessorLut)
            {
                // The file id is FilenameFormat passed to string.Format with the run timestamp as
                // argument {0}. There is one string column per field, in field order.
                var outData = new TabulatedData(
                    string.Format(this.ModuleInfo.FilenameFormat, this._timestamp),
                    this.ModuleInfo.Fields.Select(f => typeof(string)).ToArray());

                // Each field's chain is resolved once, before the rows. Ids are split on commas
                // with no trimming, so "a, b" looks up " b". An unknown id throws and stops this
                // export, though files for earlier tables are already written. A null
                // ValueProcessor gives a null chain, which passes the value through unchanged.
                var columnValueProcessorArr = this.ModuleInfo.Fields.Select(
                    f =>
                    {
                        var content = f.ValueProcessor;
                        if (content == null)
                        {
                            return null;
                        }

                        return content.Split(',')?
                            .Select(vp => SelectValueProcessor(vp, valueProcessorLut))?
                            .ToArray();
                    }).ToArray();

                foreach (var srcRow in srcTable.Rows)
                {
                    // The index i ties each field to its chain. A null SrcField feeds null into
                    // the chain, which lets a constant or null-default processor supply the value.
                    outData.Rows.AddRow(this.ModuleInfo.Fields.Select((f, i) =>
                        {
                            return ProcessValue(
                                f.SrcField != null ? srcRow.GetString(f.SrcField) : null,
                                columnValueProcessorArr[i]);
                        }).ToArray());
                }

                // output to file
                using (StreamWriter writer = new StreamWriter(
                    Path.Combine(context.Configs["OutPath"], outData.Id + ".csv"),
                    false,
                    new UTF8Encoding(false)))
                {
                    // Writes UTF-8 without a BOM, overwriting OutPath\<id>.csv. Only data rows are
                    // written; there is no header line.
                    foreach(var row in outData.Rows)
                    {
                        string line = string.Join(",", outData.Columns.Select(c => FormatCsvField(row.GetString(c.Index))));
                        writer.WriteLine(line);
                    }
                }
            }

            static ValueProcessor SelectValueProcessor(string valueProcessorId, Dictionary<string, ValueProcessor> valueProcessorLut)
            {
                if (valueProcessorId == null) throw new ArgumentNullException(nameof(valueProcessorId));

                if (!valueProcessorLut.TryGetValue(valueProcessorId, out var valueProcessor))
                {
                    throw new ArgumentException("No such ID exist within all definition of value processors: " + valueProcessorId, nameof(valueProcessorId));
                }

                return valueProcessor;
            }

            static string ProcessValue(string value, IEnumerable<ValueProcessor> valueProcessors)
            {
                // Processors run left to right, each output feeding the next. For example,
                // [NullOrEmpty "N/A", Mapper] on "" gives "N/A", which is then mapped. A null
                // chain returns the value as given.
                return valueProcessors?.Aggregate(value, (v, vp) => vp.Process(v)) ?? value;
            }

            static string FormatCsvField(string value)
            {
                // Null becomes an empty, unquoted field, while an empty string becomes "". Inner
                // quotes are doubled, so a"b is written as "a""b".
                if (value == null)
                {
                    return string.Empty;
                }

                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }
        }

        /// <summary>
        /// Data-contract shape of the JSON config. The private setters are filled by the
        /// deserializer.
        /// </summary>
        [DataContract]
        class HRISMappingInfo
        {
            [DataMember]
            public List<ModuleInfo> Modules { get; private set; }

            [DataMember]
            public List<ValueProcessor> ValueProcessors { get; private set; }

            [DataContract]
            public class ModuleInfo
            {
                [DataMember]
                public string Id { get; private set; }

                [DataMember]
                public string FilenameFormat { get; private set; }

                [DataMember]
                public List<FieldInfo> Fields { get; private set; }
            }

            [DataContract]
            public class FieldInfo
            {
                [DataMember]
                public string SrcField { get; private set; }

                [DataMember]
                public string ValueProcessor { get; private set; }
            }

            /// <summary>
            /// Raw processor definition: Content is handed unparsed to the concrete processor,
            /// which may read it as JSON or use it as plain text.
            /// </summary>
            [DataContract]
            public class ValueProcessor
            {
                [DataMember]
                public string Id { get; private set; }

                [DataMember]
                public string Type { get; private set; }

                [DataMember]
                public string Content { get; private set; }
            }
        }


        /// <summary>
        /// Base of the runtime processors. Process may receive and return null, and
        /// CreateValueProcessor picks the concrete type.
        /// </summary>
        abstract class ValueProcessor
        {
            public string Id { get; }

            public ValueProcessor(string id)
            {
                this.Id = id;
            }

            public abstract string Process(string value);
        }

        /// <summary>
        /// Maps exact input strings to replacements defined in JSON content.
        /// </summary>
        class MapperValueProcessor : ValueProcessor
        {
            readonly string _defaultValue;
            readonly bool _nonMappedPassThrough;
            readonly Dictionary<string, string> _mapping;

            public MapperValueProcessor(string id, string content) :
                base(id)
            {
                var mapperContent = content.DeserializeFromJson<MapperContent>();

                // A missing or false CaseSensitive gives invariant, case-insensitive lookup. In
                // that mode Add throws on two From keys differing only in case, as it does on
                // exact duplicates or a null From.
                this._mapping = mapperContent.CaseSensitive == true ? 
                    new Dictionary<string, string>() :
                    new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

                this._nonMappedPassThrough = mapperContent.NonMappedPassThrough == true;
                this._defaultValue = mapperContent.Default;

                if (mapperContent.Mappings != null)
                {
                    foreach (var map in mapperContent.Mappings)
                    {
                        this._mapping.Add(map.From, map.To);
                    }
                }
            }

            /// <summary>
            /// Null gives Default, a hit gives To, and a miss gives either the input or Default.
            /// For example, with case-insensitive mapping M→Male, "m" returns "Male", and "X"
            /// returns Default unless pass-through is set.
            /// </summary>
            public override string Process(string value)
            {
                if (value == null)
                {
                    return this._defaultValue;
                }

                if (this._mapping.TryGetValue(value, out var outValue))
                {
                    return outValue;
                }

                return this._nonMappedPassThrough ? value : this._defaultValue;
            }

            [DataContract]
            class MapperContent
            {
                [DataMember]
                public bool? CaseSensitive { get; private set; }

                [DataMember]
                public bool? NonMappedPassThrough { get; private set; }

                [DataMember]
                public string Default { get; private set; }

                [DataMember]
                public List<Mapping> Mappings { get; private set; }

                [DataContract]
                public class Mapping
                {
                    [DataMember]
                    public string From { get; private set; }

                    [DataMember]
                    public string To { get; private set; }
                }
            }
        }

        class DateTimeFormatterValueProcessor : ValueProcessor
        {
            readonly FormatterContent _formatter;
            
            public DateTimeFormatterValueProcessor(string id, string content) : 
                base(id)
            {
                this._formatter = content.DeserializeFromJson<FormatterContent>();
            }

            /// <summary>
            /// TryParse uses the current culture. Null, empty or unparseable input returns Default,
            /// and a parsed value is reformatted with Format.
            /// </summary>
            public override string Process(string value)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    if (DateTime.TryParse(value, out var dt))
                    {
                        return dt.ToString(_formatter.Format);
                    }
                }

                return this._formatter.Default;
            }

            [DataContract]
            class FormatterContent
            {
                [DataMember]
                public string Format { get; private set; }

                [DataMember]
                public string Default { get; private set; }
            }
        }

        /// <summary>
        /// Returns its content as plain text for every input, ignoring the value.
        /// </summary>
        class ConstantValueProcessor : ValueProcessor
        {
            readonly string _value;

            public ConstantValueProcessor(string id, string content) : 
                base(id)
            {
                this._value = content;
            }

            public override string Process(string value)
            {
                return this._value;
            }
        }

        class NullValueProcessor : ConstantValueProcessor
        {
            public NullValueProcessor(string id, string content) :
                base(id, content)
            {
            }

            /// <summary>
            /// Replaces only null; an empty string is kept.
            /// </summary>
            public override string Process(string value)
            {
                return value ?? base.Process(value);
            }
        }

        class NullOrEmptyValueProcessor : ConstantValueProcessor
        {
            public NullOrEmptyValueProcessor(string id, string content) :
                base(id, content)
            {
            }

            /// <summary>
            /// Replaces both null and empty strings with the constant.
            /// </summary>
            public override string Process(string value)
            {
                return string.IsNullOrEmpty(value) ? base.Process(value) : value;
            }
        }

        #endregion Sub-Types
    }


}
