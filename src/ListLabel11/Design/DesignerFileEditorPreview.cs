using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace evrilix.ListLabel11.Design
{
	/// <summary>
	/// Editor that lets the user pick a preview file (*.ll) in a file dialog.
	/// </summary>
	public class DesignerFileEditorPreview : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Preview files (*.ll)|*.ll|All files (*.*)|*.*";
				dialog.FileName = value as string;
				if (dialog.ShowDialog() == DialogResult.OK) return dialog.FileName;
			}
			return value;
		}
	}
}
