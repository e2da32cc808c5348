/*
 * Dialog that asks for the old password, a new one and a repeat of it, all masked with '*'. The
 * old entry is checked against the password passed to the constructor, and the repeat is checked
 * against the new entry. Either mismatch shows a message and sets VailDataOK to false. Saving
 * copies the new password into mNEW_PWD and closes the form, while cancelling clears mNEW_PWD and
 * closes.
 */
using System.Windows.Forms;

namespace Obdalin.Forms {
	/// <summary>
	/// 密码设定
	/// </summary>
	public class frmSetPassWord : Obdalin.Controls.BaseForm {
		private Obdalin.Controls.InputTextBox txhNEW_PWD;
		private Obdalin.Controls.InputTextBox txhOLD_PWD;
		private Obdalin.Controls.DataContainer dataSetPassWord;
		private Obdalin.Controls.InputTextBox txhACC_PWD;
		private string mCH_PWD = "";
		/// <summary>
		/// Holds the new password after a save and is empty after a cancel, so an empty value means
		/// no new password was set.
		/// </summary>
		public string mNEW_PWD = "";

		private System.ComponentModel.IContainer components = null;
		///// <summary>
		///// 构造函数
		///// </summary>
		public frmSetPassWord(string CH_PWD) {
			InitializeComponent();
			this.mCH_PWD = CH_PWD;
			this.SelectDataConH = this.dataSetPassWord; 
			txhOLD_PWD.CheckOut += new Obdalin.Controls.CheckOutEventHandler(txhOLD_PWD_CheckOut);
			txhACC_PWD.CheckOut += new Obdalin.Controls.CheckOutEventHandler(txhACC_PWD_CheckOut);
			dataSetPassWord.LoadBlock +=new Obdalin.Controls.LoadBlockEventHandler(dataSetPassWord_LoadBlock);
			dataSetPassWord.SaveRow += new Obdalin.Controls.SaveRowEventHandler(dataSetPassWord_SaveRow);
			dataSetPassWord.CancelEdit+= new Obdalin.Controls.CancelEditEventHandler(dataSetPassWord_CancelEdit);
		}
		private void txhOLD_PWD_CheckOut(object sender, Obdalin.Controls.CheckOutEventArgs e) {
			if (e.NewValue.ToString() != this.mCH_PWD) {
				MessageBox.Show("密码错误!!");
				e.VailDataOK = false;
			}
		}
		private void txhACC_PWD_CheckOut(object sender, Obdalin.Controls.CheckOutEventArgs e) {
			if (this.txhNEW_PWD.DataText != e.NewValue.ToString()) {
				MessageBox.Show("两次输入密码不一致,请重新输入!!");
				e.VailDataOK = false;
			}
		}

		private void dataSetPassWord_LoadBlock(object sender, Obdalin.Controls.LoadBlockEventArgs e) {
			// Creates three character columns named after the text boxes' DataColumnName values,
			// then PreInsert starts a new row so the fields open ready for entry.
			this.dataSetPassWord.CreateDataSource("old_pwd char,new_pwd char,acc_pwd char");
			this.dataSetPassWord.PreInsert();
		}

		private void dataSetPassWord_SaveRow(object sender, Obdalin.Controls.SaveRowEventArgs e) {
			this.mNEW_PWD = txhNEW_PWD.DataText;
			this.dataSetPassWord.DataSave();
			this.Close();
		}

