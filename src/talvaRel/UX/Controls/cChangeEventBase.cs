/*
 * Base user control that exposes a Change event. Subclasses override AnyChanges and SetLastValues,
 * which default to false and a no-op.
 */
namespace talvaRel.UX.Controls {
     

    public partial class cChangeEventBase : System.Windows.Forms.UserControl {

        public delegate void ChangeHandler(object sender, bool flag);

        public event ChangeHandler Change;

        public cChangeEventBase() {
            this.InitializeComponent();
        }
 
        
        public virtual bool AnyChanges() { return false; }

        public virtual void SetLastValues() {}

        /// <summary>
        /// Change is raised only when it has subscribers, so calling this with no handlers does
        /// nothing.
        /// </summary>
        public virtual void EchoChange(object sender, bool flag)
        {
            if (this.Change != null)
                this.Change(sender, flag);
        }
    }
}
