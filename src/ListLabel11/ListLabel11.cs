using System;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Drawing.Text ;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using evrilix.ListLabel11.Design;


namespace evrilix.ListLabel11 
{
	/// <summary>
	/// Designer object component for creating custom designer objects.
	/// </summary>
	[CLSCompliant(true)]
	[DefaultProperty("ObjectName")]
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[DefaultEvent("DrawDesignerObject")]	
	[ToolboxBitmap(typeof(resfinder), "listlabel11unicode.ListLabel.bmp")]
	public class DesignerObject : System.ComponentModel.Component, ILLXObject
	{
		
		private string m_ObjectName = string.Empty;
		private string m_Description = string.Empty;
		private Icon m_Icon;
		private Font m_Font;		
		internal System.Collections.IDictionary m_ObjectProperties = new System.Collections.Hashtable();
		private IntPtr m_refhDC;
		
		protected LlLanguage Language;
		protected ILlXObjectNtfySink m_NtfySink;

		public DesignerObject()
		{
			// Default until the host supplies a font through SetFont.
			m_Font = new Font(FontFamily.GenericSansSerif, 12, GraphicsUnit.Point);
		}

		#region ILLXObject Member

		int ILLXObject.SetLLJob(int hLLJob, int pLLBase)
		{
			return 0;
		}
		
		int ILLXObject.GetName(out string pbsName)
		{
			// A null or empty name is rejected with an exception rather than an error code, so
			// ObjectName must be set before the host asks for it.
			if (this.ObjectName == null || this.ObjectName == string.Empty) throw new NullReferenceException("ObjectName property can't be null nor empty");
			pbsName = this.ObjectName;
			return 0;
		}

		int ILLXObject.GetDescr(out string pbsDescr)
		{
			// Same rule as GetName: Description must be neither null nor empty.
			if (this.Description == null || this.Description == string.Empty) throw new NullReferenceException("Description property can't be null nor empty");
			pbsDescr = this.Description;
			return 0;
		}

		int ILLXObject.GetIcon(out IntPtr phIcon)
		{
			// The host receives the raw handle while the Icon keeps ownership; disposing the Icon
			// invalidates the handle the host was given.
			if (this.Icon == null) throw new NullReferenceException("Icon property can't be null");
			phIcon = this.Icon.Handle;
			return 0;
		}

		int ILLXObject.IsProjectSupported(int nProjType, out bool pbSupported)
		{
			pbSupported = true;			
			return 0;
		}

		int ILLXObject.SetOption(int nOption, int nValue)
		{
			// Only the language and the printer DC are stored; every other option is ignored and
			// still reports success.
			switch ((LlxObjectOptions)nOption)
			{
				case LlxObjectOptions.Language:
					this.Language = (LlLanguage) nValue;
					break;
				case LlxObjectOptions.PrinterDC:
					// Kept as the reference DC handed to every draw in Show.
					this.m_refhDC = (IntPtr) nValue;
					break;
			}
			return 0;
		}

		/// <summary>
		/// Reports the object as usable both inside table cells and as a standalone object, and as
		/// one that changes the DC. Every other option, including the export format request,
		/// answers 0.
		/// </summary>
		int ILLXObject.GetOption(int nOption, out int pnValue)
		{			
			switch ((LlxObjectOptions)nOption)
			{
				case LlxObjectOptions.UsableInCell:
				case LlxObjectOptions.UsableAsObject:
					pnValue = 1;
					break;
				case LlxObjectOptions.ChangesDC:
					pnValue = 1;
					break;
				case LlxObjectOptions.WantsExportFormat:
					pnValue = 0;
					break;
				default:
					pnValue = 0;
					break;
			}
			return 0;
		}

		int ILLXObject.SetOptionString(string sOption, string sText)
		{
			return 0;
		}

