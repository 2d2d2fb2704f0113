/// <summary>
/// Holds string keys shared across the game: event names, save keys, view names, SDK message names
/// and page names, plus one long value. Most values come from nameof, so each string equals its
/// constant's name, and renaming such a constant changes the string its callers pass. As const
/// fields, the values are copied into calling code at compile time, so a new value reaches only
/// callers that are rebuilt.
/// </summary>
public static class Consts
{
    // Event Consts
    public const string FixedUndateTime = "FixedUndateTime";
    /// <summary>
    /// This field and the one above are literals rather than nameof, so renaming either one leaves
    /// its string unchanged.
    /// </summary>
    public const string E_OnlineGift = "E_OnlineGift";

    /// <summary>
    /// The only non-string value here, a count of seconds kept as long.
    /// </summary>
    public const long initialTime = 1514736000;//2018/1/1 0:0:0
    /// <summary>
    /// S_GameProgress is a literal, but the other S_ keys use nameof, so renaming any of them
    /// changes the key string passed by callers.
    /// </summary>
    public const string S_GameProgress = "S_GameProgress";
    public const string S_HiScore = nameof(S_HiScore);
    public const string S_Coins = nameof(S_Coins);
    public const string S_Gems = nameof(S_Gems);
    public const string S_Role = nameof(S_Role);
    public const string S_OwnAllRoles = nameof(S_OwnAllRoles);

    //Include Model,View and Control
    public const string M_GameModel = nameof(M_GameModel);
    public const string M_RoundModel = nameof(M_RoundModel);

    /// <summary>
    /// View names built with nameof; V_Spawner, V_ItemMrg and V_BG below are literals instead.
    /// </summary>
    public const string V_UIStart = nameof(V_UIStart);
    public const string V_UIEnd = nameof(V_UIEnd);
    public const string V_UIRun = nameof(V_UIRun);
    public const string V_UIPause = nameof(V_UIPause);
    public const string V_UIGift = nameof(V_UIGift);
    public const string V_UIRole = nameof(V_UIRole);
    public const string V_UIUnlock = nameof(V_UIUnlock);
    public const string V_UISign = nameof(V_UISign);
    public const string V_UIRank = nameof(V_UIRank);
    public const string V_UISetting = nameof(V_UISetting);
    public const string V_UILoading = nameof(V_UILoading);
    public const string V_UICanvas = nameof(V_UICanvas);
    public const string V_UIRedeemCode = nameof(V_UIRedeemCode);
    public const string V_UIGoodComment = nameof(V_UIGoodComment);




    public const string V_SDKInteractive = nameof(V_SDKInteractive);

    public const string V_Spawner = "V_Spawner";
    public const string V_ItemMrg = "V_ItemMrg";
    public const string V_BG = "V_BG";

    /// <summary>
    /// Event names built with nameof. The shop, check-in, settings and redeem-code screens share
    /// names with E_Shop, E_Sign, E_Setting and E_RedeemCode, but those screens do not reference
    /// these constants.
    /// </summary>
    public const string E_StartUp = nameof(E_StartUp);
    public const string E_GameStart = nameof(E_GameStart);
    public const string E_GameOver = nameof(E_GameOver);
    public const string E_End = nameof(E_End);
    public const string E_Restart = nameof(E_Restart);
    public const string E_Pause = nameof(E_Pause);
    public const string E_Resume = nameof(E_Resume);
    public const string E_Role = nameof(E_Role);
    public const string E_Shop = nameof(E_Shop);
    public const string E_GetRole = nameof(E_GetRole);
    public const string E_Unlock = nameof(E_Unlock);
    public const string E_Sign = nameof(E_Sign);
    public const string E_Setting = nameof(E_Setting);
    public const string E_RedeemCode = nameof(E_RedeemCode);
    public const string E_AboutUs = nameof(E_AboutUs);
    public const string E_GoodComment = nameof(E_GoodComment);



    public const string E_ShowLost = nameof(E_ShowLost);
    public const string E_Rank = nameof(E_Rank);



    public const string EB_Share = nameof(EB_Share);
    public const string EB_Rank = nameof(EB_Rank);
    public const string EB_NoAd = nameof(EB_NoAd);
    public const string EB_Rate = nameof(EB_Rate);
    public const string EB_Gift = nameof(EB_Gift);
    public const string EB_Video = nameof(EB_Video);
    public const string EB_Restore = nameof(EB_Restore);
    public const string EB_RoleClose = nameof(EB_RoleClose);
    public const string EB_ShopClose = nameof(EB_ShopClose);
    public const string EB_Sound = nameof(EB_Sound);
    public const string EB_Magnet = nameof(EB_Magnet);

