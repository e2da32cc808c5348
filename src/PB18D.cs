/*
 * Shows and edits one category of purchasing staff records, chosen by the two-letter code passed
 * to the constructor. That code sets the form's Name, is written onto each row before the data
 * container acts, and tells the client which rows to load. Saves, deletes and password changes are
 * sent to PB18DClient.Instance and are applied locally only when the client reports success. The
 * two extra menu items open a password dialog and write the result back to the current row.
 */
using System.Windows.Forms;

namespace Obdalin.Forms {
	/// <summary>
	/// 采购人员资料设定
	/// </summary>
	public class PB18D : Obdalin.Controls.BaseForm {
		private Obdalin.Controls.FunButtons funButtons1;
		private Obdalin.Controls.TabTControl tabTControl1;
		private System.Windows.Forms.TabPage tabPB18A1;
		private Obdalin.Controls.DataContainer dataPB18H;
		private Obdalin.Controls.DataGridViews grdPB18H;
		/// <summary>
		/// Holds the password returned by the last dialog; an empty value means nothing is sent to
		/// the client.
		/// </summary>
		private string mNEW_PWD = "";
		/// <summary>
		/// Category code, replaced in the constructor and used both for loading rows and for
		/// stamping them.
		/// </summary>
		private string chKey="CH";

		private System.ComponentModel.IContainer components = null;
		///// <summary>
		///// 构造函数
		///// </summary>
		public PB18D(string chkey) {
			InitializeComponent();
			chKey=chkey;
			// Maps the code to the form name, for example "MR" gives "PB18B"; an unknown code
			// falls back to "PB18D" while chKey keeps the unknown value.
			switch(chkey){
				case "PC":
					this.Name="PB18A";
					break;
				case "MR":
					this.Name="PB18B";
					break;
				case "MT":
					this.Name="PB18C";
					break;
				case "CH":
					this.Name="PB18D";
					break;
				case "QC":
					this.Name="PB18E";
					break;
				case "OS":
					this.Name="PB18F";
					break;
				default:
					this.Name="PB18D";
					break;
			}

			this.SelectDataConD = dataPB18H; 

			funButtons1.MenuOtherClick += new Obdalin.Controls.FunMenusEventHangler(funButtons1_MenuOtherClick);
			dataPB18H.BeforeAction += new Obdalin.Controls.BeforeActionEventHandler(dataPB18H_BeforeAction);
			dataPB18H.LoadBlock +=  new Obdalin.Controls.LoadBlockEventHandler(dataPB18H_LoadBlock);
			dataPB18H.SaveRow+= new Obdalin.Controls.SaveRowEventHandler(dataPB18H_SaveRow);
			dataPB18H.BeforeDataDelete += new Obdalin.Controls.BeforeDataDeleteEventHandler(dataPB18H_BeforeDataDelete);
			Obdalin.Controls.Client.WriteFormControls(typeof(PB18D),this);
		}
		
		private void dataPB18H_BeforeAction(object sender, Obdalin.Controls.BeforeActionEventArgs e) {
			// Writes the category onto the current row so a saved row stays in this form's
			// category.
			this.dataPB18H["ch_key"] = this.chKey ;
		}
		private  void dataPB18H_LoadBlock(object sender, Obdalin.Controls.LoadBlockEventArgs e) {
			// A null result leaves the previously loaded table in place.
			Obdalin.Framework.ExchTable dt = PB18DClient.Instance.GetBrow(chKey);
			if (dt!=null ) {
				dataPB18H.ExchTable = dt;
			}
		}
		private void dataPB18H_SaveRow(object sender, Obdalin.Controls.SaveRowEventArgs e)	{
			bool isOk = PB18DClient.Instance.SaveDataH(dataPB18H.PackRow());
			if (isOk) {
				// The mode is read before DataSave so the follow-up step matches the mode the row
				// was saved in.
				Obdalin.Framework.TagEditMode tmpDataMode=dataPB18H.DataEditMode ;
				dataPB18H.DataSave();
				switch (tmpDataMode) {
					case Obdalin.Framework.TagEditMode.tagInsert :
						dataPB18H.PreInsert() ;
						break;
					case Obdalin.Framework.TagEditMode.tagModify :
						dataPB18H.PreUpdate() ;
						break;
				}
			}
		}
		private void dataPB18H_BeforeDataDelete(object sender, Obdalin.Controls.BeforeDataDeleteEventArgs e) {
			string guid  = this.dataPB18H["guid"].ToString() ;
			// The delete is cancelled whenever the client reports failure.
			e.CalcelDelete = !PB18DClient.Instance.DeleteH(guid);
		}

