/*
 * Builds a whole level through the stub engine by plain construction: Make creates each object
 * with an optional circle collider, Child hangs offset children on it, and Set writes component
 * fields by reflection. Objects made as prefabs stay inactive, so the frame loop neither updates
 * nor collides them. Live copies come from Object.Instantiate, which points the copy's references
 * at its own parts and wakes it at once. Objects made directly are only awoken at the first
 * Engine.Frame.
 */
using System.Reflection;
using UnityEngine;

// Lays out the level in code, as the engine would from a scene: a method for each kind of object,
// and Build for the whole level. Prefabs are inactive objects that are only copied.
public static class Level
{
    // Fills fields by name, private [SerializeField] ones too, as the engine does from a scene.
    public static T Set<T>(T target, params object[] fields) {
        // fields holds name/value pairs, so ("radius", .4f, "isTrigger", false) sets two fields;
        // the count must be even, or fields[i + 1] runs past the end.
        for (int i = 0; i < fields.Length; i += 2) {
            // The value's type must fit the field, which is why floats are passed as 10f and not
            // 10; a name the runtime type lacks makes GetField return null and the call throw.
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
        return target;
    }

    // A blank sprite, with a circle collider when a radius is given.
    public static GameObject Make(string name, Vector3 pos, float radius = 0f, bool trigger = true, int layer = 0, string tag = "Untagged", bool prefab = false) {
        var o = new GameObject(name) { tag = tag, layer = layer };
        o.transform.position = pos;
        o.AddComponent<SpriteRenderer>();
        // Without a radius, as for pieces and patrol points, the object gets no collider and never
        // takes part in contacts.
        if (radius > 0) Set(o.AddComponent<Collider2D>(), "radius", radius, "isTrigger", trigger);
        o.SetActive(!prefab);
        return o;
    }

    /// <summary>
    /// The offset is local, so the child follows its parent's position, while the angle is written
    /// straight into the child's own rotation.
    /// </summary>
    private static Transform Child(GameObject parent, string name, Vector3 offset, float angle = 0f) {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent.transform);
        t.localPosition = offset;
        t.rotation = Quaternion.Euler(0f, 0f, angle);
        return t;
    }

    // The managers, with 5 of 5 hp. Layers: 8 players, 9 enemies, 10 and 11 their bullets; no
    // bullet hits the side that fired it, nor another bullet.
    public static CharSelectManager Managers() {
        var m = new GameObject("Managers");
        m.AddComponent<LevelManager>();
        var sources = new AudioSource[16];
        // Each source sits on a child named by its index, so PlaySFX(4) shows up as "sound: 4"
        // from the stub's AudioSource.
        for (int i = 0; i < sources.Length; i++) sources[i] = Child(m, i.ToString(), Vector3.zero).gameObject.AddComponent<AudioSource>();
        Set(m.AddComponent<AudioManager>(), "sfx", sources);
        Set(m.AddComponent<CharacterTracker>(), "currentHp", 5, "maxHp", 5);
        foreach (var (a, b) in new[] { (8, 10), (9, 11), (10, 11), (10, 10), (11, 11) }) Physics2D.IgnoreLayerCollision(a, b);
        return m.AddComponent<CharSelectManager>();
    }

    // A player character's prefab, with a pistol or a shotgun.
    public static PlayerMovement Character(string name, bool shotgun) {
        GameObject p = Make(name, Vector3.zero, .4f, false, 8, "Player", true);
        GameObject bullet = Make("Bullet", Vector3.zero, .1f, true, 10, "Bullet", true);
        Set(bullet.AddComponent<PlayerBullet>(), "bulletSpeed", 10f, "damage", 50);
        // The fire point lies .5 past the gun, which lies .3 past the player, so a player at the
        // origin fires from x = .8; the two shotgun points turn 15 degrees up and down.
        GameObject gun = Child(p, "Gun", new Vector3(.3f, 0f)).gameObject;
        Set(gun.AddComponent<Gun>(), "firePoint", Child(gun, "FirePoint", new Vector3(.5f, 0f)), "bullet", bullet, "isShotgun", shotgun,
            "shotgunPt1", Child(gun, "Pt1", new Vector3(.5f, .1f), 15f), "shotgunPt2", Child(gun, "Pt2", new Vector3(.5f, -.1f), -15f));
        p.AddComponent<PlayerHp>();
        return Set(p.AddComponent<PlayerMovement>(), "rb", p.AddComponent<Rigidbody2D>());
    }

    public static PlayerMovement Player(Vector3 pos = default, bool shotgun = false) {
        return Object.Instantiate(Character(shotgun ? "Shotgun" : "Pistol", shotgun), pos, Quaternion.identity);
    }

    // The first character at the origin, and a selector for each, the first one hidden.
    public static void Players(CharSelectManager manager) {
        PlayerMovement pistol = Character("Pistol", false);
        // One pistol prefab serves both the starting player and the first selector, so swapping
        // back copies the same prefab again.
        manager.activePlayer = Object.Instantiate(pistol, Vector3.zero, Quaternion.identity);
        manager.activeCharSelect = Selector(pistol, Vector3.zero);
        manager.activeCharSelect.gameObject.SetActive(false);
        Selector(Character("Shotgun", true), new Vector3(-3f, 0f));
    }

