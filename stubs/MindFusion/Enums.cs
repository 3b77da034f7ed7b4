// Stand-in for the MindFusion.Diagramming WinForms library: option enumerations.
namespace MindFusion.Diagramming
{
    /// <summary>
    /// The library's enumerations hold many more members than these.
    /// </summary>
    public enum AdjustmentHandles { Move }
    public enum Behavior { LinkShapes }
    public enum CellFrameStyle { None }
    public enum ControlMouseAction { ForwardToControl }
    public enum HandlesStyle { EasyMove, MoveOnly }
    public enum HyperLinkStyle { Zone }
    public enum LinkStyle { Cascading }
    public enum LinkTextStyle { FixedText }
    public enum ModificationStart { AutoHandles, SelectedOnly }
    public enum MouseButtonActions { None }
    public enum RenderTarget { Screen }
    public enum ShadowsStyle { None }
    public enum SnapToAnchor { OnCreateOrModify }
    public enum TableStyle { Rectangle, RoundedRectangle }
}
