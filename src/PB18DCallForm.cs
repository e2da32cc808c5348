/*
 * Opens the staff form for a menu form number by turning "PB18A" through "PB18F" into the code
 * that the form's constructor maps back to the same name. An unknown number opens the "CH"
 * variant. One overload shows the form as an MDI child, and the other docks it as a document.
 */
namespace Obdalin.Forms
{
	/// <summary>
	/// PB18DCallForm 的摘要说明。
	/// </summary>
	public class PB18DCallForm:Obdalin.Framework.CallForm
	{
		public override void InstanceForm(System.Windows.Forms.Form mainForm,string formNo)
		{
			string chKey = "CH";
			switch(formNo){
				case "PB18A":
					chKey = "PC";
					break;
				case "PB18B":
					chKey = "MR";
					break;
				case "PB18C":
					chKey = "MT";
					break;
				case "PB18D":
					chKey = "CH";
					break;
				case "PB18E":
					chKey = "QC";
					break;
				case "PB18F":
					chKey = "OS";
					break;
			}
			PB18D objForm = new PB18D(chKey);
			objForm.MdiParent = mainForm;
			objForm.Show();
		}
		public override void InstanceForm(System.Windows.Forms.Panel mainForm,string formNo)
		{
			string chKey = "CH";
			switch(formNo){
				case "PB18A":
					chKey = "PC";
					break;
				case "PB18B":
					chKey = "MR";
					break;
				case "PB18C":
					chKey = "MT";
					break;
				case "PB18D":
					chKey = "CH";
					break;
				case "PB18E":
					chKey = "QC";
					break;
				case "PB18F":
					chKey = "OS";
					break;
			}
			PB18D objForm = new PB18D(chKey);
			// The Panel passed in must really be a DockPanel, or this cast throws
			// InvalidCastException.
			objForm.Show((Obdalin.Controls.DockPanel)mainForm, Obdalin.Controls.DockState.Document);
		}


	}
}
