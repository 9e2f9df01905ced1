/*
 * Defines the main window, an 800 by 450 client-area form built in designer style, which keeps the
 * license key passed to its constructor in a private field.
 */
using System.Windows.Forms;

namespace RobbenRechner
{
    public class frm_main : Form
    {
        private System.ComponentModel.IContainer components = null;
        private string lic_key;

        public frm_main(string lic_key)
        {
            InitializeComponent();
            this.lic_key = lic_key;
        }

        /// <summary>
        /// The designer components are disposed only during explicit disposal, before the base form
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frm_main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "frm_main";
            this.Text = "RobbenRechner";
            this.ResumeLayout(false);
        }
    }
}
