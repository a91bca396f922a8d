/*
 * Builds a dialog with one table row per parameter. The value boxes in _valueBoxes are kept in the
 * same order as _parameters, so OK can copy box i back into parameter i. Rows for folder,
 * open-file and save-file parameters get a browse button that opens the matching system dialog,
 * seeded from the box's current text. The browse dialog writes its pick back into the box only.
 * Parameter values change only in the OK handler; Cancel leaves them as they were.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AccessDataConverter.Core;

namespace AccessDataConverter.UI
{
    /// <summary>
    /// One row per parameter: its name, a box for its value and, for file, save-file and folder
    /// parameters, a browse button. OK writes the boxes into the parameters' values.
    /// </summary>
    public partial class InputParamEditor : Form
    {
        private readonly List<IParameter> _parameters;
        private readonly List<TextBox> _valueBoxes = new List<TextBox>();

        public InputParamEditor(List<IParameter> parameters)
        {
            InitializeComponent();
            _parameters = parameters;
            tableParams.RowCount = parameters.Count;
            for (int i = 0; i < parameters.Count; i++)
            {
                IParameter param = parameters[i];
                TextBox box = new TextBox { Text = param.Value, Dock = DockStyle.Fill, Name = "text" + param.Key };
                _valueBoxes.Add(box);
                tableParams.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                tableParams.Controls.Add(new Label { Text = param.Name, AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                tableParams.Controls.Add(box, 1, i);
                // Parameters of any other type get no third cell in their row.
                if (param is OpenFileParameter || param is SaveFileParameter || param is FolderBrowserParameter)
                {
                    Button browse = new Button { Text = "...", Width = 30, Name = "browse" + param.Key };
                    // param and box are declared inside the loop body, so each button's handler
                    // keeps the parameter and box of its own row.
                    browse.Click += (s, e) => Browse(param, box);
                    tableParams.Controls.Add(browse, 2, i);
                }
            }
        }

        private void Browse(IParameter param, TextBox box)
        {
            if (param is FolderBrowserParameter folder)
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog { Description = folder.Description, SelectedPath = box.Text })
                {
                    // Cancelling the folder dialog leaves the box unchanged.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        box.Text = dialog.SelectedPath;
                }
                return;
            }
            // A save dialog starts from the box text, or from the parameter's default file name
            // when the box is empty. Every other parameter reaching this point is cast to
            // OpenFileParameter. That holds because browse buttons are only added for the three
            // browsable types.
            using (FileDialog dialog = param is SaveFileParameter save
                ? new SaveFileDialog { Filter = save.FileFilters, FileName = box.Text.Length > 0 ? box.Text : save.DefaultFileName, OverwritePrompt = save.OverwritePrompt }
                : (FileDialog)new OpenFileDialog { Filter = ((OpenFileParameter)param).FileFilters, FileName = box.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    box.Text = dialog.FileName;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < _parameters.Count; i++)
            {
                _parameters[i].Value = _valueBoxes[i].Text;
            }
        }
    }
}
