/*
 * Carries one item effect, parsed from a server message, through the queue in
 * ProcessItemFightData.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemFightData
{
    public int itemId;          //道具物品ID
    public float item_time;     //道具持续时间
    public int release_user_id; //道具释放者ID
    public int attachment;      //地雷发射物基础值上浮系数
    public int change_speed;   //播放动作调整速度
    public List<int> attack_players;    //道具攻击目标

    public ItemFightData()
    {
        itemId = 0;
        item_time = 0;
        release_user_id = 0;
        // Stays -1 when the message has no attachment; ProcessMineRelease shows the mine model
        // only in that case.
        attachment = -1;
        change_speed = 0;
        attack_players = new List<int>();
    }

}
