/*
 * Shows a player's settlement panel. SetJiesuanInfo sets the avatar, name and bonus percentages at
 * once and stores coin and exp targets. FixedUpdate then counts the coin and exp labels up from
 * zero toward those targets, linked by the start flag. When both counts are done it clears the
 * flags and zeroes its counters for the next call. Every label is optional and skipped when null.
 */
using UnityEngine;

public class SetJingsuJiesuan : MonoBehaviour
{

    public UISprite m_Avatar;
    public UILabel m_NameLable;
    public UILabel m_CoinLable;
    public UILabel m_Exp;
    public UILabel m_Credit;

    public UILabel m_AddCoid;
    public UILabel m_AddExp;
    public UILabel m_AddCredit;
    int m_coin;
    int coind;
    int m_exp;
    int expd;
    /// <summary>
    /// start enables the count-up; exp is set when the coin count finishes and coi when the exp
    /// count finishes, and only both together are tested.
    /// </summary>
    bool start = false;
    bool exp = false;
    bool coi = false;
    public void SetJiesuanInfo(int iAvataId, string name, int coin, float coinAdd, int exp, float expAdd, int creditAdd, int credit)
    {
        start = true;
        coind = coin;
        expd = exp;
        if (m_Avatar != null)
        {
            m_Avatar.spriteName = GetAvatarById(iAvataId);
        }

        if (m_NameLable != null)
        {
            m_NameLable.text = name;
        }

        // expAdd is only truncated, while coinAdd is treated as a fraction scaled to percent, e.g.
        // 0.25 shows +25% and 0.257 also shows +25%.
        expAdd = (int)expAdd;
        coinAdd = (int)(coinAdd * 100);

        if (m_AddCoid != null)
        {
            m_AddCoid.text = "+" + coinAdd + "%";
        }

        if (m_AddExp != null)
        {
            m_AddExp.text = "+" + expAdd + "%";
        }

        if (m_AddCredit != null)
        {
            m_AddCredit.text = "+" + creditAdd + "%";
        }

        if (m_Credit != null)
        {
            m_Credit.text = credit.ToString();
        }
    }

    private string GetAvatarById(int avatarid)
    {
        return "Toux_da_0" + avatarid;
    }
    public void FixedUpdate()
    {
        if (!start) return;
        if (exp && coi)
        {
            start = false;
            exp = false;
            coi = false;
            m_coin = 0;
            m_exp = 0;
            return;
        }
        // Each step adds a hundredth of the target, at least 1, so most counts take about 100
        // steps; e.g. a target of 250 steps by 2. The value may pass the target, and the else
        // branch then prints the exact target.
        if (m_coin < coind)
        {
            if (m_CoinLable != null)
            {
                m_CoinLable.text = m_coin.ToString();
                //每次涨100份
                m_coin += Mathf.Max(1, coind / 100);
            }
        }
        else
        {
            // A done flag is set only when its label exists, so with a missing label start stays
            // true.
            if (m_CoinLable != null)
            {
                m_CoinLable.text = coind.ToString();
                exp = true;
            }
        }
        if (m_exp < expd)
        {
            if (m_Exp != null)
            {
                m_Exp.text = m_exp.ToString();
                //每次涨100份
                m_exp += Mathf.Max(1, expd / 100);
            }
        }
        else 
        {
            if (m_Exp != null)
            {
                m_Exp.text = expd.ToString();
                coi = true;
            }

        }
    }
}