    public const string E_UpdateScore = nameof(E_UpdateScore);
    public const string E_UpdateCoin = nameof(E_UpdateCoin);
    public const string E_TipsAnim = nameof(E_TipsAnim);
    public const string E_EnergyAnim = nameof(E_EnergyAnim);
    public const string E_SignTipsClose = nameof(E_SignTipsClose);
    public const string E_Perfect = nameof(E_Perfect);
    public const string E_ShowTrialBtn = nameof(E_ShowTrialBtn);
    public const string E_ShareAward = nameof(E_ShareAward);

    public const string E_ShareAwardPlane = nameof(E_ShareAwardPlane);

    public const string E_FreeTrial = nameof(E_FreeTrial);

    public const string EV_UpdateScore = nameof(EV_UpdateScore);
    public const string EV_UpdateCoin = nameof(EV_UpdateCoin);
    public const string EV_UpdataRole = nameof(EV_UpdataRole);
    public const string EV_NoMoney = nameof(EV_NoMoney);
    public const string EV_Unlock = nameof(EV_Unlock);
    public const string EV_UnlockGet = nameof(EV_UnlockGet);
    /// <summary>
    /// The only value whose text differs from its name: "Ev_Item" has a lowercase v, so any string
    /// built by hand for it must match that case.
    /// </summary>
    public const string EV_Item = "Ev_Item";
    public const string EV_Background = nameof(EV_Background);

    public const string E_EnterScene = nameof(E_EnterScene);
    public const string E_ExitScene = nameof(E_ExitScene);
    public const string E_SpawnBlock = nameof(E_SpawnBlock);
    public const string E_SpawnCoin = nameof(E_SpawnCoin);
    public const string E_SpawnTarget = nameof(E_SpawnTarget);

    /// <summary>
    /// EM_Item is a literal, while EM_Background uses nameof.
    /// </summary>
    public const string EM_Item = "EM_Item";
    public const string EM_Background = nameof(EM_Background);

    /// <summary>
    /// Several of these share their endings with public methods shown elsewhere, such as
    /// Shop.BuyDiams, Shop.PayClose, SignIn.HasVideo, SignIn.NoAwardAds and UISetting.OpenAboutUs.
    /// </summary>
    public const string ES_VersionName = nameof(ES_VersionName);
    public const string ES_PayClose = nameof(ES_PayClose);
    public const string ES_RemoveadAds = nameof(ES_RemoveadAds);
    public const string ES_BuyDiams = nameof(ES_BuyDiams);
    public const string ES_PayError = nameof(ES_PayError);
    public const string ES_RedeemCode = nameof(ES_RedeemCode);
    public const string ES_RedeemCodeErr = nameof(ES_RedeemCodeErr);
    public const string ES_ShowComment = nameof(ES_ShowComment);
    public const string ES_CommentBack = nameof(ES_CommentBack);
    public const string ES_IsComment = nameof(ES_IsComment);
    public const string ES_HasVideo = nameof(ES_HasVideo);
    public const string ES_NoAwardAds = nameof(ES_NoAwardAds);
    public const string ES_VideoBack = nameof(ES_VideoBack);
    public const string ES_OpenAboutUs = nameof(ES_OpenAboutUs);
    public const string ES_OpenShare = nameof(ES_OpenShare);
    public const string ES_TimeBack = nameof(ES_TimeBack);





    /// <summary>
    /// Page names are plain lowercase words, not nameof values. PAGE_SHOP and PAGE_SIGNIN equal the
    /// "shop" and "signin" literals that Shop and SignIn pass to GemManager and Saver, but those
    /// calls do not use these constants, so changing a value here leaves them as they are.
    /// </summary>
    public const string PAGE_HOME = "home";
    public const string PAGE_MAIN = "main";
    public const string PAGE_PAUSE = "pause";
    public const string PAGE_SHOP = "shop";
    public const string PAGE_SUCCESS = "success";
    /// <summary>
    /// The value is "failed", which differs from the constant's name ending.
    /// </summary>
    public const string PAGE_FAIL = "failed";
    public const string PAGE_GIFT = "gift";
    public const string PAGE_SIGNIN = "signin";
    public const string PAGE_restart = "restart";
    public const string PAGE_FREE = "free";
    public const string PAGE_NOACTION = "noaction";
    public const string PAGE_END = "end";
}
