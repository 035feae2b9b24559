namespace evrilix.ListLabel
{
	using DesignerObject = ListLabel11.DesignerObject;
	using DrawDesignerObjectEventArgs = ListLabel11.DrawDesignerObjectEventArgs;
	using DrawDesignerObjectHandler = ListLabel11.DrawDesignerObjectHandler;
	using EditDesignerObjectEventArgs = ListLabel11.EditDesignerObjectEventArgs;
	using EditDesignerObjectHandler = ListLabel11.EditDesignerObjectHandler;
	using CreateDesignerObjectEventArgs = ListLabel11.CreateDesignerObjectEventArgs;
	using CreateDesignerObjectHandler = ListLabel11.CreateDesignerObjectHandler;
	using DesignerObjectCollection = ListLabel11.DesignerObjectCollection;
}
