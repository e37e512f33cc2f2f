// The start: builds a scene in code, as the engine would load it, then runs the commands typed (README.md).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Console = System.Console;

/// <summary>
/// Builds either the how-to scene or the game scene out of plain objects and components, then
/// passes each typed line to Do, which feeds keys, axes, messages and aim into the scene and prints
/// its state on "show".
/// </summary>
public static class Program
{
    /// <summary>
    /// Every beast of the game scene in the order it was made, area 0 first. "aim" and "show" use
    /// this index, so beast 4 is the middle beast of area 1.
    /// </summary>
    static List<Enemy> beasts = new List<Enemy>();

    /// <summary>
    /// "howto" must be the only argument. "game" takes an optional difficulty and seed, each
    /// defaulting to 1, so "game 2" plays difficulty 2 with seed 1. Anything else prints the usage
    /// and returns before any command is read.
    /// </summary>
    public static void Main(string[] args)
    {
        if (args.Length == 1 && args[0] == "howto")
            HowToScene();
        else if (args.Length > 0 && args[0] == "game")
            GameScene(args.Length > 1 ? int.Parse(args[1]) : 1, args.Length > 2 ? int.Parse(args[2]) : 1);
        else
        {
            Console.WriteLine("usage: game [difficulty 0-2] [seed] | howto");
            return;
        }
        string line;
        // Commands run until standard input ends, when ReadLine gives null.
        while ((line = Console.ReadLine()) != null)
            Do(line);
    }

    public static void HowToScene()
    {
        Engine.NewScene();
        Make("HowTo").AddComponent<HowTo>();
    }

