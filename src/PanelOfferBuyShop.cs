/*
 * Shop version of the offer panel: it refreshes the gold shop's content every time it is shown or
 * hidden, and FirstShow always shows it, whatever offerTime holds.
 */
using UnityEngine;
using Survival.Interface.Game.Shop;

public class PanelOfferBuyShop : PanelOfferBuy
{
    public PanelShopGold shop;

    public override void Show()
    {
        gameObject.SetActive(true);
        shop.UpdateContent();
    }

    public override void Hide()
    {
        gameObject.SetActive(false);
        shop.UpdateContent();
    }

    public override void FirstShow()
    {
        Show();
    }
}
