// Example: the library's three parts at work, on the stand-ins in stubs/ (see README).
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using evrilix.ListLabel11.Stubs;

namespace evrilix.ListLabel11.Example
{
	/// <summary>
	/// Shows the preview file named on the command line beside a drawn designer object, and prints the
	/// web viewer's markup.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			ListLabelWebViewer webViewer = new ListLabelWebViewer();
			webViewer.ID = "viewer";
			webViewer.FileURL = "preview.ll";
			StringWriter markup = new StringWriter();
			webViewer.RenderControl(new System.Web.UI.HtmlTextWriter(markup));
			Console.Write(markup);

			Form form = new Form();
			form.Text = "ListLabel11 example";
			form.ClientSize = new Size(560, 320);
			ListLabelPreviewControl preview = new ListLabelPreviewControl();
			preview.SetBounds(10, 40, 320, 270);
			Label page = new Label();
			page.SetBounds(10, 12, 200, 20);
			Button next = new Button();
			next.Text = "Next page";
			next.SetBounds(220, 8, 110, 24);
			next.Click += delegate { preview.GotoNext(); };
			preview.PageChanged += delegate(object sender, ListLabelPreviewControl.PageChangedEventArgs e)
			{
				page.Text = "Page " + (e.NewIndex + 1) + " of " + preview.PageCount;
			};
			PictureBox picture = new PictureBox();
			picture.SetBounds(350, 40, 200, 120);
			picture.Image = DrawDesignerObject(picture.Size);
			form.Controls.AddRange(new Control[] { page, next, preview, picture });
			preview.FileName = args.Length > 0 ? args[0] : "";
			page.Text = preview.PageCount > 0 ? "Page 1 of " + preview.PageCount : "No pages";
			Application.Run(form);
		}

		/// <summary>
		/// Draws a designer object as the report designer does: it loads the object's saved parameters, then
		/// has it show itself on a device context.
		/// </summary>
		private static Bitmap DrawDesignerObject(Size size)
		{
			DesignerObject saved = new DesignerObject();
			saved.ObjectProperties["Text"] = "APPROVED";
			MemoryLlStream stream = new MemoryLlStream();
			((ILLXObject)saved).GetParameters(stream);

			DesignerObject stamp = new DesignerObject();
			((ILLXObject)stamp).SetParameters(stream);
			stamp.DrawDesignerObject += delegate(object sender, DrawDesignerObjectEventArgs e)
			{
				Rectangle frame = Rectangle.Inflate(e.ClipRectangle, -10, -10);
				e.Graphics.DrawRectangle(new Pen(Color.Red, 3), frame);
				e.Graphics.DrawString((string)stamp.ObjectProperties["Text"], stamp.Font, Brushes.Red, frame.X + 10, frame.Y + 10);
			};
			Bitmap bitmap = new Bitmap(size.Width, size.Height);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.White);
				IntPtr hdc = graphics.GetHdc();
				RECT paint = new RECT();
				paint.right = size.Width;
				paint.bottom = size.Height;
				((ILLXObject)stamp).Show(hdc, ref paint, IntPtr.Zero, IntPtr.Zero, 0, 0, false);
				graphics.ReleaseHdc(hdc);
			}
			return bitmap;
		}
	}
}
