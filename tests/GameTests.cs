// Each job run from the start on typed commands, through the example's scene.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    static Player player { get { return Player.instance; } }
    static Enemy[] beasts { get { return LevelManager.instance.currentArea.enemies.enemies; } }
    // A first shot over the beasts' heads; then they stand in cover, facing the player.
    const string Settled = "wait 0.3;axis Mouse Y 1;wait 0.02;axis Mouse Y 0;send OnShoot;wait 4;";

    static string Game(string commands, int difficulty = 1)
    {
        Program.GameScene(difficulty, 1);
        return Run(commands);
    }

    // Runs commands split at ';' and gives what they printed.
    static string Run(string commands)
    {
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        foreach (string command in commands.Split(';'))
            Program.Do(command);
        return output.ToString();
    }

    static void Sees(string text, string commands) { Assert.Contains(text, Run(commands)); }

    [Fact]
    public void StartALevel()
    {
        Program.GameScene(1, 1);
        Object.FindObjectsOfType<LevelArea>()[0].playerPosition.rotation = Quaternion.Euler(20, 90, 0);
        Sees("label HP: 100/100\nlabel Ammo: 5/2\nlabel $0\nlabel WAVE 1", "wait 0.1;show");
        Assert.Equal(1, player.transform.forward.x, 3);
        Assert.DoesNotContain("WAVE", Run("wait 2;show"));
    }

    [Fact]
    public void PeacefulBeastsIdleAndWalkToFreeTargets()
    {
        Game("");
        for (int i = 0; i < 20; i++)
        {
            Assert.DoesNotContain("Shooting", Run("wait 1;show"));
            Target[] held = beasts.Select(b => b.target).Where(t => t).ToArray();
            Assert.Equal(held.Length, held.Distinct().Count());
        }
        Assert.Contains(beasts, b => b.status == Enemy.Status.Idle && Vector3.Distance(b.transform.position, b.target.transform.position) < 1);
    }

    [Fact]
    public void TheFirstShotTurnsEveryoneHostile()
    {
        Assert.Contains("label Ammo: 4/2", Game("wait 0.3;send OnShoot;show"));
        Assert.All(beasts, b => Assert.Equal(Enemy.Status.MoveToTarget, b.status));
        Run("wait 0.02");
        Assert.True(player.transform.forward.y > 0.01f);
        Sees("civilian 0 at (-16.4, 0.0, 13.1)", "wait 1;show");
        Run("axis Mouse X 18;wait 0.02;axis Mouse X 0");
        for (int i = 0; i < 6; i++)
            Run("wait 0.2;mouse 0");
        Assert.Equal("Ammo: 0/2", GameUI.instance.ammo.text);
        Assert.Equal("You must reload", GameUI.instance.noAmmo.text);
        Run("wait 3");
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
    }

    [Fact]
    public void AHeadShotKillsABeastForCoins()
    {
        Assert.Contains("slider hp bar beast 0 0.50", Game(Settled + "aim 0;send OnShoot;wait 0.3;show"));
        string screen = Run("aim 0 head;send OnShoot;wait 0.1;show");
        Assert.Contains("label Head shot\nlabel " + GameUI.instance.coins.text + "\n", screen);
        Assert.DoesNotContain("hp bar beast 0", screen);
        Sees("beast 0 Dead hp -50 active", "wait 2.8;show");
        Sees("beast 0 Dead hp -50 inactive", "wait 0.2;show");
    }

    [Fact]
    public void DamageFollowsAreaAndDifficultyAndSkipsTheDead()
    {
        // 50 damage at a factor of 0.75 is 37, which easy makes 46.
        Game("wait 0.1", 0);
        Object.FindObjectsOfType<HitArea>()[1].damage = 0.75f;
        Sees("beast 0 Shooting hp 54", Settled + "aim 0;send OnShoot;wait 0.3;show");
        beasts[0].ApplyDamage(100, Vector3.zero);
        string coins = GameUI.instance.coins.text;
        Run("aim 0;send OnShoot;wait 0.3");
        Assert.Equal(coins, GameUI.instance.coins.text);
        Assert.Equal(-71, beasts[0].hp);
    }

    [Fact]
    public void WavesEndWithTheLastBeastAndAreasFollowUntilTheLevelIsCompleted()
    {
        Game("wait 0.3;send OnShoot");
        beasts[0].ApplyDamage(100, Vector3.zero);
        beasts[1].ApplyDamage(100, Vector3.zero);
        Run("wait 3.1");
        Assert.Equal(0, WaveManager.instance.currentWave);
        beasts[2].ApplyDamage(100, Vector3.zero);
        string coins = GameUI.instance.coins.text;
        Sees("label WAVE 2", "wait 3.1;show");
        Assert.All(beasts, b => Assert.True(b.gameObject.activeSelf && b.hp == 100 && b.status != Enemy.Status.Shooting));
        Run("send OnShoot");
        Assert.All(beasts, b => Assert.Equal(Enemy.Status.MoveToTarget, b.status));
        Sees("at (100.0, 1.6, 0.0)", "key T;wait 0.1;show");
        Sees("label level completed", "send OnNextArea;send OnNextArea;show");
        Assert.Equal(coins, "$" + Player.GetFunds());
    }

    [Fact]
    public void HostileBeastsAttackFromCoverUntilTheLevelFails()
    {
        Game(Settled, 2);
        Assert.All(beasts, b => Assert.True(b.status == Enemy.Status.Shooting && b.target.isCover
            && Vector3.Dot(b.transform.forward, (player.transform.position - b.transform.position).normalized) > 0.9f));
        for (int i = 0; i < 3000 && !player.IsDead(); i++)
        {
            Run("wait 0.02");
            Assert.Equal("HP: " + player.hp + "/100", GameUI.instance.hp.text);
        }
        string screen = Run("send OnShoot;wait 2.9;show");
        Assert.Contains("label Ammo: 4/2\nlabel $0\nlabel level failed", screen);
        Assert.DoesNotContain("level loaded", screen);
        Sees("level loaded 0", "wait 0.2;show");
    }

    [Fact]
    public void ReloadFillsTheClipFromASpareOne()
    {
        Assert.Contains("Ammo: 4/2", Game("wait 0.3;mouse 1;send OnShoot;wait 1.5;send ReloadGun;wait 0.7;send OnShoot;show"));
        Sees("Ammo: 5/1", "wait 0.2;show");
        Run("send ReloadGun;wait 1;send ReloadGun;wait 1");
        for (int i = 0; i < 6; i++)
            Run("send OnShoot;wait 0.3");
        Sees("Ammo: 0/0", "send ReloadGun;wait 1;show");
        Assert.Equal("No Ammo", GameUI.instance.noAmmo.text);
    }

    [Fact]
    public void TheScopeZoomsSwaysAndComesBack()
    {
        Assert.Contains("camera scope fov 35", Game("wait 0.3;mouse 1;send OnZoomChange 0.5;wait 0.1;show"));
        Sees("fov 22.5", "key E;show");
        Quaternion before = player.transform.rotation;
        Run("wait 0.5");
        Assert.NotEqual(before, player.transform.rotation);
        Run("hold LeftShift;wait 0.1");
        before = player.transform.rotation;
        Run("wait 0.5");
        Assert.Equal(before, player.transform.rotation);
        Sees("camera normal", "release LeftShift;send OnShoot;wait 1;show");
        Sees("slider scope zoom", "wait 1.1;show");
        Sees("camera normal", "send ReloadGun;show");
        Sees("camera scope", "wait 1;show");
        Assert.DoesNotContain("scope", Run("send OnZoom;show"));
        Sees("rounds 5 clips 0 camera normal", "mouse 1;send OnShoot;wait 2.5;send ReloadGun;mouse 1;wait 1;show");
    }

    [Fact]
    public void ADroppedAmmoBoxGivesASpareClip()
    {
        Game("wait 0.3;send OnShoot;wait 3.2");
        Assert.Single(Object.FindObjectsOfType<Item>());
        Sees("Ammo: 4/3", "axis Vertical 1;wait 4;show");
        Assert.Empty(Object.FindObjectsOfType<Item>());
    }

    [Fact]
    public void SwitchingSkipsGunsNotOwned()
    {
        Assert.Contains("label Ammo: 20/3", Game("wait 0.1;send OnSwitchGun;show"));
        Assert.False(player.guns[0].gameObject.activeSelf);
        Sees("gun Bar", "send OnSwitchGun;show");
        PlayerPrefs.SetInt("boughtGarand", 1);
        Sees("gun Garand", "send OnSwitchGun;send OnSwitchGun;show");
    }

    [Fact]
    public void TheGunShopListsTheGuns()
    {
        string screen = Game("wait 0.1;send OnBuyGuns;show");
        Assert.Contains("at (0.0, 1.6, 0.0) hidden", screen);
        Assert.Contains("shop Bar $0 owned\nshop Bren $0 owned\nshop Garand $500 not owned", screen);
        Assert.DoesNotContain("label", screen);
    }

    [Fact]
    public void PauseStopsTimeAndRestartBeginsAgain()
    {
        Assert.Contains("Paused", Game("wait 0.3;send OnShoot;wait 0.5;key Escape;show"));
        Vector3 at = beasts[0].transform.position;
        Run("wait 1");
        Assert.Equal(at, beasts[0].transform.position);
        Run("send OnResume;wait 0.5");
        Assert.NotEqual(at, beasts[0].transform.position);
        player.DoDamage(30);
        Sees("label HP: 100/100\nlabel Ammo: 5/2\nlabel $0\nlabel WAVE 1\nlabel Pause\nplayer hp 100/100 at (0.0, 1.6, 0.0)", "send OnNextArea;send OnNextArea;send ReloadGun;send OnRestart;wait 0.1;show");
        Sees("Ammo: 5/2", "wait 0.8;show");
    }

    [Fact]
    public void TheAxesWalkThePlayerTheWayItFaces()
    {
        Assert.Contains("at (0.0, 1.6, 5.9)", Game("wait 0.1;axis Vertical 1;wait 1;show"));
        Sees("at (5.9, 1.6, 6.0)", "axis Vertical 0;axis Mouse X 18;wait 0.02;axis Mouse X 0;axis Vertical 1;wait 1;show");
    }

    [Fact]
    public void TheHowToSceneShowsTheControls()
    {
        Program.HowToScene();
        Sees("Shoot :Left Mouse", "wait 0.1;show");
        Sees("level loaded 0", "key Escape;show");
    }

    [Fact]
    public void TargetsAreClaimedOnce()
    {
        Game("wait 0.1");
        TargetManager manager = LevelManager.instance.currentArea.targetManager;
        foreach (Target t in manager.targets)
            t.host = t.isCover ? null : player.gameObject;
        Assert.True(manager.GetAvailableTarget().isCover);
        foreach (Target t in manager.targets)
            t.host = t.isCover ? player.gameObject : null;
        Assert.Null(manager.GetAvailableCoverTarget());
        // Hostile with no free cover: it lets its target go and attacks from where it stands.
        beasts[0].target = manager.targets[0];
        manager.targets[0].host = beasts[0].gameObject;
        beasts[0].ActHostile();
        Sees("beast 0 Shooting", "wait 0.1;show");
        Assert.Null(manager.targets[0].host);
    }
}