    // UI, guns, player, a level of two areas with beasts and targets, and two civilians.
    public static void GameScene(int difficulty, int seed)
    {
        Engine.NewScene();
        // Seeding comes before anything is built, so later random picks, such as the free target a
        // TargetManager hands out, repeat for the same seed.
        Random.seed = seed;
        // Set by the menu scene, which is not part of this code.
        LevelManager.currentDifficulty = difficulty;
        // The list is static, so it is emptied for each new game scene and beast numbers start at
        // 0.
        beasts.Clear();

        GameObject uiObject = Make("GameUI");
        GameUI ui = uiObject.AddComponent<GameUI>();
        // The last argument says whether a label starts shown. HP, Ammo, Coins and Pause start
        // shown; the wave, no-ammo and level-end texts and the pause menu start hidden.
        ui.hp = Label(uiObject, "HP", true);
        ui.ammo = Label(uiObject, "Ammo", true);
        ui.coins = Label(uiObject, "Coins", true);
        ui.wave = Label(uiObject, "Wave", false);
        ui.noAmmo = Label(uiObject, "No Ammo", false);
        ui.levelCompleted = Label(uiObject, "level completed", false);
        ui.levelFailed = Label(uiObject, "level failed", false);
        ui.scope = Make("scope zoom", uiObject.transform).AddComponent<UISlider>();
        ui.scope.sliderValue = 0.5f;
        ui.pauseButton = Label(uiObject, "Pause", true).gameObject;
        ui.pauseMenu = Label(uiObject, "Paused: Resume | Restart", false).gameObject;
        // An empty, hidden parent. The gun loop below puts one GunUIItem per gun under it, and
        // that is how "show" lists the shop.
        ui.gunShopUI = Make("gun shop");
        ui.gunShopUI.SetActive(false);

        // Entries must follow the Gun.GunType order, because each Gun below takes its index as its
        // type and IsOwned looks stats up by that index. The Garand's cost of 500 means it counts
        // as owned only once PlayerPrefs marks it bought.
        GunManager gunManager = Make("GunManager").AddComponent<GunManager>();
        // A head hit of the first gun deals 50 * 2 = 100.
        gunManager.guns = new GunInfo[] {
            new GunInfo { name = "Bar", type = Gun.GunType.Bar, startAmmoClip = 2, ammoPerClip = 5, damage = 50, fireRate = 0.2f, stunY = 3 },
            new GunInfo { name = "Bren", type = Gun.GunType.Bren, startAmmoClip = 3, ammoPerClip = 20, damage = 30, fireRate = 0.1f, stunY = 1 },
            new GunInfo { name = "Garand", type = Gun.GunType.Garand, startAmmoClip = 2, ammoPerClip = 8, damage = 70, fireRate = 0.5f, stunY = 4, cost = 500 }
        };

        // The bullet is an inactive template handed to every gun. Its Rigidbody lets the physics
        // step move it and report its hits, and its 0.1 radius is what other spheres are tested
        // against.
        GameObject bullet = Make("bullet");
        bullet.AddComponent<Bullet>();
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<SphereCollider>().radius = 0.1f;
        bullet.SetActive(false);

        // As a trigger, the ammo box gets OnTriggerEnter rather than OnCollisionEnter when a
        // sphere reaches it; it stays inactive as the ItemManager's only item.
        GameObject ammoBox = Make("ammo box");
        ammoBox.AddComponent<SphereCollider>().isTrigger = true;
        Make("ItemManager").AddComponent<ItemManager>().items = new Item[] { ammoBox.AddComponent<Item>() };
        ammoBox.SetActive(false);

        // The player's pivot is at eye height; the bullet spawn sits on it.
        GameObject playerObject = Make("Player", null, 0, 1.6f, 0);
        playerObject.tag = "Player";
        Player player = playerObject.AddComponent<Player>();
        playerObject.AddComponent<MouseLooking>();
        playerObject.AddComponent<CharacterMotor>();
        playerObject.AddComponent<FPSInputController>();
        // The player has no Rigidbody, so its sphere is only paired with triggers or with bodies
        // that have one, such as bullets.
        playerObject.AddComponent<SphereCollider>().radius = 1.2f;
        player.bulletSpawn = Make("bullet spawn", playerObject.transform).transform;
        player.guns = new Gun[gunManager.guns.Length];
        // One Gun per GunInfo, each a child below and ahead of the eye at (0.3, -0.3, 0.5) with
        // its own normal and scope camera. Only gun 0 starts active, matching myGun set after the
        // loop.
        for (int i = 0; i < player.guns.Length; i++)
        {
            GameObject gunObject = Make(gunManager.guns[i].name, playerObject.transform, 0.3f, -0.3f, 0.5f);
            Gun gun = player.guns[i] = gunObject.AddComponent<Gun>();
            gun.type = (Gun.GunType)i;
            gunObject.AddComponent<Animation>();
            gun.NormalCamera = Make("normal camera", gunObject.transform);
            gun.NormalCamera.AddComponent<Camera>();
            gun.ScopeCamera = Make("scope camera", gunObject.transform);
            gun.ScopeCamera.AddComponent<Camera>();
            gun.Bullets = bullet;
            gunObject.SetActive(i == 0);
            // The shop entry is named after the gun and carries the same type, so "show" can ask
            // IsOwned about it.
            Make(gunObject.name, ui.gunShopUI.transform).AddComponent<GunUIItem>().type = gun.type;
        }
        player.myGun = player.guns[0];

        GameObject levelObject = Make("LevelManager");
        LevelManager level = levelObject.AddComponent<LevelManager>();
        level.areas = new LevelArea[2];
        // Read as x, z pairs: target t stands at (spots[2t], 0, spots[2t+1]), giving six targets,
        // e.g. target 4 at (5, 0, 12).
        float[] spots = { -8, 22, 8, 22, 0, 26, -5, 12, 5, 12, 0, 14 };
        for (int a = 0; a < level.areas.Length; a++)
        {
            // Each area is shifted 100 along x, so area 1 repeats area 0's layout of targets and
            // beasts around x = 100. Only area 0 starts active.
            GameObject areaObject = Make("area " + a, levelObject.transform, 100 * a, 0, 0);
            LevelArea area = level.areas[a] = areaObject.AddComponent<LevelArea>();
            // The start spot is at eye height, like the player's own pivot.
            area.playerPosition = Make("start", areaObject.transform, 0, 1.6f, 0).transform;
            // The last three targets are cover.
            area.targetManager = Make("targets", areaObject.transform).AddComponent<TargetManager>();
            area.targetManager.targets = new Target[spots.Length / 2];
            for (int t = 0; t < area.targetManager.targets.Length; t++)
            {
                Target target = area.targetManager.targets[t] = Make("target " + t, area.targetManager.transform, spots[2 * t], 0, spots[2 * t + 1]).AddComponent<Target>();
                target.isCover = t >= 3;
            }

            area.enemies = Make("wave", areaObject.transform).AddComponent<WaveManager>();
            area.enemies.enemies = new Enemy[3];
            for (int b = 0; b < area.enemies.enemies.Length; b++)
            {
                // Beasts stand at x = -4, 0 and 4, the middle one at z = 20 and the others at 16.
                // Naming by beasts.Count keeps names unique across areas, so beast 3 is the first
                // of area 1.
                GameObject beast = Make("beast " + beasts.Count, area.enemies.transform, 4 * b - 4, 0, b == 1 ? 20 : 16);
                Enemy enemy = area.enemies.enemies[b] = beast.AddComponent<Enemy>();
                beast.AddComponent<NavMeshAgent>();
                enemy.Myself = Make("model", beast.transform).transform;
                enemy.Myself.gameObject.AddComponent<Animation>();
                // The head sphere doubles the gun's damage and the body passes it on unchanged;
                // Bullet then truncates to int, so a Bren head hit gives 30 * 2 = 60.
                HitArea(enemy, "head", 1.8f, 0.5f, 0.4f, 2.0f);
                HitArea(enemy, "body", 0.8f, 0, 0.6f, 1.0f);
                beasts.Add(enemy);

                // One HUD per beast under the UI object. Its hp bar stays hidden until
                // HUDText.ShowHP switches it on.
                HUDText hudText = Make("HUD " + beast.name, uiObject.transform).AddComponent<HUDText>();
                hudText.enemy = enemy;
                hudText.hpBar = Make("hp bar " + beast.name, hudText.transform).AddComponent<UISlider>();
                hudText.hpBar.gameObject.SetActive(false);
            }
            areaObject.SetActive(a == 0);
        }

        for (int c = 0; c < 2; c++)
        {
            // Civilians stand at x = -10 and 10, z = 8, outside any area; the tag is how "show"
            // finds them.
            GameObject civilian = Make("civilian " + c, null, 20 * c - 10, 0, 8);
            civilian.tag = "Civilian";
            civilian.AddComponent<Civilian>();
            civilian.AddComponent<NavMeshAgent>();
        }
    }

