// The start: does the host's part that Unity's editor and player do. It builds scene 0 (the menu) and
// scene 1 (the world) with their prefabs, wiring in code what the inspector would hold, runs frames,
// feeds the player's typed input and prints the screen as text. Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// One empty sprite shared by every slot built by Slot, given to each as the icon it shows when
    /// empty.
    /// </summary>
    static readonly Sprite blank = new Sprite { name = "blank" };
    /// <summary>
    /// Holds the inactive "prefabs" object that World creates. Templates parented under it stay
    /// inactive, so they run no frame code and are skipped by the FindObjectsOfType lookups that
    /// Named, Live and Screen use.
    /// </summary>
    static Transform P;

    public static void Main()
    {
        // Boot must run before the input loop so the menu scene is built and one frame has run
        // before the first command arrives; the loop then ends when the input stream closes and
        // ReadLine returns null.
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    public static void Boot()
    {
        // Resetting first lets Boot be called again on a fresh state; World also clears the prefab
        // pool for the same reason.
        Engine.Reset();
        // Menu is registered before World so the menu is scene 0 and the world is scene 1, which
        // is what the LoadScene(0) call below depends on.
        Engine.Scenes.Add(Menu);
        Engine.Scenes.Add(World);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        // One frame runs right after the load request, so whatever the load sets up has had a
        // frame before any typed command.
        Engine.Step();
    }

    // ---- typed commands ----
    public static void Run(string line)
    {
        // Splitting drops empty entries, so runs of spaces count as one gap; blank or all-space
        // lines leave w empty and are ignored.
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Numbers are read with the invariant culture, so "0.5" parses the same under any locale;
        // a missing word or a non-number throws rather than defaulting to zero.
        float F(int i) => float.Parse(w[i], System.Globalization.CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "press":
                // Everything after "press" is rejoined with single spaces, so multi-word labels
                // such as "Bare hands" can be pressed.
                var name = string.Join(" ", w.Skip(1));
                // Matches the button's own object name first, then falls back to a button whose
                // direct child text equals the words, because Transform enumeration yields only
                // direct children; Live keeps disabled buttons out of both searches.
                var b = Live<Button>().FirstOrDefault(x => x.name == name)
                        ?? Live<Button>().FirstOrDefault(x => x.gameObject.transform.Cast<Transform>().Any(c => c.GetComponent<TMP_Text>()?.text == name));
                if (b == null) { Say("no button " + name); return; }
                b.onClick.Invoke();
                break;
            case "hover":
            case "leave":
                // Hover marks the pointer as over UI and leave clears it, before the trigger
                // callbacks run, so those callbacks see the matching state.
                Engine.PointerOverUI = w[0] == "hover";
                var trigger = Named(w[1])?.GetComponent<EventTrigger>();
                if (trigger == null) { Say("nothing to " + w[0] + " named " + w[1]); return; }
                var type = w[0] == "hover" ? EventTriggerType.PointerEnter : EventTriggerType.PointerExit;
                // The matching entries are copied to a list first, so a callback that adds or
                // removes trigger entries cannot disturb the loop that is invoking them.
                foreach (var e in trigger.triggers.Where(e => e.eventID == type).ToList()) e.callback.Invoke(new PointerEventData());
                break;
            case "drag":
                var from = Named(w[1]);
                if (from == null) { Say("no slot " + w[1]); return; }
                var to = Named(w[2]);
                // The drop target is the topmost raycastable graphic inside the named object, not
                // that object itself; when the third word names nothing, the raycast result
                // carries a null object, like a drop on empty space.
                var data = new PointerEventData { pointerCurrentRaycast = new RaycastResult { gameObject = to == null ? null : Topmost(to) } };
                Engine.Guard(() =>
                {
                    // The four handlers run in the event system's order (down, begin, drag, end)
                    // with one shared event object, and the null checks skip any phase the source
                    // object does not implement.
                    from.GetComponent<IPointerDownHandler>()?.OnPointerDown(data);
                    from.GetComponent<IBeginDragHandler>()?.OnBeginDrag(data);
                    from.GetComponent<IDragHandler>()?.OnDrag(data);
                    from.GetComponent<IEndDragHandler>()?.OnEndDrag(data);
                });
                break;
            case "type":
                var field = Named(w[1])?.GetComponent<TMP_InputField>();
                if (field == null) { Say("no input field " + w[1]); return; }
                // The field is activated before its text is set, so the new text goes into a
                // focused field.
                field.ActivateInputField();
                field.text = string.Join(" ", w.Skip(2));
                break;
            case "key":
                // Key names are lowercased, so "key E" and "key e" add the same entry; the Step at
                // the end of Run runs the frame that sees it.
                Engine.Keys.Add(w[1].ToLowerInvariant());
                break;
            case "move":
                // Both axes are held for the whole wait, then cleared so movement stops; the break
                // then runs one more frame with the axes at zero.
                Engine.Axes["Horizontal"] = F(1);
                Engine.Axes["Vertical"] = F(2);
                Wait(F(3));
                Engine.Axes.Clear();
                break;
            case "aim":
                Engine.PointerOverUI = false;
                // The world point gets z 0 and is turned into a screen position through the main
                // camera; like wait and screen, aim returns early and runs no frame itself.
                Engine.MousePosition = Camera.main.WorldToScreenPoint(new Vector3(F(1), F(2)));
                return;
            case "click":
                // Only the press is set here; the Step after the switch runs the frame that sees
                // it.
                Engine.MouseDown = true;
                break;
            case "wait":
                Wait(F(1));
                return;
            case "screen":
                Say(Screen());
                return;
            default:
                Say("unknown command: " + w[0]);
                return;
        }
        // Only commands that break reach this frame step; early returns (errors, aim, wait,
        // screen, unknown words) leave the frame count unchanged.
        Engine.Step();
    }

    static void Say(string s) => Engine.Output(s);
    /// <summary>
    /// Runs the number of whole frames nearest to the given time: with a frame time of 0.02,
    /// Wait(0.5) runs 25 steps. Math.Round rounds halves to even, so 2.5 frames gives 2, and zero
    /// or negative times run none.
    /// </summary>
    static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) Engine.Step();
    }

    /// <summary>
    /// FindObjectsOfType already skips inactive objects; the extra filter also drops components
    /// that are disabled on active objects.
    /// </summary>
    static IEnumerable<T> Live<T>() where T : Behaviour => Object.FindObjectsOfType<T>().Where(x => x.enabled);
    /// <summary>
    /// Returns the first active transform with exactly this name, so names must be unique among
    /// active objects for a lookup to be predictable; a match that is not found returns null
    /// instead of throwing.
    /// </summary>
    static GameObject Named(string name) => Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name)?.gameObject;

    /// <summary>The graphic drawn last under the object: the one a raycast hits.</summary>
    static GameObject Topmost(GameObject root)
    {
        GameObject hit = null;
        void Walk(Transform t)
        {
            // An inactive object hides its whole subtree, so returning here skips all of its
            // children as well.
            if (!t.gameObject.activeInHierarchy) return;
            // The walk is pre-order, parent before children, so each later match overwrites the
            // earlier one and the last raycastable graphic in hierarchy order wins; with no match
            // the result stays null.
            if (t.GetComponent<Graphic>() is Graphic g && g.enabled && g.raycastTarget) hit = t.gameObject;
            foreach (Transform c in t) Walk(c);
        }
        Walk(root.transform);
        return hit;
    }

    public static string Screen()
    {
        var lines = new List<string>();
        // Empty texts are left out so unused labels do not clutter the screen dump.
        foreach (var t in Live<TMP_Text>().Where(t => t.text != "")) lines.Add(t.name + ": " + t.text);
        // Slider values are printed with two decimals, for example 0.5 becomes "0.50".
        foreach (var s in Live<Slider>()) lines.Add(s.name + " slider: " + s.value.ToString("0.00"));
        // Each entry of Engine.Drawn is printed with a "gui " prefix.
        lines.AddRange(Engine.Drawn.Select(d => "gui " + d));
        // Lists only objects tagged Player or enemy and those with an item component; the Vector2
        // cast drops z from the printed position.
        foreach (var t in Object.FindObjectsOfType<Transform>().Where(t => t.CompareTag("Player") || t.CompareTag("enemy") || t.GetComponent<item>() != null))
            lines.Add(t.name + " at " + (Vector2)t.position);
        return string.Join("\n", lines);
    }

    // ---- building blocks ----
    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        // RectTransform has to be given to the constructor so the object is created with it in
        // place of a plain Transform; every other component is added afterwards.
        var go = new GameObject(name, components.Where(t => t == typeof(RectTransform)).ToArray());
        // Passing false keeps the local position, rotation and scale, instead of keeping the world
        // pose; a null parent leaves the object at the root.
        go.transform.SetParent(parent, false);
        foreach (var t in components.Where(t => t != typeof(RectTransform))) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Prepending RectTransform makes every UI element layout-capable; Obj then moves it into the
    /// constructor.
    /// </summary>
    static GameObject UI(string name, Transform parent, params Type[] components)
        => Obj(name, parent, components.Prepend(typeof(RectTransform)).ToArray());

    /// <summary>
    /// Sets the local position with z 0 and returns the object, so it can be chained after Obj or
    /// UI.
    /// </summary>
    static GameObject At(this GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// Deactivates and returns the same object, for chaining, so a board can be built and hidden in
    /// one expression.
    /// </summary>
    static GameObject Off(this GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static TextMeshProUGUI Text(Transform parent, string name, string text = "")
    {
        var t = UI(name, parent, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    static Button Btn(Transform parent, string name, Object target, string method, object argument = null)
    {
        var b = UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        // Binds the named method of target, with the argument when one is given, to the button's
        // click event; press then reaches it through onClick.Invoke.
        b.onClick.AddPersistentListener(target, method, argument);
        return b;
    }

    static Slider Bar(Transform parent, string name) => UI(name, parent, typeof(Slider)).GetComponent<Slider>();
    static Image Img(Transform parent, string name) => UI(name, parent, typeof(Image)).GetComponent<Image>();

    /// <summary>Sets a private [SerializeField] field, as the inspector does.</summary>
    static void Set(object target, string field, object value)
    {
        // Each class in the chain is searched with DeclaredOnly, because reflection does not
        // return a base class's private fields when asked on a derived type, so the loop climbs
        // the base types itself.
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            // The value must already have the field's exact type (for example 20f for a float, 2
            // for an int), or SetValue throws.
            if (f != null) { f.SetValue(target, value); return; }
        }
        // Reached only when no class in the chain declares the field, so a misspelled name fails
        // at build time instead of being ignored.
        throw new MissingFieldException(target.GetType().Name, field);
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    static void Trigger(EventTrigger trigger, EventTriggerType type, Action call)
    {
        var e = new EventTrigger.Entry { eventID = type };
        // The event data passed by the trigger is discarded; the callback receives no arguments.
        e.callback.AddListener(_ => call());
        trigger.triggers.Add(e);
    }

    // ---- scene 0: the menu ----
    static void Menu()
    {
        // The MainCamera tag is what lets Camera.main find this camera, which aim relies on.
        Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        Obj("EventSystem", null, typeof(EventSystem));
        var bg = Obj("background", null, typeof(SpriteRenderer), typeof(bgAnimationChangePicture));
        bg.GetComponent<bgAnimationChangePicture>().bgWalls = new[] { new Sprite { name = "wall1" }, new Sprite { name = "wall2" }, new Sprite { name = "wall3" } };
        // The renderer starts on the first of the three wall sprites.
        bg.GetComponent<SpriteRenderer>().sprite = bg.GetComponent<bgAnimationChangePicture>().bgWalls[0];
        // Stands in for the animation event that turns the pictures.
        bg.GetComponent<bgAnimationChangePicture>().InvokeRepeating("changePicture", 3, 3);
        var video = Obj("bgVideo", null, typeof(VideoPlayer));
        // The background video is started as soon as the menu scene is built.
        video.GetComponent<VideoPlayer>().Play();

        var canvas = UI("menuCanvas", null).transform;
        var panel = UI("enterNamePanel", canvas).transform;
        // The room manager gets the connecting panel (built hidden, holding a "Connecting..."
        // text), the name panel, the name input field and the video, and the start button calls
        // its StartGame by name.
        var rm = Add<roomManager>(Obj("roomManager", null));
        rm.connectingPanel = UI("connectingPanel", canvas).Off();
        Text(rm.connectingPanel.transform, "connectingText", "Connecting...");
        rm.enternamePanel = panel.gameObject;
        rm.inputField = Add<TMP_InputField>(UI("name", panel));
        rm.bgVideo = video;
        Btn(panel, "start", rm, "StartGame");

        // Each board starts hidden and holds a "content" text and an "icon" image; both choice
        // sets share the class and race boards built from it.
        GameObject Board(string name)
        {
            var board = UI(name, panel).Off();
            Text(board.transform, "content");
            Img(board.transform, "icon");
            return board;
        }
        var classBoard = Board("classBoard");
        var raceBoard = Board("raceBoard");
        void Choices(bool isClass, string[] names, string[] contents)
        {
            // contents and sprites are indexed the same way as names, so entry i of each belongs
            // to button i.
            var info = Add<onMouseOver>(Obj(isClass ? "classInfo" : "raceInfo", null));
            info.classBoard = classBoard;
            info.raceBoard = raceBoard;
            info.contents = contents;
            info.sprites = names.Select(n => new Sprite { name = n }).ToArray();
            var select = Add<classSelect>(Obj(isClass ? "classSelect" : "raceSelect", null));
            select.isClass = isClass;
            select._roomManager = rm;
            // Each choice button lives on the name panel and is named after its choice, so "press
            // Mage" or "hover Elf" can reach it.
            select.buttons = names.Select(n => UI(n, panel, typeof(Image), typeof(Button), typeof(EventTrigger)).GetComponent<Button>()).ToArray();
            for (int i = 0; i < names.Length; i++)
            {
                // The index is copied into a fresh variable each time round the loop, so each
                // closure keeps its own value; capturing i itself would give every button the
                // final count.
                int index = i;
                select.buttons[i].onClick.AddListener(() => select.classSetOnClickButton(index));
                var trigger = select.buttons[i].GetComponent<EventTrigger>();
                // Pointer enter shows the board entry with the same index, and pointer exit hides
                // it; isClass decides whether the class or the race board is used.
                Trigger(trigger, EventTriggerType.PointerEnter, () => { if (isClass) info.ShowClassBoard(index); else info.ShowRaceBoard(index); });
                Trigger(trigger, EventTriggerType.PointerExit, () => { if (isClass) info.CancelClassBoard(); else info.CancelRaceBoard(); });
            }
        }
        Choices(true, new[] { "Warrior", "Mage" },
            new[] { "Warrior: fights up close; learns slash and bomb", "Mage: casts from afar; learns heal and teleport" });
        Choices(false, new[] { "Human", "Elf", "Orc" },
            new[] { "Human: even in everything", "Elf: quick and magical, but frail", "Orc: tough and strong, but slow" });
    }

    // ---- scene 1: the world ----
    static void World()
    {
        // The holder is deactivated before any template is parented to it, so the templates never
        // start running in the scene.
        P = Obj("prefabs", null).Off().transform;
        var pool = PhotonNetwork.PrefabPool.ResourceCache;
        // The cache is emptied and refilled on each build, so a second Boot starts without entries
        // left from the previous run.
        pool.Clear();
        // Entries are keyed by object name, so two templates with the same name would leave only
        // the later one.
        GameObject Pooled(GameObject prefab) { pool[prefab.name] = prefab; return prefab; }

        // attacks and effects
        GameObject Attack(string name, float speed, float time)
        {
            // Every attack template gets the same component set; only its speed and its destroy
            // time differ, for example the punch moves at 8 and lasts 0.3 s.
            var a = Obj(name, P, typeof(PhotonView), typeof(SpriteRenderer), typeof(forceDamage), typeof(forceMove), typeof(BoxCollider2D), typeof(Rigidbody2D));
            a.GetComponent<forceMove>().speed = speed;
            a.GetComponent<forceMove>().timeDestroy = time;
            return Pooled(a);
        }
        var punch = Attack("punch", 8, 0.3f);
        var magicBall = Attack("magic_ball", 6, 1);
        Attack("sword_slash", 6, 0.5f);
        // The sword swing carries no damage of its own; its two hitbox children, added to the
        // child list at y 0.4 and -0.4 and 0.5 ahead, carry forceDamage.
        var swordAttack = Pooled(Obj("sword_attack", P, typeof(PhotonView), typeof(multiPrefab_BasicAttack), typeof(forceMove)));
        swordAttack.GetComponent<forceMove>().speed = 4;
        swordAttack.GetComponent<forceMove>().timeDestroy = 0.3f;
        foreach (var y in new[] { 0.4f, -0.4f })
            swordAttack.GetComponent<multiPrefab_BasicAttack>().child.Add(Obj("hitbox", swordAttack.transform, typeof(forceDamage), typeof(BoxCollider2D), typeof(Rigidbody2D)).At(0.5f, y));

        var bomb = Pooled(Obj("bomb", P, typeof(PhotonView), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(bomb), typeof(bombMove)));
        // The bomb's 3 by 3 collider starts disabled; the object is drawn at half scale.
        bomb.GetComponent<BoxCollider2D>().enabled = false;
        bomb.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
        bomb.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        // These are private serialized fields, so they go through Set; each value's type must
        // match its field.
        Set(bomb.GetComponent<bomb>(), "damage", 20f);
        Set(bomb.GetComponent<bomb>(), "timeWait", 2f);
        Set(bomb.GetComponent<bomb>(), "explodeSprite", new Sprite { name = "explosion" });
        Set(bomb.GetComponent<bomb>(), "text", Add<TextMeshPro>(Obj("bombTimer", bomb.transform)));
        bomb.GetComponent<bombMove>().speed = 3;
        bomb.GetComponent<bombMove>().lerpTime = 3;

        // The heal effect fades at power 2 and is deleted after 0.5 s.
        var heal = Pooled(Obj("HealEffect", P, typeof(PhotonView), typeof(SpriteRenderer), typeof(keepfade), typeof(forceDelete)));
        heal.GetComponent<keepfade>().fade_power = 2;
        heal.GetComponent<forceDelete>().timeDelete = 0.5f;

        // The damage text points at its own TextMeshPro, rises at speed 1 and is destroyed after 1
        // s.
        var damageText = Pooled(Obj("showingDamageTextPrefab", P, typeof(PhotonView), typeof(TextMeshPro), typeof(changeDamageTextShowing)));
        damageText.GetComponent<changeDamageTextShowing>().damage_text = damageText.GetComponent<TextMeshPro>();
        damageText.GetComponent<changeDamageTextShowing>().speed = 1;
        damageText.GetComponent<changeDamageTextShowing>().timeDestroy = 1;

        // skills
        GameObject Skill<T>(string name, int id, float cooldown, float mana) where T : skillSet
        {
            // Every skill template is pooled by name and gets its id, cooldown and mana cost from
            // the arguments; for example the slash skill gets id 1, cooldown 1 and mana cost 10.
            var s = Obj(name, P, typeof(PhotonView), typeof(T));
            s.GetComponent<T>().skill_id = id;
            s.GetComponent<T>().cooldownTime = cooldown;
            s.GetComponent<T>().mana_use = mana;
            return Pooled(s);
        }
        var skills = Add<skillListMaster>(Obj("skillListMaster", null));
        // Each entry's icon is a new sprite named after the skill, and its prefab is the pooled
        // skill template.
        skillinfoStruct Info(int id, string name, string detail, GameObject prefab, skillinfoStruct.skill_rarities rarity)
            => new skillinfoStruct { skill_id = id, skillName = name, skillDetail = detail, icon = new Sprite { name = name }, skillPrefabs = prefab, skill_rarity = rarity };
        // Dash, invisible and teleport need extra fields, so they are built into locals before the
        // list is assembled; the other three are built inline.
        var dash = Skill<DashSkill>("dash_skill", 4, 5, 20);
        dash.GetComponent<DashSkill>().speedMultiSet = 8;
        dash.GetComponent<DashSkill>().duration_of_dash = 2;
        var invisible = Skill<invisibleSkill>("invisible_skill", 5, 8, 30);
        invisible.GetComponent<invisibleSkill>().invisible_duration = 3;
        var teleport = Skill<teleportSkill>("teleport_skill", 6, 3, 20);
        teleport.GetComponent<teleportSkill>().usable_distance = 5;
        // Entries run from id 1 to 6, one for each rarity from Common to Mythical.
        skills.skillList = new[] {
            Info(1, "Slash", "Throws a sword slash toward the mouse.", Skill<slahSkill>("slash_skill", 1, 1, 10), skillinfoStruct.skill_rarities.Common),
            Info(2, "Bomb", "Throws a bomb that explodes after 2 s.", Skill<bombSkill>("bomb_skill", 2, 4, 20), skillinfoStruct.skill_rarities.Rare),
            Info(3, "Heal", "Heals 15% of max hp.", Skill<healSkill>("heal_skill", 3, 5, 25), skillinfoStruct.skill_rarities.Epic),
            Info(4, "Dash", "Runs twice as fast for 2 s.", dash, skillinfoStruct.skill_rarities.Legendary),
            Info(5, "Invisible", "Hides you for 3 s.", invisible, skillinfoStruct.skill_rarities.Luxurious),
            Info(6, "Teleport", "Jumps to the mouse, up to 5 units away.", teleport, skillinfoStruct.skill_rarities.Mythical),
        };

        // items
        var items = Add<itemListMaster>(Obj("itemListMaster", null));
        // The extra stats are set on the locals below before itemList is assembled from them.
        itemStruct Item(int id, string name, itemStruct.Item_type type, int price, string detail)
            => new itemStruct { item_id = id, item_name = name, item_type = type, price = price, item_detail = detail, item_icon = new Sprite { name = name } };
        // Apple, potion, helmet and armor each add their listed amounts, for example armor adds 50
        // hp and 1 speed.
        var apple = Item(1, "Apple", itemStruct.Item_type.Food, 50, "Restores 20 hp.");
        apple.hp_increase = 20;
        var potion = Item(2, "Potion", itemStruct.Item_type.Potion, 100, "Restores 50 hp and 30 mana.");
        potion.hp_increase = 50; potion.mana_increase = 30;
        var helmet = Item(4, "Helmet", itemStruct.Item_type.Head, 200, "+20 hp.");
        helmet.hp_increase = 20;
        var armor = Item(5, "Armor", itemStruct.Item_type.Body, 300, "+50 hp, +1 speed.");
        armor.hp_increase = 50; armor.speed_increase = 1;
        var sword = Item(6, "Sword", itemStruct.Item_type.Weapon, 400, "+5 melee; a wide swing.");
        // A weapon's attack_for_spawing is the attack template spawned when it is used; bare hands
        // use the punch, the sword the two-hitbox swing, and the staff the magic ball.
        sword.melee_increase = 5; sword.attack_for_spawing = swordAttack;
        var staff = Item(7, "Staff", itemStruct.Item_type.Weapon, 400, "+5 magic; shoots a magic ball.");
        staff.magic_increase = 5; staff.weapon_type = itemStruct.Weapon_type.Magic; staff.attack_for_spawing = magicBall;
        var hands = Item(0, "Bare hands", itemStruct.Item_type.Weapon, 0, "Punches.");
        hands.attack_for_spawing = punch;
        // Ordered by id, from bare hands at 0 to staff at 7, so each entry's index equals its
        // item_id.
        items.itemList = new[] { hands, apple, potion, Item(3, "Stone", itemStruct.Item_type.Object, 10, "Just a stone."), helmet, armor, sword, staff };

        // the enemy
        var data = ScriptableObject.CreateInstance<EnemyData>();
        // The slime's stats live in an EnemyData asset created in memory and handed to the private
        // data field.
        data.HP = 30; data.Damage = 5; data.Speed = 2;
        // The "enemy" tag lets Screen list slimes.
        var slime = Pooled(Obj("slime", P, typeof(PhotonView), typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D), typeof(showDamageText), typeof(Enemy)));
        slime.tag = "enemy";
        Set(slime.GetComponent<Enemy>(), "data", data);
        slime.GetComponent<Enemy>().detectionRange = 6;

        // The player is built entirely under the inactive holder and pooled by name like the other
        // templates.
        var player = Pooled(Player(punch, skills));

        // the world
        var cam = Obj("Main Camera", null, typeof(Camera));
        // This world camera carries the MainCamera tag, as does the hidden camera inside the
        // player template.
        cam.tag = "MainCamera";
        Obj("EventSystem", null, typeof(EventSystem));
        var spawn = Obj("spawnPoint", null);
        // The house spawner's position marker sits 15 units up, and its house template lives under
        // the inactive holder.
        var houses = Add<houseSpawing>(Obj("houseSpawner", null, typeof(PhotonView)));
        houses.housePos = Obj("housePos", houses.transform).At(0, 15).transform;
        houses.playerHouse = Obj("house", P, typeof(SpriteRenderer));

        // The spawner sits at (16, 0); its private fields take the slime template, a time of 4
        // seconds and a maximum of 2.
        var spawner = Add<SpawnerEnemy>(Obj("enemySpawner", null).At(16, 0));
        Set(spawner, "m_EnemyPrefab", slime);
        Set(spawner, "timeSpawn", 4f);
        Set(spawner, "maxSpawn", 2);

        // A practice target at (2, 1.5) with 1000 hp, tagged "enemy" so Screen lists it.
        var dummy = Obj("dummy", null, typeof(PhotonView), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(showDamageText), typeof(enemyHealth)).At(2, 1.5f);
        dummy.tag = "enemy";
        dummy.GetComponent<enemyHealth>().maxHp = dummy.GetComponent<enemyHealth>().currentHp = 1000;

        // Ground items are laid out along y -3 at x 2 to 9; the two apples share item id 1 but
        // have distinct object names, so Named and drag can tell them apart.
        foreach (var (id, name, x) in new[] { (1, "apple", 2), (1, "apple2", 3), (2, "potion", 4), (3, "stone", 5), (4, "helmet", 6), (5, "armor", 7), (6, "sword", 8), (7, "staff", 9) })
        {
            var it = Obj(name, null, typeof(PhotonView), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(item)).At(x, -3).GetComponent<item>();
            it.item_id = id;
            it.sr = it.GetComponent<SpriteRenderer>();
            // Each item gets a world-space label as a child object named after it plus "Label".
            it.item_name_text = Add<TextMeshPro>(Obj(name + "Label", it.transform));
        }

        // The dialog canvas and its Frame both start hidden; the name and content texts sit under
        // Frame/board.
        var dialog = UI("dialogCanvas", null).Off();
        Img(dialog.transform, "talkerImg");
        var board = UI("board", UI("Frame", dialog.transform).Off().transform).transform;
        Text(board, "NameText");
        Text(board, "ContentText");
        // The villager's 2 by 2 collider sets how close the player must be; it shows three lines
        // of text and plays its own AudioSource.
        var villager = Obj("villager", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AudioSource), typeof(dialoger)).At(-4, 0);
        villager.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
        var talk = villager.GetComponent<dialoger>();
        talk.NPC_name = "Villager";
        talk.contentText = new[] { "Welcome, traveller!", "Slimes roam to the east.", "Good luck." };
        talk.dialogCanvas = dialog;
        talk.talker_sprite = new Sprite { name = "villager" };
        talk.dialogSoundEffect = villager.GetComponent<AudioSource>();

        var shop = Add<seller>(Obj("seller", null, typeof(SpriteRenderer), typeof(BoxCollider2D)).At(-4, -4));
        shop.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
        // The seller stocks item ids 1, 2, 4 and 6 in amounts 5, 3, 1 and 1.
        shop.shoppingList = new[] { new shoppingStruct { item_id = 1, amount = 5 }, new shoppingStruct { item_id = 2, amount = 3 }, new shoppingStruct { item_id = 4, amount = 1 }, new shoppingStruct { item_id = 6, amount = 1 } };
        // Like the villager and the seller, the gacha NPC gets a 2 by 2 collider and sits 4 units
        // left of the origin, at y 4.
        Obj("gachaNPC", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(gachaer)).At(-4, 4).GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
        // The door at (0, 6) sends the player to (30, 30).
        Add<teleportdoor>(Obj("door", null, typeof(BoxCollider2D)).At(0, 6)).teleportPosition = new Vector2(30, 30);
        Obj("testPhoton", null, typeof(PhotonView), typeof(testPhoton));

        var gm = Add<gameManagerServer>(Obj("gameManager", null));
        // The game manager gets the pooled player template, the spawn point at the origin, the
        // world camera and the house spawner.
        gm.player = player;
        gm.spawnpoint = spawn.transform;
        gm.cam = cam;
        gm.house_spawing = houses;
    }

    static slotInventory Slot(Transform parent, string name, bool shopSlot)
    {
        // The CanvasGroup, Button and Image sit on the slot root, while its texts and icon hang
        // under a child Frame.
        var go = UI(name, parent, typeof(Image), typeof(Button), typeof(CanvasGroup), typeof(slotInventory));
        var frame = UI(name + "Frame", go.transform, typeof(Image)).transform;
        var slot = go.GetComponent<slotInventory>();
        slot.emptySloticon = blank;
        slot.item_name = Text(frame, name + "Name");
        slot.amount_text = Text(frame, name + "Amount");
        // The amount label starts disabled.
        slot.amount_text.enabled = false;
        // Shop slots get a price label and no drag handler; inventory slots get drag_n_drop, so
        // only they can be dragged.
        if (shopSlot) slot.priceText = Text(frame, name + "Price");
        else Add<drag_n_drop>(go);
        // Last under the frame, so it is the graphic a drop lands on.
        slot.icon = Img(frame, name + "Icon");
        return slot;
    }

    static GameObject Tree(string name, params (string node, int skill, string detail, int points, float hp, float melee, float magic, float mana)[] nodes)
    {
        // Trees are built under the inactive holder as templates and handed to classController
        // through classStruct.
        var tree = UI(name, P, typeof(SkillTreeController));
        var controller = tree.GetComponent<SkillTreeController>();
        // The detail board starts hidden and holds a single text.
        controller.detailBoard = UI(name + "Detail", tree.transform, typeof(Image)).Off();
        controller.detailText = Text(controller.detailBoard.transform, name + "DetailText");
        // Nodes are chained in order: each node needs only the one before it, so a three-node tree
        // forms a single path.
        checkLineSkill last = null;
        foreach (var n in nodes)
        {
            var node = UI(n.node, tree.transform, typeof(Image), typeof(Button), typeof(EventTrigger), typeof(checkLineSkill));
            // Every node starts grey.
            node.GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f);
            Text(node.transform, "hintKey");
            var c = node.GetComponent<checkLineSkill>();
            (c.skill_id, c.detailText, c.pointNeed, c.hp_give, c.melee_give, c.magic_give, c.mana_give) = (n.skill, n.detail, n.points, n.hp, n.melee, n.magic, n.mana);
            // From the second node on, a line object named "previous-next" links the pair; for
            // warriorTree this gives "warrior1-warrior2" and "warrior2-warrior3".
            if (last != null)
            {
                c.neededSkills = new[] { last };
                var line = Add<skillTreeLine>(UI(last.name + "-" + n.node, tree.transform, typeof(Image)));
                line.skill_relation_1 = last;
                line.skill_relation_2 = c;
            }
            last = c;
        }
        return tree;
    }

    static GameObject Player(GameObject punch, skillListMaster skills)
    {
        // All player logic sits on one root object, so the GetComponent calls below all resolve
        // against it.
        var root = Obj("player", P, typeof(PhotonView), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator),
            typeof(playerStat), typeof(movement), typeof(attacking), typeof(itemHolder), typeof(uiPlayer), typeof(inventory), typeof(shopping),
            typeof(gachaSystem), typeof(sound_effect), typeof(player_effect), typeof(showDamageText), typeof(classController), typeof(raceController), typeof(playerSetup));
        // The Player tag lets Screen list the player.
        root.tag = "Player";
        var r = root.transform;
        var stat = root.GetComponent<playerStat>();
        var setup = root.GetComponent<playerSetup>();
        var ui = root.GetComponent<uiPlayer>();
        var shop = root.GetComponent<shopping>();
        var gacha = root.GetComponent<gachaSystem>();

        Obj("sprite", r, typeof(SpriteRenderer));
        setup.name_text = Add<TextMeshPro>(Obj("nameText", r));
        // The world-space canvas carries the floating hp bar and hp text.
        setup.worldspace_canvas = UI("worldspace_canvas", r);
        stat.slider_hp_worldspace = Bar(setup.worldspace_canvas.transform, "hpBarWorld");
        stat.hp_text_worldspace = Text(setup.worldspace_canvas.transform, "hpTextWorld");
        // The online text and the player's own camera start hidden.
        setup.textOnline = Obj("textOnline", r, typeof(TextMeshPro)).Off();
        // The camera is also tagged MainCamera.
        setup.cam = Obj("camera", r, typeof(Camera), typeof(Animator)).Off();
        setup.cam.tag = "MainCamera";
        var holder = root.GetComponent<itemHolder>();
        holder.itemHolderTransform = Obj("itemHolder", r).transform;
        holder.itemIcon = Add<SpriteRenderer>(Obj("itemIcon", holder.itemHolderTransform));
        // The same object is given to both uiPlayer and playerSetup as the attacking list.
        ui.AttackingContent = setup.AttackingList = Obj("attackingContent", r);
        // A slash skill instance with id 1, cooldown 1 and mana cost 10 is placed under the
        // attacking content and handed to testSkill.
        var testSlash = Obj("testSlash", ui.AttackingContent.transform, typeof(PhotonView), typeof(slahSkill)).GetComponent<slahSkill>();
        (testSlash.skill_id, testSlash.cooldownTime, testSlash.mana_use) = (1, 1, 10);
        Add<testSkill>(Obj("testSkill", r)).skill = testSlash;

        var sounds = Obj("sounds", r);
        var effects = root.GetComponent<sound_effect>();
        (effects.button_click, effects.eat, effects.heal, effects.button_click_burp) = (Add<AudioSource>(sounds), Add<AudioSource>(sounds), Add<AudioSource>(sounds), Add<AudioSource>(sounds));
        gacha.sound_effect_open = Add<AudioSource>(sounds);

        // stat gets the root's own PhotonView.
        stat.pv = root.GetComponent<PhotonView>();
        // Holds 101 entries; only the first is set here, to 100.
        stat.exp = new float[101];
        stat.exp[0] = 100;
        // timeLerp is private, so it goes through Set and needs a float.
        Set(stat, "timeLerp", 5f);
        stat.healselfWait = 1;
        stat.timeWaitBattleEnd = 3;
        stat.currentMana = 50;
        stat.manaMax = 100;
        root.GetComponent<movement>().animator = root.GetComponent<Animator>();
        root.GetComponent<movement>().PlayerStat = stat;
        // The character starts with the punch as its attack, with a 0.4 s cooldown.
        root.GetComponent<attacking>().whichAttack = punch;
        root.GetComponent<attacking>().cooldown_attack = 0.4f;
        (setup.ClassControllerScript, setup.RaceControllerScript, setup.MovementScript, setup.uiPlayerScript, setup.inventoryScript)
            = (root.GetComponent<classController>(), root.GetComponent<raceController>(), root.GetComponent<movement>(), ui, root.GetComponent<inventory>());

        // the HUD
        var hud = UI("canvas", r).transform;
        // The HUD canvas is a child of the player root, so every player instance carries its own.
        stat.healthBar = Img(hud, "healthBar");
        stat.healthBarText = Text(hud, "healthText");
        stat.levelText = Text(hud, "levelText");
        stat.expValue = Bar(hud, "expBar");
        stat.expText = Text(hud, "expText");
        stat.manaValue = Bar(hud, "manaBar");
        stat.manaText = Text(hud, "manaText");
        stat.moneyValue = Text(hud, "coinText");
        stat.pointText = Text(hud, "pointText");
        // The "In battle" board starts hidden.
        stat.showIsBattleBoard = UI("battleBoard", hud).Off();
        Text(stat.showIsBattleBoard.transform, "battleText", "In battle");
        ui.hintTextPlayer = Text(hud, "hintText");

        // The chat input area starts hidden; its send button calls sendText on playerSetup.
        setup.inputerCanva = UI("inputerCanva", hud).Off();
        ui.ChatSystem = UI("chatSystem", setup.inputerCanva.transform);
        setup.inputField = Add<TMP_InputField>(UI("chat", ui.ChatSystem.transform));
        Btn(ui.ChatSystem.transform, "send", setup, "sendText");

        ui.MenuButton = UI("menuButton", hud);
        var menu = ui.MenuButton.transform;
        Btn(menu, "openSkillTree", ui, "OpenSkillTreeSystem");
        Btn(menu, "openInventory", ui, "OpenInventorySystem");
        Btn(menu, "openSkillList", ui, "OpenSkillListBoard");
        Btn(menu, "slideBoard", ui, "slideAdditionBoard");
        ui.arrowDownAdditionBoard = Img(menu, "arrow").gameObject;
        // The addition board's cheat button calls increaseExp, and expGiver is set to 150.
        var addition = UI("additionBoard", menu, typeof(Animator), typeof(cheatMenu));
        ui.anim_additionBoard = addition.GetComponent<Animator>();
        addition.GetComponent<cheatMenu>().PlayerStatScript = stat;
        addition.GetComponent<cheatMenu>().expGiver = 150;
        Btn(addition.transform, "cheatExp", addition.GetComponent<cheatMenu>(), "increaseExp");

        ui.skillSetSystem = UI("skillSetSystem", hud);
        var bar = UI("skillBar", ui.skillSetSystem.transform).transform;
        // One button per key, named skillZ, skillX, skillC and skillV, each with an icon and a
        // cooldown board with a time text.
        ui.skillset_button_list = "ZXCV".Select(k =>
        {
            var b = Add<skillSetButton>(UI("skill" + k, bar));
            b.image = Img(b.transform, "skill" + k + "Icon");
            // The icon is disabled and the cooldown board hidden until a skill is set.
            b.image.enabled = false;
            b.cooldownBoard = Img(b.transform, "skill" + k + "Cooldown");
            b.cooldownBoard.gameObject.SetActive(false);
            b.cooldownText = Text(b.cooldownBoard.transform, "skill" + k + "Time");
            return b;
        }).ToArray();

        // skill tree board
        ui.skillTreeSystem = UI("skillTreeBoard", hud).Off();
        // The tree content holder and the player setup are wired in before the class list.
        var classes = root.GetComponent<classController>();
        classes.contentOfSkillTree = UI("skillTreeContent", ui.skillTreeSystem.transform);
        classes.Player = setup;
        // The node tuples read: name, skill id, detail, points needed, then hp, melee, magic and
        // mana given; for example warrior3 grants skill 2 and 20 hp for 2 points.
        classes.classes = new[] {
            new classStruct { ClassName = "Warrior", skilltree = Tree("warriorTree",
                ("warrior1", 1, "Slash, +10 hp", 1, 10, 0, 0, 0), ("warrior2", 0, "+3 melee", 1, 0, 3, 0, 0), ("warrior3", 2, "Bomb, +20 hp", 2, 20, 0, 0, 0)) },
            new classStruct { ClassName = "Mage", skilltree = Tree("mageTree",
                ("mage1", 3, "Heal, +20 mana", 1, 0, 0, 0, 20), ("mage2", 0, "+3 magic", 1, 0, 0, 3, 0), ("mage3", 6, "Teleport, +20 mana", 2, 0, 0, 0, 20)) },
        };
        Btn(ui.skillTreeSystem.transform, "closeSkillTree", ui, "CloseSkillTreeSystem");
        root.GetComponent<raceController>().player = stat;
        // Race multipliers scale the base stats; Human keeps everything at 1, Elf trades hp for
        // magic and speed, and Orc the reverse.
        root.GetComponent<raceController>().raceStructs = new[] {
            new raceStruct { raceName = "Human", multi_hp = 1, multi_melee = 1, multi_magic = 1, multi_range = 1, multi_speed = 1 },
            new raceStruct { raceName = "Elf", multi_hp = 0.8f, multi_melee = 0.9f, multi_magic = 1.3f, multi_range = 1.2f, multi_speed = 1.2f },
            new raceStruct { raceName = "Orc", multi_hp = 1.3f, multi_melee = 1.3f, multi_magic = 0.7f, multi_range = 0.8f, multi_speed = 0.9f },
        };

        // inventory board
        ui.inventoryBoard = UI("inventoryBoard", hud).Off();
        var inv = ui.inventoryBoard.transform;
        // Eight plain slots named slot0 to slot7, built without a price text and with drag_n_drop.
        root.GetComponent<inventory>().slots = Enumerable.Range(0, 8).Select(i => Slot(inv, "slot" + i, false)).ToArray();
        // The three equipment slots reuse Slot, then get a required item type string for their
        // drag handler and a slot-type component.
        foreach (var (name, type, require) in new[] { ("head", typeof(headSlot), "Head"), ("body", typeof(bodySlot), "Body"), ("weapon", typeof(weaponSlot), "Weapon") })
        {
            var s = Slot(inv, name, false);
            s.GetComponent<drag_n_drop>().requireItem = require;
            s.gameObject.AddComponent(type);
        }
        // The item detail panel starts hidden; its use button carries a label text.
        ui.inventoryItemDetail = UI("itemDetail", inv).Off();
        ui.inventoryItemDetail_icon = Img(ui.inventoryItemDetail.transform, "itemDetailIcon");
        ui.inventoryItemDetail_name = Text(ui.inventoryItemDetail.transform, "itemDetailName");
        ui.inventoryItemDetail_type = Text(ui.inventoryItemDetail.transform, "itemDetailType");
        ui.inventoryItemDetail_detail = Text(ui.inventoryItemDetail.transform, "itemDetailText");
        ui.inventoryItemDetail_button = UI("useItem", ui.inventoryItemDetail.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        Text(ui.inventoryItemDetail_button.transform, "useItemLabel");
        var stats = Add<character_stat_update>(UI("stats", inv));
        (stats.hp_text, stats.melee_text, stats.magic_text, stats.range_text, stats.speed_text)
            = (Text(stats.transform, "hpStat"), Text(stats.transform, "meleeStat"), Text(stats.transform, "magicStat"), Text(stats.transform, "rangeStat"), Text(stats.transform, "speedStat"));
        Btn(inv, "closeInventory", ui, "CloseInventorySystem");

        // skill list board
        ui.skilListBoard = UI("skillListBoard", hud).Off();
        var list = ui.skilListBoard.transform;
        ui.content_skillListContent = UI("skillListContent", list);
        ui.skillListDetailBoard = UI("skillDetail", list).Off();
        ui.skillListDetailIcon = Img(ui.skillListDetailBoard.transform, "skillDetailIcon");
        ui.skillListDetailTitle = Text(ui.skillListDetailBoard.transform, "skillDetailTitle");
        ui.skillListDetailContent = Text(ui.skillListDetailBoard.transform, "skillDetailText");
        // Each bind button is named with the upper-case key but passes the lower-case letter as
        // its argument, for example bindZ passes "z".
        foreach (var k in "zxcv") Btn(list, "bind" + char.ToUpper(k), ui, "equibSkillListZXCV", k.ToString());
        Btn(list, "closeSkillList", ui, "CloseSkillListBoard");
        // The skill list row is a template under the inactive holder, with a hidden "isEquiped"
        // marker, an icon and a name text.
        var listButton = UI("skillListItem", P, typeof(Image), typeof(Button), typeof(skillListButton));
        UI("isEquiped", listButton.transform).Off();
        Img(listButton.transform, "icon");
        Text(listButton.transform, "skillName");
        ui.skillListButton_Prefab = listButton;

        // shopping board
        ui.shoppingBoard = UI("shoppingBoard", hud).Off();
        var sb = ui.shoppingBoard.transform;
        // The shop and inventory tab buttons are kept on shopping as well as being bound to its
        // methods.
        shop.shopping_button = Btn(sb, "shopTab", shop, "applyShoppingItem");
        shop.inventory_button = Btn(sb, "inventoryTab", shop, "applyInventoryBoard_Shopping");
        // Eight shop slots named shop0 to shop7, built with price texts and without drag handlers.
        shop.slots = Enumerable.Range(0, 8).Select(i => Slot(sb, "shop" + i, true)).ToList();
        shop.detailBoard = UI("shopDetail", sb).Off();
        shop.detail_icon = Img(shop.detailBoard.transform, "shopDetailIcon");
        shop.detail_name = Text(shop.detailBoard.transform, "shopDetailName");
        shop.detail_des = Text(shop.detailBoard.transform, "shopDetailText");
        shop.detail_price = Text(shop.detailBoard.transform, "shopDetailPrice");
        // The buy/sell button sits inside the hidden detail board and has a label child.
        shop.detail_button = UI("buySell", shop.detailBoard.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        Text(shop.detail_button.transform, "buySellLabel");
        Btn(sb, "closeShop", shop, "CloseShoppingBoard");

        // gacha board
        ui.gachaBoard = UI("gachaBoard", hud).Off();
        var gb = ui.gachaBoard.transform;
        // The main gacha frame holds the roll and close buttons and two point texts with their
        // sliders.
        gacha.mainFrame = UI("mainFrame", gb, typeof(Animation));
        Btn(gacha.mainFrame.transform, "rollX1", gacha, "random_x1");
        Btn(gacha.mainFrame.transform, "rollX10", gacha, "random_x10");
        Btn(gacha.mainFrame.transform, "closeGacha", gacha, "CloseGachaBoard");
        gacha.legendPointText = Text(gacha.mainFrame.transform, "legendPoints");
        gacha.luxPointText = Text(gacha.mainFrame.transform, "luxPoints");
        gacha.legendPointSlider = Bar(gacha.mainFrame.transform, "legendBar");
        gacha.luxPointSlider = Bar(gacha.mainFrame.transform, "luxBar");
        // The video image and the result frame start hidden; the OK button on the result frame
        // calls openMainFrame.
        gacha.VideoBG = UI("gachaVideo", gb, typeof(RawImage), typeof(VideoPlayer)).Off().GetComponent<RawImage>();
        gacha.VideoPlayerControl = gacha.VideoBG.GetComponent<VideoPlayer>();
        gacha.gachaFrame = UI("gachaFrame", gb, typeof(Animation)).Off();
        gacha.flash_aniamtion_bg_anim = gacha.gachaFrame.GetComponent<Animation>();
        gacha.gachaResultFrame = UI("gachaResults", gacha.gachaFrame.transform).transform;
        Btn(gacha.gachaFrame.transform, "gachaOk", gacha, "openMainFrame");
        // The reward card template lives under the inactive holder and is handed to the gacha
        // system as its prefab.
        var card = Add<skill_give>(UI("skillCard", P));
        card.skill_icon = Img(card.transform, "cardIcon");
        card.skill_name = Text(card.transform, "cardName");
        card.skill_rare = Text(card.transform, "cardRarity");
        gacha.skill_give_prefab = card.gameObject;
        return root;
    }
}
