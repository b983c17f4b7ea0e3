/*
 * CommentCount holds the comment counts of a blog, fixed at construction, and keeps a total that
 * is worked out once from the three counts it is given.
 */
namespace WordPressNet
{
    /// <summary>
    /// Comment count
    /// </summary>
    class CommentCount
    {
        public CommentCount(
          int approvedComments,
          int awaitingComments,
          int spamComments)
        {
            Approved = approvedComments;
            Spam = spamComments;
            AwaitingModeration = awaitingComments;
            // Total is computed here and never recomputed, because every setter is private. For
            // example, 5 approved, 2 spam and 3 awaiting give a Total of 10.
            Total = approvedComments + spamComments + awaitingComments;
        }

        public int Approved { get; private set; }
        public int Spam { get; private set; }
        public int AwaitingModeration { get; private set; }
        public int Total { get; private set; }
    }
}
