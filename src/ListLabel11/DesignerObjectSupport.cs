using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace evrilix.ListLabel11 
{
	/// <summary>
	/// Represents the method that handles the DrawDesignerObject event.
	/// </summary>
	public delegate void DrawDesignerObjectHandler(object sender, DrawDesignerObjectEventArgs e);

	/// <summary>
	/// Represents the method that handles the EditDesignerObject event.
	/// </summary>
	public delegate void EditDesignerObjectHandler(object sender, EditDesignerObjectEventArgs e);

	/// <summary>
	/// Represents the method that handles the CreateDesignerObject event.
	/// </summary>
	public delegate void CreateDesignerObjectHandler(object sender, CreateDesignerObjectEventArgs e);

	/// <summary>
	/// Lets the stored object parameters name only the Hashtable that holds them and values of plain data:
	/// enums, Guid and Color. Primitives, strings, decimals, dates, time spans and their arrays name no type.
	/// </summary>
	internal class ObjectPropertiesBinder : SerializationBinder
	{
		/// <summary>
		/// Gives the type the stored parameters name, or refuses it with a SerializationException.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if ((type == typeof(Hashtable)) || (type == typeof(Guid)) || (type == typeof(Color)) || ((type != null) && type.IsEnum)) return type;
			throw new SerializationException("The object parameters may not hold a " + typeName + ".");
		}
	}

	/// <summary>
	/// Creates the Graphics a designer object draws with.
	/// </summary>
	internal class GDIPlusHelper
	{
		/// <summary>
		/// Gets a Graphics on hDC, clipped to clipRectangle. The reference hdc is not used: it reaches
		/// the object through a 32 bit option value, and Graphics.FromHdc(hdc, hdevice) is missing under Mono.
		/// </summary>
		public static Graphics GetGraphicsFromhDC(IntPtr hDC, IntPtr refhDC, Rectangle clipRectangle)
		{
			Graphics graphics = Graphics.FromHdc(hDC);
			graphics.SetClip(clipRectangle);
			return graphics;
		}
	}

	/// <summary>
	/// The report designer's window, given by its handle.
	/// </summary>
	internal class DesignerWindow : IWin32Window
	{
		private IntPtr m_Handle;

		public DesignerWindow(IntPtr handle)
		{
			this.m_Handle = handle;
		}

		public IntPtr Handle
		{
			get {return this.m_Handle;}
		}
	}

	/// <summary>
	/// LOGFONT layout the report designer passes to SetFont.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct LOGFONT
	{
		public int lfHeight;
		public int lfWidth;
		public int lfEscapement;
		public int lfOrientation;
		public int lfWeight;
		public byte lfItalic;
		public byte lfUnderline;
		public byte lfStrikeOut;
		public byte lfCharSet;
		public byte lfOutPrecision;
		public byte lfClipPrecision;
		public byte lfQuality;
		public byte lfPitchAndFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string lfFaceName;
	}

	/// <summary>
	/// A Stream over the report designer's ILlStream. Reads and writes go straight through.
	/// </summary>
	internal class LlMemoryStream : Stream
	{
		private ILlStream m_Stream;

		public LlMemoryStream(ILlStream stream)
		{
			this.m_Stream = stream;
		}

		public override bool CanRead
		{
			get {return true;}
		}

		public override bool CanWrite
		{
			get {return true;}
		}

		public override bool CanSeek
		{
			get {return false;}
		}

		public override long Length
		{
			get {throw new NotSupportedException();}
		}

		public override long Position
		{
			get {throw new NotSupportedException();}
			set {throw new NotSupportedException();}
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			byte[] data = new byte[count];
			int read;
			this.m_Stream.Read(data, count, out read);
			Array.Copy(data, 0, buffer, offset, read);
			return read;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			byte[] data = new byte[count];
			Array.Copy(buffer, offset, data, 0, count);
			int written;
			this.m_Stream.Write(data, count, out written);
		}

		/// <summary>
		/// Nothing is buffered here, so there is nothing to flush.
		/// </summary>
		public override void Flush()
		{
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}
	}
}
