namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Asks the name of a new system, proposing the given one.
    /// </summary>
    public class form_NewSystem : form_EnterValue
    {
        public form_NewSystem(string name, int width) : base(name, null, width)
        {
            this.Text = Globals.Text._T("New System");
        }
    }
}
