namespace KPSTConverter
{
	partial class SaveData
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pstPathLabel = new System.Windows.Forms.Label();
			this.pstPathTextBox = new System.Windows.Forms.TextBox();
			this.storeNameLabel = new System.Windows.Forms.Label();
			this.storeNameTextBox = new System.Windows.Forms.TextBox();
			this.HNUNL3Y7QE = new System.Windows.Forms.CheckBox();
			this.saveButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pstPathLabel
			// 
			this.pstPathLabel.AutoSize = true;
			this.pstPathLabel.Location = new System.Drawing.Point(12, 15);
			this.pstPathLabel.Name = "pstPathLabel";
			this.pstPathLabel.Size = new System.Drawing.Size(54, 13);
			this.pstPathLabel.TabIndex = 0;
			this.pstPathLabel.Text = "PST file:";
			// 
			// pstPathTextBox
			// 
			this.pstPathTextBox.Location = new System.Drawing.Point(100, 12);
			this.pstPathTextBox.Name = "pstPathTextBox";
			this.pstPathTextBox.Size = new System.Drawing.Size(272, 20);
			this.pstPathTextBox.TabIndex = 1;
			// 
			// storeNameLabel
			// 
			this.storeNameLabel.AutoSize = true;
			this.storeNameLabel.Location = new System.Drawing.Point(12, 41);
			this.storeNameLabel.Name = "storeNameLabel";
			this.storeNameLabel.Size = new System.Drawing.Size(74, 13);
			this.storeNameLabel.TabIndex = 2;
			this.storeNameLabel.Text = "Display name:";
			// 
			// storeNameTextBox
			// 
			this.storeNameTextBox.Location = new System.Drawing.Point(100, 38);
			this.storeNameTextBox.Name = "storeNameTextBox";
			this.storeNameTextBox.Size = new System.Drawing.Size(272, 20);
			this.storeNameTextBox.TabIndex = 3;
			// 
			// HNUNL3Y7QE
			// 
			this.HNUNL3Y7QE.AutoSize = true;
			this.HNUNL3Y7QE.Location = new System.Drawing.Point(100, 64);
			this.HNUNL3Y7QE.Name = "HNUNL3Y7QE";
			this.HNUNL3Y7QE.Size = new System.Drawing.Size(113, 17);
			this.HNUNL3Y7QE.TabIndex = 4;
			this.HNUNL3Y7QE.Text = "Use display name";
			this.HNUNL3Y7QE.UseVisualStyleBackColor = true;
			// 
			// saveButton
			// 
			this.saveButton.Location = new System.Drawing.Point(297, 87);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(75, 23);
			this.saveButton.TabIndex = 5;
			this.saveButton.Text = "Save";
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// SaveData
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 122);
			this.Controls.Add(this.pstPathLabel);
			this.Controls.Add(this.pstPathTextBox);
			this.Controls.Add(this.storeNameLabel);
			this.Controls.Add(this.storeNameTextBox);
			this.Controls.Add(this.HNUNL3Y7QE);
			this.Controls.Add(this.saveButton);
			this.Name = "SaveData";
			this.Text = "KPSTConverter";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label pstPathLabel;
		private System.Windows.Forms.TextBox pstPathTextBox;
		private System.Windows.Forms.Label storeNameLabel;
		private System.Windows.Forms.TextBox storeNameTextBox;
		private System.Windows.Forms.CheckBox HNUNL3Y7QE;
		private System.Windows.Forms.Button saveButton;
	}
}
