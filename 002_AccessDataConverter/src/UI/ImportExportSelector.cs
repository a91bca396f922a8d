/*
 * Dialog that has the user pick one importer and then an exporter. The exporter list is refiltered
 * from the selected importer's target ids whenever the importer selection changes. When OK is
 * clicked, the chosen ids are taken from the two list selections. The DataImporter and
 * DataExporter properties then look the objects up again by those ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AccessDataConverter.Core;

namespace AccessDataConverter.UI
{
    /// <summary>
    /// Lets the user choose an importer and one of the exporters it targets (all exporters when it
    /// names none). A list of one entry is chosen in advance; an id stays null until chosen.
    /// </summary>
    public partial class ImportExportSelector : Form
    {
        private readonly List<IDataImporter> _dataImporters;
        private readonly List<IDataExporter> _dataExporters;

        public string DataImporterId { get; private set; }
        public string DataExporterId { get; private set; }
        /// <summary>
        /// Looked up on every read. It gives null while the id is null or matches no importer, and
        /// the first match wins if ids repeat.
        /// </summary>
        public IDataImporter DataImporter => _dataImporters.FirstOrDefault(i => i.Id == DataImporterId);
        public IDataExporter DataExporter => _dataExporters.FirstOrDefault(e => e.Id == DataExporterId);

        public ImportExportSelector(List<IDataImporter> dataImporters, List<IDataExporter> dataExporters)
        {
            InitializeComponent();
            _dataImporters = dataImporters;
            _dataExporters = dataExporters;
            listImporters.DisplayMember = listExporters.DisplayMember = "Name";
            listImporters.Items.AddRange(dataImporters.ToArray());
            // Called by hand while no importer is selected, so every exporter is listed before any
            // choice. Setting SelectedIndex to 0 below raises the event again and narrows the list
            // to that importer's targets.
            listImporters_SelectedIndexChanged(this, EventArgs.Empty);
            if (dataImporters.Count == 1)
            {
                listImporters.SelectedIndex = 0;
                DataImporterId = dataImporters[0].Id;
            }
            if (dataExporters.Count == 1)
            {
                listExporters.SelectedItem = dataExporters[0];
                DataExporterId = dataExporters[0].Id;
            }
        }

        private void listImporters_SelectedIndexChanged(object sender, EventArgs e)
        {
            IDataImporter importer = (IDataImporter)listImporters.SelectedItem;
            List<string> targetIds = importer?.TargetIds?.ToList();
            listExporters.Items.Clear();
            // Null or empty target ids keep every exporter. For example, targets ["X"] with
            // exporters X and Y leave only X, which the next step then selects.
            listExporters.Items.AddRange(_dataExporters.Where(x => targetIds == null || targetIds.Count == 0 || targetIds.Contains(x.Id)).ToArray());
            if (listExporters.Items.Count == 1)
                listExporters.SelectedIndex = 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Runs before the dialog closes with OK, and an empty selection gives a null id. After
            // Cancel, the ids keep whatever the constructor set for single-entry lists.
            DataImporterId = ((IDataImporter)listImporters.SelectedItem)?.Id;
            DataExporterId = ((IDataExporter)listExporters.SelectedItem)?.Id;
        }
    }
}
