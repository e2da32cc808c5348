// 示例：代替主程序，按命令行的窗体编号（PB18A..PB18F）开启模块；第二个参数 dock 时开在 DockPanel 中。
using System;
using System.Windows.Forms;

namespace Obdalin.Forms.Examples {
	internal static class CallFormHost {
		[STAThread]
		static void Main(string[] args) {
			Form main = new Form();
			main.IsMdiContainer = true;
			main.Size = new System.Drawing.Size(900, 700);
			// Only a second argument of exactly dock opens the module inside a filling DockPanel;
			// otherwise it opens on the MDI container itself. Both branches read args[0], the form
			// number, when the host form loads.
			if (args.Length > 1 && args[1] == "dock") {
				Obdalin.Controls.DockPanel panel = new Obdalin.Controls.DockPanel();
				panel.Dock = DockStyle.Fill;
				main.Controls.Add(panel);
				main.Load += (sender, e) => new PB18DCallForm().InstanceForm(panel, args[0]);
			}
			else {
				main.Load += (sender, e) => new PB18DCallForm().InstanceForm(main, args[0]);
			}
			Application.Run(main);
		}
	}
}
