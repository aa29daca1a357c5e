// The three scenes the game loads, built from their root scripts, with the few links that placeholders
// cannot make: shared singletons, the seven seats, each popup's panel and script on one object, the
// objects a scene starts with hidden, and the clip events of the Animator states the scripts play.
using System;
using System.Reflection;
using AssemblyCSharp;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("login_scene", Login);
        Engine.RegisterScene("choose_scene", Lobby);
        Engine.RegisterScene("TeenPattiGamePlay", Table);
        Engine.AddClipEvent("See State", typeof(ShowCardNoAnimation), "ShowCards");
        Engine.AddClipEvent("See State Joker", typeof(ShowCardNoAnimation), "ShowCardsJoker");
        Engine.AddClipEvent("ChalViewHide State", typeof(ChalView), "chalViewHideAnimFinished");
        for (int i = 0; i < 5; i++) Engine.AddClipEvent("Winner State" + i, typeof(PotPanel), "WinnerAnimEnd");
        Engine.AddClipEvent("sparkle", typeof(StarImageScript), "AnimEnd");
    }

    /// <summary>The first scene holds the persistent singletons; a second copy of one destroys itself.</summary>
    static void Login(SceneBuilder s)
    {
        s.Add<GameController>();
        s.Add<PhotonManager>();
        s.Add<SoundManager>();
        s.Add<LogManager>();
        s.Add<OSNotificationManager>();
        s.Add<LoginSceneScript>();
    }

    static void Lobby(SceneBuilder s)
    {
        var lobby = s.Add<ChooseGameSceneScript>();
        var popups = s.Share(s.Add<ChoosePopScript>("Popups"));
        popups.gameObject.SetActive(false);
        s.Share(s.Add<IAPPurchaser>());
        s.Add<AddMobScript>();
        lobby.WaitPanel = SceneBuilder.Child(lobby, "WaitPanel");
        SceneBuilder.Child(lobby.WaitPanel.transform, "Background");
        SceneBuilder.Child(lobby.WaitPanel.transform, "Dots");
        Hide(s, lobby, "LoginOverlay", "BonusOverlay", "ReConnectPopup", "WithdrawPopup", "InfoPopup", "TransactionPanel", "VariationPanel", "WaitForGameStart", "GetBonusImg",
            "TypeBackgroundPanel", "HidePanel1", "HidePanel2", "HidePanel3", "HidePanel4");
        Panels(s, popups, "SettingPopup:PopSetting", "BuyPopup:BuyPopups", "AboutPopup:AboutUsPopup", "SupportPopup:SupportUsPopup",
            "PrivateTablePopup:PrivateTablePopupScript", "MessagePopupObject:MessagePopup", "EnterCodePopup:EnterCodepopupScript",
            "InboxPopups:InboxPopupScript", "InvitePopups:InvitePopup", "ComingSoonPopup:CommingSoonScript", "BonusPoupPopup:BonusPopupScript",
            "UpdatePopup:UpdatepopupScript", "NotBotPopup:BotNotAvailablePopupScript", "GiftPopup:GiftPopupScript", "VipCloubPopup:Vipclubscript",
            "RangePopup:RangePopupScript", "BlockUserPopup:BlockPopupScript", "AvtarPopup:AvtarPopupScript", "BankPopup:BankPopupScript");
        Hide(s, popups, "CoinLimitPopup", "VipBuyScript");
        s.AddTo<CoinBigPopupScript>(popups.CoinLimitPopup.transform);
        // Prefabs are objects out of the scene that scripts copy: the list cells, and the private table slider's tick with its label.
        GameObject prefabs = s.Root("Prefabs");
        prefabs.SetActive(false);
        popups.PrivateTablePopupScript.MeasurementTape = SceneBuilder.Child(prefabs.transform, "MeasurementTape");
        SceneBuilder.Child(popups.PrivateTablePopupScript.MeasurementTape.transform, "Label");
        Lists(prefabs, (popups.BuyPopups, typeof(BuyListScript), typeof(VipBuyItemScript)),
            (popups.InboxPopupScript, typeof(NotificationListScript), typeof(NotificationListItemScript)),
            (popups.AvtarPopupScript, typeof(AvtarListScript), typeof(AvtarImageScript)),
            (popups.RangePopupScript, typeof(RangeScript), typeof(RangeItemScript)));
        Typed(s, popups.PrivateTablePopupScript, popups.EnterCodepopupScript);
        popups.BankPopupScript.mainSlider = s.AddChild<Slider>(popups.BankPopupScript, "mainSlider");
        popups.BankPopupScript.mainSlider.maxValue = 100;
        popups.PopSetting.btnSound = Switch(s, popups.PopSetting, "btnSound");
        popups.PopSetting.btnVibrate = Switch(s, popups.PopSetting, "btnVibrate");
    }

    /// <summary>A settings switch: a button whose image has the icon sprite that the popup swaps.</summary>
    static Button Switch(SceneBuilder s, Component owner, string name)
    {
        Button b = s.AddChild<Button>(owner, name);
        b.image.sprite = Resources.Load<Sprite>("notification2");
        return b;
    }

    /// <summary>Each popup's list script on a child of the popup, and the cell prefab it copies, holding the cell script.</summary>
    static void Lists(GameObject prefabs, params (Component popup, Type list, Type cell)[] lists)
    {
        foreach (var (popup, list, cell) in lists)
        {
            GameObject prefab = SceneBuilder.Child(prefabs.transform, cell.Name);
            prefab.AddComponent(cell);
            list.GetField("CellPrefab").SetValue(SceneBuilder.Child(popup, list.Name).AddComponent(list), prefab);
        }
    }

    /// <summary>The owners' EnterCodeText is the text of an input field that the player types into.</summary>
    static void Typed(SceneBuilder s, params Component[] owners)
    {
        foreach (Component owner in owners)
        {
            Text shown = s.AddChild<Text>(owner, "EnterCodeText");
            owner.GetType().GetField("EnterCodeText").SetValue(owner, shown);
            s.AddTo<InputField>(shown).textComponent = shown;
        }
    }

    static void Table(SceneBuilder s)
    {
        var game = s.Add<TeenPattiController>();
        s.AddTo<PhotonView>(game);
        game.TableController = s.Share(s.Add<TableController>());
        game.TableController.AnimPotPanel = s.AddChild<PotPanelPlaceholder>(game.TableController, "AnimPotPanel").gameObject;
        game.PlayerController0 = s.Add<MyPlayerController>("Player0");
        game.PlayerController1 = s.Add<PlayerController>("Player1");
        game.PlayerController2 = s.Add<PlayerController>("Player2");
        game.PlayerController3 = s.Add<PlayerController>("Player3");
        game.PlayerController4 = s.Add<PlayerController>("Player4");
        game.PlayerController5 = s.Add<PlayerController>("Player5");
        game.PlayerController6 = s.Add<PlayerController>("Player6");
        foreach (PlayerController seat in new[] { game.PlayerController0, game.PlayerController1, game.PlayerController2,
            game.PlayerController3, game.PlayerController4, game.PlayerController5, game.PlayerController6 })
        {
            s.AddTo<DisabledState>(seat);
            seat.WinnerSparkleImage = s.AddChild<StarImageScript>(seat, "WinnerSparkleImage").gameObject;
            seat.CardAnimator = s.AddChild<Animator>(seat, "CardAnimator");
            seat.ShowAnimation = s.AddTo<ShowCardNoAnimation>(seat.CardAnimator);
        }
        GameObject coins = s.Root("CoinPanel");
        for (int i = 0; i < 7; i++) SceneBuilder.Child(coins.transform, "Chips" + i);
        // The event message popup shows and hides its own panel with itself.
        GameObject messagePanel = SceneBuilder.Child(game, "EventMessagePanel");
        messagePanel.SetActive(false);
        game.EventMessagePopup = s.AddChild<EventMessagePopup>(messagePanel.transform, "EventMessagePopup");
        var popups = s.Add<PopupHandler>();
        game.TableController.ChatButton = s.AddChild<Button>(game.TableController, "ChatButton");
        game.TableController.ChatButton.onClick.AddListener(popups.ShowChatPopup);
        Hide(s, game.TableController, "WithdrawPopup", "InfoPopup", "Overlay", "SideShowToView");
        // The answers to a side show asked of the player sit in its panel.
        Transform sideShow = game.TableController.SideShowToView.transform;
        game.TableController.SideAccept = s.AddChild<Button>(sideShow, "SideAccept");
        game.TableController.SideShowReject = s.AddChild<Button>(sideShow, "SideShowReject");
        game.TableController.SideShowToProgress = s.AddChild<Image>(sideShow, "SideShowToProgress");
        Panels(s, popups, "MenuPopup:MenuPopupInstance", "ChatPopup:ChatPopupInstance", "InformationPopup:InformationPopupInstance",
            "SettingPopup:SettingPopupInstance", "AboutPopup:AboutUsPopup", "SupportPopup:SupportUsPopup", "BuyPopup:BuyPopupScript",
            "MessagePopupObject:MessagePopup", "BotNotAvailabelPopup:BotNotAvailablePopupScript");
        popups.SettingPopupInstance.btnSound = Switch(s, popups.SettingPopupInstance, "btnSound");
        popups.SettingPopupInstance.btnVibrate = Switch(s, popups.SettingPopupInstance, "btnVibrate");
        s.Share(s.Add<IAPPurchaser>());
        GameObject prefabs = s.Root("Prefabs");
        prefabs.SetActive(false);
        Lists(prefabs, (popups.BuyPopupScript, typeof(BuyListScript), typeof(VipBuyItemScript)));
    }

    /// <summary>Objects the scene starts with hidden, made now so that they are not filled as shown ones.</summary>
    static void Hide(SceneBuilder s, Component owner, params string[] fields)
    {
        foreach (string name in fields)
        {
            FieldInfo f = owner.GetType().GetField(name);
            Type t = f.FieldType;
            GameObject go = SceneBuilder.Child(owner, name);
            go.SetActive(false);
            f.SetValue(owner, t == typeof(GameObject) ? go : (object)go.AddComponent(t));
        }
    }

    /// <summary>Each "panel:script" pair of a popup root: the script sits on its panel's object, hidden until shown.</summary>
    static void Panels(SceneBuilder s, Component root, params string[] pairs)
    {
        foreach (string pair in pairs)
        {
            string[] names = pair.Split(':');
            FieldInfo panel = root.GetType().GetField(names[0]), script = root.GetType().GetField(names[1]);
            GameObject go = SceneBuilder.Child(root, names[0]);
            go.SetActive(false);
            Component c = s.Share((Component)go.AddComponent(script.FieldType));
            script.SetValue(root, c);
            panel.SetValue(root, panel.FieldType == typeof(GameObject) ? go : (object)go.AddComponent(panel.FieldType));
        }
    }
}
