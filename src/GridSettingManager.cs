using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using Brisalin.LANLEVO.PRD.Basics.BaseControls;

namespace Brisalin.LANLEVO.PRD.Basics.Library
{
    /// <summary>
    /// 表格列设定（名称、数据属性、标题、宽度、显示、冻结及显示顺序）的保存和恢复。
    /// </summary>
    public static class GridSettingManager
    {
        /// <summary>
        /// 把保存的列设定恢复到表格中同名的列上。
        /// </summary>
        /// <param name="grid">表格。</param>
        /// <param name="key">设定的保存键。</param>
        public static void InitializeGridSetting(C_DataGridView grid, string key)
        {
            // With no stored column list there is nothing to restore, and the grid keeps its
            // designer layout.
            DataGridViewColumnInfo[] infos = GetSettings(key).DataGridViewColumnInfos;
            if (infos == null)
            {
                return;
            }

            // 只处理表格中存在的列，按保存的顺序排列。
            List<DataGridViewColumnInfo> found = infos.Where(info => grid.Columns.Contains(info.ColumnName)).ToList();
            // Positions run 0 to n-1 in saved order. Grid columns missing from the saved list are
            // pushed behind them. For example, a saved list B, A on a grid A, B, C gives B=0, A=1,
            // C=2.
            for (int i = 0; i < found.Count; i++)
            {
                grid.Columns[found[i].ColumnName].DisplayIndex = i;
            }

            // Order is settled before Frozen is set, because freezing a column also freezes every
            // column left of it in display order.
            foreach (DataGridViewColumnInfo info in found)
            {
                DataGridViewColumn column = grid.Columns[info.ColumnName];
                column.DataPropertyName = info.DataPropertyName;
                column.HeaderText = info.ColumnText;
                column.Width = info.Width;
                column.Visible = info.Visible;
                column.Frozen = info.Frozen;
            }
        }

        /// <summary>
        /// 按显示顺序保存表格的列设定。
        /// </summary>
        /// <param name="grid">表格。</param>
        /// <param name="key">设定的保存键。</param>
        public static void SaveGridSetting(C_DataGridView grid, string key)
        {
            DataGridViewSettings settings = GetSettings(key);

            // Stored in display order, not collection order, because InitializeGridSetting turns
            // the array index back into DisplayIndex.
            settings.DataGridViewColumnInfos = grid.Columns.Cast<DataGridViewColumn>()
                .OrderBy(column => column.DisplayIndex)
                .Select(column => new DataGridViewColumnInfo
                {
                    ColumnName = column.Name,
                    DataPropertyName = column.DataPropertyName,
                    ColumnText = column.HeaderText,
                    Width = column.Width,
                    Visible = column.Visible,
                    Frozen = column.Frozen
                })
                .ToArray();
            // Writes only the values under the SettingsKey set in GetSettings, so each key keeps
            // its own column list.
            settings.Save();
        }

        /// <summary>
        /// 取得指定键的表格设定。
        /// </summary>
        /// <param name="key">设定的保存键。</param>
        /// <returns>表格设定。</returns>
        private static DataGridViewSettings GetSettings(string key)
        {
            // A fresh, synchronized settings object is made on every call.
            DataGridViewSettings settings = ApplicationSettingsBase.Synchronized(new DataGridViewSettings()) as DataGridViewSettings;
            // The key must be set before any property is read or saved. Grids that share a key
            // share one stored layout.
            settings.SettingsKey = key;
            return settings;
        }
    }
}
