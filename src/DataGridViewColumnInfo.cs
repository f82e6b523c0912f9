using System;
using System.Windows.Forms;
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// Stored in user settings as binary, so the class must stay serializable. DataGridViewCellStyle
    /// is not serializable, so DefaultCellStyle is left unset when a layout is saved.
    /// </summary>
    [Serializable]
    internal sealed class DataGridViewColumnInfo
    {
        public string ColumnName { get; set; }
        public string DataPropertyName { get; set; }
        public string ColumnText { get; set; }
        public string TreeColumnText { get; set; }
        public Int32 Width { get; set; }
        public bool Visible { get; set; }

        public DataGridViewCellStyle DefaultCellStyle { get; set; }
        public bool Frozen { get; set; }
    }
}
