namespace talvaRel.BLL.Engines.Mql4
{
    public interface INativeCode
    {
        /// <summary>
        /// Full declaration text; function engines may return an empty string here.
        /// </summary>
        string Declaration { get; }//teh whole enchilada		
        string Code { get; }//just the function code
        string Call { get; }//sets up a function all with parameters to be  passed into Code
        string Comment { get; }//just the comment

        //old
        string GeneratedMql { get; set; } //access point to set or get what had to be generated
    }
}
