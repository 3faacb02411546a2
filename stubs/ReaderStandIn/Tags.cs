namespace ReaderStandIn
{
    /// <summary>The tags in the reader's field and the tag commands.</summary>
    public partial class StandIn
    {
        /// <summary>Adds a tag from its text form.</summary>
        public void AddTag(string spec)
        {
        }

        partial void RegisterTags()
        {
        }
    }
}
