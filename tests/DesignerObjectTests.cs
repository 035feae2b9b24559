/*
 * Drives DesignerObject only through ILLXObject, as the report designer calls it. The tests cover
 * naming, creation, drawing into a Bitmap's device context, edit notifications, parameter storage,
 * cloning, options and fonts. MemoryLlStream and NtfySink serve as the designer's stream and sink.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using evrilix.ListLabel11.Stubs;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>
	/// DesignerObject driven through ILLXObject, as the report designer drives it.
	/// </summary>
	public class DesignerObjectTests
	{
		private class LanguageProbe : DesignerObject
		{
			public LlLanguage Current
			{
				get {return this.Language;}
			}
		}

		[Fact]
		public void IdentifiesItselfAndRefusesWhatIsMissing()
		{
			DesignerObject o = new DesignerObject();
			ILLXObject x = o;
			string text;
			IntPtr icon;
			// Until ObjectName, Description and Icon are set, the three getters throw
			// NullReferenceException, and these asserts pin that behaviour down.
			Assert.Throws<NullReferenceException>(() => x.GetName(out text));
			Assert.Throws<NullReferenceException>(() => x.GetDescr(out text));
			Assert.Throws<NullReferenceException>(() => x.GetIcon(out icon));
			o.ObjectName = "Stamp";
			o.Description = "A stamp";
			o.Icon = SystemIcons.Information;
			x.GetName(out text);
			Assert.Equal("Stamp", text);
			x.GetDescr(out text);
			Assert.Equal("A stamp", text);
			x.GetIcon(out icon);
			Assert.Equal(o.Icon.Handle, icon);
		}

		[Fact]
		public void FirstCreationGivesTheDesignerWindow()
		{
			DesignerObject o = new DesignerObject();
			IntPtr window = IntPtr.Zero;
			// FirstCreation hands the parent handle unchanged to CreateDesignerObject handlers as
			// e.DesignerWindow.
			o.CreateDesignerObject += (sender, e) => window = e.DesignerWindow.Handle;
			((ILLXObject)o).FirstCreation((IntPtr)4711);
			Assert.Equal((IntPtr)4711, window);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ShowDrawsIntoThePaintRectangleOnly(bool printerDC)
		{
			DesignerObject o = new DesignerObject();
			Rectangle clip = Rectangle.Empty;
			o.DrawDesignerObject += (sender, e) =>
			{
				clip = e.ClipRectangle;
				e.Graphics.FillRectangle(Brushes.Red, 0, 0, 40, 40);
			};
			RECT paint = new RECT();
			// LTRB 10,10,30,20 converts through RECT's explicit operator to
			// Rectangle(10,10,20,10), the clip the handler is expected to see.
			paint.left = 10; paint.top = 10; paint.right = 30; paint.bottom = 20;
			using (Bitmap bitmap = new Bitmap(40, 40))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					IntPtr hdc = g.GetHdc();
					// With PrinterDC set, the handle also arrives cut to 32 bits; unchecked keeps
					// that cast from throwing on overflow, and drawing must still reach hdc.
					if (printerDC) ((ILLXObject)o).SetOption((int)LlxObjectOptions.PrinterDC, unchecked((int)hdc.ToInt64()));
					((ILLXObject)o).Show(hdc, ref paint, IntPtr.Zero, IntPtr.Zero, 0, 0, false);
					g.ReleaseHdc(hdc);
				}
				Assert.Equal(new Rectangle(10, 10, 20, 10), clip);
				// The handler fills the whole 40x40 bitmap, but only pixels inside the paint
				// rectangle turn red; outside it the new bitmap stays transparent black, ARGB 0.
				Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(15, 15).ToArgb());
				Assert.Equal(0, bitmap.GetPixel(5, 5).ToArgb());
				Assert.Equal(0, bitmap.GetPixel(15, 25).ToArgb());
			}
		}

		[Theory]
		[InlineData(true, 2)]
		[InlineData(false, 0)]
		public void EditTellsTheDesignerWhetherTheObjectChanged(bool changed, int flags)
		{
			DesignerObject o = new DesignerObject();
			o.EditDesignerObject += (sender, e) => e.HasChanged = changed;
			NtfySink sink = new NtfySink();
			((ILLXObject)o).SetNtfySink(sink);
			((ILLXObject)o).Edit(IntPtr.Zero, new PointInt());
			// NtfySink starts at Flags -1, so 0 or 2 proves UpdateView ran; HasChanged selects 2
			// over 0, while Modified is true either way.
			Assert.Equal(flags, sink.Flags);
			Assert.True(sink.Modified);
		}

		[Fact]
		public void ParametersGoThroughTheDesignersStream()
		{
			DesignerObject saved = new DesignerObject(), loaded = new DesignerObject(), kept = new DesignerObject();
			saved.ObjectProperties["Text"] = "abc";
			saved.ObjectProperties["Color"] = Color.Red;
			MemoryLlStream stream = new MemoryLlStream();
			((ILLXObject)saved).GetParameters(stream);
			((ILLXObject)loaded).SetParameters(stream);
			Assert.Equal("abc", loaded.ObjectProperties["Text"]);
			Assert.Equal(Color.Red, loaded.ObjectProperties["Color"]);

			MemoryLlStream unreadable = new MemoryLlStream();
			int written;
			unreadable.Write(new byte[] { 1, 2, 3 }, 3, out written);
			kept.ObjectProperties["Text"] = "old";
			((ILLXObject)kept).SetParameters(unreadable);
			// Bytes that do not deserialize leave the existing properties untouched, and
			// SetParameters does not throw.
			Assert.Equal("old", kept.ObjectProperties["Text"]);

			// ObjectPropertiesBinder refuses ArrayList, so the whole load is dropped: Text stays
			// "old" rather than taking the stored "abc".
			saved.ObjectProperties["List"] = new System.Collections.ArrayList();
			MemoryLlStream otherTypes = new MemoryLlStream();
			((ILLXObject)saved).GetParameters(otherTypes);
			((ILLXObject)kept).SetParameters(otherTypes);
			Assert.Equal("old", kept.ObjectProperties["Text"]);
		}

		[Fact]
		public void CloneHasItsOwnProperties()
		{
			DesignerObject o = new DesignerObject();
			o.ObjectName = "Stamp";
			o.ObjectProperties["Text"] = "abc";
			object copy;
			((ILLXObject)o).Clone(out copy);
			DesignerObject clone = (DesignerObject)copy;
			// Changing the clone's table must not reach the original, so Clone gives the copy its
			// own properties.
			clone.ObjectProperties["Text"] = "xyz";
			Assert.Equal("Stamp", clone.ObjectName);
			Assert.Equal("abc", o.ObjectProperties["Text"]);
		}

		[Fact]
		public void OptionsAnswerAsTheCodeSays()
		{
			LanguageProbe o = new LanguageProbe();
			ILLXObject x = o;
			x.SetOption((int)LlxObjectOptions.Language, 3);
			Assert.Equal((LlLanguage)3, o.Current);
			int value;
			x.GetOption((int)LlxObjectOptions.UsableInCell, out value);
			Assert.Equal(1, value);
			x.GetOption((int)LlxObjectOptions.ChangesDC, out value);
			Assert.Equal(1, value);
			x.GetOption((int)LlxObjectOptions.WantsExportFormat, out value);
			Assert.Equal(0, value);
			string text;
			// GetOptionString answers 1 only for the help-string key; any other key gives 0.
			Assert.Equal(1, x.GetOptionString("LL.MouseMove.HelpString", out text));
			Assert.Equal(0, x.GetOptionString("Other", out text));
			bool supported;
			x.IsProjectSupported(0, out supported);
			Assert.True(supported);
			x.IsSetFontSupported(out supported);
			Assert.True(supported);
			// AllowPageBreak, PrintUnfinished, PrintFinished and PrintPastFinished answer 1; the
			// reset calls and PrintWaiting answer 0.
			Assert.Equal(new int[] { 1, 0, 0, 0, 1, 1, 1 }, new int[] { x.AllowPageBreak(), x.ResetPrintState(),
				x.ForceResetPrintState(), x.PrintWaiting(), x.PrintUnfinished(), x.PrintFinished(), x.PrintPastFinished() });
		}

		[Fact]
		public void SetFontTakesTheLogFont()
		{
			DesignerObject o = new DesignerObject();
			string face = FontFamily.GenericSerif.Name;
			// 92 bytes is the LOGFONT size: five ints (20 bytes), eight single bytes (to 28), then
			// 32 UTF-16 face-name chars (64); zeroing first leaves the name null-terminated.
			IntPtr logFont = Marshal.AllocHGlobal(92);
			Marshal.Copy(new byte[92], 0, logFont, 92);
			// Height -20 at offset 0 gives a 20 pixel font; weight 700 at 16 gives Bold, and bytes
			// 20 and 22 set italic and strikeout while underline at 21 stays 0.
			Marshal.WriteInt32(logFont, 0, -20);
			Marshal.WriteInt32(logFont, 16, 700);
			Marshal.WriteByte(logFont, 20, 1);
			Marshal.WriteByte(logFont, 22, 1);
			Marshal.Copy(face.ToCharArray(), 0, logFont + 28, face.Length);
			((ILLXObject)o).SetFont(logFont, 0, IntPtr.Zero);
			Marshal.FreeHGlobal(logFont);
			Assert.Equal(face, o.Font.Name);
			Assert.Equal(20, o.Font.Size);
			Assert.Equal(GraphicsUnit.Pixel, o.Font.Unit);
			Assert.Equal(FontStyle.Bold | FontStyle.Italic | FontStyle.Strikeout, o.Font.Style);
		}
	}
}
