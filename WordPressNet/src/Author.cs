/*
 * Holds a blog user's id, login name and display name, all set once in the constructor. Equality
 * compares UserId and LoginName only, so two Authors that differ only in DisplayName are equal;
 * the hash uses UserId alone, which keeps it consistent with Equals.
 */
namespace WordPressNet
{
    /// <summary>
    /// A user of the blog, as wp.getAuthors returns it; two Authors of the same user compare equal.
    /// </summary>
    public class Author
    {
        public Author(int userId, string loginName, string displayName)
        {
            UserId = userId;
            LoginName = loginName;
            DisplayName = displayName;
        }

        public int UserId { get; private set; }
        public string LoginName { get; private set; }
        public string DisplayName { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as Author;
            return other != null && other.UserId == UserId && other.LoginName == LoginName;
        }

        public override int GetHashCode()
        {
            return UserId;
        }

        public static bool operator ==(Author a, Author b)
        {
            // A null left side is checked by reference, since calling Equals on it would throw;
            // null equals only null.
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(Author a, Author b)
        {
            return !(a == b);
        }
    }
}
