namespace Zalrator.ExtendedCSharpItems.Controls {
	partial class IPBox {
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		/// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur de composants

		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent() {
			this.inbPart1 = new System.Windows.Forms.TextBox();
			this.inbPart2 = new System.Windows.Forms.TextBox();
			this.inbPart3 = new System.Windows.Forms.TextBox();
			this.inbPart4 = new System.Windows.Forms.TextBox();
			this.delimiter1 = new Zalrator.ExtendedCSharpItems.Controls.NoClipLabel();
			this.delimiter2 = new Zalrator.ExtendedCSharpItems.Controls.NoClipLabel();
			this.delimiter3 = new Zalrator.ExtendedCSharpItems.Controls.NoClipLabel();
			this.SuspendLayout();
			// 
			// inbPart1
			// 
			this.inbPart1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.inbPart1.Location = new System.Drawing.Point(0, 1);
			this.inbPart1.Name = "inbPart1";
			this.inbPart1.Size = new System.Drawing.Size(23, 13);
			this.inbPart1.TabIndex = 0;
			this.inbPart1.Text = "0";
			this.inbPart1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.inbPart1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.inbPart_KeyDown);
			this.inbPart1.Leave += new System.EventHandler(this.inbPart_Leave);
			this.inbPart1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.inbPart_KeyPress);
			this.inbPart1.Enter += new System.EventHandler(this.inbPart_Enter);
			// 
			// inbPart2
			// 
			this.inbPart2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.inbPart2.Location = new System.Drawing.Point(26, 1);
			this.inbPart2.Name = "inbPart2";
			this.inbPart2.Size = new System.Drawing.Size(23, 13);
			this.inbPart2.TabIndex = 1;
			this.inbPart2.TabStop = false;
			this.inbPart2.Text = "0";
			this.inbPart2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.inbPart2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.inbPart_KeyDown);
			this.inbPart2.Leave += new System.EventHandler(this.inbPart_Leave);
			this.inbPart2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.inbPart_KeyPress);
			this.inbPart2.Enter += new System.EventHandler(this.inbPart_Enter);
			// 
			// inbPart3
			// 
			this.inbPart3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.inbPart3.Location = new System.Drawing.Point(52, 1);
			this.inbPart3.Name = "inbPart3";
			this.inbPart3.Size = new System.Drawing.Size(23, 13);
			this.inbPart3.TabIndex = 2;
			this.inbPart3.TabStop = false;
			this.inbPart3.Text = "0";
			this.inbPart3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.inbPart3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.inbPart_KeyDown);
			this.inbPart3.Leave += new System.EventHandler(this.inbPart_Leave);
			this.inbPart3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.inbPart_KeyPress);
			this.inbPart3.Enter += new System.EventHandler(this.inbPart_Enter);
			// 
			// inbPart4
			// 
			this.inbPart4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.inbPart4.Location = new System.Drawing.Point(78, 1);
			this.inbPart4.Name = "inbPart4";
			this.inbPart4.Size = new System.Drawing.Size(23, 13);
			this.inbPart4.TabIndex = 3;
			this.inbPart4.TabStop = false;
			this.inbPart4.Text = "0";
			this.inbPart4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.inbPart4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.inbPart_KeyDown);
			this.inbPart4.Leave += new System.EventHandler(this.inbPart_Leave);
			this.inbPart4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.inbPart_KeyPress);
			this.inbPart4.Enter += new System.EventHandler(this.inbPart_Enter);
			// 
			// delimiter1
			// 
			this.delimiter1.AutoSize = true;
			this.delimiter1.Location = new System.Drawing.Point(20, 1);
			this.delimiter1.Margin = new System.Windows.Forms.Padding(0);
			this.delimiter1.Name = "delimiter1";
			this.delimiter1.Size = new System.Drawing.Size(10, 13);
			this.delimiter1.TabIndex = 4;
			this.delimiter1.Text = ".";
			this.delimiter1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// delimiter2
			// 
			this.delimiter2.AutoSize = true;
			this.delimiter2.Location = new System.Drawing.Point(46, 1);
			this.delimiter2.Margin = new System.Windows.Forms.Padding(0);
			this.delimiter2.Name = "delimiter2";
			this.delimiter2.Size = new System.Drawing.Size(10, 13);
			this.delimiter2.TabIndex = 5;
			this.delimiter2.Text = ".";
			this.delimiter2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// delimiter3
			// 
			this.delimiter3.AutoSize = true;
			this.delimiter3.Location = new System.Drawing.Point(72, 1);
			this.delimiter3.Margin = new System.Windows.Forms.Padding(0);
			this.delimiter3.Name = "delimiter3";
			this.delimiter3.Size = new System.Drawing.Size(10, 13);
			this.delimiter3.TabIndex = 6;
			this.delimiter3.Text = ".";
			this.delimiter3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// IPBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Controls.Add(this.inbPart4);
			this.Controls.Add(this.inbPart3);
			this.Controls.Add(this.inbPart2);
			this.Controls.Add(this.inbPart1);
			this.Controls.Add(this.delimiter1);
			this.Controls.Add(this.delimiter3);
			this.Controls.Add(this.delimiter2);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MaximumSize = new System.Drawing.Size(106, 20);
			this.MinimumSize = new System.Drawing.Size(106, 20);
			this.Name = "IPBox";
			this.Size = new System.Drawing.Size(102, 16);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		private System.Windows.Forms.TextBox inbPart1;
		private System.Windows.Forms.TextBox inbPart2;
		private System.Windows.Forms.TextBox inbPart3;
		private System.Windows.Forms.TextBox inbPart4;
		private Zalrator.ExtendedCSharpItems.Controls.NoClipLabel delimiter1;
		private Zalrator.ExtendedCSharpItems.Controls.NoClipLabel delimiter2;
		private Zalrator.ExtendedCSharpItems.Controls.NoClipLabel delimiter3;
	}
}
