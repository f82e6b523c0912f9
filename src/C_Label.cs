namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{

    /// <summary>
    /// DKLabel控件
    /// </summary>
    public partial class C_Label : DKLabel
    {

        #region "构造函数"

        /// <summary>
        /// Initializes a new instance of the C_Label class. 
        /// Sets up the information of the C_Label class.
        /// </summary>
        public C_Label()
        {
            // This is a thin subclass of DKLabel with no extra behavior of its own.
            this.InitializeComponent();
        }
        #endregion
    }
}