    /// <summary>
    /// With no parent, the local position is the world position.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The text also names the object.
    /// </summary>
    static UILabel Label(GameObject parent, string text, bool active)
    {
        UILabel label = Make(text, parent.transform).AddComponent<UILabel>();
        label.text = text;
        label.gameObject.SetActive(active);
        return label;
    }

    /// <summary>
    /// The sphere sits on a child of the beast. Bullet finds the HitArea on whatever child it hits,
    /// then damages the enemy stored as damager.
    /// </summary>
    static void HitArea(Enemy enemy, string name, float y, float z, float radius, float damage)
    {
        GameObject part = Make(name, enemy.transform, 0, y, z);
        HitArea area = part.AddComponent<HitArea>();
        area.damager = enemy;
        area.damage = damage;
        part.AddComponent<SphereCollider>().radius = radius;
    }

    /// <summary>
    /// Words are split on spaces with empty ones dropped, so a blank line does nothing. Any
    /// exception is printed as a bad argument and the reading loop goes on; this covers a missing
    /// word, a bad number, or an exception thrown by game code the command runs.
    /// </summary>
    public static void Do(string line)
    {
        string[] words = line.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length > 0 ? words[0] : "")
            {
                case "": break;
                case "wait": Engine.Run(Number(words[1])); break;
                // The optional argument becomes a bool for "true" or "false" and a float
                // otherwise, so "send X 2" passes 2.0f, never an int.
                case "send": GameUI.instance.gameObject.SendMessage(words[1], words.Length > 2 ? Argument(words[2]) : null); break;
                case "key": Press(Key(words[1])); break;
                // "mouse 0" presses KeyCode.Mouse0.
                case "mouse": Press(Key("Mouse" + int.Parse(words[1]))); break;
                // Unlike "key", "hold" and "release" leave the key down over as many frames as the
                // commands between them run.
                case "hold": Input.Press(Key(words[1])); break;
                case "release": Input.Release(Key(words[1])); break;
                case "axis": Axis(words); break;
                case "aim": Aim(int.Parse(words[1]), words.Length > 2 && words[2] == "head"); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (System.Exception e)
        {
            Console.WriteLine("bad argument: " + line + " (" + e.Message + ")");
        }
    }

