namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{

    /// <summary>
    /// RadioButton控件
    /// </summary>
    public partial class C_RadioButton : DKRadioButton
    {
        #region "构造函数"

        /// <summary>
        /// Initializes a new instance of the C_RadioButton class. 
        /// Sets up the information of the C_RadioButton class.
        /// </summary>
        public C_RadioButton()
        {
            // This is a thin subclass of DKRadioButton. Group selection by Tag is handled in
            // C_GroupBox.RadioBindingValue.
            this.InitializeComponent();
        }
        #endregion
    }
}
