// Unity's part: the objects of the two scenes, TitleScene and GameScene, with the inspector fields their
// scripts read. The object made first updates first (TitleCtrl and GameController read the keys).
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Scenes
{
    /// <summary>
    /// Only registers the builders; Engine.LoadScene runs one after destroying the previous scene's
    /// objects.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("TitleScene", BuildTitle);
        Engine.RegisterScene("GameScene", BuildGame);
    }

    /// <summary>
    /// Each scene gets one camera tagged MainCamera at z -10, so Camera.main finds it. Any scripts
    /// given are added after the Camera component, in the order passed.
    /// </summary>
    static void Camera(params System.Type[] scripts)
    {
        GameObject cam = Obj("Main Camera", null, NameTag.MainCamera);
        cam.transform.position = new Vector3(0f, 0f, -10f);
        Add<Camera>(cam, c => c.orthographicSize = CmrCtrl.SIZE_DEFAULT);
        foreach (System.Type t in scripts)
        {
            cam.AddComponent(t);
        }
    }

    /// <summary>
    /// Fills a screen's UI sound fields with the scene's folder object and the select, open and
    /// close prefabs, looked up by name.
    /// </summary>
    static SeCtrlForUIProc UISound(GameObject go, GameObject folder)
    {
        return Add<SeCtrlForUIProc>(go, s =>
        {
            s.FolderSE = folder;
            s.seSelect = Prefabs.Get("seSelect");
            s.seOpen = Prefabs.Get("seOpen");
            s.seClose = Prefabs.Get("seClose");
        });
    }

    /// <summary>The menu with its sub-screens (options, key configuration, save slots, new game, guide), all hidden.</summary>
    static GameObject Menu(string name, bool isTitle, Transform canvas, GameObject folder)
    {
        // The menu object is made before its sub-screens, but its MenuProc is added last, once
        // every object it refers to exists.
        GameObject menu = Obj(name);
        // One back image and two selectors are shared. optSelector goes to options, save slots and
        // new game, so those screens all move the same image.
        Image optBack = UIImage("OptBack", canvas, false);
        Image optSelector = UIImage("OptSelector", canvas, false);
        Image keySelector = UIImage("KeySelector", canvas, false);

        // Title objects get a T suffix, so the names differ between the two scenes.
        GameObject option = Obj(isTitle ? "OptionCtrlT" : "OptionCtrl");
        UISound(option, folder);
        Add<OptionProc>(option, o =>
        {
            o.isTitle = isTitle;
            o.TextOpt = UIText("OptionText", canvas, "", false);
            o.selector = optSelector;
            o.selectIcon = UIImage("OptSelectIcon", canvas);
            o.sampleSE = Prefabs.Get("seSample");
            o.FolderSE = folder;
        });

        GameObject keySet = Obj(isTitle ? "KeySetCtrlT" : "KeySetCtrl");
        UISound(keySet, folder);
        Add<KeySetProc>(keySet, k =>
        {
            k.isTitle = isTitle;
            k.TextKey = UIText("KeyConfigText", canvas, "", false);
            k.selector = keySelector;
        });

        // Stays null in GameScene, so MenuProc there gets a null loadGameCtrl.
        GameObject loadGame = null;
        // NewGameCtrl exists in both scenes but has scripts only in the title. In GameScene it is
        // an empty object that is still hidden below.
        GameObject newGame = Obj("NewGameCtrl");
        if (isTitle)
        {
            loadGame = Obj("LoadGameCtrl");
            UISound(loadGame, folder);
            Add<LoadGameCtrl>(loadGame, l =>
            {
                l.TextOpt = UIText("SaveDataText", canvas, "", false);
                l.selector = optSelector;
                l.selectIcon = UIImage("SaveSelectIcon", canvas);
                l.SelectYN = Prefabs.Get("SelectYN");
                // The delete-confirmation text is fixed here and starts hidden.
                l.msgDelData = UIText("DeleteMsgText", canvas, "このデータをけしますか？", false).gameObject;
            });
            UISound(newGame, folder);
            Add<NewGameProc>(newGame, n =>
            {
                n.TextOpt = UIText("NewGameText", canvas, "", false);
                n.selector = optSelector;
                n.selectIcon = UIImage("NewGameSelectIcon", canvas);
                n.CS_sch = Prefabs.Get("CS_sch");
                n.CS_kha = Prefabs.Get("CS_kha");
            });
        }
        // InfoCtrl is an empty object with no script; MenuProc only holds it as a reference.
        GameObject info = Obj("InfoCtrl");

        GameObject guide = Obj("GuideCtrl");
        // The guide text is made once and shared by MenuGuidePloc and MenuProc.
        Text guideText = UIText("GuideText", canvas, "", false);
        Add<MenuGuidePloc>(guide, g => { g.isTitle = isTitle; g.TextGuide = guideText; });

        UISound(menu, folder);
        Add<MenuProc>(menu, m =>
        {
            m.isTitle = isTitle;
            m.TextMn = UIText("MenuText", canvas, "", false);
            m.TextGuide = guideText;
            m.selector = UIImage("MenuSelector", canvas);
            m.selectIcon = UIImage("MenuSelectIcon", canvas);
            m.ImageOptBack = optBack;
            m.optSelector = optSelector;
            m.keySelector = keySelector;
            m.optionCtrl = option;
            m.keySetCtrl = keySet;
            m.loadGameCtrl = loadGame;
            m.newGameCtrl = newGame;
            m.infoCtrl = info;
            m.guideCtrl = guide;
        });
        // Every object in this list starts hidden, while GuideCtrl stays active. The null check
        // skips loadGame outside the title.
        foreach (GameObject go in new[] { menu, option, keySet, loadGame, newGame, info })
        {
            if (go != null)
            {
                go.SetActive(false);
            }
        }
        return menu;
    }

    static void BuildTitle()
    {
        // All of the title's scripts sit on one object, added in this order: save data, boot
        // settings, fade, title.
        GameObject title = Obj("TitleCtrl");
        Add<SaveDataCtrl>(title);
        // BootProc is given a 1280 by 720 screen size.
        Add<BootProc>(title, b => { b.ScreenWidth = 1280; b.ScreenHeight = 720; });
        FadeCtrl fade = Add<FadeCtrl>(title);
        TitleProc titleProc = Add<TitleProc>(title);
        Transform canvas = Obj("Canvas").transform;
        GameObject folder = Obj("FolderSE");

        GameObject pak = Obj("PAKmsg");
        pak.transform.position = new Vector3(0f, -1.8f, 0f);
        // PAKText is the only text shown at start, placed under PAKmsg at y -1.8.
        UIText("PAKText", pak.transform, "PRESS ANY KEY");

        GameObject loading = Obj("LoadingCtrl");
        Text loadingText = UIText("LoadingText", loading.transform);
        Add<LoadingProc>(loading, l => l.TextLdg = loadingText);
        // Hidden until TitleProc makes use of loadingCtrl.
        loading.SetActive(false);

        GameObject menu = Menu("MenuCtrlT", true, canvas, folder);

        // Fields set after Add are still seen in Awake, because Engine.Build holds Awake back
        // until the builder returns.
        fade.imgFade = UIImage("FadeImage", canvas);
        titleProc.loadingCtrl = loading;
        titleProc.PAKmsg = pak;
        titleProc.menuCtrl = menu;
        // The title camera carries no extra scripts.
        Camera();
    }

    static void BuildGame()
    {
        // The GameController object carries GameProc first and then the scene's managers, so
        // GameProc.Start can find them all with GetComponent.
        GameObject gc = Obj("GameController", null, NameTag.GameController);
        GameProc gameProc = Add<GameProc>(gc);
        // カメラは足場・エリアの処理より先（新しい背景の Start より前に背景を動かさない）
        Camera(typeof(CmrCtrl), typeof(ObjShake));
        // Empty holder objects named Objects, FHs and Players, placed under the controller.
        Obj("Objects", gc.transform);
        Obj("FHs", gc.transform);
        Obj("Players", gc.transform);
        // Unlike in the title, FolderSE here is a child of GameController.
        GameObject folder = Obj("FolderSE", gc.transform);
        Transform canvas = Obj("Canvas").transform;

        // リム：下と横は触るとミス、上は足場の出口
        GameObject rimBottom = Obj("RimBottom", null, NameTag.rim);
        rimBottom.layer = LayerMask.NameToLayer(NameLyr.StrRim);
        // The bottom rim is a trigger centred one unit below World.POS_DLINE_Y and 2 units high,
        // so it spans from POS_DLINE_Y - 2 up to POS_DLINE_Y, and it is SIZE_3MAP wide.
        rimBottom.transform.position = new Vector3(0f, World.POS_DLINE_Y - 1f, 0f);
        Box(rimBottom, World.SIZE_3MAP, 2f, true);
        Add<RimProc>(rimBottom);
        GameObject rimTop = Obj("RimTop", null, NameTag.rim);
        rimTop.layer = LayerMask.NameToLayer(NameLyr.StrRim);
        // The top rim is a trigger centred half a unit above AreaInfo.POS_START_FH_DEF.y and one
        // map wide. GameProc shows or hides it through goRimTop.
        rimTop.transform.position = new Vector3(0f, AreaInfo.POS_START_FH_DEF.y + 0.5f, 0f);
        Box(rimTop, World.SIZE_1MAP, 2f, true);
        Add<RimProc>(rimTop, r => r.flagTopRim = true);
        // Two solid walls, each 1 unit wide, centred at ±(SIZE_HALFMAP + 0.5), so their inner
        // faces sit at ±SIZE_HALFMAP. For example, a half-map of 5 gives walls from 5 to 6 and
        // from -6 to -5.
        foreach (float x in new[] { -1f, 1f })
        {
            GameObject wall = Obj(x < 0 ? "WallL" : "WallR", null, NameTag.Wall);
            wall.layer = LayerMask.NameToLayer(NameLyr.StrWall);
            wall.transform.position = new Vector3(x * (World.SIZE_HALFMAP + 0.5f), 0f, 0f);
            Box(wall, 1f, World.SIZE_2MAP);
        }

        // The game menu has no save-slot screen, and its scripts see isTitle as false.
        GameObject menu = Menu("MenuCtrl", false, canvas, folder);

        // GameProc reads menuCtrl in Start, so both fields are set here, before any frame runs.
        gameProc.menuCtrl = menu;
        gameProc.goRimTop = rimTop;
        // These managers are added after GameProc but within the builder, so all of them exist
        // when GameProc.Start runs on the first frame.
        Add<StageProc>(gc, s =>
        {
            s.goImgNext = Prefabs.Get("ImgNext");
            s.goDropFHIcon = Prefabs.Get("DropFHIcon");
            s.goObjEnding = Prefabs.Get("ObjEnding");
            s.char_sch = Prefabs.Get("char_sch");
            s.char_kha = Prefabs.Get("char_kha");
        });
        Add<ClrCtrl>(gc, c =>
        {
            c.goImageClr01 = UIImage("ClrImage01", canvas, false);
            c.goImageClr02 = UIImage("ClrImage02", canvas, false);
            c.goImageClrText = UIImage("ClrText", canvas, false);
            // The two clear images also get Animators.
            c.goImageClr01.gameObject.AddComponent<Animator>();
            c.goImageClr02.gameObject.AddComponent<Animator>();
            c.goClrRing = Prefabs.Get("ClrRing");
            c.goMissRing = Prefabs.Get("MissRing");
        });
        // Each stage data script has its prefab fields filled by name.
        WirePrefabs(Add<StageData00>(gc));
        WirePrefabs(Add<StageData01>(gc));
        WirePrefabs(Add<StageData02>(gc));
        Add<SaveDataCtrl>(gc);
        // EventCanvas sits under the canvas and is passed to EventProc as dirCanvas.
        GameObject dir = Obj("EventCanvas", canvas);
        Add<EventProc>(gc, e =>
        {
            e.dirCanvas = dir;
            e.imgMB = UIImage("EventWindow", canvas, false);
            e.imgMBLine = UIImage("EventWindowLine", canvas, false);
            e.imgMBLine.gameObject.AddComponent<Animator>();
            // The event text and the four message texts and windows start shown, while the event
            // window images start disabled.
            e.TextMB = UIText("EventText", canvas);
            e.imgNext = UIImage("EventNext", canvas, false);
            e.goFog = Prefabs.Get("Fog");
            e.goEvSch = Prefabs.Get("EvSch");
            e.goEvKha = Prefabs.Get("EvKha");
            e.goEvNon = Prefabs.Get("EvNon");
        });
        Add<UIMsgCtrl>(gc, u =>
        {
            u.goTextMsgL = UIText("MsgL", canvas);
            u.goImageMsgL = UIImage("MsgWindowL", canvas);
            u.goTextMsgR = UIText("MsgR", canvas);
            u.goImageMsgR = UIImage("MsgWindowR", canvas);
        });
        Add<SeCtrlForGP>(gc, s =>
        {
            s.FolderSE = folder;
            s.seJump01 = Prefabs.Get("seJump01");
            s.seJump02 = Prefabs.Get("seJump02");
            s.seSwing01 = Prefabs.Get("seSwing01");
            s.seChangeCHFH = Prefabs.Get("seChangeCHFH");
            s.seFHCtrlOff = Prefabs.Get("seFHCtrlOff");
            s.seGetSheep = Prefabs.Get("seGetSheep");
            s.seMiss = Prefabs.Get("seMiss");
            s.seGetCoin = Prefabs.Get("seGetCoin");
            s.seClearStage = Prefabs.Get("seClearStage");
            s.seWarp = Prefabs.Get("seWarp");
        });
        Add<BGMPlayerCtrl>(gc, b =>
        {
            b.BugiiBeer = Prefabs.Get("BugiiBeer");
            b.Supanite = Prefabs.Get("Supanite");
            b.Bye_bye_Cherry_Blossom_Road = Prefabs.Get("Bye_bye_Cherry_Blossom_Road");
            b.MiracleMAXDaekness = Prefabs.Get("MiracleMAXDaekness");
        });
    }

    /// <summary>A stage's prefab fields bear the prefabs' own names.</summary>
    static void WirePrefabs(StageDataBase data)
    {
        // Reflection over the public instance fields of the actual stage class: a GameObject field
        // whose name is a key in Prefabs.All gets that prefab, and other fields keep their value.
        foreach (FieldInfo f in data.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            GameObject prefab;
            if (f.FieldType == typeof(GameObject) && Prefabs.All.TryGetValue(f.Name, out prefab))
            {
                f.SetValue(data, prefab);
            }
        }
    }
}