    /// <summary>
    /// Invariant culture keeps "0.5" meaning one half whatever the machine's locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static object Argument(string text)
    {
        bool flag;
        // bool.TryParse ignores case, so "True" is a bool too. A word that is neither a bool nor a
        // number throws from float.Parse, and Do catches it.
        return bool.TryParse(text, out flag) ? flag : (object)Number(text);
    }

    /// <summary>
    /// Enum.Parse is case sensitive here, so "space" fails where "Space" works.
    /// </summary>
    static KeyCode Key(string name) { return (KeyCode)System.Enum.Parse(typeof(KeyCode), name); }

    // Pressed in one frame, released in the next.
    static void Press(KeyCode key)
    {
        Input.Press(key);
        Engine.Frame();
        Input.Release(key);
        Engine.Frame();
    }

    static void Axis(string[] words)
    {
        // Everything between the command and the last word is the axis name: "axis Mouse X 3" sets
        // axis "Mouse X" to 3.
        string name = string.Join(" ", words, 1, words.Length - 2);
        Input.SetAxis(name, Number(words[words.Length - 1]));
    }

    // Looks from the bullet spawn at a beast's head or body, as a user does with the mouse.
    static void Aim(int beast, bool head)
    {
        // Picks the HitArea of that beast whose name matches the wanted part. An index past the
        // list, or no such part, throws, and Do reports it.
        Vector3 at = Object.FindObjectsOfType<HitArea>().First(h => h.damager == beasts[beast] && (h.gameObject.name == "head") == head).transform.position;
        // SetRotation stores the new yaw and pitch, so the next MouseLooking.Update builds on this
        // aim instead of turning back.
        Player.instance.GetComponent<MouseLooking>().SetRotation(Quaternion.LookRotation(at - Player.instance.bulletSpawn.position));
    }

    static void Show()
    {
        foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
            Console.WriteLine("label " + label.text);
        foreach (UISlider slider in Object.FindObjectsOfType<UISlider>())
            Console.WriteLine("slider " + slider.gameObject.name + " " + slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture));
        foreach (string drawn in GUI.drawn)
            Console.WriteLine("gui " + drawn);
        Player player = Player.instance;
        // The how-to scene makes no Player, so this part prints only in the game scene.
        if (player)
        {
            Gun gun = player.myGun;
            Console.WriteLine("player hp " + player.hp + "/" + player.maxHP + " at " + player.transform.position + (player.gameObject.activeSelf ? "" : " hidden"));
            // ammoin and ammoClip are private to Gun, so they are read through Field.
            Console.WriteLine("gun " + gun.gameObject.name + " rounds " + Field(gun, "ammoin") + " clips " + Field(gun, "ammoClip")
                + " camera " + (gun.ScopeCamera.activeSelf ? "scope" : "normal") + " fov " + player.currentCamera.fieldOfView);
        }
        // Beasts are listed only while a LevelManager exists.
        for (int i = 0; LevelManager.instance && i < beasts.Count; i++)
            Console.WriteLine("beast " + i + " " + beasts[i].status + " hp " + beasts[i].hp + (beasts[i].gameObject.activeInHierarchy ? " active" : " inactive"));
        foreach (GameObject civilian in GameObject.FindGameObjectsWithTag("Civilian"))
            Console.WriteLine(civilian.name + " at " + civilian.transform.position);
        foreach (GunUIItem item in Object.FindObjectsOfType<GunUIItem>())
            Console.WriteLine("shop " + item.info.name + " $" + item.info.cost + (GunManager.instance.IsOwned(item.type) ? " owned" : " not owned"));
        // Printed only once something has asked to load a level.
        if (Application.loadedLevel >= 0)
            Console.WriteLine("level loaded " + Application.loadedLevel);
    }

    static object Field(Gun gun, string name)
    {
        // Reads a non-public instance field by name through reflection.
        return typeof(Gun).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(gun);
    }
}
