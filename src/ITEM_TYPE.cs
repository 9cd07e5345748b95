// fight item ids: 1 count-down bomb, 5 shield, 6 speed-up; the last three have no id in the 0..9 item set
public enum ITEM_TYPE
{
    ITEM_COT = 1,
    ITEM_MIANYI = 5,
    ITEM_SHIGUANG = 6,
    ITEM_DILEI = 10,
    ITEM_BOMB = 11,
    ITEM_JINLUN = 12,
}