		int ILLXObject.GetOptionString(string sOption, out string psText)
		{
			psText = string.Empty;

			// S_FALSE with an empty text means no mouse-move help string is offered. Every other
			// string option answers success with an empty text.
			if (sOption == "LL.MouseMove.HelpString") return 1; // S_FALSE

			return 0;
		}

		/// <summary>
		/// Reads back the dictionary written by GetParameters. The stream is rewound first so the
		/// read always starts at the beginning, whatever position the stream was left at.
		/// </summary>
		int ILLXObject.SetParameters(object pUnk)
		{
			try 
			{
				ILlStream llStream = (ILlStream)pUnk;
				long lNewPtrPos;
				llStream.Seek(0, (int)SeekOrigin.Begin, out lNewPtrPos);
				LlMemoryStream stream = new LlMemoryStream(llStream);
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Binder = new ObjectPropertiesBinder();
				this.m_ObjectProperties = (IDictionary)formatter.Deserialize(stream);
			}
			catch 
			{
				// Any failure returns E_FAIL. This includes a wrong interface, unreadable data, or
				// a type that cannot be resolved. m_ObjectProperties is only replaced after
				// Deserialize succeeds, so the previous properties stay in place.
				return unchecked((int)0x80004005);
			}

			return 0;
		}

		/// <summary>
		/// Writes at the stream's current position without seeking. Unlike SetParameters,
		/// exceptions are not caught here. Every key and value in ObjectProperties must be
		/// serializable, or the call fails with an exception instead of an error code.
		/// </summary>
		int ILLXObject.GetParameters(object pUnk)
		{
			ILlStream llStream = (ILlStream) pUnk;
			LlMemoryStream stream = new LlMemoryStream(llStream);
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Serialize(stream, this.m_ObjectProperties);			
			return 0;
		}

		/// <summary>
		/// MemberwiseClone copies field references. Without the new Hashtable, the clone and this
		/// object would share one property dictionary, and changes in one would show in the other.
		/// Only the dictionary itself is duplicated; keys, values, the font, the icon and the
		/// subscribed event handlers stay shared.
		/// </summary>
		int ILLXObject.Clone([MarshalAs(UnmanagedType.IUnknown)] out object ppNewObj)
		{			
			ppNewObj = this.MemberwiseClone();
			DesignerObject currObj = ppNewObj as DesignerObject;
			if (currObj != null)
			{
				currObj.m_ObjectProperties = new System.Collections.Hashtable();
				foreach (object o in this.ObjectProperties.Keys)
				{
					currObj.ObjectProperties.Add(o, this.ObjectProperties[o]);
				}
			}
			return 0;
		}

		int ILLXObject.FirstCreation(IntPtr hWndParent)
		{			
			// Handlers receive the parent window handle, exposed to them as a DesignerWindow.
			this.OnCreateDesignerObject(new CreateDesignerObjectEventArgs(hWndParent));
			return 0;
		}

		int ILLXObject.GetMinDimensionsSCM(bool bForNew, ref int ptMinSize)
		{
			// 0x80004001 is E_NOTIMPL; this method and the others returning it report the feature
			// as not implemented.
			return unchecked((int)0x80004001);
		}

		/// <summary>
		/// A Graphics is built over the host DC for every paint, with m_refhDC as the reference DC;
		/// that stays zero until the PrinterDC option arrives. The finally block releases the
		/// Graphics even if a handler throws, so handlers must not keep e.Graphics after returning.
		/// </summary>
		int ILLXObject.Show(IntPtr hDC, ref RECT prcPaint, IntPtr hExportProfJob, IntPtr hExportProfList, int nExportVerbosity, int nDestination, bool bSelected)
		{
			DrawDesignerObjectEventArgs e = new DrawDesignerObjectEventArgs(hDC, m_refhDC, (Rectangle)prcPaint);
			try
			{
				this.OnDrawDesignerObject(e);
			}
			finally
			{
				e.Dispose();
			}
			return 0;
		}

