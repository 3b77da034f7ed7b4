/*
 * Draws a workflow node as a four-column table: a gradient-filled body with a caption and type
 * icon, one row per in/out label pair with anchor patterns, and three small locked buttons on the
 * bottom edge. The constructor must call Draw first, because AddRows fills cells whose count Draw
 * sets through RowCount, and the buttons are placed from the Bounds that Draw assigns. The node
 * adds itself and its buttons to the diagram, and the buttons join a group attached to the node.
 */
using MindFusion.Diagramming;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace talvaRel.Classes.Node
{
    [Serializable]
    public class Node : TableNode
    {
        /// <summary>
        /// rh is the height of one row and the side of each square button. ch is a fixed extra
        /// height added once to the node.
        /// </summary>
        private float rh = 6f, ch = 5f;
        public string NodeType = "";

        public Node( string nodeType, Diagram diagram, PointF location, float width, float height, string image, string color, ArrayList rows, int numOuts = 1, bool rounded = true )
        {
            // This is set before Draw runs, because Draw looks up the icon by this value.
            NodeType = nodeType;

            Draw( location, width, height, image, color, numOuts, rounded );
            AddRows( rows );

            diagram.Nodes.Add( this );
            Group buttons = diagram.Factory.CreateGroup( this );
            // With AutoDeleteItems set, the attached buttons are removed together with the node.
            buttons.AutoDeleteItems = true;

            var rc = Bounds;
            var button = BuildHelpButton( buttons, rc );
            diagram.Nodes.Add( button );

            button = BuildInfoButton( buttons, rc );
            diagram.Nodes.Add( button );

            button = BuildCfgButton( buttons, rc );
            diagram.Nodes.Add( button );
        }

        private void Draw( PointF location, float width, float height, string icon, string colorName, int numOuts = 2, bool rounded = true )
        {
            float startBreak = 0.33f, endBreak = 0.67f;
            // The default height is ch plus one rh per output plus one more rh. For example, one
            // output gives 5 + 2 × 6 = 17. A positive height argument overrides it.
            float defHeight = ch + (numOuts + 1) * rh;

            if (height > 0.0f)
                defHeight = height;

            // Both breaks land at the same fraction, ch over the height (5 / 17 ≈ 0.29 in the
            // example above). The blend therefore shades from the node colour at the top to black
            // at that point, then switches straight back to the node colour for the rest.
            startBreak = ch / defHeight;
            endBreak = ch / defHeight;
            this.Font = new Font( "Arial", 10.0f, FontStyle.Bold );
            this.CaptionColor = Color.White;
            this.CaptionFormat.Trimming = StringTrimming.EllipsisPath;
            this.CaptionFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            this.CaptionFormat.Trimming = StringTrimming.EllipsisPath;
            this.CaptionFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            this.ImageAlign = MindFusion.Drawing.ImageAlign.Center;
            this.Image = NodeUtil.GetImage( NodeType );

            RectangleF rc = new RectangleF( location.X, location.Y, width, defHeight );
            this.Bounds = rc;
            this.RowCount = numOuts;
            this.ColumnCount = 4;
            this.Scrollable = false;
            this.EnabledHandles = AdjustmentHandles.Move;
            this.CellFrameStyle = CellFrameStyle.None;
            this.HandlesStyle = HandlesStyle.MoveOnly;
            // The outer columns take 10% each and the two text columns 40% each, which together
            // make the full width.
            this.Columns[0].Width = width * 0.1f;
            this.Columns[3].Width = width * 0.1f;
            this.Columns[1].Width = width * 0.4f;
            this.Columns[2].Width = width * 0.4f;
            this.Style = TableStyle.RoundedRectangle;

            if (rounded == false)
                this.Style = TableStyle.Rectangle;

            Color color = Color.FromName( colorName );
            MindFusion.Drawing.LinearGradientBrush gb = new MindFusion.Drawing.LinearGradientBrush( color, color, 90.0f );
            System.Drawing.Drawing2D.ColorBlend blend = new System.Drawing.Drawing2D.ColorBlend( 4 );
            blend.Colors[0] = color;
            blend.Colors[1] = Color.Black;
            blend.Colors[2] = color;
            blend.Colors[3] = color;
            blend.Positions[0] = 0.0f;
            blend.Positions[1] = startBreak;
            blend.Positions[2] = endBreak;
            blend.Positions[3] = 1.0f;
            gb.InterpolationColors = blend;
            this.Brush = gb;
        }

        private void AddRows( ArrayList rows )
        {
            // The source anchor is cloned for each row with in text and the sink anchor for each
            // row with out text.
            MindFusion.Diagramming.AnchorPoint source = new AnchorPoint( 50, 50, true, false, Color.Black, 0 );
            MindFusion.Diagramming.AnchorPoint sink = new AnchorPoint( 50, 50, false, true, Color.Black, 3 );
            ArrayList patterns = new ArrayList();
            Font textFont = new Font( "Arial", 10.0f, FontStyle.Bold );

            int row = 0;
            // Each entry is a two-string array, in text first and out text second. The list must
            // not hold more entries than RowCount, or the cell indexers run past the table.
            foreach( string[] text in rows )
            {
                // One list is reused and cleared for every row, so a row with both texts empty
                // gets an empty pattern.
                patterns.Clear();
                if (text[ 0 ].Length > 0)
                {
                    this[ 0, row ].ImageAlign = MindFusion.Drawing.ImageAlign.Center;
                    this[ 1, row ].Text = text[ 0 ];
                    this[ 1, row ].Font = textFont;
                    patterns.Add( source.Clone() );
                }

                if (text[ 1 ].Length > 0)
                {
                    this[ 3, row ].ImageAlign = MindFusion.Drawing.ImageAlign.Center;
                    this[ 2, row ].Text = text[ 1 ];
                    this[ 2, row ].Font = textFont;
                    this[ 2, row ].TextFormat.Alignment = StringAlignment.Far;
                    patterns.Add( sink.Clone() );

                }

                // ToArray with a type is used because AnchorPattern takes a typed AnchorPoint
                // array.
                this.Rows[ row ].AnchorPattern = new AnchorPattern( ( AnchorPoint[] )patterns.ToArray( typeof( AnchorPoint ) ) );
                row++;
            }
        }

        private ShapeNode BuildHelpButton( Group buttons, RectangleF rc )
        {
            ShapeNode button = new ShapeNode();
            // The help button is an rh-sized square 1.4 units in from the left, resting on the
            // bottom edge.
            button.Bounds = new RectangleF( rc.Left + 1.4f, rc.Bottom - rh, rh, rh );
            button.Transparent = true;
            button.Image = Globals.Images.Get( "btn_help" );
            button.ImageAlign = MindFusion.Drawing.ImageAlign.Center;

            buttons.AttachToCorner( button, 3 );
            button.Locked = true;
            button.ToolTip = Globals.Text._T( "Select for help" );
            // The tag identifies which button was hit, using the constants in Text.
            button.Tag = Text.HELP_TAG_ID;

            return button;
        }

        private ShapeNode BuildInfoButton( Group buttons, RectangleF rc )
        {
            ShapeNode button = new ShapeNode();
            // The info button starts at 8.6 + rh = 14.6, to the right of the configure button at
            // 2.0 + rh = 8, and each is 6 wide.
            button.Bounds = new RectangleF( rc.Left + 8.6f + rh, rc.Bottom - rh, rh, rh );
            button.Transparent = true;
            button.Image = Globals.Images.Get( "btn_info" );
            button.ImageAlign = MindFusion.Drawing.ImageAlign.Center;

            buttons.AttachToCorner( button, 3 );
            button.Locked = true;
            button.ToolTip = Globals.Text._T( "Select for more information" );
            button.Tag = Text.INFO_TAG_ID;

            return button;
        }

        private ShapeNode BuildCfgButton( Group buttons, RectangleF rc )
        {
            ShapeNode button = new ShapeNode();
            button.Bounds = new RectangleF( rc.Left + 2.0f + rh, rc.Bottom - rh, rh, rh );
            button.Transparent = true;
            button.Image = Globals.Images.Get( "BLUEPLUS" );
            button.ImageAlign = MindFusion.Drawing.ImageAlign.Center;

            buttons.AttachToCorner( button, 3 );
            button.Locked = true;
            button.ToolTip = Globals.Text._T( "Select to configure" );
            button.Tag = Text.CFG_TAG_ID;

            return button;
        }
    }
}
