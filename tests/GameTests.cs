/*
 * Drives the game scripts through the stub engine with scripted key presses and checks the
 * results. Every test starts from a cleared world with fresh managers and builds its objects
 * through Level. Run then holds a key set for a count of 0.02 s frames, and Live finds active
 * objects by name. Singletons such as LevelManager.instance are set in Awake, so they exist only
 * after the first frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The world is static: tests run one at a time, each from an empty world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private readonly CharSelectManager manager;
    private static int Hp => CharacterTracker.instance.currentHp;

    public GameTests() {
        Engine.Clear();
        manager = Level.Managers();
    }

    /// <summary>
    /// Clearing held first makes every key not named in this call count as released, so a key held
    /// again in the next call is pressed anew for GetKeyDown.
    /// </summary>
    private static void Run(int frames, params KeyCode[] keys) {
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    /// <summary>
    /// Prefabs share names such as "Bullet" but stay inactive, so only live copies are counted.
    /// </summary>
    private static GameObject[] Live(string name) => Engine.objects.Where(o => o.name == name && o.activeInHierarchy).ToArray();

    [Fact]
    public void WalkAndDashAfterCooldown() {
        PlayerMovement player = Level.Player();
        Rigidbody2D rb = player.GetComponent<Rigidbody2D>();
        // The first frame only starts the scripts, since bodies move before Update sets the
        // velocity; the other 10 frames move .1 each, giving x = 1.
        Run(11, KeyCode.D);
        Assert.Equal(1f, player.transform.position.x, 3);
        // The dash lasts about 10 frames and its cooldown 50, so Space is refused 15 frames after
        // the first dash and taken again 50 frames later.
        foreach (var (frames, speed) in new[] { (0, 15f), (15, 5f), (50, 15f) }) {
            Run(frames, KeyCode.D);
            Run(1, KeyCode.D, KeyCode.Space);
            Assert.Equal(speed, rb.velocity.x);
        }
    }

    [Fact]
    public void GunFiresFromFirePointWithCooldown() {
        Level.Player();
        Run(1, KeyCode.Mouse0);
        // A bullet made during Update is not started until the next frame, so it still sits at the
        // fire point.
        Assert.Equal(Live("FirePoint")[0].transform.position.x, Live("Bullet").Single().transform.position.x);
        Run(10, KeyCode.Mouse0);
        Assert.Single(Live("Bullet"));
        Run(2, KeyCode.Mouse0);
        Assert.Equal(2, Live("Bullet").Length);
    }

    [Fact]
    public void ShotgunFiresThreeButNotWhilePausedOrUnableToMove() {
        PlayerMovement player = Level.Player(shotgun: true);
        // One frame first, so LevelManager's Awake has set its instance.
        Run(1);
        LevelManager.instance.isPaused = true;
        Run(5, KeyCode.Mouse0);
        LevelManager.instance.isPaused = false;
        player.canMove = false;
        Run(5, KeyCode.Mouse0);
        Assert.Empty(Live("Bullet"));
        player.canMove = true;
        Run(1, KeyCode.Mouse0);
        Assert.Equal(3, Live("Bullet").Length);
    }

    [Fact]
    public void BulletsHurtEnemyAndKillingHitLeavesDeathEffectsOnly() {
        Level.Player();
        Level.Enemy("Skeleton", new Vector3(5f, 0f));
        Run(20, KeyCode.Mouse0);
        Assert.Single(Live("DeathParticle"));
        Run(25, KeyCode.Mouse0);
        Assert.Empty(Live("Skeleton"));
        Assert.Equal((2, 1), (Live("DeathParticle").Length, Live("DeathSplatter").Length));
        Assert.InRange(Live("Coin").Length, 0, 1);
    }

    [Fact]
    public void EnemiesChaseFleeWanderAndPatrol() {
        Level.Player();
        Transform skeleton = Level.Enemy("Skeleton", new Vector3(3f, 0f)).transform, coward = Level.Enemy("Coward", new Vector3(0f, 3f)).transform;
        Transform slime = Level.Enemy("Slime", new Vector3(-10f, 0f)).transform;
        Transform fire = Level.Enemy("Fire", new Vector3(0f, -8f), Level.Make("P", new Vector3(2f, -8f)).transform, Level.Make("P", new Vector3(-2f, -8f)).transform).transform;
        Run(30);
        Assert.True(skeleton.position.x < 3f && coward.position.y > 3f && fire.position.x > 0f && slime.position.x == -10f);
        Run(70);
        Assert.True(slime.position.x != -10f && fire.GetComponent<Rigidbody2D>().velocity.x < 0f);
    }

    [Fact]
    public void SkeletonAndCowardShootBulletsThatHurtButNotFromOutOfRange() {
        Level.Player();
        Level.Enemy("Skeleton", new Vector3(5f, 0f));
        Level.Enemy("Coward", new Vector3(0f, -5f));
        Level.Enemy("Skeleton", new Vector3(-7f, 0f));
        // The skeleton at -7 is beyond the 6 unit shoot range; the test expects the two in range
        // to cost 2 of the 5 hp.
        Run(130);
        Assert.Equal(3, Hp);
    }

    [Fact]
    public void TouchTakesHpEachStepUntilPlayerIsGone() {
        PlayerMovement player = Level.Player();
        Level.Enemy("Skeleton", new Vector3(.5f, 0f));
        // The bodies are .5 apart against radii of .4 + .5, so contact starts in the first frame;
        // the test expects one hp per frame, 5 to 2 in three frames and the player gone after two
        // more.
        Run(3);
        Assert.Equal(2, Hp);
        Run(2);
        Assert.False(player.gameObject.activeSelf);
    }

    [Fact]
    public void BulletBreaksCrateIntoPiecesThatScatterFadeAndVanish() {
        Level.Player();
        Level.Crate(new Vector3(3f, 0f));
        Run(20, KeyCode.Mouse0);
        Assert.Empty(Live("Crate"));
        Transform piece = Live("Piece")[0].transform;
        Assert.InRange(Live("Piece").Length, 1, 5);
        Run(25);
        Vector3 at = piece.position;
        float first = Vector3.Distance(at, new Vector3(3f, 0f));
        Run(25);
        Assert.True(Vector3.Distance(piece.position, at) < first);
        Run(110);
        Assert.True(piece.GetComponent<SpriteRenderer>().color.a < 1f);
        Run(50);
        Assert.Empty(Live("Piece"));
    }

    [Fact]
    public void WalkingDoesNotBreakCrateButDashingDoes() {
        Level.Player();
        Breakables walked = Level.Crate(new Vector3(1.5f, 0f)), dashed = Level.Crate(new Vector3(4.5f, 0f));
        dashed.MaxPieces = 1;
        // Walking carries the player across the crate at 1.5; the dash then covers .3 per frame
        // and reaches the crate at 4.5 before it ends.
        Run(20, KeyCode.D);
        Run(1, KeyCode.D, KeyCode.Space);
        Run(10, KeyCode.D);
        Assert.Contains(walked.gameObject, Engine.objects);
        Assert.DoesNotContain(dashed.gameObject, Engine.objects);
        Assert.Single(Live("Piece"));
    }

    [Fact]
    public void CoinIsTakenOnlyAfterItsDelay() {
        Level.Player();
        Level.Coin(new Vector3(1.5f, 0f));
        // The player crosses the coin within the first half second, before its .5 s wait ends,
        // then meets it again on the way back.
        Run(30, KeyCode.D);
        Assert.Single(Live("Coin"));
        Run(20, KeyCode.A);
        Assert.Empty(Live("Coin"));
        Assert.Equal(1, CharacterTracker.instance.currCoins);
    }

    [Fact]
    public void BossMovesShootsHurtsAndTakesDamage() {
        Level.Player();
        Boss boss = Level.Boss(new Vector3(6f, 0f));
        Run(100);
        // The boss stops within .2 of x = 8, and a precision of 0 rounds, so 7.8 still passes.
        Assert.Equal(8f, boss.transform.position.x, 0);
        Run(3);
        // The shooting action begins within these frames and fires its four points at once, as
        // shotCounter starts at 0; the next volley is 25 frames away.
        Assert.Equal(4, Live("BossBullet").Length);
        Run(100);
        Assert.True(Hp < 5);
        Run(40, KeyCode.Mouse0);
        Assert.True(boss.currentHp < 300);
    }

    [Fact]
    public void BossChasesAtEndSequenceHpAndLeavesWithBulletsAtZero() {
        Level.Player();
        Boss boss = Level.Boss(new Vector3(6f, 0f));
        Run(1);
        // 150 damage takes hp to 150, which equals the first sequence's endSequenceHp, so the
        // chase starts; the second 150 reaches 0.
        boss.TakeDamage(150);
        Run(110);
        Assert.True(boss.transform.position.x < 6f);
        Assert.NotEmpty(Live("BossBullet"));
        boss.TakeDamage(150);
        Run(1);
        Assert.False(boss.gameObject.activeSelf);
        Assert.Empty(Live("BossBullet"));
    }

    [Fact]
    public void SelectorSwapsPlayerOnlyWhenStoodAt() {
        Level.Players(manager);
        PlayerMovement first = manager.activePlayer;
        CharSelector hidden = manager.activeCharSelect;
        // The first selector is hidden and the shotgun one is 3 units off, beyond the 1.4 reach,
        // so E changes nothing.
        Run(1, KeyCode.E);
        Assert.Same(first, PlayerMovement.instance);
        Run(30, KeyCode.A);
        CharacterTracker.instance.currCoins = 2;
        Run(1, KeyCode.E);
        Assert.Equal("Shotgun", PlayerMovement.instance.gameObject.name);
        Assert.Same(manager.activePlayer, PlayerMovement.instance);
        // Destroy takes effect at the end of the frame, so after Run the old player is gone from
        // Engine.objects.
        Assert.DoesNotContain(first.gameObject, Engine.objects);
        Assert.Equal(first.transform.position.x, PlayerMovement.instance.transform.position.x);
        Assert.True(hidden.gameObject.activeSelf && !manager.activeCharSelect.gameObject.activeSelf);
        Assert.Equal(2, CharacterTracker.instance.currCoins);
    }
}