		int ILLXObject.GetTrueRect(ref RECT prc)
		{
			return unchecked((int)0x80004001);
		}

		int ILLXObject.GetErrorcode()
		{
			return 0;
		}
 
		int ILLXObject.AllowPageBreak()
		{
			return 1;
		}

		int ILLXObject.ResetPrintState()
		{
			return 0;
		}

		int ILLXObject.ForceResetPrintState()
		{
			return 0;
		}

		int ILLXObject.PrintWaiting()
		{
			return 0;
		}

		int ILLXObject.PrintUnfinished()
		{
			return 1;
		}

		int ILLXObject.PrintFinished()
		{
			return 1;
		}

		int ILLXObject.PrintPastFinished()
		{
			return 1;
		}

		int ILLXObject.SetNtfySink(object pNtfySink)
		{
			this.m_NtfySink = (ILlXObjectNtfySink)pNtfySink;
			return 0;
		}

		int ILLXObject.Edit(IntPtr hWnd, PointInt ptMouse)
		{
			// m_NtfySink must have been set through SetNtfySink before Edit, otherwise the
			// UpdateView call throws. UpdateView receives 2 when a handler set HasChanged and 0
			// otherwise.
			EditDesignerObjectEventArgs e = new EditDesignerObjectEventArgs(hWnd);
			this.OnEditDesignerObject(e);
			this.m_NtfySink.UpdateView((e.HasChanged) ? 2 : 0, true);
			return 0;
		}

		int ILLXObject.ClearEditPartInfo()
		{
			return unchecked((int)0x80004001);
		}

		int ILLXObject.CanEditPart(PointInt ptMouse, IntPtr phMenu)
		{
			return unchecked((int)0x80004001);
		}

		int ILLXObject.EditPart(IntPtr hWnd, PointInt ptMouse, int nMenuID)
		{
			return unchecked((int)0x80004001);
		}

		int ILLXObject.CancelEditPart()
		{
			return unchecked((int)0x80004001);
		}

		int ILLXObject.OnDragDrop([MarshalAs(UnmanagedType.IUnknown)]object pDataObj, int grfKeyState, int ptMove, int pdwEffect, bool bQuery)
		{
			return unchecked((int)0x80004001);
		}

		int ILLXObject.IsSetFontSupported(out bool pbSupported)
		{
			pbSupported = true;
			return 0;
		}

		int ILLXObject.SetFont(IntPtr pLF, int nSize, System.IntPtr rgbColor)
		{			
			LOGFONT lf = (LOGFONT)Marshal.PtrToStructure(pLF, typeof(LOGFONT));
			// Weights of 700 and above map to bold; every lower weight becomes regular.
			FontStyle style = (lf.lfWeight >= 700 ? FontStyle.Bold : FontStyle.Regular) | (lf.lfItalic != 0 ? FontStyle.Italic : 0)
				| (lf.lfUnderline != 0 ? FontStyle.Underline : 0) | (lf.lfStrikeOut != 0 ? FontStyle.Strikeout : 0);
			// LOGFONT heights may be negative, so the absolute value is taken: an lfHeight of -16
			// yields a 16-pixel font. The host font replaces the constructor's 12-point default
			// and is measured in pixels, not points.
			this.Font = new Font(lf.lfFaceName, Math.Abs(lf.lfHeight), style, GraphicsUnit.Pixel);
			return 0;
		}

		int ILLXObject.OnObject(IntPtr hDC, PointInt ptMouse)
		{
			return unchecked((int)0x80004001);
		}

		int ILLXObject.InObject(IntPtr hDC, PointInt ptMouse)
		{
			return unchecked((int)0x80004001);
		}

		int ILLXObject.CalcDistanceToFrame(IntPtr hDC, PointInt ptMouse, ref int pnDistance)
		{
			return unchecked((int)0x80004001);
		}

