/*
 * Plain record of one shop row. It holds the item sold, quantity and lasting time, a base price
 * with hot and three VIP price variants, Authority and Au_Value, category and display-order
 * fields, a sale window kept as StartTime and EndTime strings, and a purchase limit with refresh
 * time.
 */
using System;
namespace ALLGameTables
{
    public class ShopTable
    {
        public int ID;
        public int ItemID;
        public int Type;
        public int NameText;
        public string Desc;
        public string ShopIcon;
        public int Quantity;
        public int LastingTime;
        public int BuyID;
        public int Currency;
        public int Price;
        public int Price_Hot;
        public int PriceVIP1;
        public int PriceVIP2;
        public int PriceVIP3;
        public int Authority ;
        public int Au_Value ;
        public int Category;
        public int DisplayOrder;
        public int Hot;
        public int Discount;
        public int OnScale;
        public string StartTime;
        public string EndTime;
        public int LimitNum;
        public int RefreshTime;
        public int IsNew;
        public string DES;

    }

   
}
