/*
 * Names two social networks, Facebook at zero and VKontakte at one.
 */
namespace Renrebex.Social.Network {
    public enum SocialNetworkType {
        Facebook,
        VKontakte
    }
}
