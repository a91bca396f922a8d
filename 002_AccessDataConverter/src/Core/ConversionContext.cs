/*
 * Bundles the settings, the chosen importer and exporter, and the root log so one object can be
 * passed through a conversion run.
 */
namespace AccessDataConverter.Core
{
    public class ConversionContext
    {
        public Configurations Configs { get; }
		public IDataImporter DataImporter { get; }
		public IDataExporter DataExporter { get; }
		public ILog RootLog { get; }

		public ConversionContext(Configurations configs, IDataImporter dataImporter, IDataExporter dataExporter, ILog log)
        {
            RootLog = log;
            Configs = configs;
			DataImporter = dataImporter;
			DataExporter = dataExporter;
        }
    }
}
