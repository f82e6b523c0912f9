using System;
using System.Windows.Forms;
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// Stored in user settings as binary, so the class must stay serializable. DataGridViewCellStyle
    /// is not serializable, so the cell style is not stored with the other properties.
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

        [NonSerialized]
        private DataGridViewCellStyle _defaultCellStyle;
        public DataGridViewCellStyle DefaultCellStyle { get { return _defaultCellStyle; } set { _defaultCellStyle = value; } }
        public bool Frozen { get; set; }
    }
}