		int ILLXObject.OnMouseMove(IntPtr hDC, PointInt ptMouse, ref IntPtr phCrs)
		{
			return unchecked((int)0x80004001);
		}

		int ILLXObject.OnMouseLButton(IntPtr hDC, PointInt ptMouse, IntPtr hWnd)
		{
			return unchecked((int)0x80004001);
		}

		int ILLXObject.OnDeclareChartRow()
		{
			return unchecked((int)0x80004001);
		}
		
		int ILLXObject.CanCreateObjectFromType(int nLLType, string sVarName, [MarshalAs(UnmanagedType.LPStruct)]ref RECT prcCreate)
		{
			return unchecked((int)0x80004001);
		}

		#endregion

		#region public properties

		/// <summary>
		/// Name of the designer object.
		/// </summary>
		[Category("Designer")]
		[Description("Name of the designer object")]
		[DefaultValue("")]
		public string ObjectName
		{
			get {return this.m_ObjectName;}
			set {this.m_ObjectName = value;}
		}
		
		/// <summary>
		/// Description of the designer object.
		/// </summary>
		[Category("Designer")]
		[Description("Description of the designer object")]
		[DefaultValue("")]
		public string Description
		{
			get {return this.m_Description;}
			set {this.m_Description = value;}
		}

		/// <summary>
		/// Icon for the designer object (16x16 pixels).
		/// </summary>
		[Category("Designer")]
		[Description("Icon for the designer object (16x16 pixels)")]
		[DefaultValue((string)null)]
		public Icon Icon
		{
			get {return this.m_Icon;}
			set {this.m_Icon = value;}
		}
		
		/// <summary>
		/// Font for the designer object.
		/// </summary>
		[Category("Designer")]
		[Description("Description of the designer object")]
		[DefaultValue((string)null)]
		public Font Font
		{
			get {return this.m_Font;}
			set {this.m_Font = value;}
		}

		/// <summary>
		/// Get object property collection.
		/// </summary>
		[Browsable(false)]
		public System.Collections.IDictionary ObjectProperties
		{
			get {return this.m_ObjectProperties;}
		}

		#endregion

		#region events

		private DrawDesignerObjectHandler DrawDesignerObjectEvent;
		private EditDesignerObjectHandler EditDesignerObjectEvent;
		private CreateDesignerObjectHandler CreateDesignerObjectEvent;
		 
		/// <summary>
		/// Occurs if an object is drawn.
		/// </summary>
		[Browsable(true)]
		[Description("Allows to draw your custom designer object")]		
		public event DrawDesignerObjectHandler DrawDesignerObject 
		{
			// Synchronized locks on the instance, so concurrent subscribe and unsubscribe calls
			// cannot lose a handler while the delegate is being combined.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				this.DrawDesignerObjectEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				this.DrawDesignerObjectEvent -= value;
			}
		}

		/// <summary>
		/// Raises the DrawDesignerObject event.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void OnDrawDesignerObject(DrawDesignerObjectEventArgs e) 
		{
			// Without subscribers nothing is drawn, and Show still reports success.
			if (this.DrawDesignerObjectEvent != null) 
			{
				this.DrawDesignerObjectEvent(this, e);
			}
		}