		private void dataSetPassWord_CancelEdit(object sender, Obdalin.Controls.CancelEditEventArgs e) {
			this.mNEW_PWD = "";
			this.Close();
		}
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetPassWord));
			this.txhNEW_PWD = new Obdalin.Controls.InputTextBox();
			this.txhOLD_PWD = new Obdalin.Controls.InputTextBox();
			this.dataSetPassWord = new Obdalin.Controls.DataContainer();
			this.txhACC_PWD = new Obdalin.Controls.InputTextBox();
			this.dataSetPassWord.SuspendLayout();
			this.SuspendLayout();
			// 
			// txhNEW_PWD
			// 
			this.txhNEW_PWD.DataAllowBlank = true;
			this.txhNEW_PWD.DataCaption = "新 密 码 ";
			this.txhNEW_PWD.DataColumnName = "new_pwd";
			this.txhNEW_PWD.DataText = "1(new_pwd)";
			this.txhNEW_PWD.Expression = "";
			this.txhNEW_PWD.FormatInt = ((System.Globalization.NumberFormatInfo)(resources.GetObject("txhNEW_PWD.FormatInt")));
			this.txhNEW_PWD.FormatNumber = ((System.Globalization.NumberFormatInfo)(resources.GetObject("txhNEW_PWD.FormatNumber")));
			this.txhNEW_PWD.FormatValue = null;
			this.txhNEW_PWD.Location = new System.Drawing.Point(42, 44);
			this.txhNEW_PWD.Name = "txhNEW_PWD";
			this.txhNEW_PWD.PasswordChar = '*';
			this.txhNEW_PWD.Size = new System.Drawing.Size(264, 26);
			this.txhNEW_PWD.TabIndex = 1;
			// 
			// txhOLD_PWD
			// 
			this.txhOLD_PWD.DataCaption = "旧 密 码 ";
			this.txhOLD_PWD.DataColumnName = "old_pwd";
			this.txhOLD_PWD.DataText = "0(old_pwd)";
			this.txhOLD_PWD.Expression = "";
			this.txhOLD_PWD.FormatInt = ((System.Globalization.NumberFormatInfo)(resources.GetObject("txhOLD_PWD.FormatInt")));
			this.txhOLD_PWD.FormatNumber = ((System.Globalization.NumberFormatInfo)(resources.GetObject("txhOLD_PWD.FormatNumber")));
			this.txhOLD_PWD.FormatValue = null;
			this.txhOLD_PWD.Location = new System.Drawing.Point(42, 10);
			this.txhOLD_PWD.Name = "txhOLD_PWD";
			this.txhOLD_PWD.PasswordChar = '*';
			this.txhOLD_PWD.Size = new System.Drawing.Size(264, 26);
			this.txhOLD_PWD.TabIndex = 0;
			// 
			// dataSetPassWord
			// 
			this.dataSetPassWord.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dataSetPassWord.Controls.Add(this.txhACC_PWD);
			this.dataSetPassWord.Controls.Add(this.txhNEW_PWD);
			this.dataSetPassWord.Controls.Add(this.txhOLD_PWD);
			this.dataSetPassWord.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataSetPassWord.Location = new System.Drawing.Point(0, 0);
			this.dataSetPassWord.Name = "dataSetPassWord";
			this.dataSetPassWord.Size = new System.Drawing.Size(382, 118);
			this.dataSetPassWord.TabIndex = 1;
			// 
			// txhACC_PWD
			// 
			this.txhACC_PWD.DataAllowBlank = true;
			this.txhACC_PWD.DataCaption = "验证密码 ";
			this.txhACC_PWD.DataColumnName = "acc_pwd";
			this.txhACC_PWD.DataText = "2(acc_pwd)";
			this.txhACC_PWD.Expression = "";
			this.txhACC_PWD.FormatInt = ((System.Globalization.NumberFormatInfo)(resources.GetObject("txhACC_PWD.FormatInt")));
			this.txhACC_PWD.FormatNumber = ((System.Globalization.NumberFormatInfo)(resources.GetObject("txhACC_PWD.FormatNumber")));
			this.txhACC_PWD.FormatValue = null;
			this.txhACC_PWD.Location = new System.Drawing.Point(42, 78);
			this.txhACC_PWD.Name = "txhACC_PWD";
			this.txhACC_PWD.PasswordChar = '*';
			this.txhACC_PWD.Size = new System.Drawing.Size(264, 26);
			this.txhACC_PWD.TabIndex = 2;
			// 
			// frmSetPassWord
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(382, 118);
			this.ControlBox = true;
			this.Controls.Add(this.dataSetPassWord);
			this.Font=new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.Name = "frmSetPassWord";
			this.Security = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "密码设定";
			this.Usersize = true;
			this.dataSetPassWord.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
