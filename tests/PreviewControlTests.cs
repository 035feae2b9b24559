/*
 * Hosts a ListLabelPreviewControl in a shown Form and checks that files, paging, zoom, printing,
 * toolbar states, option strings, close modes and the design-time editor reach the native viewer.
 * LlViewerState reads the viewer's state by window handle, and LlViewerClick presses its buttons.
 * StandardError captures what the viewer prints. xUnit builds a new instance for each test, so
 * each test gets its own form, control and three-page file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using evrilix.ListLabel11.Design;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>
	/// ListLabelPreviewControl in a Form, on the native viewer's stand-in.
	/// </summary>
	public class PreviewControlTests : IDisposable
	{
		[DllImport("viewer")]
		private static extern int LlViewerClick(IntPtr hWnd, int button);

		[DllImport("viewer")]
		private static extern int LlViewerState(IntPtr hWnd, int option);

		[DllImport("libc")]
		private static extern int dup(int fd);

		[DllImport("libc")]
		private static extern int dup2(int fd, int fd2);

		[DllImport("libc")]
		private static extern int open(string path, int flags, int mode);

		[DllImport("libc")]
		private static extern int close(int fd);

		private Form m_Form = new Form();
		private ListLabelPreviewControl m_Control = new ListLabelPreviewControl();
		private string m_File = PreviewFile("one", "two", "three");

		public PreviewControlTests()
		{
			this.m_Form.Controls.Add(this.m_Control);
			this.m_Form.Show();
		}

		public void Dispose()
		{
			this.m_Form.Dispose();
		}

		private static string PreviewFile(params string[] pages)
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, string.Join("\f", pages));
			return path;
		}

		/// <summary>
		/// Native output goes to descriptor 2 directly, where Console.SetError cannot see it. So fd
		/// 2 is saved with dup, pointed at a temp file opened write-only (flag 1), and restored in
		/// finally even if the action throws.
		/// </summary>
		private static string StandardError(Action action)
		{
			string path = Path.GetTempFileName();
			int saved = dup(2);
			int file = open(path, 1, 0);
			dup2(file, 2);
			close(file);
			try
			{
				action();
			}
			finally
			{
				dup2(saved, 2);
				close(saved);
			}
			return File.ReadAllText(path);
		}

		private static Control Find(Control parent, Type type, string text)
		{
			foreach (Control child in parent.Controls)
			{
				// Depth-first: returns the first control whose exact type and text match,
				// searching each child's own children before the next sibling.
				Control found = child.GetType() == type && child.Text == text ? child : Find(child, type, text);
				if (found != null) return found;
			}
			return null;
		}

		[Fact]
		public void ShowsTheFileWithItsOptions()
		{
			this.m_Control.ShowToolbar = false;
			this.m_Control.ShowThumbnails = false;
			this.m_Control.BackColor = Color.FromArgb(1, 2, 3);
			this.m_Control.FileName = this.m_File;
			Assert.Equal(3, this.m_Control.PageCount);
			IntPtr viewer = this.m_Control.Handle;
			Assert.Equal(0, LlViewerState(viewer, 2));
			Assert.Equal(0, LlViewerState(viewer, 3));
			// BackColor reaches the viewer as a COLORREF with red in the low byte, so FromArgb(1,
			// 2, 3) gives 0x030201.
			Assert.Equal(0x030201, LlViewerState(viewer, 10));
		}

		[Fact]
		public void PagesThroughWithinThePages()
		{
			List<int> pages = new List<int>();
			this.m_Control.PageChanged += (sender, e) => pages.Add(e.NewIndex);
			this.m_Control.FileName = this.m_File;
			this.m_Control.GotoLast();
			this.m_Control.GotoPrevious();
			this.m_Control.GotoFirst();
			// GotoPrevious on the first page raises no PageChanged event.
			this.m_Control.GotoPrevious();
			this.m_Control.GotoNext();
			this.m_Control.CurrentPage = 2;
			// Index 3 lies past the last of three pages, so it is ignored and the page stays at 2.
			this.m_Control.CurrentPage = 3;
			// Indices are zero-based: GotoLast gives 2, then 1, 0, GotoNext gives 1, and the
			// setter gives 2.
			Assert.Equal(new int[] { 2, 1, 0, 1, 2 }, pages);
			Assert.Equal(2, this.m_Control.CurrentPage);
		}

		[Fact]
		public void ZoomReachesTheViewer()
		{
			IntPtr viewer = this.m_Control.Handle;
			this.m_Control.ZoomReset();
			// Zoom is read back through state -1 after each call.
			Assert.Equal(0, LlViewerState(viewer, -1));
			this.m_Control.ZoomTimes2();
			Assert.Equal(200, LlViewerState(viewer, -1));
			this.m_Control.ZoomRevert();
			Assert.Equal(100, LlViewerState(viewer, -1));
			this.m_Control.SetZoom(75);
			Assert.Equal(75, LlViewerState(viewer, -1));
		}

		[Fact]
		public void PrintsSavesAndSends()
		{
			string copy = Path.GetTempFileName();
			this.m_Control.FileName = this.m_File;
			this.m_Control.SaveAsFileName = copy;
			this.m_Control.SaveAs();
			Assert.Equal(File.ReadAllText(this.m_File), File.ReadAllText(copy));
			string said = StandardError(() =>
			{
				this.m_Control.GotoNext();
				this.m_Control.PrintCurrentPage(false);
				this.m_Control.PrintAllPages(true);
				this.m_Control.SendTo();
			});
			// After GotoNext the index is 1, which the viewer prints as page 2;
			// PrintAllPages(true) adds the options dialog, and lines come in call order.
			Assert.Equal("viewer: print page 2 of " + this.m_File + "\nviewer: print 3 pages of " + this.m_File
				+ " with options dialog\nviewer: send " + this.m_File + "\n", said);
		}

		[Fact]
		public void ToolbarButtonsAnswerTheViewerAndClicksReachTheHandler()
		{
			this.m_Control.FileName = this.m_File;
			this.m_Control.ToolbarButtons.GotoNext = LlButtonState.Disabled;
			this.m_Control.ToolbarButtons.SendTo = LlButtonState.Hidden;
			// RefreshToolbar makes the viewer ask for the states again; Disabled answers 0, Hidden
			// a negative value, and Default leaves GotoLast at the viewer's own 1.
			this.m_Control.RefreshToolbar();
			Assert.Equal(0, this.m_Control.GetActualButtonState((int)LlPreviewButton.GotoNext));
			Assert.True(this.m_Control.GetActualButtonState((int)LlPreviewButton.SendTo) < 0);
			Assert.Equal(1, this.m_Control.GetActualButtonState((int)LlPreviewButton.GotoLast));

			List<int> pressed = new List<int>();
			this.m_Control.ButtonPress += (sender, e) =>
			{
				pressed.Add(e.ButtonID);
				// Setting Ignore for GotoFirst stops that press, so the page stays at index 2,
				// where GotoLast left it.
				e.Ignore = e.ButtonID == (int)LlPreviewButton.GotoFirst;
			};
			LlViewerClick(this.m_Control.Handle, (int)LlPreviewButton.GotoLast);
			LlViewerClick(this.m_Control.Handle, (int)LlPreviewButton.GotoFirst);
			Assert.Equal(new int[] { 103, 102 }, pressed);
			Assert.Equal(2, this.m_Control.CurrentPage);

			this.m_Control.ShowToolbar = false;
			Assert.Equal(-18, this.m_Control.GetActualButtonState((int)LlPreviewButton.GotoLast));
		}

		[Fact]
		public void OptionStringsComeBack()
		{
			// Umlauts, ß and € must come back unchanged.
			this.m_Control.SetOptionString("Export.Title", "Größe 10 €");
			Assert.Equal("Größe 10 €", this.m_Control.GetOptionString("Export.Title"));
		}

		[Fact]
		public void DeleteFileDeletesOnlyTheFilesNoLongerShown()
		{
			string second = PreviewFile("next");
			ListLabelPreviewControl deleting = new ListLabelPreviewControl();
			deleting.CloseMode = LlPreviewControlCloseMode.DeleteFile;
			deleting.FileName = this.m_File;
			this.m_Form.Controls.Add(deleting);
			Assert.True(File.Exists(this.m_File));
			Assert.True(deleting.CanClose());
			deleting.FileName = second;
			// In DeleteFile mode, replacing FileName deletes the file shown before it, and Dispose
			// deletes the one still shown.
			Assert.False(File.Exists(this.m_File));
			deleting.Dispose();
			Assert.False(File.Exists(second));

			string kept = PreviewFile("kept");
			this.m_Control.FileName = kept;
			// Without DeleteFile, the file survives both clearing the name and disposing the
			// control.
			this.m_Control.FileName = "";
			this.m_Control.Dispose();
			Assert.True(File.Exists(kept));
		}

		[Fact]
		public void DesignTimeEditorPicksAFileAndHasItsBitmap()
		{
			Timer timer = new Timer();
			string answer = this.m_File;
			timer.Tick += (sender, e) =>
			{
				foreach (Form form in Application.OpenForms)
				{
					// The timer runs inside the modal dialog's loop. It finds the dialog by its
					// file-name box, prefilled from the value passed in, types the answer, and
					// presses Open, or Cancel when the answer is null.
					Control name = Find(form, typeof(ComboBox), "old.ll");
					if (name == null) continue;
					name.Text = answer;
					((Button)Find(form, typeof(Button), answer == null ? "Cancel" : "Open")).PerformClick();
					return;
				}
			};
			timer.Start();
			PropertyDescriptor fileName = TypeDescriptor.GetProperties(this.m_Control)["FileName"];
			DesignerFileEditorPreview editor = (DesignerFileEditorPreview)fileName.GetEditor(typeof(System.Drawing.Design.UITypeEditor));
			Assert.Equal(this.m_File, editor.EditValue(null, null, "old.ll"));
			answer = null;
			Assert.Equal("old.ll", editor.EditValue(null, null, "old.ll"));
			timer.Dispose();

			CustomAttributeData bitmap = CustomAttributeData.GetCustomAttributes(typeof(ListLabelPreviewControl))
				.First(a => a.AttributeType == typeof(ToolboxBitmapAttribute));
			Type finder = (Type)bitmap.ConstructorArguments[0].Value;
			// The attribute's arguments are a type and a resource name, which
			// GetManifestResourceStream resolves against that type's namespace; the bitmap must be
			// 16x16.
			using (Stream resource = finder.Assembly.GetManifestResourceStream(finder, (string)bitmap.ConstructorArguments[1].Value))
			{
				Assert.Equal(new Size(16, 16), new Bitmap(resource).Size);
			}
		}
	}
}
