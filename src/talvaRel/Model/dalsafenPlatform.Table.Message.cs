/*
 * Child row of an Element. MessageId is a required int that Message.Set copies unchanged, even
 * when it gives the row a new ElementGuid.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class Message
    {
        public string ElementGuid { get; set; }
        public string MessageString { get; set; }
        public string MessageData { get; set; }
        public string SoundFile { get; set; }
        public Nullable<int> bEnabled { get; set; }
        public string Type { get; set; }
        public Nullable<int> bLastError { get; set; }
        public Nullable<int> bThisValue { get; set; }
        public int MessageId { get; set; }
        public virtual Element Element { get; set; }
    }
}
