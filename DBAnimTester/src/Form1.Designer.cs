namespace DBAnimTester
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dbAnim1 = new WelveVan.DBAnim();
            this.GoStopButton = new System.Windows.Forms.Button();
            this.AnimTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // dbAnim1
            // 
            this.dbAnim1.Location = new System.Drawing.Point(12, 12);
            this.dbAnim1.Name = "dbAnim1";
            this.dbAnim1.Size = new System.Drawing.Size(250, 100);
            this.dbAnim1.TabIndex = 0;
            // 
            // GoStopButton
            // 
            this.GoStopButton.Location = new System.Drawing.Point(99, 124);
            this.GoStopButton.Name = "GoStopButton";
            this.GoStopButton.Size = new System.Drawing.Size(75, 23);
            this.GoStopButton.TabIndex = 1;
            this.GoStopButton.Text = "Go";
            this.GoStopButton.Click += new System.EventHandler(this.GoStopButton_Click);
            // 
            // AnimTimer
            // 
            this.AnimTimer.Interval = 20;
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(274, 159);
            this.Controls.Add(this.GoStopButton);
            this.Controls.Add(this.dbAnim1);
            this.Name = "Form1";
            this.Text = "DBAnimTester";
            this.ResumeLayout(false);

        }

        #endregion

        private WelveVan.DBAnim dbAnim1;
        private System.Windows.Forms.Button GoStopButton;
        private System.Windows.Forms.Timer AnimTimer;
    }
}
