// one player of a fight room (FightGameController.m_PlayerList)
public class PlayerItem
{
    public int PlayerId;
    public string PlayerName;
    public int iAvatarId;
    public int iRank;
    public int iCoin;
    public float iCoinAdd;
    public int iexp;
    public float iExpAdd;
    public int iCredit;
    public int iCreditAdd;
}
