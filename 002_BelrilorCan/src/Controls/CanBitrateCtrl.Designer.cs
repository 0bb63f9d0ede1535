using System.Windows.Forms;

namespace Belrilor.Can.Controls
{
    public partial class CanBitrateCtrl : UserControl
    {

        #region member variables
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel mPgBitratePnl;
        private System.Windows.Forms.Panel mPnlBtrRegister;
        private System.Windows.Forms.TextBox mTextBoxBt1;
        private System.Windows.Forms.TextBox mTextBoxBt0;
        private System.Windows.Forms.ComboBox mCbBitrates;
        private System.Windows.Forms.Panel mPnlTimeout;
        private System.Windows.Forms.NumericUpDown mUpDownTimeout;
        private System.Windows.Forms.Label mLabelAutoDetect;
        private System.Windows.Forms.ToolTip mMyToolTip;


        #endregion

    }
}
