/*
 * Dragging a gallery item starts when the mouse is pressed over it. The item under the cursor is
 * stored in Globals.Forms.SelectedNewItem and becomes the drag payload. Presses over empty space
 * get the normal mouse-down handling.
 */
using System;
using Nevron.UI.WinForm.Controls;
using Nevron.UI;
using Nevron.GraphicsCore;
using System.Windows.Forms;

namespace talvaRel
{
    public class GalleryPanel : NGalleryPanel
    {
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                NPoint pt = new NPoint(e.Location);

                Globals.Forms.SelectedNewItem = Globals.Forms.NewGalleryPanel.ItemFromPoint(pt);

                if (Globals.Forms.SelectedNewItem != null)
                {
                    // DoDragDrop runs the whole drag before returning, and allows only a move.
                    Globals.Forms.NewGalleryPanel.DoDragDrop(Globals.Forms.SelectedNewItem, DragDropEffects.Move);
                    base.OnMouseUp(e);
                }
                else
                    base.OnMouseDown(e);

            }
            catch (Exception ex1)
            {
                string str = ex1.Message;
            }
        }
    }
}
