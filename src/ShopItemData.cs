/*
 * ShopData lists ShopItem entries, each with a price id and price text, card and logo names, and a
 * gain type and amount.
 */
using System.Collections.Generic;

public class ShopData
{
    public List <ShopItem> ShopItem { get; set; }
}

public class ShopItem
{
    public string PriceId { get; set; }

    public string CardName { get; set; }

    public int GainType { get; set; }
    public int GainAmount { get; set; }

    public string LogoName { get; set; }

    public string Price { get; set; }
}
