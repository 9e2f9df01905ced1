/*
 * Checks a license code against the lic table in a MySQL database and opens the main form when it
 * matches. The constructor makes sure the license file exists and fills the text box with that
 * file's first line. The button passes the box text to login. login scans every row, and on the
 * first exact lic_code match it saves the code to the file and shows frm_main modally with that
 * row's lic_key. Any exception inside login's outer try shows the connection error message.
 */
using MySql.Data.MySqlClient;
using System;
using System.IO;
using System.Windows.Forms;

namespace RobbenRechner
{
    public class frm_login : Form
    {
        private Label lbl_lic_info;
        private TextBox box_lic;
        private Button btn_register;
        private System.ComponentModel.IContainer components = null;

        public static string CONNECTION_STRING = "server=db.example;username=robbenrechner;password=YOUR_DB_PASSWORD;database=robbenrechner";
        public static string LIC_FILE = "lic.ini";

        public frm_login()
        {
            InitializeComponent();

            // The file must exist before StreamReader opens it, or the constructor would throw; an
            // empty file gives null from ReadLine, so the box stays empty.
            existsOrCreateFile();
            using (StreamReader sr = new StreamReader(LIC_FILE))
            {
                try
                {
                    string lineWritten = sr.ReadLine();
                    if (lineWritten != null)
                    {
                        box_lic.Text = lineWritten;
                    }
                } catch (Exception)
                {

                }  
            }
        }

        private void btn_register_Click(object sender, EventArgs e)
        {
            // Empty input returns without touching the database.
            if (box_lic.Text == string.Empty) return;
            login(box_lic.Text);
        }

        public void login(string code)
        {
            using (var con = new MySqlConnection(CONNECTION_STRING))
            {
                try
                {
                    con.Open();
                    using (var cmd = new MySqlCommand("SELECT * FROM lic", con))
                    using (MySqlDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // Ordinal, case-sensitive comparison; the first matching row wins.
                            if (rdr.GetString("lic_code") == code)
                            {
                                using (StreamWriter outputFile = new StreamWriter(LIC_FILE))
                                {
                                    try
                                    {
                                        outputFile.WriteLine(code);
                                        outputFile.Flush();
                                    }
                                    catch (System.Exception)
                                    {

                                    }
                                }
                                // ShowDialog blocks until frm_main closes while the reader stays
                                // open; the return then skips the invalid-key message.
                                new frm_main(rdr.GetString("lic_key")).ShowDialog();
                                return;
                            }
                        }
                    }

                    // Reached only when no row matched.
                    MessageBox.Show("Ungültiger Lizenzschlüssel!");
                }
                catch (Exception)
                {
                    MessageBox.Show("Es konnte keine Verbindung zur Datenbank aufgebaut werden!");
                }
            }
        }

        public void existsOrCreateFile()
        {
            if (!File.Exists(LIC_FILE))
            {
                // Closing the stream from File.Create releases the handle so the constructor's
                // reader can open the file.
                File.Create(LIC_FILE).Close();
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_login));
            this.lbl_lic_info = new Label();
            this.box_lic = new TextBox();
            this.btn_register = new Button();
            this.SuspendLayout();
            // 
            // lbl_lic_info
            // 
            this.lbl_lic_info.AutoSize = true;
            this.lbl_lic_info.Location = new System.Drawing.Point(13, 13);
            this.lbl_lic_info.Name = "lbl_lic_info";
            this.lbl_lic_info.Size = new System.Drawing.Size(154, 13);
            this.lbl_lic_info.TabIndex = 0;
            this.lbl_lic_info.Text = "Bitte Lizenzschlüssel eingeben:";
            // 
            // box_lic
            // 
            this.box_lic.Location = new System.Drawing.Point(173, 10);
            this.box_lic.Name = "box_lic";
            this.box_lic.Size = new System.Drawing.Size(170, 20);
            this.box_lic.TabIndex = 1;
            // 
            // btn_register
            // 
            this.btn_register.Location = new System.Drawing.Point(173, 36);
            this.btn_register.Name = "btn_register";
            this.btn_register.Size = new System.Drawing.Size(170, 23);
            this.btn_register.TabIndex = 2;
            this.btn_register.Text = "Verifizieren";
            this.btn_register.UseVisualStyleBackColor = true;
            this.btn_register.Click += new EventHandler(this.btn_register_Click);
            // 
            // frm_login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 72);
            this.Controls.Add(this.btn_register);
            this.Controls.Add(this.box_lic);
            this.Controls.Add(this.lbl_lic_info);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "frm_login";
            this.Text = "Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