    public static CharSelector Selector(PlayerMovement character, Vector3 pos) {
        // A trigger of radius 1 against the player's .4 puts the selector in reach within 1.4
        // units.
        return Set(Make("Select " + character.gameObject.name, pos, 1f).AddComponent<CharSelector>(), "playerToSpawn", character);
    }

    public static GameObject Coin(Vector3 pos, bool prefab = false) {
        GameObject coin = Make("Coin", pos, .3f, prefab: prefab);
        Set(coin.AddComponent<CoinPickup>(), "waitToBeCollected", .5f);
        return coin;
    }

    public static Breakables Crate(Vector3 pos) {
        GameObject piece = Make("Piece", pos, prefab: true);
        Set(piece.AddComponent<BrokenParts>(), "spriteRenderer", piece.GetComponent<SpriteRenderer>());
        // Crates and coins keep Make's default trigger, so contacts with them call OnTrigger
        // methods; each crate gets a coin prefab of its own as its drop.
        return Set(Make("Crate", pos, .5f).AddComponent<Breakables>(), "brokenPieceArray", new[] { piece },
            "itemsToDrop", new[] { Coin(pos, true) }, "shouldDropItem", true, "itemDropRate", 50f);
    }

    // kind is "Skeleton", "Coward", "Slime" or "Fire".
    public static EnemyMovement Enemy(string kind, Vector3 pos, params Transform[] patrolPoints) {
        // Player and enemy colliders are both solid, so their contact calls OnCollision methods
        // once their centres are within .4 + .5 = .9 units.
        GameObject e = Make(kind, pos, .5f, false, 9, "Enemy");
        GameObject bullet = Make("EnemyBullet", pos, .2f, true, 11, prefab: true);
        Set(bullet.AddComponent<EnemyBullet>(), "bulletSpeed", 5f);
        e.AddComponent<DamagePlayer>();
        // The field name is built from kind, giving "isSkeleton" and so on, so a kind without a
        // matching field makes Set throw.
        return Set(e.AddComponent<EnemyMovement>(), "is" + kind, true, "rb", e.AddComponent<Rigidbody2D>(), "animations", e.AddComponent<Animator>(),
            "body", e.GetComponent<SpriteRenderer>(), "splatterEffects", new[] { Make("Splatter", pos, prefab: true) },
            "deathSplatter", Make("DeathSplatter", pos, prefab: true), "deathParticle", Make("DeathParticle", pos, prefab: true),
            "bullet", bullet, "firePoint", e.transform, "playerDetectionRange", 4f, "shootDetectionRange", 6f, "fireRate", 1f,
            "fireRateIncrease", .3f, "runAwayRange", 4f, "wanderLength", 1f, "pauseLength", 1f, "patrolPoints", patrolPoints,
            "shouldDropItem", true, "itemDropRate", 50f, "itemsToDrop", new[] { Coin(pos, true) });
    }

    // Moves 2 units right and shoots four ways down to 150 hp, then chases and shoots.
    public static Boss Boss(Vector3 pos) {
        GameObject b = Make("Boss", pos, 1f, false, 9, "Boss");
        b.AddComponent<DamagePlayer>();
        GameObject bullet = Make("BossBullet", pos, .2f, true, 11, prefab: true);
        Set(bullet.AddComponent<BossBullet>(), "bulletSpeed", 4f);
        var points = new Transform[4];
        for (int i = 0; i < points.Length; i++) points[i] = Child(b, "ShotPoint", Vector3.zero, i * 90f);
        var shoot = new BossAction { actionLength = 2f, shouldshoot = true, itemToShoot = bullet, timebetweenShots = .5f, shotPoints = points };
        Boss boss = Set(b.AddComponent<Boss>(), "rb", b.AddComponent<Rigidbody2D>());
        // Boss.TakeDamage moves on once hp falls to endSequenceHp: at 50 per player bullet, three
        // hits take 300 to 150 and start the chase. BossPoint is a separate top-level object, so
        // it stays put while the boss heads for it. Both sequences hold the same shoot action.
        boss.sequences = new[] {
            new BossSequence { endSequenceHp = 150, actions = new[] { new BossAction { actionLength = 2f, shouldMove = true, moveToPoint = true,
                moveSpeed = 3f, pointToMoveTo = Make("BossPoint", pos + new Vector3(2f, 0f)).transform }, shoot } },
            new BossSequence { actions = new[] { new BossAction { actionLength = 2f, shouldMove = true, shouldChasePlayer = true, moveSpeed = 2f }, shoot } }
        };
        return boss;
    }

    public static void Build() {
        Players(Managers());
        Crate(new Vector3(0f, 3f));
        Coin(new Vector3(0f, -3f));
        Enemy("Skeleton", new Vector3(10f, 0f));
        Enemy("Coward", new Vector3(-10f, 0f));
        Enemy("Slime", new Vector3(-10f, 6f));
        Enemy("Fire", new Vector3(10f, 6f), Make("Patrol", new Vector3(8f, 6f)).transform, Make("Patrol", new Vector3(12f, 6f)).transform);
        Boss(new Vector3(10f, -6f));
    }
}
