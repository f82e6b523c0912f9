using System.Configuration;
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Brisalin.LANLEVO.Framework.Controls.dkDataGridView", "0.0.0.0")]
    internal sealed class DataGridViewSettings : global::System.Configuration.ApplicationSettingsBase
    {

        private static DataGridViewSettings _defaultInstance = ((DataGridViewSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new DataGridViewSettings())));

        public static DataGridViewSettings Default
        {
            get
            {
                return _defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(null)]
        [global::System.Configuration.SettingsSerializeAsAttribute(System.Configuration.SettingsSerializeAs.Binary)]
        public global::Brisalin.LANLEVO.PRD.Basics.BaseControls.DataGridViewColumnInfo[] DataGridViewColumnInfos
        {
            get
            {
                return ((global::Brisalin.LANLEVO.PRD.Basics.BaseControls.DataGridViewColumnInfo[])(this["DataGridViewColumnInfos"]));
            }
            set
            {
                this["DataGridViewColumnInfos"] = value;
            }
        }
    }
}
