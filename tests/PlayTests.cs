/*
 * Plays levels without a level scene. LevelTest loads a level and builds the camera rig, gun and
 * player manager by hand, and it ends gun states by calling their behaviours directly. The test
 * classes below check damage, kills, props, ammo, switching, skills, spawn waves, bosses, hurt,
 * death and winning. Shots are aimed by placing targets on the line in front of the camera, and
 * timing assertions rest on the waits passed to Host.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A level's objects as a level scene holds them: the camera rig with the player's gun, the player
/// manager and its start point, and enemies from their prefabs. The engine has no animation
/// controllers, so the tests play the gun's and the enemies' animation states themselves.
/// </summary>
public abstract class LevelTest : GameTest
{
    /// <summary>
    /// Set by BuildLevel: gun is the PlayerGun under the rig's camera, and panel is the game panel
    /// UIManager holds for the level.
    /// </summary>
    protected PlayerGun gun;
    protected GamePanel panel;
    protected static Player player { get { return Player.instance; } }

    protected LevelTest()
    {
        SkipTutorial();
    }

    /// <summary>
    /// SetParent with false keeps the new child's zero local position, so every child sits at its
    /// parent's origin until it is moved.
    /// </summary>
    protected static Transform Child(Transform parent, string name)
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent, false);
        return t;
    }

    /// <summary>
    /// The level is given four seconds to load before the rig is built. Two frames then let the new
    /// components start before the game panel is read and the gun's show state is played out.
    /// </summary>
    protected void BuildLevel(int level = 0)
    {
        DataManager.Instance.curSelectChapterI = level;
        LevelManager.instance.loadGameLevel(level);
        Host.Wait(4f);
        var rig = new GameObject("CameraManager").AddComponent<CameraManager>();
        rig.tremblingTf = Child(rig.transform, "tremble");
        rig.cameraTf = Child(rig.tremblingTf, "camera");
        rig.cameraTf.gameObject.AddComponent<Camera>();
        gun = Child(rig.cameraTf, "PlayerGun").gameObject.AddComponent<PlayerGun>();
        // creatPoint gets 13 empty children, point0 to point12, all at the gun's origin.
        gun.creatPoint = Enumerable.Range(0, 13).Select(i => Child(gun.transform, "point" + i)).ToArray();
        rig.playerGun = gun;
        var players = new GameObject("PlayerManager").AddComponent<PlayerManager>();
        players.playerPre = Resources.Load<GameObject>("Prefab/Player");
        // A single start record whose chapterI matches the loaded level.
        players.playerCreats = new[] { new PlayerManager.PlayerCreat { pathBase = Child(players.transform, "path"), creatPoint = Child(players.transform, "start"), chapterI = level } };
        Host.Frames(2);
        panel = UIManager.Instance.panelGame;
        Finish<AnimatorGunShowPre>();
    }

    /// <summary>Plays one animation state of the gun to its end.</summary>
    protected void Finish<T>() where T : StateMachineBehaviour, new()
    {
        // Enters a fresh behaviour, jumps the animator to its end state at normalized time 1
        // (layer -1 lets the animator find the state), then updates the behaviour with that
        // state's info.
        var state = new T();
        Animator animator = gun.curGunProperty.gunAnimator;
        state.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        animator.Play("end", -1, 1f);
        state.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
    }

    /// <summary>Presses and releases the fire button; a shot that starts fires its bullets and ends.</summary>
    protected void Shoot()
    {
        Host.Click(Find("GamePanel/FightBtn"));
        // A click can leave the gun idle, reloading or inside its fire interval; the shot's state
        // is run only if the gun entered Shoot.
        if (gun.curGunStateType != GunState.Shoot) return;
        var shoot = new AnimatorGunShowShoot();
        Animator animator = gun.curGunProperty.gunAnimator;
        shoot.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        Host.Frame();
        animator.Play("end", -1, 1f);
        shoot.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
    }

    /// <summary>
    /// Instantiates the Resources prefab under Prefab/Enemy unrotated at the position, then starts
    /// it at the given enemy level with isAttackPlayer set.
    /// </summary>
    protected static T Spawn<T>(string prefab, Vector3 position, int level = 1) where T : Enemy
    {
        var enemy = ((GameObject)Object.Instantiate(Resources.Load("Prefab/Enemy/" + prefab), position, Quaternion.identity)).GetComponent<T>();
        enemy.SpawnInit(new EnemyClass { enemyLevel = level, isAttackPlayer = true });
        return enemy;
    }

    /// <summary>How many copies of a pop-up that the game panel spawns are shown.</summary>
    protected static int Shown(GameObject template)
    {
        // Counts clones by asking Host.Find for successive matches of the name with Unity's
        // (Clone) suffix; the result is 0 if none is shown.
        int count = 0;
        while (Host.Find(template.name + "(Clone)", count) != null) count++;
        return count;
    }
}

public class ShootingTests : LevelTest
{
    /// <summary>
    /// The first config row of a gun, used to compute the expected damage.
    /// </summary>
    static Gun_Data GunRow(int id) { return ConfigData.Instance().gunConfigData[id][0]; }

    [Fact]
    public void AShotAtTheCrosshairHitsTheHeadOrTheBody()
    {
        BuildLevel();
        Enemy head = Spawn<SmallEnemy>("Zombie", new Vector3(0, 0, 10));
        Shoot();
        // At height 0, 10 ahead, the shot is a head hit that takes headDamage × damage from 100.
        // Raised by 0.5, the enemy takes a body hit of 1 × damage, so the total becomes
        // (headDamage + 1) × damage.
        Assert.Equal(100 - GunRow(0).headDamage * GunRow(0).damage, head.curHp);

        head.transform.position = new Vector3(0, 0.5f, 10);
        // The half second covers the fire interval between the shots.
        Host.Wait(0.5f);
        Shoot();
        Assert.Equal(100 - (GunRow(0).headDamage + 1) * GunRow(0).damage, head.curHp);
    }

    [Fact]
    public void ARayPassesThroughAsManyEnemiesAsTheGunAllows()
    {
        DataManager.Instance._savePlayers.selectGunIs[0] = 3;
        BuildLevel();
        Enemy first = Spawn<SmallEnemy>("Zombie", new Vector3(0, 0.5f, 10));
        Enemy second = Spawn<SmallEnemy>("Zombie", new Vector3(0, 0.5f, 13));
        Enemy third = Spawn<SmallEnemy>("Zombie", new Vector3(0, 0.5f, 16));
        Shoot();
        // With gun 3, enemies at 10 and 13 each lose damage once and the one at 16 is untouched,
        // so this gun's ray passes through two enemies.
        Assert.Equal(100 - GunRow(3).damage, first.curHp);
        Assert.Equal(100 - GunRow(3).damage, second.curHp);
        Assert.Equal(100, third.curHp);
    }

    [Fact]
    public void AShieldTakesItsShareOfTheDamage()
    {
        BuildLevel();
        Enemy elite = Spawn<SmallEnemy>("Zombie", new Vector3(0, 0.5f, 10));
        elite.curShieldNum = elite.ShieldNum = 100;
        Shoot();
        // With shield and hp both at 100, the shield takes (1 - shieldDamage) of the damage and hp
        // takes the rest. For example, shieldDamage 0.3 and damage 10 leave 93 shield and 97 hp.
        Assert.Equal(100 - (1 - GunRow(0).shieldDamage) * GunRow(0).damage, elite.curShieldNum, 3);
        Assert.Equal(100 - GunRow(0).shieldDamage * GunRow(0).damage, elite.curHp, 3);
    }

    [Fact]
    public void KillsCountAsHeadOrBodyKills()
    {
        BuildLevel();
        Enemy byHead = Spawn<SmallEnemy>("Zombie", new Vector3(0, 0, 10));
        byHead.curHp = 1;
        Shoot();
        // At 1 hp a head shot kills. One headKillImg and one nomoreKill pop-up appear and are gone
        // within half a second, while headKillObj stays shown.
        Assert.True(byHead.isWillDead);
        Assert.Equal(1, DataManager.Instance.HeadKillNum);
        Assert.Equal(1, Shown(panel.headKillImg));
        Assert.Equal(1, Shown(panel.nomoreKill));
        Host.Wait(0.5f);
        Assert.Equal(0, Shown(panel.headKillImg) + Shown(panel.nomoreKill));
        Assert.True(panel.headKillObj.activeSelf);

        // Destroy takes effect at the end of a frame, so a frame passes before the next enemy
        // takes the same spot.
        Object.Destroy(byHead.gameObject);
        Host.Frame();
        Enemy second = Spawn<SmallEnemy>("Zombie", new Vector3(0, 0, 10));
        second.curHp = 1;
        Shoot();
        Assert.Equal(2, DataManager.Instance.HeadKillNum);
        // After a second head kill, headKillObj is still shown at 0.8 s and hidden by 1.2 s.
        Host.Wait(0.8f);
        Assert.True(panel.headKillObj.activeSelf);
        Host.Wait(0.4f);
        Assert.False(panel.headKillObj.activeSelf);

        Object.Destroy(second.gameObject);
        Host.Frame();
        Enemy byBody = Spawn<SmallEnemy>("Zombie", new Vector3(0, 0.5f, 10));
        byBody.curHp = 1;
        Host.Wait(0.5f);
        Shoot();
        // A body kill at height 0.5 is counted in nomoreKillNum instead.
        Assert.Equal(1, DataManager.Instance.nomoreKillNum);
    }

    [Fact]
    public void AFadingPopUpFadesOnceFromOpaqueAndHides()
    {
        // Needs no level. At 0.4 s the alpha is partway faded, and DOKill reports exactly one
        // tween running; by 0.9 s, past destroyTime, the object is inactive.
        var popUp = new GameObject("popUp");
        Image image = popUp.AddComponent<Image>();
        AutoHide hide = popUp.AddComponent<AutoHide>();
        hide.life = 0.1f;
        hide.isHide = true;
        hide.destroyTime = 0.6f;
        Host.Wait(0.4f);
        Assert.InRange(image.color.a, 0.01f, 0.99f);
        Assert.Equal(1, image.DOKill());
        Host.Wait(0.5f);
        Assert.False(popUp.activeSelf);
    }

    [Fact]
    public void AnOilBoxExplodesOnTheEnemiesAroundIt()
    {
        BuildLevel();
        Enemy near = Spawn<SmallEnemy>("Zombie", new Vector3(2, 0, 10));
        Enemy far = Spawn<SmallEnemy>("Zombie", new Vector3(20, 0, 10));
        var box = new GameObject("oil") { layer = ConstData.GroundLayer, tag = ConstData.OilBoxTag };
        // The box sits in the shot's line. Its radius of 5 reaches the enemy about 2.9 away at (2,
        // 0, 10) but not the one about 20 away.
        box.transform.position = new Vector3(0, 1.8f, 9);
        box.AddComponent<BoxCollider>();
        OilBox oil = box.AddComponent<OilBox>();
        oil.damageRadius = 5;
        oil.DeadEffect = new GameObject("oilBoxDestroyEffect");
        Shoot();
        Assert.False(box.activeSelf);
        Assert.True(near.isWillDead);
        Assert.False(far.isWillDead);
    }

    [Fact]
    public void ABarrelDropsAnItemThatAShotCollects()
    {
        BuildLevel();
        var item = new GameObject("goldAdd") { layer = ConstData.GroundLayer, tag = ConstData.SceneItemTag };
        item.AddComponent<BoxCollider>();
        item.AddComponent<SceneItem>();
        item.transform.position = new Vector3(50, 0, 0);
        // The gold item is parked at x = 50, out of the line of fire. The first shot breaks the
        // barrel, and the second, half a second later, collects its 50 gold: 2000 + 50 = 2050.
        var barrel = new GameObject("barrel") { layer = ConstData.GroundLayer, tag = ConstData.BarrelTag };
        barrel.transform.position = new Vector3(0, 1.8f, 9);
        barrel.AddComponent<BoxCollider>();
        WoodenBox box = barrel.AddComponent<WoodenBox>();
        box.curType = SceneItemType.Gold;
        box.goldCnt = 50;
        box.goldAddObj = item;
        box.destroyObj = new GameObject("barrelBroken");
        Shoot();
        Assert.False(barrel.activeSelf);

        Host.Wait(0.5f);
        Shoot();
        Assert.Equal(2050, DataManager.Instance.GetGoldNum());
    }
}

public class GunTests : LevelTest
{
    [Fact]
    public void FiringUsesABulletAndWaitsForTheFireInterval()
    {
        BuildLevel();
        int full = gun.curBulletNum;
        // The second shot falls inside the fire interval and uses no bullet; after 0.5 s the third
        // shot uses one.
        Shoot();
        Shoot();
        Assert.Equal(full - 1, gun.curBulletNum);
        Host.Wait(0.5f);
        Shoot();
        Assert.Equal(full - 2, gun.curBulletNum);
    }

    [Fact]
    public void AnEmptyMagazineReloadsAndReloadingFillsIt()
    {
        BuildLevel();
        // Firing with an empty magazine starts a reload, and finishing that state fills the
        // magazine to bulletMaxNum and returns the gun to Idle.
        gun.curBulletNum = 0;
        Host.Click(Find("GamePanel/FightBtn"));
        Assert.Equal(GunState.RefreshBullet, gun.curGunStateType);

        Finish<AnimatorGunShowRefreshBullet>();
        Assert.Equal(gun.curGunProperty.gunData.bulletMaxNum, gun.curBulletNum);
        Assert.Equal(GunState.Idle, gun.curGunStateType);
    }

    [Fact]
    public void GunsSwitchOnlyFromIdleOrReloading()
    {
        DataManager.Instance._savePlayers.selectGunIs[1] = 4;
        BuildLevel();
        Click("GamePanel/ChangeGun");
        Finish<AnimatorGunShowOver>();
        Assert.Equal(4, gun.curGunI);
        Assert.Equal(4, gun.curGunProperty.gunData.id);

        // A switch is allowed from a reload and returns to gun 0 through ShowOver; a switch from
        // Shoot is ignored.
        Finish<AnimatorGunShowPre>();
        gun.curBulletNum = 0;
        Click("GamePanel/ChangeBullit");
        Assert.Equal(GunState.RefreshBullet, gun.curGunStateType);
        Click("GamePanel/ChangeGun");
        Assert.Equal(GunState.ShowOver, gun.curGunStateType);
        Finish<AnimatorGunShowOver>();
        Assert.Equal(0, gun.curGunProperty.gunData.id);

        Finish<AnimatorGunShowPre>();
        gun.curGunStateType = GunState.Shoot;
        Click("GamePanel/ChangeGun");
        Assert.Equal(0, gun.curGunI);
        Assert.Equal(GunState.Shoot, gun.curGunStateType);
    }

    [Fact]
    public void TheGatlingSkillSwapsToTheGatlingForItsTime()
    {
        // At role level 3 the gatling skill swaps to gun 12, and ChangeGun is ignored while it
        // lasts. After 5.5 s in all, gun 0 is back and the skill button is hidden.
        DataManager.Instance.SetRoleLV(3);
        DataManager.Instance._savePlayers.selectGunIs[1] = 4;
        BuildLevel();
        Click("GamePanel/gatlinSkill");
        Finish<AnimatorGunShowOver>();
        Finish<AnimatorGunShowPre>();
        Assert.Equal(12, gun.curGunI);
        Click("GamePanel/ChangeGun");
        Assert.Equal(12, gun.curGunI);
        Assert.Equal(GunState.Idle, gun.curGunStateType);
        Host.Wait(2f);
        Assert.Equal(1, Shown(panel.skillTime));

        Host.Wait(3.5f);
        Finish<AnimatorGunShowOver>();
        Assert.Equal(0, gun.curGunI);
        Assert.False(panel.gatlinSkill.activeSelf);
    }

    [Fact]
    public void TheCureSkillAddsHealthUpToTheMaximumOnce()
    {
        DataManager.Instance.SetRoleLV(6);
        BuildLevel();
        // One below the maximum, the cure brings curHp to HP without passing it, and its button
        // then hides.
        player.curHp = player.HP - 1;
        Click("GamePanel/cureSkill");
        Assert.Equal(player.HP, player.curHp);
        Assert.False(panel.cureSkill.activeSelf);
    }
}

public class EnemyTests : LevelTest
{
    [Fact]
    public void ASpawnerSendsItsWaveUpToTheEnemyCap()
    {
        BuildLevel();
        GameManager.instance.maxEnemyCount = 2;
        var go = new GameObject("EnemyCreat");
        // The object stays inactive while the spawner's fields are set, because Unity runs no
        // Awake on an inactive object. There are three level-2 zombies against a cap of 2.
        go.SetActive(false);
        EnemyCreat spawner = go.AddComponent<EnemyCreat>();
        spawner.FirstEnemyCreatTm = 1;
        spawner.EnemyWaves = new[] { new Wave { creatDelayTm = 0, enemyAttackCd = 2, BossEnemys = new BossClass[0],
            Enemys = Enumerable.Range(0, 3).Select(i => new EnemyClass { Obj = Resources.Load<GameObject>("Prefab/Enemy/Zombie"), NextTime = 1,
                CreatPos = Child(go.transform, "at" + i), enemyLevel = 2, isAttackPlayer = true }).ToArray() } };
        go.SetActive(true);

        // None appear before FirstEnemyCreatTm; by 3.9 s two are out, held at the cap, with the
        // life from row 2 of enemy config 0.
        Host.Wait(0.9f);
        Assert.Empty(LevelManager.instance.LevelEnemys);
        Host.Wait(3f);
        Assert.Equal(2, LevelManager.instance.LevelEnemys.Count);
        Assert.Equal(ConfigData.Instance().enemyConfigdata[0][2].life, LevelManager.instance.LevelEnemys[0].HP);

        // A death frees a place, so the third enemy comes and kills plus living enemies reach 3.
        LevelManager.instance.LevelEnemys[0].SetDead();
        Host.Wait(1.5f);
        Assert.Equal(2, LevelManager.instance.LevelEnemys.Count);
        Assert.Equal(3, LevelManager.instance.curKillEnemyNum + LevelManager.instance.LevelEnemys.Count);
    }

    [Fact]
    public void EachWaveWithABossSpawnsItsBoss()
    {
        BuildLevel();
        GameManager.instance.maxEnemyCount = 5;
        var go = new GameObject("EnemyCreat");
        go.SetActive(false);
        EnemyCreat spawner = go.AddComponent<EnemyCreat>();
        spawner.EnemyWaves = Enumerable.Range(0, 2).Select(i => new Wave { creatDelayTm = 0, Enemys = new EnemyClass[0], BossEnemys = new[] {
            new BossClass { Obj = Resources.Load<GameObject>("Prefab/Enemy/Boss"), CreatPos = Child(go.transform, "boss" + i), enemyLevel = 1, firstWaveDelay = 1 } } }).ToArray();
        go.SetActive(true);

        Host.Wait(3f);
        Assert.Equal(2, Host.Roots().Count(root => root.GetComponent<Boss0>() != null));
    }

    [Fact]
    public void AViolentBossHurriesAlongASpringWithoutSpeedingUpTheNextRole()
    {
        BuildLevel(4);
        var path = new GameObject("path").AddComponent<PathBase>();
        path.pathPointTFs = new[] { Child(path.transform, "p0"), Child(path.transform, "p1") };
        path.pathPointTFs[1].position = new Vector3(0, 0, 100);
        Spring spring = Child(path.pathPointTFs[0], "spring").gameObject.AddComponent<SpringEnemy>();
        spring.moveSpeed = 2;
        BossEnemy boss = Spawn<Boss0>("Boss", Vector3.zero);
        boss.isVoilent = true;
        boss.violentSpeedAdd = 2;
        boss.curStayPathPoint = 0;
        spring.SetPlayerMove(boss);
        spring.SetPlayerMove(boss);
        Enemy zombie = Spawn<SmallEnemy>("Zombie", Vector3.zero);
        zombie.curStayPathPoint = 0;
        spring.SetPlayerMove(zombie);
        Host.Wait(1f);
        // The spring's speed of 2 plus the violent boss's violentSpeedAdd of 2 gives 4 per second,
        // so the boss reaches z 4 in 1 s. The repeated SetPlayerMove must not add the speed twice,
        // and the zombie after the boss moves at 2.
        Assert.Equal(4f, boss.transform.position.z, 0);
        Assert.Equal(2f, zombie.transform.position.z, 0);
    }

    [Fact]
    public void ANearEnemyAttacksAfterTheCoolDownAndHurtsThePlayer()
    {
        BuildLevel();
        Enemy zombie = Spawn<SmallEnemy>("Zombie", new Vector3(0, 0, 3));
        zombie.isArriveGoal = true;
        Host.Frames(3);
        Assert.Contains(zombie, LevelManager.instance.NearPlayEnemy);
        Assert.Equal(EnemyState.Attack, zombie.curState);

        // Entering the attack state costs the player one point, which hides the last heart in
        // bloodList.
        new AnimationEnemyAttack().OnStateEnter(zombie.animator, zombie.animator.GetCurrentAnimatorStateInfo(0), 0);
        Assert.Equal(player.HP - 1, player.curHp);
        Assert.False(panel.bloodList[(int)player.HP - 1].activeSelf);
    }

    [Fact]
    public void TheBossIsHurtOnlyAcrossItsSegmentsAndNotWhileHurt()
    {
        BuildLevel(4);
        BossEnemy boss = Spawn<Boss0>("Boss", new Vector3(0, 0, 30));
        // With the shield at 0, 500 damage does not cause Hurt, but 300 more does and leaves 2200.
        // A further 300 while Hurt changes nothing.
        boss.curShieldNum = 0;
        boss.ReceiveAttack(new AttackParam { damage = 500 });
        Assert.NotEqual(EnemyState.Hurt, boss.curState);

        boss.ReceiveAttack(new AttackParam { damage = 300 });
        Assert.Equal(EnemyState.Hurt, boss.curState);
        Assert.Equal(2200, boss.curHp);
        boss.ReceiveAttack(new AttackParam { damage = 300 });
        Assert.Equal(2200, boss.curHp);
    }
}

public class PlayerTests : LevelTest
{
    [Fact]
    public void HurtTakesHeartsAndDeathTurnsTheCameraToTheRelivePanel()
    {
        BuildLevel();
        Assert.Equal((int)player.HP, panel.bloodList.Count(heart => heart.activeSelf));
        Assert.DoesNotContain(panel.boomBloodList, burst => burst.activeSelf);
        // One point of damage hides the last heart and shows a roleHurt pop-up that is gone by 0.6
        // s.
        player.ReceiveAttack(new AttackParam { damage = 1 });
        Assert.Equal(player.HP - 1, player.curHp);
        Assert.False(panel.bloodList[(int)player.HP - 1].activeSelf);
        Assert.Equal(1, Shown(panel.roleHurt));
        Host.Wait(0.6f);
        Assert.Equal(0, Shown(panel.roleHurt));

        player.ReceiveAttack(new AttackParam { damage = 1 });
        Host.Frames(3);
        // A hit equal to HP kills the player: the state turns Failed, and by 1.2 s the camera has
        // rolled to 45 on z, the relive panel is open and the shaking has stopped.
        player.ReceiveAttack(new AttackParam { damage = player.HP });
        Assert.True(player.isDead);
        Assert.Equal(GameState.Failed, GameManager.instance.gamestate);
        Host.Wait(1.2f);
        Assert.Equal(45f, CameraManager.instance.cameraTf.localEulerAngles.z, 1);
        Assert.True(IsOpen(EnumUIType.RelivePanel));
        Assert.False(CameraManager.instance.isShake);
    }

    [Fact]
    public void TheLevelIsWonWhenTheLastSpawnerIsOverAndThePlayerReachedTheGoal()
    {
        BuildLevel();
        // The last spawner finishing is not enough to win; the player must also reach the goal.
        LevelManager.instance.isLastEnemyCreatOver = true;
        Host.Frames(3);
        Assert.False(IsOpen(EnumUIType.WinPanel));

        player.isArriveGoal = true;
        Host.Frames(3);
        Assert.Equal(GameState.Win, GameManager.instance.gamestate);
        Assert.True(IsOpen(EnumUIType.WinPanel));
    }

    [Fact]
    public void ABossLevelIsWonAtOnce()
    {
        BuildLevel(4);
        // On level 4 the win comes as soon as the last spawner is over, with no goal needed.
        LevelManager.instance.isLastEnemyCreatOver = true;
        Host.Frames(3);
        Assert.True(IsOpen(EnumUIType.WinPanel));
    }
}
