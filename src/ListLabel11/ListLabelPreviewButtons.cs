using System;
using System.ComponentModel;

namespace evrilix.ListLabel11 
{
	/// <summary>
	/// Behaviour of the preview control when the file name changes or the control is disposed.
	/// </summary>
	public enum LlPreviewControlCloseMode
	{
		KeepFile,
		DeleteFile
	}

	/// <summary>
	/// Ids of the preview toolbar's buttons.
	/// </summary>
	public enum LlPreviewButton
	{
		ZoomTimes2 = 100,
		ZoomRevert = 101,
		GotoFirst = 102,
		GotoLast = 103,
		GotoPrev = 104,
		GotoNext = 105,
		ZoomReset = 108,
		PrintCurrentPage = 112,
		PrintAllPages = 113,
		Exit = 114,
		SendTo = 115,
		SaveAs = 116,
		PrintToFax = 117,
		PageRange = 124,
		ZoomCombo = 125
	}

	/// <summary>
	/// State of a preview toolbar button. Default keeps the viewer's own state.
	/// </summary>
	public enum LlButtonState
	{
		Default,
		Enabled,
		Disabled,
		Hidden
	}

	/// <summary>
	/// Callback through which the viewer asks and tells the preview control.
	/// </summary>
	public delegate int LlStgsysCallbackHandler(short nMsg, IntPtr lParam, int lUserParam);

	/// <summary>
	/// States of the preview control's toolbar buttons.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ListLabelPreviewButtons
	{
		private ListLabelPreviewControl m_Control;
		private LlButtonState m_ZoomTimes2;
		private LlButtonState m_ZoomRevert;
		private LlButtonState m_GotoFirst;
		private LlButtonState m_GotoLast;
		private LlButtonState m_GotoPrev;
		private LlButtonState m_GotoNext;
		private LlButtonState m_ZoomReset;
		private LlButtonState m_PrintCurrentPage;
		private LlButtonState m_PrintAllPages;
		private LlButtonState m_Exit;
		private LlButtonState m_SendTo;
		private LlButtonState m_SaveAs;
		private LlButtonState m_PrintToFax;
		private LlButtonState m_ZoomCombo;
		private LlButtonState m_PageRange;

		/// <summary>
		/// Creates the button states of a preview control, all Default.
		/// </summary>
		public ListLabelPreviewButtons(ListLabelPreviewControl control)
		{
			this.m_Control = control;
		}

		/// <summary>
		/// State of the ZoomTimes2 button.
		/// </summary>
		public LlButtonState ZoomTimes2
		{
			get {return this.m_ZoomTimes2;}
			set {this.m_ZoomTimes2 = value;}
		}

		/// <summary>
		/// State of the ZoomRevert button.
		/// </summary>
		public LlButtonState ZoomRevert
		{
			get {return this.m_ZoomRevert;}
			set {this.m_ZoomRevert = value;}
		}

		/// <summary>
		/// State of the GotoFirst button.
		/// </summary>
		public LlButtonState GotoFirst
		{
			get {return this.m_GotoFirst;}
			set {this.m_GotoFirst = value;}
		}

		/// <summary>
		/// State of the GotoLast button.
		/// </summary>
		public LlButtonState GotoLast
		{
			get {return this.m_GotoLast;}
			set {this.m_GotoLast = value;}
		}

		/// <summary>
		/// State of the GotoPrev button.
		/// </summary>
		public LlButtonState GotoPrev
		{
			get {return this.m_GotoPrev;}
			set {this.m_GotoPrev = value;}
		}

		/// <summary>
		/// State of the GotoNext button.
		/// </summary>
		public LlButtonState GotoNext
		{
			get {return this.m_GotoNext;}
			set {this.m_GotoNext = value;}
		}

		/// <summary>
		/// State of the ZoomReset button.
		/// </summary>
		public LlButtonState ZoomReset
		{
			get {return this.m_ZoomReset;}
			set {this.m_ZoomReset = value;}
		}

		/// <summary>
		/// State of the PrintCurrentPage button.
		/// </summary>
		public LlButtonState PrintCurrentPage
		{
			get {return this.m_PrintCurrentPage;}
			set {this.m_PrintCurrentPage = value;}
		}

		/// <summary>
		/// State of the PrintAllPages button.
		/// </summary>
		public LlButtonState PrintAllPages
		{
			get {return this.m_PrintAllPages;}
			set {this.m_PrintAllPages = value;}
		}

		/// <summary>
		/// State of the Exit button.
		/// </summary>
		public LlButtonState Exit
		{
			get {return this.m_Exit;}
			set {this.m_Exit = value;}
		}

		/// <summary>
		/// State of the SendTo button.
		/// </summary>
		public LlButtonState SendTo
		{
			get {return this.m_SendTo;}
			set {this.m_SendTo = value;}
		}

		/// <summary>
		/// State of the SaveAs button.
		/// </summary>
		public LlButtonState SaveAs
		{
			get {return this.m_SaveAs;}
			set {this.m_SaveAs = value;}
		}

		/// <summary>
		/// State of the PrintToFax button.
		/// </summary>
		public LlButtonState PrintToFax
		{
			get {return this.m_PrintToFax;}
			set {this.m_PrintToFax = value;}
		}

		/// <summary>
		/// State of the ZoomCombo button.
		/// </summary>
		public LlButtonState ZoomCombo
		{
			get {return this.m_ZoomCombo;}
			set {this.m_ZoomCombo = value;}
		}

		/// <summary>
		/// State of the PageRange button.
		/// </summary>
		public LlButtonState PageRange
		{
			get {return this.m_PageRange;}
			set {this.m_PageRange = value;}
		}
	}
}
