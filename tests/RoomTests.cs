/*
 * Tests the mission 9 room pieces wired as the scene holds them, without the engine's input. Each
 * test calls pointer handlers and button methods directly, steps engine time for delays and
 * tweens, and checks the bag, saved operations, the tip and the chat. Most tests then Reset the
 * engine and rebuild the room, to check that saved operations restore the finished state on start.
 * TestMission records which of its methods the operations call by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>A room whose methods the operations call by name.</summary>
public class TestMission : MissionBase
{
    /// <summary>
    /// Names in call order; GetOrSetItem "OpenBox" calls PreOpenBox and then OpenBox, and
    /// GetSetItem "Shelf" calls Shelf1 when placing and Shelf0 when taking back.
    /// </summary>
    public List<string> m_Calls = new List<string>();
    public void PreOpenBox() { m_Calls.Add("PreOpenBox"); }
    public void OpenBox() { m_Calls.Add("OpenBox"); }
    public void Shelf1() { m_Calls.Add("Shelf1"); }
    public void Shelf0() { m_Calls.Add("Shelf0"); }
}

public class RoomTests : GameTest
{
    Window_Bag m_Bag;
    Window_Chat m_Chat;
    Window_CW m_CW;
    Text m_Tip;

    /// <summary>The game's root, windows and tips, as the scene holds them.</summary>
    void StartRoom()
    {
        // Same wiring as the example scene's BuildScene, with three bag slots instead of four;
        // chat, window and tip start hidden.
        Make<GameManager>("GameManager");
        Image[] slots = { Make<Image>("Slot0"), Make<Image>("Slot1"), Make<Image>("Slot2") };
        m_Bag = Make<Window_Bag>("Window_Bag", b => b.m_Slots = slots);
        m_Chat = Make<Window_Chat>("Window_Chat", c => c.m_Text = Make<Text>("ChatText"), false);
        m_CW = Make<Window_CW>("Window_CW", c => c.m_Text = Make<Text>("CWText"), false);
        Make<WindowManager>("WindowManager", w => w.m_Windows = new MonoBehaviour[] { m_Bag, m_Chat, m_CW });
        m_Tip = Make<Text>("Tip", null, false);
        Make<UIRoot>("UIRoot", u => u.m_TopText = m_Tip);
    }

    static string Line(string id)
    {
        // A text equal to its id is treated as missing, so Line fails for ids that have no line.
        string text = GameDataManager.GetText(id);
        Assert.NotEqual(id, text);
        return text;
    }

    /// <summary>
    /// Null while the tip is hidden; only the tip's own active flag is checked.
    /// </summary>
    string Tip { get { return m_Tip.gameObject.activeSelf ? m_Tip.text : null; } }
    string Chat { get { return m_Chat.gameObject.activeSelf ? m_Chat.m_Text.text : null; } }
    /// <summary>
    /// Closing the chat by clicking it is what fires drama-finished callbacks.
    /// </summary>
    void CloseChat() { m_Chat.OnPointerClick(Pointer); }

    void Give(string item)
    {
        // The item is added and then selected; the selected item, not the whole bag, is what
        // "needs item" checks use.
        m_Bag.GetItem(GameDataManager.GetItemInfo(item), true, true);
        m_Bag.Btn_SelectItem(GameDataManager.Data.m_BagItems.IndexOf(item));
    }

    static Image Hidden(string name, bool tappable = false)
    {
        // Invisible (alpha 0) and untappable unless asked for.
        return Make<Image>(name, i => { i.color = new Color(1, 1, 1, 0); i.raycastTarget = tappable; });
    }

    [Fact]
    public void TakingAndUsingAThingNeedsItsOperationAndItemThenChangesTheRoom()
    {
        StartRoom();
        TestMission mission = Make<TestMission>("Mission");
        Image lid = Make<Image>("Lid");
        Image coin = Hidden("Coin");
        PopBase pop = Make<PopBase>("BoxPop");
        bool dramaDone = false;
        // A factory, so the same box can be rebuilt after Reset.
        Func<GetOrSetItem> makeBox = () => Make<GetOrSetItem>("Box", g =>
        {
            g.m_OperationName = "OpenBox";
            g.m_NeedOperationName = "Unlocked";
            g.m_NeedOperatioTextId = "2903";
            g.m_NeedItemName = "Hammer";
            g.m_ItemDestroy = true;
            g.m_FloatingTextId = "2901";
            g.m_GetItemName = new[] { "Coin" };
            g.m_HideImages = new[] { lid };
            g.m_ShowImages = new[] { coin };
            g.m_DelayStart = 1;
            g.m_finishTextId = "2902";
            g.m_DramaTextId = "223";
            g.m_DramaFinishedCallBack = () => dramaDone = true;
            g.m_closePop = pop;
        });
        GetOrSetItem box = makeBox();
        // One frame lets the components start before the first tap.
        Engine.Frame(0.02f);
        pop.Btn_Open();

        // Without the Unlocked operation, the tap only shows m_NeedOperatioTextId's line, 2903.
        box.OnPointerClick(Pointer);
        Assert.Equal(Line("2903"), Tip);
        GameDataManager.SaveOperationData("Unlocked");
        // The operation is met but Rope is selected, so the tip shows the floating text 2901,
        // m_Value stays 0 and no mission method is called.
        Give("Rope");
        box.OnPointerClick(Pointer);
        Assert.Equal(Line("2901"), Tip);
        Assert.Equal(0, box.m_Value);
        Assert.Empty(mission.m_Calls);

        Give("Hammer");
        // With Hammer selected, Hammer is used up, Coin is added, OpenBox is saved and PreOpenBox
        // runs at once, while the lid still shows.
        box.OnPointerClick(Pointer);
        Assert.Equal(new[] { "Rope", "Coin" }, GameDataManager.Data.m_BagItems);
        Assert.True(GameDataManager.GetOperationData("OpenBox"));
        Assert.Equal(new[] { "PreOpenBox" }, mission.m_Calls);
        Assert.Equal(1, lid.color.a);
        // After the 1 s start delay and the fades, OpenBox runs, the lid is gone, the coin is
        // shown, the finish tip and drama chat appear and the popup closes.
        Engine.Run(1.6f);
        Assert.Equal(new[] { "PreOpenBox", "OpenBox" }, mission.m_Calls);
        Assert.Equal(0, lid.color.a);
        Assert.Equal(1, coin.color.a);
        Assert.Equal(Line("2902"), Tip);
        Assert.Equal(Line("223"), Chat);
        Assert.False(pop.gameObject.activeSelf);
        // The drama callback waits for the chat to be closed.
        Assert.False(dramaDone);
        CloseChat();
        Assert.True(dramaDone);

        // With OpenBox saved, the rebuilt room shows the opened state after one frame; here the
        // mission is made after the box, the reverse of the order above.
        Engine.Reset();
        StartRoom();
        lid = Make<Image>("Lid");
        coin = Hidden("Coin");
        makeBox();
        Make<TestMission>("Mission");
        Engine.Frame(0.02f);
        Assert.Equal(0, lid.color.a);
        Assert.Equal(1, coin.color.a);
    }

    [Fact]
    public void TakeAndPlaceAlternatesOnEachValidTap()
    {
        StartRoom();
        TestMission mission = Make<TestMission>("Mission");
        Image book = Hidden("BookOnShelf");
        Func<GetSetItem> makeShelf = () => Make<GetSetItem>("Shelf", g =>
        {
            g.m_OperationName = "Shelf";
            g.m_ItemName = "Book";
            g.m_NeedItemName = "Book";
            g.m_FloatingTextId = "2903";
            g.m_VisiableImages = new[] { book };
        });
        GetSetItem shelf = makeShelf();
        Engine.Frame(0.02f);

        // No Book is selected, so the tap shows floating text 2903 and nothing changes.
        shelf.OnPointerClick(Pointer);
        Assert.Equal(Line("2903"), Tip);
        Assert.Equal(0, shelf.m_Value);
        Give("Book");
        // Placing sets m_Value 1, takes Book from the bag and shows it on the shelf; the next tap
        // takes it back and hides it.
        shelf.OnPointerClick(Pointer);
        Assert.Equal(1, shelf.m_Value);
        Assert.Empty(GameDataManager.Data.m_BagItems);
        Assert.Equal(1, book.color.a);
        shelf.OnPointerClick(Pointer);
        Assert.Equal(0, shelf.m_Value);
        Assert.Equal(new[] { "Book" }, GameDataManager.Data.m_BagItems);
        Assert.Equal(0, book.color.a);
        Assert.Equal(new[] { "Shelf1", "Shelf0" }, mission.m_Calls);
        // Selecting Book again and tapping places it once more, and the rebuilt room below shows
        // that placed state.
        m_Bag.Btn_SelectItem(0);
        shelf.OnPointerClick(Pointer);

        Engine.Reset();
        StartRoom();
        book = Hidden("BookOnShelf");
        makeShelf();
        Make<TestMission>("Mission");
        Engine.Frame(0.02f);
        Assert.Equal(1, book.color.a);
    }

    [Fact]
    public void SpeakerOpensWithTheScrewdriverAndGivesTheMagnetOnce()
    {
        StartRoom();
        Make<TestMission>("Mission");
        Func<SpeakersPop> makeSpeaker = () =>
        {
            Image magnetBut = Hidden("GetMagnetBut");
            SpeakersPop p = Make<SpeakersPop>("SpeakersPop", s =>
            {
                s.SpeakersBack = Make<Image>("SpeakersBack");
                s.SpeakersBackOpen = Make<Image>("SpeakersBackOpen", null, false);
                s.OpenBut = Make<Image>("OpenBut");
                s.GetMagnetBut = magnetBut;
                s.SpeakerNull = Make<Image>("SpeakerNull", null, false);
            }, false);
            GetOrSetItem take = magnetBut.gameObject.AddComponent<GetOrSetItem>();
            take.m_OperationName = "GetMagnet";
            take.m_GetItemName = new[] { "M9Magnet" };
            take.m_closePop = p;
            return p;
        };
        SpeakersPop pop = makeSpeaker();
        Engine.Frame(0.02f);

        // Opening the speaker shows tip 2901.
        pop.Btn_Open();
        Assert.Equal(Line("2901"), Tip);
        // Without the boltdriver, IWantMagnet only shows chat 225 and saves nothing.
        pop.IWantMagnet();
        Assert.Equal(Line("225"), Chat);
        Assert.False(GameDataManager.GetOperationData("OpenTheSpeaker"));
        // With M9Boltdriver the back opens, only the magnet button takes taps, the boltdriver is
        // used up and OpenTheSpeaker is saved.
        Give("M9Boltdriver");
        pop.IWantMagnet();
        Assert.True(pop.SpeakersBackOpen.gameObject.activeSelf);
        Assert.True(pop.GetMagnetBut.raycastTarget && !pop.OpenBut.raycastTarget);
        Assert.Empty(GameDataManager.Data.m_BagItems);
        Assert.True(GameDataManager.GetOperationData("OpenTheSpeaker"));

        // Taking the magnet adds M9Magnet and closes the popup through m_closePop.
        pop.GetMagnetBut.GetComponent<GetOrSetItem>().OnPointerClick(Pointer);
        Assert.Equal(new[] { "M9Magnet" }, GameDataManager.Data.m_BagItems);
        Assert.False(pop.gameObject.activeSelf);

        // With both operations saved, the reopened speaker shows the empty back and neither button
        // takes taps.
        Engine.Reset();
        StartRoom();
        Make<TestMission>("Mission");
        pop = makeSpeaker();
        Engine.Frame(0.02f);
        pop.Btn_Open();
        Assert.False(pop.GetMagnetBut.raycastTarget || pop.OpenBut.raycastTarget);
        Assert.True(pop.SpeakerNull.gameObject.activeSelf);
        Assert.False(pop.SpeakersBackOpen.gameObject.activeSelf);
    }

    MazeChestPop MakeMaze()
    {
        // The controls, Next and Reset start inactive; the magnet is parented under the controls
        // after it has been made.
        GameObject ctrl = new GameObject("MazeCtrl");
        ctrl.SetActive(false);
        GameObject next = new GameObject("NextBut"), reset = new GameObject("ResetBut");
        next.SetActive(false);
        reset.SetActive(false);
        Image key = Hidden("Key");
        Magnet magnet = Make<Magnet>("Magnet", m =>
        {
            m.m_MyMove = ctrl;
            m.ResetBtn = reset;
            m.NextBtn = next;
            m.m_Key = key;
        });
        // StarKey doubles as the popup's m_MyMagnet.
        magnet.StarKey = magnet.gameObject.AddComponent<Image>();
        magnet.transform.SetParent(ctrl.transform);
        return Make<MazeChestPop>("MazeChestPop", p =>
        {
            p.m_ShowCtrol = ctrl;
            p.NextBut = next;
            p.ResetBut = reset;
            p.m_Key = Make<Image>("ChestKey");
            p.m_ReallyKey = key;
            p.OpenBut = Make<Image>("OpenBut");
            p.m_MyMagnet = magnet.StarKey;
        }, false);
    }

    [Fact]
    public void MazeStartsWithTheMagnetMovesWhileHeldAndFreesTheKeyAtTheExit()
    {
        StartRoom();
        MazeChestPop maze = MakeMaze();
        Magnet magnet = Magnet.Instance;
        RightButton right = Make<RightButton>("Right", b => { b.m_Magnet = magnet.gameObject; b.m_MyButton = Make<Image>("RightImage"); });
        UpButton up = Make<UpButton>("Up", b => { b.m_Magnet = magnet.gameObject; b.m_MyButton = Make<Image>("UpImage"); });
        maze.Open();

        // Without the magnet the maze shows chat 222 and tip 2903 and keeps the controls hidden.
        maze.IClickMaze();
        Assert.Equal(Line("222"), Chat);
        Assert.Equal(Line("2903"), Tip);
        Assert.False(maze.m_ShowCtrol.activeSelf);
        Give("M9Magnet");
        // With M9Magnet the controls and buttons appear, the chest key hides, the open button
        // stops taking taps, the magnet is used up and PCM9UseKMagnet is saved.
        maze.IClickMaze();
        Assert.True(maze.m_ShowCtrol.activeSelf && maze.NextBut.activeSelf && maze.ResetBut.activeSelf);
        Assert.False(maze.m_Key.gameObject.activeSelf || maze.OpenBut.raycastTarget);
        Assert.Empty(GameDataManager.Data.m_BagItems);
        Assert.True(GameDataManager.GetOperationData("PCM9UseKMagnet"));

        // The magnet moves only while a button is held: 1 s right gives x 0.2 and 0.5 s up gives y
        // 0.1, matching 0.2 units per held second, and the last second after release adds nothing.
        right.OnPointerDown(Pointer);
        Engine.Run(1);
        right.OnPointerUp(Pointer);
        up.OnPointerDown(Pointer);
        Engine.Run(0.5f);
        up.OnPointerUp(Pointer);
        Engine.Run(1);
        Assert.Equal(0.2f, magnet.transform.localPosition.x, 3);
        Assert.Equal(0.1f, magnet.transform.localPosition.y, 3);
        maze.ResetGame();
        // ResetGame puts the magnet image back at anchored position (-253.8558, -154).
        Assert.Equal(new Vector2(-253.8558f, -154), maze.m_MyMagnet.rectTransform.anchoredPosition);

        CloseChat();
        // Reaching Exit saves M9KeyOut, shows chat 223 and hides Next and Reset.
        Physics2D.Touch(magnet.gameObject, new GameObject("Exit"));
        Assert.True(GameDataManager.GetOperationData("M9KeyOut"));
        Assert.Equal(Line("223"), Chat);
        Assert.False(maze.NextBut.activeSelf || maze.ResetBut.activeSelf);
        // The key fades in within 0.6 s but takes taps only after the chat closes; the controls
        // hide then too.
        Engine.Run(0.6f);
        Assert.Equal(1, maze.m_ReallyKey.color.a);
        Assert.False(maze.m_ReallyKey.raycastTarget);
        CloseChat();
        Assert.True(maze.m_ReallyKey.raycastTarget);
        Assert.False(maze.m_ShowCtrol.activeSelf);

        // With M9KeyOut saved, the reopened maze shows the key ready and tappable, the magnet
        // image invisible and the controls hidden.
        Engine.Reset();
        StartRoom();
        maze = MakeMaze();
        maze.Open();
        Engine.Run(0.6f);
        Assert.True(maze.m_ReallyKey.raycastTarget);
        Assert.Equal(1, maze.m_ReallyKey.color.a);
        Assert.Equal(0, maze.m_MyMagnet.color.a);
        Assert.False(maze.m_ShowCtrol.activeSelf || maze.NextBut.activeSelf);
    }

    [Fact]
    public void SkippingTheMazeCostsItsGoldOrSaysTheGoldIsNotEnough()
    {
        StartRoom();
        MazeChestPop maze = MakeMaze();
        maze.Open();
        GameDataManager.Gold = GameDataManager.breakGold[4] - 1;
        maze.NextLevel();
        Assert.True(m_CW.gameObject.activeSelf);
        Assert.Equal(Line("3001"), m_CW.m_Text.text);
        Assert.Equal(GameDataManager.breakGold[4] - 1, GameDataManager.Gold);
        Assert.False(GameDataManager.GetOperationData("M9CostGold"));

        // With breakGold[4]+5 gold, exactly breakGold[4] is paid, leaving 5, and M9CostGold is
        // saved.
        GameDataManager.Gold = GameDataManager.breakGold[4] + 5;
        maze.NextLevel();
        Assert.Equal(5, GameDataManager.Gold);
        Assert.True(GameDataManager.GetOperationData("M9CostGold"));
        Assert.Equal(Line("223"), Chat);
    }

    LightingPanel MakeLightPanel(GameObject darkRoom)
    {
        return Make<LightingPanel>("LightingPanel", p =>
        {
            p.m_OperationName = "PCM9LightingPanel";
            p.m_LeftLine = new GameObject("LeftLine");
            p.m_RightLine = new GameObject("RightLine");
            // Same starting x as in the example scene; a wrong fix must return the line exactly
            // here.
            p.m_RightLine.transform.localPosition = new Vector3(-4.059982f, 0, 0);
            p.m_MyLeftBut = Make<Image>("LeftBut");
            p.m_MyRightBut = Make<Image>("RightBut");
            p.m_MyDarkRoom = darkRoom;
            p.m_SwitchOn = Make<Image>("SwitchOn", null, false);
            p.m_SwitchOff = Make<Image>("SwitchOff");
        }, false);
    }

    static void Press(Action button, int times)
    {
        // Each press is followed by 0.6 s so the button's tween ends and it takes taps again.
        for (int n = 0; n < times; n++)
        {
            button();
            Engine.Run(0.6f);
        }
    }

    [Fact]
    public void LightPanelFixesTheLightOnlyWithBothLinesOnStepThree()
    {
        StartRoom();
        FixLighting flicker = Make<FixLighting>("DarkRoom");
        Image dark = flicker.gameObject.AddComponent<Image>();
        LightingPanel panel = MakeLightPanel(flicker.gameObject);
        panel.Btn_Open();

        // The left button stops taking taps during its 0.6 s move; one press puts the left line at
        // y 19.6.
        panel.IClickLeftBut();
        Assert.False(panel.m_MyLeftBut.raycastTarget);
        Engine.Run(0.6f);
        Assert.True(panel.m_MyLeftBut.raycastTarget);
        Assert.Equal(19.6f, panel.m_LeftLine.transform.localPosition.y, 2);
        // Five presses in all bring the left line back to y 0.
        Press(panel.IClickLeftBut, 4);
        Assert.Equal(0, panel.m_LeftLine.transform.localPosition.y);

        // Left on step 2 and right on step 3 (y 54.07) is a wrong pair: the switch lights briefly,
        // then both lines go back to their start and the room stays dark.
        Press(panel.IClickLeftBut, 2);
        Press(panel.IClickRightBut, 3);
        Assert.Equal(54.07f, panel.m_RightLine.transform.localPosition.y, 2);
        panel.IsFixed();
        Assert.True(panel.m_SwitchOn.gameObject.activeSelf);
        Engine.Run(0.6f);
        Assert.False(panel.m_SwitchOn.gameObject.activeSelf);
        Assert.True(panel.m_SwitchOff.gameObject.activeSelf);
        Assert.Equal(0, panel.m_LeftLine.transform.localPosition.y);
        Assert.Equal(new Vector3(-4.059982f, 0, 0).ToString(), panel.m_RightLine.transform.localPosition.ToString());
        Assert.True(flicker.gameObject.activeSelf);

        // Both lines on step three fix it: the dark room and panel close, the operation is saved
        // and tip 2902 shows.
        Press(panel.IClickLeftBut, 3);
        Press(panel.IClickRightBut, 3);
        panel.IsFixed();
        Assert.False(flicker.gameObject.activeSelf || panel.gameObject.activeSelf);
        Assert.True(GameDataManager.GetOperationData("PCM9LightingPanel"));
        Assert.Equal(Line("2902"), Tip);
        // The dark image's alpha no longer changes once it is fixed.
        float alpha = dark.color.a;
        Engine.Run(2);
        Assert.Equal(alpha, dark.color.a);
    }

    [Fact]
    public void RingLockTurnsTheOtherRingsAndOpensOnTheKey()
    {
        StartRoom();
        Transform[] rings = { new GameObject("Ring0").transform, new GameObject("Ring1").transform, new GameObject("Ring2").transform };
        Locked lockPop = Make<Locked>("Locked", l =>
        {
            l.m_OperationName = "M9LockOpen";
            l.m_Key = new[] { 1, 2, 1 };
            l.m_MyKey = new int[3];
            l.m_MaxKey = 4;
            l.m_Trans = rings;
            l.m_Power = -90;
        }, false);

        // Opening the lock shows chat 221.
        lockPop.Btn_Open();
        Assert.Equal(Line("221"), Chat);
        Assert.True(lockPop.gameObject.activeSelf);
        // Tapping ring 0 turns rings 1 and 2 by one step each: keys {0,1,1}, angles 0, -90, -90
        // after the 0.2 s turn.
        lockPop.Btn_TriggerClick(0);
        Engine.Run(0.2f);
        Assert.Equal(new[] { 0, 1, 1 }, lockPop.m_MyKey);
        Assert.Equal(new[] { 0f, -90f, -90f }, Array.ConvertAll(rings, r => r.eulerAngles.z));
        lockPop.LockReset();
        Engine.Run(0.2f);
        Assert.Equal(new[] { 0, 0, 0 }, lockPop.m_MyKey);
        Assert.Equal(new[] { 0f, 0f, 0f }, Array.ConvertAll(rings, r => r.eulerAngles.z));

        // Ring 0 gives {0,1,1} and then ring 2 gives {1,2,1}, the key, which saves M9LockOpen and
        // closes the lock.
        lockPop.Btn_TriggerClick(0);
        Assert.False(GameDataManager.GetOperationData("M9LockOpen"));
        lockPop.Btn_TriggerClick(2);
        Assert.True(GameDataManager.GetOperationData("M9LockOpen"));
        Assert.False(lockPop.gameObject.activeSelf);
    }

    [Fact]
    public void MissionNineShowsTheDarkRoomUntilFixedAndGoesOnToSceneNine()
    {
        StartRoom();
        GameObject dark = new GameObject("DarkRoom");
        dark.SetActive(false);
        Mission9 mission = Make<Mission9>("Mission9", m => { m.m_MyPanel = dark; m.m_MissionName = MissionName.Mission9; });
        // On its first frame Mission9 becomes the current mission and shows its dark room.
        Engine.Frame(0.02f);
        Assert.Same(mission, MissionManager.Instance.m_MissionNow);
        Assert.True(dark.activeSelf);

        // Btn_Next saves M9Finish and Mission1Finish "9" and loads build index 9 by the next
        // frame.
        mission.Btn_Next();
        Engine.Frame(0.02f);
        Assert.Equal(9, SceneManager.GetActiveScene().buildIndex);
        Assert.True(GameDataManager.GetOperationData("M9Finish"));
        Assert.Equal("9", GameDataManager.Data.m_Settings["Mission1Finish"]);

        // With the panel fixed, the dark room is already left hidden when Make returns, before any
        // frame has run.
        GameDataManager.SaveOperationData("PCM9LightingPanel");
        Engine.Reset();
        StartRoom();
        dark = new GameObject("DarkRoom");
        dark.SetActive(false);
        Make<Mission9>("Mission9", m => m.m_MyPanel = dark);
        Assert.False(dark.activeSelf);
    }
}
