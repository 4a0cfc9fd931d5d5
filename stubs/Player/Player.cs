// Stand-in for the host program (the Unity player): loads the first scene (a GameObject carrying GameMain),
// runs frames at the frame step, and reads typed commands from standard input between frames.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Player
{
    public const float FrameStep = 1f / 30f;

    // Prefabs whose component is not the menu convention's (a menu prefab carries "UI" + its name); an atlas
    // prefab ("Atlases/...") carries its UIAtlas.
    private static readonly Dictionary<string, string> s_controllers = new Dictionary<string, string>
    {
        { "Prefabs/ClickAnim", "UIAnimController" },
        { "Prefabs/TutorialEditor", "TutorialLib" },
        { "Prefabs/GuideNPC", "GuideNPCController" },
        { "Prefabs/UISkillImage", "UISkillImage" },
        { "MenuPrefabs/MenuAchievement", "Assets.Scripts.Menu.MenuAchievement.UIAchievementController" },
        { "Prefabs/Metallurge/MainPanel", "MainPanelController" },
        { "Prefabs/Metallurge/FormulaPanel", "FormulaController" },
        { "Prefabs/Metallurge/AlchemyResultPanel", "AlchemyResultPanelController" },
        { "Prefabs/Metallurge/SkillDetailPanel", "SkillDetailPanelController" },
    };

    // Parts a prefab carries besides its root controller, each on a child of the root: child name, component.
    // A part goes in before the controller, so it is the root's first child (the ticker's clip panel).
    private static readonly Dictionary<string, string[]> s_parts = new Dictionary<string, string[]>
    {
        { "MenuPrefabs/MenuLobby", new[] { "PlayerInfoBoard", "UIPlayerInfoBoard", "LobbyTip", "UILobbyTip" } },
        { "MenuPrefabs/MenuBusyText", new[] { "Panel", "UIPanel" } },
        { "MenuPrefabs/MenuPlot", new[] { "Background", "UITexture", "Background", "BackgroundTransform" } },
        { "Prefabs/GuideNPC", new[] { "m_lbContent", "ContentAppear" } },
        { "MenuPrefabs/MenuBattle", new[] { "m_myUnitsGrid/Unit0", "UIBattleUnit", "m_myUnitsGrid/Unit1", "UIBattleUnit",
            "m_myUnitsGrid/Unit2", "UIBattleUnit", "m_myUnitsGrid/Unit3", "UIBattleUnit", "m_myUnitsGrid/Unit4", "UIBattleUnit" } },
        { "MenuPrefabs/MenuMetallurge", new[] { "Panels", "MetallurgePanelManager" } },
        { "Prefabs/Metallurge/FormulaPanel", new[] { "Detail", "FormulaDetailController" } },
        { "MenuPrefabs/MenuRoleCreate", new[] { "NameCreater/TextfieldView/Input", "UIInput", "NameCreater", "NameCreater" } },
        { "MenuPrefabs/MenuStore", new[] { "ItemSrc", "UIStoreSelectList", "m_objStoreMgr/Balance", "BalanceViewController" } },
    };

    // How a menu prefab nests its parts: "panel: part part ..." moves each part (still a child of the root) under
    // the panel, so that hiding the panel hides them; a panel written "-panel" starts hidden, as the prefab has it.
    private static readonly Dictionary<string, string[]> s_panels = new Dictionary<string, string[]>
    {
        { "MenuPrefabs/MenuAssistBoss", new[] { "m_objListABMgr: m_listDragePanel m_listABItem",
            "-m_tipsAttackMgr: m_attackOk m_attackBuy", "-m_tipsChargeMgr: m_chargePoint m_chargeItem m_chargeOkPoint m_chargeBuyPoint m_chargeOkItem m_chargeBuyItem",
            "-m_objDetailABMgr: m_texDetailBg m_detailBossElement m_detailBossInfo m_detailKillReward m_tipsAttackMgr m_tipsChargeMgr",
            "-m_objRewardABMgr: m_texRewardBg m_rewardBossElement m_rewardBossInfo m_rewardKillReward",
            "-m_objLogABMgr: m_logDragePanel m_logABItem", "-m_objInfoMgr: m_infoContent" } },
        { "MenuPrefabs/MenuStore", new[] { "m_objStoreMgr: ItemPanel", "m_objPayMonthMgr: m_labMonthly", "m_objVIPMgr: m_labVIP" } },
    };

    private static double s_nextFrame;

    public static void Boot()
    {
        PlayerLoop.Reset();
        // A new game has no plain singletons yet: the ones a previous boot in this process made are dropped.
        foreach (Type t in typeof(Player).Assembly.GetTypes())
            for (Type b = t.BaseType; b != null && !t.ContainsGenericParameters; b = b.BaseType)
                if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>))
                    foreach (var f in b.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        Resources.placeholderBuilder = BuildPlaceholder;
        // A blank label, sprite or texture child, or a list's grid, that the menus fill in.
        GameObject.placeholderComponents = t => typeof(UIWidget).IsAssignableFrom(t) || t == typeof(UIGrid);
        var scene = new GameObject("GameMain");
        scene.AddComponent<GameMain>();
        if (Singleton<GameDefine>.ins.MOBAGE) scene.AddComponent<MobageClient>();
    }

    // Instantiating a menu prefab gives its root controller, as the prefab would carry it: under Camera/MenuRoot,
    // the NGUI editor's layout that MenuManager takes apart. A tween there sits on a widget, as in a prefab.
    // The menu stage "MenuPrefabs/CommonStage" is a UIRoot with a camera and a panel.
    private static void BuildPlaceholder(string path, GameObject go)
    {
        if (path == "MenuPrefabs/CommonStage")
        {
            go.AddComponent<UIRoot>();
            go.transform.Find("Camera").gameObject.AddComponent<Camera>();
            go.transform.Find("Camera/Panel").gameObject.AddComponent<UIPanel>();
            return;
        }
        if (path.StartsWith("Prefabs/ProgressAnim/"))
        {
            go.AddComponent<UIAnimController>().m_length = 5f;     // a story clip's length
            return;
        }
        bool menu = path.StartsWith("MenuPrefabs/");
        if (!s_controllers.TryGetValue(path, out string controller))
        {
            if (path.StartsWith("Atlases/")) controller = "UIAtlas";
            else if (!menu) return;
            else controller = "UI" + path.Substring("MenuPrefabs/".Length);
        }
        // A menu with no controller class of its own carries the plain MenuRootController.
        Type type = typeof(Player).Assembly.GetType(controller) ?? (menu ? typeof(MenuRootController) : null);
        if (type == null || !typeof(Component).IsAssignableFrom(type)) return;
        GameObject root = menu ? go.transform.Find("Camera/MenuRoot").gameObject : go;
        if (s_parts.TryGetValue(path, out string[] parts))
            for (int i = 0; i < parts.Length; i += 2)
                root.transform.Find(parts[i]).gameObject.AddComponent(typeof(Player).Assembly.GetType(parts[i + 1]));
        if (path == "MenuPrefabs/MenuWorldMap")
        {
            // the first main-line stage's item
            UIMenySelectList stage = root.transform.Find("Stage").gameObject.AddComponent<UIMenySelectList>();
            stage.IndexID = 1;
            stage.LevelArrayIndexID = 0;
        }
        if (path == "MenuPrefabs/MenuProgressAnim")
        {
            // the skip button sits hidden under the animation that reveals it
            root.transform.Find("m_anim").gameObject.AddComponent<UIAnimController>().m_length = 0.3f;
            root.transform.Find("m_anim/m_wgtSkip").gameObject.AddComponent<UISprite>().alpha = 0f;
        }
        if (path == "MenuPrefabs/MenuRoleCreate") // the name field's label shows the hint until a name is typed
            root.transform.Find("NameCreater/TextfieldView/Input").GetComponent<UIInput>().label.text = Localization.instance.Get("pam_input_name");
        root.AddComponent(type);
        // The battle prepare menu's five seats, each a UIMajouContainer holding its maid's draggable picture.
        if (root.GetComponent<UIMenuBattlePrepare>() is UIMenuBattlePrepare prepare)
            prepare.m_myTextures = Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, i =>
            {
                Transform seat = root.transform.Find("Seat" + i);
                seat.gameObject.AddComponent<UIMajouContainer>();
                seat.Find("Maid").gameObject.AddComponent<UIDragableMajou>();
                return seat.Find("Maid").gameObject.AddComponent<UITexture>();
            });
        if (path == "MenuPrefabs/MenuStore") BuildStore(root.transform);
        // The tutorial editor prefab holds the tours' command layouts, kept as the JSON text asset "TutorialEditor".
        if (root.GetComponent<TutorialLib>() is TutorialLib lib)
            lib.m_tutorialList = (List<TutorialCommand>)CodeTitans.JSon.JSonSerializer.Read(((TextAsset)Resources.Load("TutorialEditor")).text, typeof(List<TutorialCommand>), true);
        foreach (string panel in s_panels.TryGetValue(path, out string[] panels) ? panels : new string[0])
        {
            string[] names = panel.Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Transform box = root.transform.Find(names[0].TrimStart('-'));
            for (int i = 1; i < names.Length; i++) root.transform.Find(names[i]).parent = box;
            box.gameObject.SetActive(!panel.StartsWith("-"));
        }
        // An achievement row's button label sits inside its button, as in the prefab, so it hides with the button.
        if (path == "MenuPrefabs/MenuAchievement")
            foreach (UILabel label in root.GetComponentsInChildren<UILabel>(true))
                if (label.name == "ButtonLabel") label.transform.parent = label.transform.parent.Find("ButtonTigger");
        foreach (UITweener tween in root.GetComponentsInChildren<UITweener>(true))
            if (tween.GetComponent<UIWidget>() == null && tween.GetComponent<UIPanel>() == null) tween.gameObject.AddComponent<UISprite>();
    }

    // What else the store prefab wires: its rows point at the store and carry their buttons, and the month card
    // and VIP panels sit on the root.
    private static void BuildStore(Transform root)
    {
        root.Find("ItemSrc").GetComponent<UIStoreSelectList>().Tager = root.gameObject;
        foreach (string button in new[] { "ItemSrc:OnItemPress", "ItemSrc/BuyOne:BuyOne", "ItemSrc/BuyTen:BuyTen", "ItemGold:OnGoldPress", "ItemGold/BuyMoney:BuyMoney" })
            root.Find(button.Split(':')[0]).gameObject.AddComponent<UIButtonMessage>().functionName = button.Split(':')[1];
        root.gameObject.AddComponent<UIPayMonth>();
        root.gameObject.AddComponent<UIVIP>();
    }

    // Runs n frames, paced to the frame step in real time so that timers and the network agree.
    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            double now = Time.realtimeSinceStartup;
            if (s_nextFrame > now) Thread.Sleep(TimeSpan.FromSeconds(s_nextFrame - now));
            s_nextFrame = Math.Max(now, s_nextFrame) + FrameStep;
            PlayerLoop.Step(FrameStep);
        }
    }

    // Runs one typed command and gives what it prints.
    public static string Run(string line)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        string arg = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "frames":
                Frames(int.Parse(arg));
                return "";
            case "screen":
                return ShowScreen();
            case "click":
            case "send":
            case "type":
                string[] words = arg.Split(new[] { ' ' }, parts[0] == "send" ? 3 : 2);
                GameObject go = FindNamed(words[0]);
                if (go == null) return "no object " + words[0];
                GameObject hit = UICamera.HitObject(go);
                if (parts[0] == "click") UICamera.Tap(hit);
                if (hit != go) return words[0] + " is covered by " + hit.name;
                if (parts[0] == "send") go.SendMessage(words[1], words.Length > 2 ? (object)FindNamed(words[2]) ?? words[2] : go);
                if (parts[0] == "type") go.GetComponent<UIInput>().Submit(words.Length > 1 ? words[1] : "");
                return "";
            default:
                return "unknown command: " + parts[0];
        }
    }

    // The active object the path's last part names, whose ancestors hold its earlier parts in order; the
    // frontmost when several match, or with "NAME#n" the n-th match (from 0) in scene order, for a list's rows.
    private static GameObject FindNamed(string path)
    {
        string[] names = path.Split('/');
        string[] last = names[names.Length - 1].Split('#');
        int n = last.Length > 1 ? int.Parse(last[1]) : -1;
        GameObject found = null;
        foreach (GameObject go in PlayerLoop.AllObjects())
        {
            if (!go.activeInHierarchy || go.name != last[0]) continue;
            int i = names.Length - 2;
            for (Transform t = go.transform.parent; t != null && i >= 0; t = t.parent)
                if (t.name == names[i]) i--;
            if (i >= 0) continue;
            if (n >= 0 && n-- == 0) return go;
            if (n < 0 && (found == null || go.transform.position.z < found.transform.position.z)) found = go;
        }
        return found;
    }

    // The shown menus, frontmost first, each with its inputs, the text of its active labels and its bars not full;
    // then the labels of the last OnGUI pass.
    private static string ShowScreen()
    {
        var menus = new List<MenuRootController>();
        foreach (GameObject go in PlayerLoop.AllObjects())
            if (go.activeInHierarchy && go.GetComponent<MenuRootController>() != null) menus.Add(go.GetComponent<MenuRootController>());
        menus.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
        var sb = new StringBuilder();
        foreach (MenuRootController menu in menus)
        {
            sb.AppendLine(menu.name);
            var inputLabels = new HashSet<UILabel>();
            foreach (UIInput input in menu.GetComponentsInChildren<UIInput>())
            {
                sb.AppendLine("  " + input.name + " [input]: " + input.text);
                inputLabels.Add(input.label);
            }
            foreach (UILabel label in menu.GetComponentsInChildren<UILabel>())
                if (!inputLabels.Contains(label) && label.text.Length > 0) sb.AppendLine("  " + label.name + ": " + label.text.Replace('\n', ' '));
            foreach (UISprite bar in menu.GetComponentsInChildren<UISprite>())
                if (bar.fillAmount < 1) sb.AppendLine("  " + bar.name + " [fill]: " + bar.fillAmount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
        }
        if (GUI.labels.Count > 0) sb.AppendLine("OnGUI");
        foreach (string text in GUI.labels)
            sb.AppendLine("  " + text.Replace('\n', ' '));
        return sb.ToString().TrimEnd();
    }

    public static int Main(string[] args)
    {
        Boot();
        var input = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string l;
            while ((l = Console.ReadLine()) != null) input.Add(l);
            input.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();
        while (true)
        {
            while (input.TryTake(out string line))
            {
                if (line.Trim() == "quit") return 0;
                Console.WriteLine("> " + line);
                string output;
                try
                {
                    output = Run(line);
                }
                catch (Exception e)
                {
                    output = e.Message;
                }
                if (output.Length > 0) Console.WriteLine(output);
            }
            if (input.IsCompleted) return 0;
            Frames(1);
        }
    }
}
