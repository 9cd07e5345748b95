/*
 * A friend (or blacklisted player) as AdminTools lists them and CreateOrLogin caches them.
 */
namespace MyNet
{
    public class FriendsItem
    {
        public string FriendsName;
        public int FriendsId;
        public int iSent;
        public int iScore;
        public int iAcceptNum;
        public int ivip;
        public int ilever;
        public int itouxiang;
        public int iTime;
    }
}