		/// <summary>
		/// Occurs if the user want to edit the designer object.
		/// </summary>
		[Browsable(true)]
		[Description("Allows to edit your custom designer object")]
		public event EditDesignerObjectHandler EditDesignerObject 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				this.EditDesignerObjectEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				this.EditDesignerObjectEvent -= value;
			}
		}

		/// <summary>
		/// Raises the EditObject event.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void OnEditDesignerObject(EditDesignerObjectEventArgs e) 
		{
			if (this.EditDesignerObjectEvent != null) 
			{
				this.EditDesignerObjectEvent(this, e);
			}
		}

		/// <summary>
		/// Occurs if an object is firstly placed on the workspace.
		/// </summary>
		[Browsable(true)]
		[Description("Occurs if an object is firstly placed on the workspace")]
		public event CreateDesignerObjectHandler CreateDesignerObject 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				this.CreateDesignerObjectEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				this.CreateDesignerObjectEvent -= value;
			}
		}

		/// <summary>
		/// Raises the CreateDesignerObject event.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void OnCreateDesignerObject(CreateDesignerObjectEventArgs e) 
		{
			if (this.CreateDesignerObjectEvent != null) 
			{
				this.CreateDesignerObjectEvent(this, e);
			}
		}
		#endregion		
	}

	/// <summary>
	/// Provide information about the DrawDesignerObject event.
	/// </summary>
	public class DrawDesignerObjectEventArgs : System.EventArgs, System.IDisposable
	{
		private Graphics _Graphics;
		private Rectangle _ClipRectangle;

		/// <summary>
		/// Creates a new instance of the DrawDesignerObjectEventArgs class.
		/// </summary>
		/// <param name="hDC">Handle to the printer hdc provided by List &amp; Label.</param>
		/// <param name="refhDC">Reference handle to the printer hdc used as reference hdc.</param>
		/// <param name="clipRectangle">Rectangle to draw the object on.</param>
		public DrawDesignerObjectEventArgs(IntPtr hDC, IntPtr refhDC, Rectangle clipRectangle) 
		{
			this._ClipRectangle = clipRectangle;
			this._Graphics = GDIPlusHelper.GetGraphicsFromhDC(hDC, refhDC, clipRectangle);
		}

		/// <summary>
		/// Dispose the DrawDesignerObjectEventArgs.
		/// </summary>
		public void Dispose()
		{
			// Disposes only the Graphics; the DC handles given to the constructor are not released
			// here.
			this._Graphics.Dispose();
		}
		
		/// <summary>
		/// Graphics object to draw the object.
		/// </summary>
		public Graphics Graphics 
		{
			get { return this._Graphics; }
		}

		/// <summary>
		/// The ClipRectangle property contains the Rectangle that bounds
		/// the region of the control that needs to be drawn.
		/// </summary>
		public Rectangle ClipRectangle 
		{
			get { return this._ClipRectangle; }
		}
	}

	
	/// <summary>
	/// Provides information for the ListLabelDesignerObjectEditer event.
	/// </summary>
	public class EditDesignerObjectEventArgs : System.EventArgs
	{
		private bool _HasChanged;
		private IntPtr _hWnd;

		/// <summary>
		/// Creates a new instance of the EditDesignerObjectEventArgs class.
		/// </summary>
		/// <param name="hWnd">Handle to the designer window.</param>
		public EditDesignerObjectEventArgs(IntPtr hWnd) 
		{
			this._hWnd = hWnd;			
		}

		/// <summary>
		/// Returns a <see cref="System.Windows.Forms.IWin32Window"/> object that represents the List &amp; Label Designer window.
		/// </summary>
		public IWin32Window DesignerWindow 
		{
			// Each access creates a new wrapper around the same handle.
			get {return new DesignerWindow(this._hWnd);}
		}

		/// <summary>
		/// Indicates that the object has changed. Change this property to <c>true</c> if the object has been modified to notify List &amp; Label.
		/// </summary>
		public bool HasChanged 
		{
			get { return this._HasChanged; }
			set { this._HasChanged = value; }
		}
	}


	/// <summary>
	/// Provides information for the CreateDesignerObject event.
	/// </summary>
	public class CreateDesignerObjectEventArgs : System.EventArgs
	{
		private IntPtr _hWnd;

		/// <summary>
		/// Creates a new instance of the CreateDesignerObjectEventArgs class.
		/// </summary>
		/// <param name="hWnd">Handle to the paren window</param>
		public CreateDesignerObjectEventArgs(IntPtr hWnd) 
		{
			this._hWnd = hWnd;
		}

		/// <summary>
		/// Returns a <see cref="System.Windows.Forms.IWin32Window"/> object that represents the List &amp; Label Designer window.
		/// </summary>
		public IWin32Window DesignerWindow 
		{
			get {return new DesignerWindow(this._hWnd);}
		}
	}


	/// <summary>
	/// Collection of designer objects.
	/// </summary>
	public class DesignerObjectCollection : System.Collections.CollectionBase 
	{
		/// <summary>
		/// Provides indexer access to the collection.
		/// </summary>
		public DesignerObject this[int index] 
		{
			get { return ((DesignerObject)(List[index])); }
			set { List[index] = value; }
		}

		/// <summary>
		/// Adds a designer object to the collection.
		/// </summary>
		public int Add(DesignerObject value) 
		{
			// Returns the index at which the object was added.
			return (List.Add(value));
		}

		/// <summary>
		/// Inserts a designer object into the collection.
		/// </summary>
		public void AddRange(DesignerObject[] value) 
		{
			for (int i = 0; (i < value.Length); i = (i + 1)) 
			{
				this.Add(value[i]);
			}
		}

		/// <summary>
		/// Inserts a designer object into the collection.
		/// </summary>
		public void AddRange(DesignerObjectCollection value) 
		{
			for (int i = 0; (i < value.Count); i = (i + 1)) 
			{
				this.Add(value[i]);
			}
		}

		/// <summary>
		/// Checks if the collection contains a given designer object.
		/// </summary>
		public bool Contains(DesignerObject value) 
		{
			return (List.Contains(value));
		}

		/// <summary>
		/// Copies To.
		/// </summary>
		public void CopyTo(DesignerObject[] array, int index) 
		{
			List.CopyTo(array, index);
		}

		/// <summary>
		/// Checks the index of a given designer object.
		/// </summary>
		public int IndexOf(DesignerObject value) 
		{
			return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts a designer object to the specified index position.
		/// </summary>
		public void Insert(int index, DesignerObject value) 
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Enumerator support for "foreach" statements.
		/// </summary>
		public new DesignerObjectEnumerator GetEnumerator() 
		{
			// The typed enumerator lets foreach yield DesignerObject without a cast. It wraps the
			// base list enumerator, so changing the collection during enumeration fails just as it
			// does for the base list.
			return new DesignerObjectEnumerator(this);
		}

		/// <summary>
		/// Removes a designer object from the collection.
		/// </summary>
		public void Remove(DesignerObject value) 
		{
			List.Remove(value);
		}

		/// <summary>
		/// Implementation of IEnumerator.
		/// </summary>
		public class DesignerObjectEnumerator : System.Collections.IEnumerator 
		{
			private IEnumerator baseEnumerator;

			/// <summary>
			/// DesignerObjectEnumerator.
			/// </summary>
			public DesignerObjectEnumerator(DesignerObjectCollection mappings) 
			{
				this.baseEnumerator = ((IEnumerable)(mappings)).GetEnumerator();
			}

			/// <summary>
			/// Provides indexer access to the designer object enumerator.
			/// </summary>
			public DesignerObject Current 
			{
				get { return ((DesignerObject)(this.baseEnumerator.Current)); }
			}

			object System.Collections.IEnumerator.Current 
			{
				get { return (this.baseEnumerator.Current); }
			}

			/// <summary>
			/// Moves the enumerator position forward by one and indicates whether a new position is available.
			/// </summary>
			public bool MoveNext() 
			{
				return this.baseEnumerator.MoveNext();
			}

			bool System.Collections.IEnumerator.MoveNext() 
			{
				return this.baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Resets the enumerator position to its initial position.
			/// </summary>
			public void Reset() 
			{
				this.baseEnumerator.Reset();
			}
			
			void System.Collections.IEnumerator.Reset() 
			{
				this.baseEnumerator.Reset();
			}
		}
	}
}
