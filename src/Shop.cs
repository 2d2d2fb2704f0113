/*
 * Runs the shop screen. Init wires each buy button to OnClickBuy with a 1-based item number and
 * sets the first-purchase badges. OnClickBuy either starts a gem payment through Saver.DoPay
 * (items 1–4) or trades gems for coins at once (items 5–6). BuyDiams takes the item number as a
 * string, grants the gems and calls Init again so the badges change. BuyDiams reads
 * Saver.GetFirstPay before clearing it, so the offer must still be open when BuyDiams runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public GemManager GemManager;
    public UI UI;
    public GameObject tips;
    public Text txt_tips;
    public Button[] buyItems;
    public Image[] hotTips;
    public Text[] txt_hotTips;
    /// <summary>
    /// Gem packs, indexed by item number minus one, with the price passed to Saver.DoPay. For
    /// example, item 3 is 380 gems for 32.
    /// </summary>
    int[] gemsNum = new int[] { 60, 198, 380, 888 };
    int[] gemsPrice = new int[] { 6, 18, 32, 68 };
    /// <summary>
    /// Coin packs for items 5 and 6, indexed by item number minus five. The price is in gems, so
    /// item 6 trades 100 gems for 1000 coins.
    /// </summary>
    int[] coinsNum = new int[] { 100, 1000 };
    int[] coinsPrice = new int[] { 10, 100 };
    private int buyDiamsNum;
    private int buyDiamsPrice;
    private int buyCoinsNum;
    string productId = string.Empty;
    string productName = string.Empty;
    string productDesc = string.Empty;


    public void OnClickBack()
    {
        this.gameObject.SetActive(false);
    }

    public void OnClickBuy(int num)//宝石1  金币5
    {
        Debug.Log("OnClickBuy   :" + num);
        switch (num)
        {
            case 1:
                buyDiamsNum = gemsNum[num - 1];
                buyDiamsPrice = gemsPrice[num - 1];

                // Pack 1's first purchase is charged 1 instead of 6 and still gives 60 gems.
                // BuyDiams applies the same rule again.
                if (Saver.GetFirstPay(num))
                    buyDiamsPrice = 1;

                productId = num.ToString();
                productName = buyDiamsNum + "钻石";
                productDesc = "购买" + buyDiamsNum + "钻石";

                Saver.DoPay(buyDiamsPrice, productId, productName, productDesc);
                break;
            case 2:
            case 3:
            case 4:
                buyDiamsNum = gemsNum[num - 1];
                buyDiamsPrice = gemsPrice[num - 1];

                productId = num.ToString();
                productName = buyDiamsNum + "钻石";

                // Packs 2–4 keep their full price on a first purchase, and only the description
                // names the bonus. The doubling itself happens in BuyDiams.
                if (Saver.GetFirstPay(num))
                    productDesc = "购买" + buyDiamsNum + "钻石" + "赠送" + buyDiamsNum + "钻石";
                else
                    productDesc = "购买" + buyDiamsNum + "钻石";

                Saver.DoPay(buyDiamsPrice, productId, productName, productDesc);
                break;
            case 5:
            case 6:
                buyCoinsNum = coinsNum[num - 5];
                // No payment call here. With 15 gems, item 5 deducts 10 and sends 100 coins from
                // button 5's position. With 9 gems only the tip is shown.
                if (Saver.GetGem() >= coinsPrice[num - 5])
                {
                    GemManager.UpdateGem(-(coinsPrice[num - 5]));
                    GemManager.CreateMovingObj("img_coin", "shop", buyItems[num - 1].transform.position, coinsNum[num - 5]);
                }
                else
                {
                    UI.OnClickShowTips("钻石不足!");
                }
                break;
        }
    }



    public void Init()
    {
        tips.SetActive(false);
        Saver.IsCanPay();
        Saver.IsShowAdTip();
        for (int i = 0; i < buyItems.Length; i++)
        {
            // Gives each listener its own item number. Capturing i directly would make every
            // button pass buyItems.Length + 1.
            int item = i + 1;
            // Init runs again after every purchase, so old listeners are cleared to keep one
            // OnClickBuy call per click.
            buyItems[i].onClick.RemoveAllListeners();
            buyItems[i].onClick.AddListener(() => OnClickBuy(item));

            // Only the first four buttons get badges, so hotTips and txt_hotTips need four
            // entries. buyItems needs six because OnClickBuy reads buyItems[5] for the coin item.
            switch (i)
            {
                case 0:
                    if (Saver.GetFirstPay(item))
                    {
                        hotTips[i].overrideSprite = Resources.Load("first", typeof(Sprite)) as Sprite;
                        txt_hotTips[i].text = "首充只需1元\n" + "获得宝石";
                    }
                    else
                    {
                        txt_hotTips[i].text = "获得宝石";
                        hotTips[i].overrideSprite = Resources.Load("hot", typeof(Sprite)) as Sprite;
                    }
                    break;
                case 1:
                case 2:
                    if (Saver.GetFirstPay(item))
                    {
                        hotTips[i].overrideSprite = Resources.Load("first", typeof(Sprite)) as Sprite;
                        txt_hotTips[i].text = "首充双倍\n" + "获得宝石";
                    }
                    else
                    {
                        txt_hotTips[i].text = "获得宝石";
                        // Once the offer is used, packs 2 and 3 lose their badge, while pack 1
                        // switches to the hot sprite and pack 4 to the best sprite.
                        hotTips[i].gameObject.SetActive(false);
                    }
                    break;
                case 3:
                    if (Saver.GetFirstPay(item))
                    {
                        hotTips[i].overrideSprite = Resources.Load("first", typeof(Sprite)) as Sprite;
                        txt_hotTips[i].text = "首充双倍\n" + "获得宝石";
                    }
                    else
                    {
                        txt_hotTips[i].text = "获得宝石";
                        hotTips[i].overrideSprite = Resources.Load("best", typeof(Sprite)) as Sprite;
                    }
                    break;
            }
        }
    }



    public void BuyDiams(string key)
    {
        Debug.Log("----------------BuyGoldsDiams  back   :" + key);
        // A non-numeric key makes int.Parse throw before anything is granted.
        int item = int.Parse(key);
        buyDiamsPrice = gemsPrice[item - 1];

        // On a first purchase, key 3 grants 380 × 2 = 760 gems at price 32, while key 1 is reset
        // to 60 gems at price 1.
        if (Saver.GetFirstPay(item))
        {
            buyDiamsNum = gemsNum[item - 1] * 2;
            Saver.SetFirstPay(item, 1);
            if (item == 1)
            {
                buyDiamsPrice = 1;
                buyDiamsNum = gemsNum[item - 1];
            }
        }
        else
        {
            buyDiamsNum = gemsNum[item - 1];
        }

        GemManager.CreateMovingObj("img_gem", "shop", buyItems[item - 1].transform.position, buyDiamsNum);
        Saver.StatisticsPay(buyDiamsPrice, item.ToString(), 1, 0);
        Init();
    }

    public void PayClose()
    {
        tips.SetActive(true);
        txt_tips.text = "计费暂时不可用";
    }

    public void ShowAdTip()
    {
        tips.SetActive(true);
        txt_tips.text = "累计消费六元永久去除广告";
    }
}
