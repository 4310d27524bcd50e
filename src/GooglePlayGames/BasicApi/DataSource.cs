/*
 * Two read modes, with ReadCacheOrNetwork as the zero default.
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly,
    }
}
