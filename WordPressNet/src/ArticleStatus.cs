/*
 * Lists the four publishing states an article can be in.
 */
namespace WordPressNet
{
    #region Usings


    #endregion

    #region types

    enum ArticleStatus
    {
        Published,
        Draft,
        Pending,
        Private
    }

    #endregion
}