		private void funButtons1_MenuOtherClick(object sender, Obdalin.Controls.FunMenusEventArgs e)	{
			string tmpPWD = "";
			string pwdCode = "" ;
			// "O1" edits ch_pwd with code "1" and "O2" edits mes_pwd with code "2"; any other key
			// leaves both empty.
			switch (e.MenuKey) {
				case "O1":
					tmpPWD = this.dataPB18H["ch_pwd"].ToString();
					pwdCode = "1";
					break;
				case "O2":
					tmpPWD = this.dataPB18H["mes_pwd"].ToString();
					pwdCode = "2";
					break;
			}
			frmSetPassWord tmpSetPassWord = new frmSetPassWord(tmpPWD);
			tmpSetPassWord.ShowDialog();
			// Read before Dispose, while the dialog object is still usable.
			mNEW_PWD = tmpSetPassWord.mNEW_PWD;
			tmpSetPassWord.Dispose() ;

			if (mNEW_PWD != "") {
				string guid  = this.dataPB18H["guid"].ToString() ;
				if (PB18DClient.Instance.UpdatePassWord(guid,mNEW_PWD,pwdCode)) {
					MessageBox.Show("设定成功!!");
					// The reload runs first, and then the new value is written into the current
					// row so the field shows it.
					this.dataPB18H.ReLoad();
					if (pwdCode == "1") {
						this.dataPB18H["ch_pwd"] = mNEW_PWD;
					}
					else {
						this.dataPB18H["mes_pwd"] = mNEW_PWD;
					}
				}
			}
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
			this.components = new System.ComponentModel.Container();
			this.funButtons1 = new Obdalin.Controls.FunButtons();
			this.tabTControl1 = new Obdalin.Controls.TabTControl();
			this.tabPB18A1 = new System.Windows.Forms.TabPage();
			this.dataPB18H = new Obdalin.Controls.DataContainer();
			this.grdPB18H = new Obdalin.Controls.DataGridViews(this.components);
			this.tabTControl1.SuspendLayout();
			this.tabPB18A1.SuspendLayout();
			this.dataPB18H.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdPB18H)).BeginInit();
			this.SuspendLayout();
			// 
			// funButtons1
			// 
			this.funButtons1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.funButtons1.Caption = "";
			this.funButtons1.Dock = System.Windows.Forms.DockStyle.Top;
			this.funButtons1.EditFunButton = new Obdalin.Controls.FunbarRange("采购人员", "000111100000111111111", "O1,业务密码设定,True;O2,特行密码设定,True;", "", "");
			this.funButtons1.IsEdit = false;
			this.funButtons1.Location = new System.Drawing.Point(0, 0);
			this.funButtons1.Name = "funButtons1";
			this.funButtons1.Size = new System.Drawing.Size(792, 30);
			this.funButtons1.TabIndex = 0;
			// 
			// tabTControl1
			// 
			this.tabTControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tabTControl1.Controls.Add(this.tabPB18A1);
			this.tabTControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabTControl1.HotTrack = true;
			this.tabTControl1.Location = new System.Drawing.Point(0, 30);
			this.tabTControl1.Name = "tabTControl1";
			this.tabTControl1.SelectedIndex = 0;
			this.tabTControl1.Size = new System.Drawing.Size(792, 536);
			this.tabTControl1.TabIndex = 1;
			// 
			// tabPB18A1
			// 
			this.tabPB18A1.Controls.Add(this.dataPB18H);
			this.tabPB18A1.Location = new System.Drawing.Point(4, 4);
			this.tabPB18A1.Name = "tabPB18A1";
			this.tabPB18A1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPB18A1.Size = new System.Drawing.Size(784, 511);
			this.tabPB18A1.TabIndex = 0;
			this.tabPB18A1.Text = "采购人员";
			this.tabPB18A1.UseVisualStyleBackColor = true;
			// 
			// dataPB18H
			// 
			this.dataPB18H.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dataPB18H.ContainerType = Obdalin.Framework.TagContainerType.DataGrid;
			this.dataPB18H.Controls.Add(this.grdPB18H);
			this.dataPB18H.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataPB18H.Location = new System.Drawing.Point(3, 3);
			this.dataPB18H.Name = "dataPB18H";
			this.dataPB18H.SaveChkOut = false;
			this.dataPB18H.Size = new System.Drawing.Size(778, 505);
			this.dataPB18H.TabIndex = 0;
			// 
			// grdPB18H
			// 
			this.grdPB18H.AllowUserToAddRows = false;
			this.grdPB18H.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.grdPB18H.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdPB18H.Location = new System.Drawing.Point(0, 0);
			this.grdPB18H.Name = "grdPB18H";
			this.grdPB18H.ReadOnly = true;
			this.grdPB18H.RowHeadersVisible = false;
			this.grdPB18H.RowTemplate.Height = 23;
			this.grdPB18H.Size = new System.Drawing.Size(774, 501);
			this.grdPB18H.TabIndex = 0;
			// 
			// PB18D
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.tabTControl1);
			this.Controls.Add(this.funButtons1);
			this.Name = "PB18D";
			this.Text = "采购人员";
			this.tabTControl1.ResumeLayout(false);
			this.tabPB18A1.ResumeLayout(false);
			this.dataPB18H.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdPB18H)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

	}
}
